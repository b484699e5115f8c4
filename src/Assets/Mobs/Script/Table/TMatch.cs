public class TMatch : ITableItem
{
    public int ID;
    public string name;
    public string map;
    public int matchNumber;
    public int resetNumber;
    public string reward;

    public int Key()
    {
        return ID;
    }
}

public class TMatchManager : TableManager<TMatch, TMatchManager>
{
    public override string TableName()
    {
        return "TMatch";
    }
}
