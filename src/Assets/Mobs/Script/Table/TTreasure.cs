/// <summary>
/// Row keyed by ID with display fields, type, buy settings, discount, contain, and googlepay and
/// iospay strings.
/// </summary>
public class TTreasure : ITableItem
{
	public int		ID;
	public string		name;
	public string		desc;
	public int		type;
	public int		buyType;
	public int		buyTypePar;
	public int		discount;
	public string		contain;
	public string		picturePreset;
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
