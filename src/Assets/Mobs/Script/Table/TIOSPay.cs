/// <summary>
/// Row type whose only field, id, is also its key.
/// </summary>
public class TIOSPay : ITableItem
{
	public int		id;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
