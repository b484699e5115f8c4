/// <summary>
/// Table manager for TFailureReminding rows under that table name.
/// </summary>
public class TFailureRemindingManager : TableManager<TFailureReminding, TFailureRemindingManager>
{
	public override string TableName ()
	{
		return "TFailureReminding";
	}
}
