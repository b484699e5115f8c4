/// <summary>
/// Row keyed by id that holds a single word string.
/// </summary>
public class TKeyWordAndroid : ITableItem
{
	public int		id;
	public string		word;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
