public class TPve : ITableItem
{
    public int ID;
    public int type;
    public string coordinate;
    public string assemblyCoordinate;
    public string drop;
    public string need;
    public string againNeed;

    public int Key()
    {
        return ID;
    }
}

public class TPveManager : TableManager<TPve, TPveManager>
{
    public override string TableName()
    {
        return "TPve";
    }
}
