/// <summary>
/// Table manager for TResources rows; TableName() returns "TResources".
/// </summary>
public class TResourcesManager : TableManager<TResources, TResourcesManager>
{
	public override string TableName ()
	{
		return "TResources";
	}
}
