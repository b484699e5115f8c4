/*
 * Reads map rows from ConfigDataMap.id_mapDic by id and hands out their spot lists, their default
 * solution and their default units filtered by a type range. An unknown id yields null, so the
 * other methods expect the id to exist. The spot lists returned are the row's own lists; the
 * solution and the units are copies.
 */
global using TMap = ConfigDataMap;
global using TSelfMapMgr = TMapManager;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图表(ConfigDataMap),按id查找
/// </summary>
public class TMapManager : Singleton<TMapManager>
{
	public TMap GetItem(int id, bool logMissing = false)
	{
		TMap map;
		// A missing id leaves map null; only logMissing decides whether a warning is written.
		if (!TMap.id_mapDic.TryGetValue(id, out map) && logMissing)
		{
			Debug.LogWarning("Map has no id " + id);
		}
		return map;
	}

	public List<int> GetMapSpotIntList(int mapId)
	{
		return GetItem(mapId).spotList;
	}

	public List<int> GetMapWaitSpotInitList(int mapId)
	{
		return GetItem(mapId).waitSpotList;
	}

	public List<int> GetMapDefaultSolutionList(int mapId)
	{
		//返回副本,引导回放会取走指令
		return new List<int>(GetItem(mapId).defaultSolution);
	}

	public List<UnitsData> GetGuideUnitList(int mapId)
	{
		return GetUnits(mapId, 200, 300);
	}

	//门301 宝箱302 建筑3xx 陷阱4xx
	public List<UnitsData> GetDefaultUnitList(int mapId, DefaultUnitType type)
	{
		switch (type)
		{
			case DefaultUnitType.BoxAndDoor:
				return GetUnits(mapId, 300, 303);
			case DefaultUnitType.Build:
				return GetUnits(mapId, 300, 400);
			default:
				return GetUnits(mapId, 400, 500);
		}
	}

	//返回副本
	private List<UnitsData> GetUnits(int mapId, int above, int below)
	{
		// Both bounds are exclusive: 300 and 303 keep only types 301 and 302.
		return GetItem(mapId).defaultUnits.FindAll(u => u.type > above && u.type < below).ConvertAll(u =>
		{
			UnitsData copy = new UnitsData();
			copy.Init(u.x, u.y, u.direction, u.type, u.level, u.isUpdate, u.isRest, 0, 0);
			return copy;
		});
	}
}
