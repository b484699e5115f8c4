/// <summary>
/// Specializes TableManager for TActivityLuckDrawDrop rows, returning "TActivityLuckDrawDrop" from
/// TableName.
/// </summary>
public class TActivityLuckDrawDropManager : TableManager<TActivityLuckDrawDrop, TActivityLuckDrawDropManager>
{
	public override string TableName ()
	{
		return "TActivityLuckDrawDrop";
	}
}
