/// <summary>
/// Holds one TCommonError row of id, name and display text; Key returns id.
/// </summary>
public class TCommonError : ITableItem    
{
	public int		id;
	public string		name;
	public string		display;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
