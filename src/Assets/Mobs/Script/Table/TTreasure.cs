public class TTreasure : ITableItem
{
    public int ID;
    public string name;
    public string desc;
    public int type;
    public int buyType;
    public int buyTypePar;
    public int discount;
    public string contain;
    public string picturePreset;
    public string googlepay;
    public string iospay;
    public string rechargeHints;

    public int Key()
    {
        return ID;
    }
}

public class TTreasureManager : TableManager<TTreasure, TTreasureManager>
{
    public override string TableName()
    {
        return "TTreasure";
    }
}
