/// <summary>
/// Holds one TActivitySummary row; openTime and closeTime stay raw strings, and Key exposes ID.
/// </summary>
public class TActivitySummary : ITableItem    
{
	public int		ID;
	public string		name;
	public int		sort;
	public int		openClose;
	public string		openTime;
	public string		closeTime;
	public int		label;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
