/// <summary>
/// Holds one TActivityLuckDrawDrop row, including integer slot, weight and limit fields; Key
/// exposes ID through ITableItem.
/// </summary>
public class TActivityLuckDrawDrop : ITableItem    
{
	public int		ID;
	public string		name;
	public string		drop;
	public int		slot;
	public int		weight;
	public int		limit;
	public int		valuables;
	public string		conversion;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
