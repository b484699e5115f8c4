/// <summary>
/// Table manager for TEvaluationSharing rows under that table name.
/// </summary>
public class TEvaluationSharingManager : TableManager<TEvaluationSharing, TEvaluationSharingManager>
{
	public override string TableName ()
	{
		return "TEvaluationSharing";
	}
}
