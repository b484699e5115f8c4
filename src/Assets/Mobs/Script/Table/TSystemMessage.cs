/// <summary>
/// Row keyed by id that holds one content string.
/// </summary>
public class TSystemMessage : ITableItem
{
	public int		id;
	public string		content;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
