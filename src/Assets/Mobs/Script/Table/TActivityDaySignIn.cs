/// <summary>
/// Holds one TActivityDaySignIn table row as public fields; Key exposes ID through ITableItem.
/// </summary>
public class TActivityDaySignIn : ITableItem    
{
	public int		ID;
	public string		name;
	public string		prop;
	public int		day;
	public int		month;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion

}
