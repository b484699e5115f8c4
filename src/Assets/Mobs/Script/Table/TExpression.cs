public class TExpression : ITableItem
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

public class TExpressionManager : TableManager<TExpression, TExpressionManager>
{
    public override string TableName()
    {
        return "TExpression";
    }
}
