public class TEmail : ITableItem
{
    public int id;
    public string Title;
    public string Content;

    public int Key()
    {
        return id;
    }
}

public class TEmailManager : TableManager<TEmail, TEmailManager>
{
    public override string TableName()
    {
        return "TEmail";
    }
}
