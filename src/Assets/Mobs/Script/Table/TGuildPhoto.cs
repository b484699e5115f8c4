public class TGuildPhoto : ITableItem
{
    public int id;
    public string name;
    public string desc;
    public string picturePreset;

    public int Key()
    {
        return id;
    }
}

public class TGuildPhotoManager : TableManager<TGuildPhoto, TGuildPhotoManager>
{
    public override string TableName()
    {
        return "TGuildPhoto";
    }
}
