public class TSystemMessage : ITableItem
{
    public int id;
    public string content;

    public int Key()
    {
        return id;
    }
}

public class TSystemMessageManager : TableManager<TSystemMessage, TSystemMessageManager>
{
    public override string TableName()
    {
        return "TSystemMessage";
    }
}
