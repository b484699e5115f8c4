/// <summary>
/// Table manager for TMiaoElf rows; TableName() returns "TMiaoElf".
/// </summary>
public class TMiaoElfManager : TableManager<TMiaoElf, TMiaoElfManager>
{
	public override string TableName ()
	{
		return "TMiaoElf";
	}
}
