/// <summary>
/// Table manager for TEmail rows; TableName() returns "TEmail".
/// </summary>
public class TEmailManager : TableManager<TEmail, TEmailManager>
{
	public override string TableName ()
	{
		return "TEmail";
	}
}
