/// <summary>
/// Row keyed by ID with name, level, map, boxlv and deblocking.
/// </summary>
public class TLadder : ITableItem
{
	public int		ID;
	public string		name;
	public int		Level;
	public string		map;
	public int		boxlv;
	public string		deblocking;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
