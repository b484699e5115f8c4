/// <summary>
/// Specializes TableManager for TActivityLuckDraw rows, returning "TActivityLuckDraw" from
/// TableName.
/// </summary>
public class TActivityLuckDrawManager : TableManager<TActivityLuckDraw, TActivityLuckDrawManager>
{
	public override string TableName ()
	{
		return "TActivityLuckDraw";
	}
}
