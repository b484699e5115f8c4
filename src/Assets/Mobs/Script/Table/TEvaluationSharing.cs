/// <summary>
/// Row keyed by id that holds a reward string.
/// </summary>
public class TEvaluationSharing : ITableItem
{
	public int		id;
	public string		reward;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
