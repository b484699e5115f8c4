/// <summary>
/// Table manager for TMatch rows; TableName() returns "TMatch".
/// </summary>
public class TMatchManager : TableManager<TMatch, TMatchManager>
{
	public override string TableName ()
	{
		return "TMatch";
	}
}
