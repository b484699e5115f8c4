/// <summary>
/// Specializes TableManager for TAiInfo rows, returning "TAiInfo" from the TableName override.
/// </summary>
public class TAiInfoManager : TableManager<TAiInfo, TAiInfoManager>
{
    public override string TableName ()
    {
        return "TAiInfo";
    }
}
