public class TGooglePay : ITableItem
{
    public int id;
    public string googlepay;

    public int Key()
    {
        return id;
    }
}

public class TGooglePayManager : TableManager<TGooglePay, TGooglePayManager>
{
    public override string TableName()
    {
        return "TGooglePay";
    }
}
