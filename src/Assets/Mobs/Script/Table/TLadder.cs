public class TLadder : ITableItem
{
    public int ID;
    public string name;
    public int Level;
    public string map;
    public int boxlv;
    public string deblocking;

    public int Key()
    {
        return ID;
    }
}

public class TLadderManager : TableManager<TLadder, TLadderManager>
{
    public override string TableName()
    {
        return "TLadder";
    }
}
