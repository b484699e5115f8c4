/// <summary>
/// Row keyed by id with an expected guard and guard level.
/// </summary>
public class TFailureReminding : ITableItem
{
	public int		id;
	public int		expectedGuard;
	public int		expectedGuardLv;

	#region ITableItem implementation

	public int Key ()
	{
		return id;
	}

	#endregion
}
