public class TIOSPay : ITableItem
{
    public int id;

    public int Key()
    {
        return id;
    }
}
