/// <summary>
/// Table manager for TSystemMessage rows under that table name.
/// </summary>
public class TSystemMessageManager : TableManager<TSystemMessage, TSystemMessageManager>
{
	public override string TableName ()
	{
		return "TSystemMessage";
	}
}
