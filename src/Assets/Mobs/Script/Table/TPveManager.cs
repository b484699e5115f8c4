/// <summary>
/// Table manager for TPve rows; TableName() returns "TPve".
/// </summary>
public class TPveManager : TableManager<TPve, TPveManager>
{
	public override string TableName ()
	{
		return "TPve";
	}
}
