/// <summary>
/// Package row keyed by ID, with display fields, sort, need, pacProp, buy type, valuables,
/// googlepay and iospay strings.
/// </summary>
public class TPackage : ITableItem
{
	public int		ID;
	public string		name;
	public string		des;
	public string		icon;
	public int		sort;
	public int		need;
	public string		pacProp;
	public int		buyType;
	public int		valuables;
	public string		googlepay;
	public string		iospay;
	public string		rechargeHints;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
