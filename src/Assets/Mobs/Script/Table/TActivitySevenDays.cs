/// <summary>
/// Holds one TActivitySevenDays row of string fields; Key exposes ID through ITableItem.
/// </summary>
public class TActivitySevenDays : ITableItem    
{
	public int		ID;
	public string		name;
	public string		icon;
	public string		prop;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion

}
