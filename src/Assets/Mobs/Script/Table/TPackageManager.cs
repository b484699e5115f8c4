/// <summary>
/// Table manager for TPackage rows; TableName() returns "TPackage".
/// </summary>
public class TPackageManager : TableManager<TPackage, TPackageManager>
{
	public override string TableName ()
	{
		return "TPackage";
	}
}
