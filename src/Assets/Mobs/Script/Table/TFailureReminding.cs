public class TFailureReminding : ITableItem
{
    public int id;
    public int expectedGuard;
    public int expectedGuardLv;

    public int Key()
    {
        return id;
    }
}

public class TFailureRemindingManager : TableManager<TFailureReminding, TFailureRemindingManager>
{
    public override string TableName()
    {
        return "TFailureReminding";
    }
}
