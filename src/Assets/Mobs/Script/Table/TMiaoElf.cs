/// <summary>
/// Row keyed by id with display texts, icon, result, type, getType, need and sort.
/// </summary>
public class TMiaoElf : ITableItem
{
	public int		id;
	public string		name;
	public string		des;
	public string		icon;
	public string		result;
	public int		type;
	public int		getType;
	public int		need;
	public int		sort;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
