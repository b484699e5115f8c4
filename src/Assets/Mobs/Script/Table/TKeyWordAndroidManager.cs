/// <summary>
/// Table manager for TKeyWordAndroid rows under that table name.
/// </summary>
public class TKeyWordAndroidManager : TableManager<TKeyWordAndroid, TKeyWordAndroidManager>
{
	public override string TableName ()
	{
		return "TKeyWordAndroid";
	}
}
