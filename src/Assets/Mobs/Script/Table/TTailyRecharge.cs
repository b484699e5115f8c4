/// <summary>
/// Row keyed by ID with display fields, buyTypePar, contain, meowStone, googlepay, iospay and
/// rechargeHints.
/// </summary>
public class TTailyRecharge : ITableItem
{
	public int		ID;
	public string		name;
	public string		desc;
	public string		picturePreset;
	public int		buyTypePar;
	public string		contain;
	public string		meowStone;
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
