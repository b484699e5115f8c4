/// <summary>
/// Row keyed by ID with display fields, type, buyprice and CDTime.
/// </summary>
public class TShield : ITableItem
{
	public int		ID;
	public string		name;
	public string		desc;
	public string		picturePreset;
	public int		type;
	public int		buyprice;
	public int		CDTime;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
