public class TShield : ITableItem
{
    public int ID;
    public string name;
    public string desc;
    public string picturePreset;
    public int type;
    public int buyprice;
    public int CDTime;

    public int Key()
    {
        return ID;
    }
}

public class TShieldManager : TableManager<TShield, TShieldManager>
{
    public override string TableName()
    {
        return "TShield";
    }
}
