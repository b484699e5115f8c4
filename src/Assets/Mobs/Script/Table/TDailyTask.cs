// The daily task table has the layout of TAchiTask plus the liveness it gives
public class TDailyTask : TAchiTask
{
    public int active;
}

public class TDailyTaskManager : TableManager<TDailyTask, TDailyTaskManager>
{
    public override string TableName()
    {
        return "TDailyTask";
    }
}
