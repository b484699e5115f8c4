/// <summary>
/// Table manager for TLadder rows; TableName() returns "TLadder".
/// </summary>
public class TLadderManager : TableManager<TLadder, TLadderManager>
{
	public override string TableName ()
	{
		return "TLadder";
	}
}
