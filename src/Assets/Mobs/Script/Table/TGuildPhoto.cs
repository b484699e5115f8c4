/// <summary>
/// Row keyed by id with name, description and picture preset.
/// </summary>
public class TGuildPhoto : ITableItem
{
	public int		id;
	public string		name;
	public string		desc;
	public string		picturePreset;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
