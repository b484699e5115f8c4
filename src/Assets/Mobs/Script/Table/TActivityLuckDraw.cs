/// <summary>
/// Holds one TActivityLuckDraw row of string fields; Key exposes ID through ITableItem.
/// </summary>
public class TActivityLuckDraw : ITableItem    
{
	public int		ID;
	public string		name;
	public string		icon;
	public string		valuables;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
