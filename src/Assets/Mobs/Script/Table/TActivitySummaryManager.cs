/// <summary>
/// Specializes TableManager for TActivitySummary rows, returning "TActivitySummary" from TableName.
/// </summary>
public class TActivitySummaryManager : TableManager<TActivitySummary, TActivitySummaryManager>
{
	public override string TableName ()
	{
		return "TActivitySummary";
	}
}
