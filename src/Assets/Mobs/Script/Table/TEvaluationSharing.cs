public class TEvaluationSharing : ITableItem
{
    public int id;
    public string reward;

    public int Key()
    {
        return id;
    }
}

public class TEvaluationSharingManager : TableManager<TEvaluationSharing, TEvaluationSharingManager>
{
    public override string TableName()
    {
        return "TEvaluationSharing";
    }
}
