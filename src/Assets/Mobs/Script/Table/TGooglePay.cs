/// <summary>
/// Row keyed by id that holds a googlepay string.
/// </summary>
public class TGooglePay : ITableItem
{
	public int		id;
	public string		googlepay;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
