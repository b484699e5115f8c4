/// <summary>
/// Table manager for TGuildPhoto rows; TableName() returns "TGuildPhoto".
/// </summary>
public class TGuildPhotoManager : TableManager<TGuildPhoto, TGuildPhotoManager>
{
	public override string TableName ()
	{
		return "TGuildPhoto";
	}
}
