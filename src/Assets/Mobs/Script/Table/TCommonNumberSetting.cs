/// <summary>
/// Number-setting row keyed by id, searched by type and count.
/// </summary>
public class TCommonNumberSetting : ITableItem
{
	public int		id;
	public int		type;
	public int		count;
	public string		consume;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
