/// <summary>
/// Row keyed by ID with display fields, type, buyType, consume, exchangeValue and discount.
/// </summary>
public class TResources : ITableItem
{
	public int		ID;
	public string		name;
	public string		desc;
	public string		picturePreset;
	public int		type;
	public int		buyType;
	public int		consume;
	public int		exchangeValue;
	public int		discount;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
