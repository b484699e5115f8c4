/// <summary>
/// Holds one TActivityLuckDrawShop row as plain public int and string fields with no logic of their
/// own; Key exposes ID through ITableItem.
/// </summary>
public class TActivityLuckDrawShop : ITableItem    
{
	public int		ID;
	public string		name;
	public int		type;
	public string		drop;
	public int		buytype;
	public int		buyTypePar;
	public int		weight;
	public int		valuables;
	public int		sort;
	public int		isRepeat;
	public int		numberOfValues;
	public string		icon;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
