/// <summary>
/// Row keyed by ID with name, map, match and reset counts, and reward.
/// </summary>
public class TMatch : ITableItem
{
	public int		ID;
	public string		name;
	public string		map;
	public int		matchNumber;
	public int		resetNumber;
	public string		reward;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
