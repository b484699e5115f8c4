/// <summary>
/// Row keyed by ID with type, coordinate strings, drop, need and againNeed.
/// </summary>
public class TPve : ITableItem
{
	public int		ID;
	public int		type;
	public string		coordinate;
	public string		assemblyCoordinate;
	public string		drop;
	public string		need;
	public string		againNeed;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
