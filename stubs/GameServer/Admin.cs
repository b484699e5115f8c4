// The admin map editor's part of the stand-in: the old HTTP route /uploadMap (DataManager.UploadMap), which keeps
// each uploaded map's level and rail spots by map id on this machine.
using System.Collections.Generic;
using System.Collections.Specialized;

public partial class GameServer
{
	// map id -> the last upload of it
	public Dictionary<int, UploadedMap> maps = new Dictionary<int, UploadedMap>();

	// The map id once kept, or -1 (the database error the client names) for a map id that is no number
	private string UploadMap(NameValueCollection query)
	{
		int mapId;
		if (!int.TryParse(query["mapId"], out mapId) || mapId <= 0)
		{
			return "-1";
		}
		maps[mapId] = new UploadedMap { level = query["mapLevel"], spotList = query["spotList"] };
		return mapId.ToString();
	}
}

public class UploadedMap
{
	public string level;
	public string spotList;
}
