public class TPackage : ITableItem
{
    public int ID;
    public string name;
    public string des;
    public string icon;
    public int sort;
    public int need;
    public string pacProp;
    public int buyType;
    public int valuables;
    public string googlepay;
    public string iospay;
    public string rechargeHints;

    public int Key()
    {
        return ID;
    }
}

public class TPackageManager : TableManager<TPackage, TPackageManager>
{
    public override string TableName()
    {
        return "TPackage";
    }
}
