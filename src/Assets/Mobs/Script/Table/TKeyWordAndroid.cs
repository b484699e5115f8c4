public class TKeyWordAndroid : ITableItem
{
    public int id;
    public string word;

    public int Key()
    {
        return id;
    }
}

public class TKeyWordAndroidManager : TableManager<TKeyWordAndroid, TKeyWordAndroidManager>
{
    public override string TableName()
    {
        return "TKeyWordAndroid";
    }
}
