/// <summary>
/// Skin row keyed by ID, with name, description, actionType, rarity, sort, isShow, purchase fields,
/// attributes, model preset and link fields.
/// </summary>
public class TSkin : ITableItem
{
	public int		ID;
	public string		elementName;
	public string		desc;
	public int		actionType;
	public int		rarity;
	public int		sort;
	public int		isShow;
	public int		buyType;
	public string		buyTypePar;
	public string		addAttribute;
	public string		modelPreset;
	public int		linkGo;
	public int		yesOrNoLink;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
