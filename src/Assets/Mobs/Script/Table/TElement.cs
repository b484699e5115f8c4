/// <summary>
/// Element row keyed by ID; the manager searches it by actionType and heightGuard.
/// </summary>
public class TElement : ITableItem
{
	public int		ID;
	public string		elementName;
	public int		elementType;
	public int		actionType;
	public int		heightGuard;
	public int		openArenaLv;
	public int		purchaseType;
	public int		price;
	public int		creationTime;

	#region ITableItem implementation

	public int Key ()
	{
		return ID;
	}

	#endregion
}
