/// <summary>
/// Table manager for TDailyTask rows; TableName() returns "TDailyTask".
/// </summary>
public class TDailyTaskManager : TableManager<TDailyTask, TDailyTaskManager>
{
	public override string TableName ()
	{
		return "TDailyTask";
	}
}
