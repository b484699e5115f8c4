/// <summary>
/// Holds one TAiInfo row; aiID is the only long field, while Key exposes the int ID through
/// ITableItem.
/// </summary>
public class TAiInfo : ITableItem    
{
	public int		ID;
	public long		aiID;
	public string		name;
	public string		pic;
	public string		info;
	public int		gold;
	public int		cup;
	public int		lv;
	public int		stealGold;
	public string		defense;
	public int		comLv;
	public string		guard;
	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
