/// <summary>
/// Mail text row keyed by id, with a title and content.
/// </summary>
public class TEmail : ITableItem
{
	public int		id;
	public string		Title;
	public string		Content;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
