/*
 * Builds the unit list for a map from one of several sources and publishes it into
 * DataManager.instant. The sources are the user's defense layouts, a generated default layout, a
 * guide or player battle list, and the saved, level-up or changed snapshots. Each entry point runs
 * the same chain: InitPoints stores the map id, rail and rest points; an InitMapAllUnits overload
 * rebuilds _unitInfoList; LoadUnitsDataList resets DataManager's loaded slots and registers every
 * unit. InitPoints must run first, because the later steps read loadedMapId and loadedRestPoint.
 * The Save methods copy the current board positions back into DefenseInfo snapshots, and the
 * damage helpers read setting tables and skin bonuses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapModel : Singleton<MapModel>
{
    public EditType EditType;

    private List<int> _localLayout = new List<int>();
    /// <summary>
    /// Index of the defense layout being edited. InitNewLayout and OnRetOnekeyLayout set it, and
    /// SaveChangeLayout reads it to pick the base layout for its snapshot.
    /// </summary>
    public int EditEnableLayout = 0;

    /// <summary>
    /// Working unit list. Each InitMapAllUnits overload clears and refills it, CreateUnitsData
    /// appends to it, and LoadUnitsDataList pushes every entry into DataManager.
    /// </summary>
    private List<UnitsData> _unitInfoList = new List<UnitsData>();

    /// <summary>
    /// 玩家的关卡地图id
    /// </summary>
    public int PlayerMapID = 0;

    /// <summary>
    /// 玩家关卡地图范例布局信息
    /// </summary>
    public List<BattleLayoutInfo> data;

    /// <summary>
    /// 玩家猫等级
    /// </summary>
    public int catLevel;
    /// <summary>
    /// 玩家猫皮肤
    /// </summary>
    public int catSkin;

    /// <summary>
    /// InitLayoutUnits replaces this with a new DefenseInfo whenever it loads a different
    /// DefenseInfo object, then points its layoutInfoList at the loaded list. SaveLevelUpLayout
    /// rewrites it and ClearDefense nulls it.
    /// </summary>
    public DefenseInfo LevelUpLayout;

    /// <summary>
    /// Snapshot written by SaveChangeLayout and read by InitChangeLayout. It stays null until the
    /// first save and again after ClearDefense.
    /// </summary>
    public DefenseInfo ChangedDefenInfo;

    public MapModel()
    {
    }

    /// <summary>
    /// Home map: geometry comes from the user's map id and units from the currently enabled layout.
    /// Trap and building defaults for that map are added before the layout units.
    /// </summary>
    public void InitHomeMap()
    {
        //hct库里没有默认的，用服务器发下来的
        InitPoints(UserModel.Instance.MapId);

        // The DefenseInfo overload with its default type 0 treats each layoutid as an element's
        // unique id.
        InitMapAllUnits(UserModel.Instance.GetDefenseInfo(UserModel.Instance.CurEnableLayout));
        LoadUnitsDataList();
    }

    /// <summary>
    /// Loads a map the user has no saved layout for, generating positions from the map defaults and
    /// the owned elements.
    /// </summary>
    public void InitNewMap(int mapId)
    {
        InitPoints(mapId);

        // Runs after InitPoints because GetNewMapDefaultDefeseInfo reads loadedRestPoint to place
        // guards.
        InitMapAllUnits(GetNewMapDefaultDefeseInfo(mapId));
        LoadUnitsDataList();
    }

    /// <summary>
    /// Builds units straight from a BattleLayoutInfo list, resolving each entry's code through
    /// TElementManager. This path adds traps but no default buildings.
    /// </summary>
    public void InitGuideMap(int mapId, List<BattleLayoutInfo> dataList, int catLevel = 1, int catSkin = 601)
    {
        InitPoints(mapId);
        InitMapAllUnits(dataList);
        LoadUnitsDataList();
    }

    /// <summary>
    /// Reloads the home map from the user's current layout, using the same steps as InitHomeMap.
    /// </summary>
    public void InitGuideReplayMap()
    {
        InitPoints(UserModel.Instance.MapId);
        InitMapAllUnits(UserModel.Instance.GetDefenseInfo(UserModel.Instance.CurEnableLayout));
        LoadUnitsDataList();
    }

    /// <summary>
    /// Returns the live list rather than a copy, so changes made by a caller alter the model's
    /// units.
    /// </summary>
    public List<UnitsData> GetUnitsInfo()
    {
        return _unitInfoList;
    }

    /// <summary>
    /// Switches to another layout without calling InitPoints, so the map geometry from an earlier
    /// Init call must still be loaded.
    /// </summary>
    public void InitNewLayout(int index)
    {
        EditEnableLayout = index;
        InitMapAllUnits(UserModel.Instance.GetDefenseInfo(index));
        LoadUnitsDataList();
    }

    /// <summary>
    /// 从保存的布局数据加载地图
    /// </summary>
    public void InitSavedLayout()
    {
        // SaveLayout fills SavedDefenseInfo. Without it the current units are left as they are and
        // only an error is logged.
        if (this.SavedDefenseInfo == null)
        {
            Debug.LogError("没有保存布局信息");
            return;
        }
        // Geometry is not reloaded here, so this expects the same map to be already loaded.
        InitMapAllUnits(SavedDefenseInfo);
        LoadUnitsDataList();
    }

    /// <summary>
    /// 解锁新布局加载地图
    /// </summary>
    public void InitLevelUpLayout()
    {
        // LevelUpLayout is created by InitLayoutUnits or SaveLevelUpLayout. When it is null
        // nothing is rebuilt.
        if (this.LevelUpLayout == null)
        { 
            Debug.LogError("没有保存布局信息");
            return; 
        }
        InitMapAllUnits(LevelUpLayout);
        LoadUnitsDataList();
    }

    /// <summary>
    /// 初始化竞技场布局地图
    /// </summary>
    /// <param name="mapid">Mapid.</param>
    public void InitLayoutMap(int mapid)
    { 
    
    }

    /// <summary>
    /// 加载玩家关卡地图布局
    /// </summary>
    public void ReLoadPlayerMap()
    {
        // Replays the arguments cached by InitPlayerMap. Before that call PlayerMapID is 0 and
        // data is null, so only traps would be built.
        InitPoints(this.PlayerMapID);
        InitMapAllUnits(data);
        LoadUnitsDataList();
        //玩家的猫是特殊的 要额外设置
        DataManager.instant.loadedCat = new UnitsData();
        // LoadUnitsDataList has just reset loadedCat and loadedDoor, so the cat must be created
        // after it. It is placed at the door with direction 2 and type 101, and left uninitialised
        // when no door was registered.
        if (DataManager.instant.loadedDoor != null)
        {
            DataManager.instant.loadedCat.Init(DataManager.instant.loadedDoor.x, DataManager.instant.loadedDoor.y, 2, 101, catLevel, 0, 0, 0, catSkin);
        }
    }

    /// <summary>
    /// 初始化玩家的关卡地图范例信息
    /// </summary>
    /// <param name="mapId">Map identifier.</param>
    /// <param name="dataList">Data list.</param>
    public void InitPlayerMap(int mapId, List<BattleLayoutInfo> dataList, int catLevel, int catSkin)
    {
        // Cached so ReLoadPlayerMap can rebuild the same map later without the caller passing the
        // data again.
        this.PlayerMapID = mapId;
        this.data = dataList;
        this.catLevel = catLevel;
        this.catSkin = catSkin;

        InitPoints(mapId);
        InitMapAllUnits(dataList);
        LoadUnitsDataList();
        //玩家的猫是特殊的 要额外设置
        DataManager.instant.loadedCat = new UnitsData();
        if (DataManager.instant.loadedDoor != null)
        {
            DataManager.instant.loadedCat.Init(DataManager.instant.loadedDoor.x, DataManager.instant.loadedDoor.y, 2, 101, this.catLevel, 0, 0, 0, this.catSkin);
        }
    }

    //布局地图
    private DefenseInfo GetNewMapDefaultDefeseInfo(int mapId)
    {
        // Produces a layout for every owned element of kind Box, Door, Cat or Guard. All other
        // kinds are left out of the result.
        List<ElementDataInfo> curList = ElementModel.Instance.GetAllElements;
        List <UnitsData> curDefaultList = TSelfMapMgr.Instance.GetDefaultUnitList(mapId,DefaultUnitType.BoxAndDoor);
        List<LayoutInfo> defaultInfo = new List<LayoutInfo>();

        int curRestPoint = 0;
        for (int i = 0; i < curList.Count; i++)
        {
            switch (curList[i].type)
            {
                case UnitType.Box:
                case UnitType.Door:
                case UnitType.Cat:
                    //猫在门的位置出生
                    UnitsData info = curDefaultList.Find(a => a.type == (curList[i].type == UnitType.Cat ? 301 : curList[i].Table.actionType));
                    if (info != null)
                    {
                        defaultInfo.Add(new LayoutInfo
                        {
                            layoutid = curList[i].OnlyId,
                            x = info.x,
                            y = info.y,
                            orientation = (int)info.direction,
                        });
                    }
			else {
				Debugger.LogError(
					"UnitInfo is Null"
				);
			}
                    break;
                case UnitType.Guard:
                    // Guards are handed rest points in list order. Once the rest points run out,
                    // any further guards are logged and left out.
                    if (curRestPoint >= DataManager.instant.loadedRestPoint.Count)
                    {
                        Debug.LogError("守卫数量大于当前地图的休息点数量");
                    }
                    else
                    {
                        // A rest point packs x*100+y. For example, 1207 gives x = 12 and y = 7,
                        // the same packing that the idle checks build from x and y.
                        int pointValue = DataManager.instant.loadedRestPoint[curRestPoint];
                        defaultInfo.Add(new LayoutInfo
                        {
                            layoutid = curList[i].OnlyId,
                            x = pointValue / 100,
                            y = pointValue % 100,
                            orientation = 2,
                        });
                        curRestPoint++;
                    }
                    break;
            }            
        }
                
        // Only the layout list is filled; id and solution keep their defaults.
        DefenseInfo defaultNewInfo = new DefenseInfo()
        {
            layoutInfoList = defaultInfo
        };

        return defaultNewInfo;
    }

    /// <summary>
    /// Sums the damage of units whose type is 201 to 299 and which are not resting (isRest 0),
    /// using property "3" and setting table type 12. For example, two such guards at 10 and 13 give
    /// 23.
    /// </summary>
    public int GetCurDamagePerStep()
    { 
        int total = 0;
        for (int i = 0; i < _unitInfoList.Count; i++)
        {
            if (_unitInfoList[i].type > 200 && _unitInfoList[i].type < 300 && _unitInfoList[i].isRest == 0)
            {  
                total += GetDamageOfSkinAndLevel(_unitInfoList[i].level, _unitInfoList[i].useSkin, "3", 1);
            }
        }
        return total;
    }
    
    /// <summary>
    /// Starts from the base damage for the level, then applies the skin's percentage bonus for the
    /// given property. When no setting entry matches the level, the base damage is 0.
    /// </summary>
    public int GetDamageOfSkinAndLevel(int _level, int _skin, string property ,int type = 1)
	{
        int damage = 0;

        TCommonNumberSetting[] numbers = TCommonNumberSettingManager.Instance.GetAllItem();
        List<TCommonNumberSetting> damages = new List<TCommonNumberSetting>();

        // Selector 1 reads settings of type 12; any other value reads type 13.
        if (type == 1)
        {
            foreach (TCommonNumberSetting coun in numbers)
            {
                if (coun.type == 12)
                {
                    damages.Add(coun);
                }
            }
        }
        else
        {
            foreach (TCommonNumberSetting hit in numbers)
            {
                if (hit.type == 13)
                {
                    damages.Add(hit);
                }
            }
        }


        // There is no break, so when several entries share the level the last one wins.
        foreach (TCommonNumberSetting find in damages)
        {
            if (Convert.ToInt32(find.count) == _level)
            {
                damage = Convert.ToInt32(find.consume);
            }
        }

		TSkin skin = TSkinManager.Instance.GetItem(_skin);
		string att = skin.addAttribute;
		// A null or empty addAttribute means no bonus and the base damage is returned.
		if (att ==  null) return damage;

		if (!string.IsNullOrEmpty (att)) 
		{
			// addAttribute holds '|'-separated entries of the form property_percent. The last
			// entry that contains property followed by '_' is used.
			string[] addArray = att.Split ('|');
			string select = string.Empty;
			foreach (string ad in addArray) 
			{
				if (ad.Contains (property + "_")) 
				{
					select = ad;
				}
			}
			if (string.IsNullOrEmpty(select))
				return damage;
			string[] propertys = select.Split ('_');
			// Percent bonus, rounded up. For example, base 10 with entry "3_25" gives ceil(10 *
			// 1.25) = ceil(12.5) = 13.
			damage = Mathf.CeilToInt (damage * (1 + Convert.ToInt32 (propertys [1]) / 100f));


		}
        return damage;




	}

    #region 初始化轨道点，休息点

    /// <summary>
    /// Writes the three DataManager fields that InitMapAllUnits, GetNewMapDefaultDefeseInfo and
    /// CreateUnitsData read afterwards.
    /// </summary>
    private void InitPoints(int mapId)
    {
        DataManager.instant.loadedMapId = mapId;
        DataManager.instant.loadedRail = TSelfMapMgr.Instance.GetMapSpotIntList(mapId);
        DataManager.instant.loadedRestPoint = TSelfMapMgr.Instance.GetMapWaitSpotInitList(mapId);
    }

    #endregion


    #region 初始化地图的Unit信息

    /// <summary>
    /// The type is  editlayout !=0
    /// </summary>
    /// <param name="info">Info.</param>
    /// <param name="type">Type.</param>
    private void InitMapAllUnits(DefenseInfo info, int type = 0)
    {
        // Rebuild order is traps, then buildings, then layout units, all from the map id stored by
        // InitPoints.
        _unitInfoList.Clear();

        _unitInfoList.AddRange(TSelfMapMgr.Instance.GetDefaultUnitList(DataManager.instant.loadedMapId, DefaultUnitType.Trap));

        InitDefaultUnits(DataManager.instant.loadedMapId, DefaultUnitType.Build);

        // Type 0 means each layoutid is an element's unique id. Any other value means layoutid
        // holds an element code, which is used by the one-key unlock reply.
        if (type == 0)
        {
			InitLayoutUnits(info);
		}
		else {
			InitLayoutUnitForCodeID (info);
		}
    }

    /// <summary>
    /// Unlike the DefenseInfo overload, this adds no default buildings. Units get onlyId 0 and
    /// upgrade flag 0, with level, skin and vision taken from the entry.
    /// </summary>
    private void InitMapAllUnits(List<BattleLayoutInfo> dataList)
    {
        _unitInfoList.Clear();

        _unitInfoList.AddRange(TSelfMapMgr.Instance.GetDefaultUnitList(DataManager.instant.loadedMapId, DefaultUnitType.Trap));

        // A null or empty list leaves the map with its traps only.
        if (dataList == null || dataList.Count == 0)
        {
            return;
        }

        UnitsData unitInfo = null;
        BattleLayoutInfo layoutInfo = null;
        int idle = 0;
        TElement ele = null;
        for (int p_i = 0; p_i < dataList.Count; p_i++)
        {
            layoutInfo = dataList[p_i];
            //根据code获取表格数据
            ele = TElementManager.Instance.GetItem(layoutInfo.code);
            // Codes missing from the element table are skipped without logging.
            if (ele == null)
            {
                continue;
            }

            unitInfo = new UnitsData();
            // A unit counts as idle (1) when its tile is a rest point. For example, x 12 and y 7
            // are checked as 1207.
            idle = DataManager.instant.loadedRestPoint.Contains(layoutInfo.x * 100 + layoutInfo.y) ? 1 : 0;
            bool isVision = dataList[p_i].isVision == 1;
            unitInfo.Init(layoutInfo.x,
                layoutInfo.y,
                layoutInfo.orientation,
                ele.actionType,
                layoutInfo.lv,
                0,
                idle,
                0,
                layoutInfo.skin,
            isVision);

            _unitInfoList.Add(unitInfo);
        }
    }

    private void InitLayoutUnits(DefenseInfo defenseInfo)
    {
		// Entries are resolved by unique id through ElementModel, and each match is added to
		// _unitInfoList by CreateUnitsData.
		if (defenseInfo != null) 
		{
			List<LayoutInfo> layoutInfList = defenseInfo.layoutInfoList;
            
			if (layoutInfList == null || layoutInfList.Count == 0) {
				return;
			}
            
			ElementDataInfo info = null;
			UnitsData _unitInfo = null;
			LayoutInfo _layoutInfo = null;
			// When LevelUpLayout itself is being loaded it is kept; any other source replaces it
			// with a new object.
			if (this.LevelUpLayout != defenseInfo)
				this.LevelUpLayout = new DefenseInfo ();
			for (int i = 0; i < layoutInfList.Count; i++) 
			{
				_layoutInfo = layoutInfList [i];
				//根据id去查找对应的information
				info = ElementModel.Instance.GetElementInfoById (layoutInfList [i].layoutid);
				if (info != null) 
				{
					// The returned unit is only used for the log line, because CreateUnitsData has
					// already appended it to _unitInfoList.
					_unitInfo = CreateUnitsData (info, layoutInfList [i]);


					Debugger.LogWarnning.Invoke("ID ==>"+_unitInfo.type);
				}
				else {
					Debug.LogError ("布局元素在元素列表中不存在");
				}
			}
			// Assigns the same list reference, not a copy, so LevelUpLayout shares its entries
			// with the loaded DefenseInfo until SaveLevelUpLayout replaces the list.
			this.LevelUpLayout.layoutInfoList = layoutInfList;
		}
		else 
		{
			Debugger.LogError.Invoke("DefenseInfo is Null");
		
		}

    }
    

	/// <summary>
	/// Each layoutid is read as an element code, mapped to that element's OnlyId, and then resolved
	/// by id, like InitLayoutUnits. Unlike InitLayoutUnits, it leaves LevelUpLayout untouched.
	/// </summary>
	private void InitLayoutUnitForCodeID(DefenseInfo defenseInfo)
    {
		List<LayoutInfo> layoutInfList = defenseInfo.layoutInfoList;

        if (layoutInfList == null || layoutInfList.Count == 0)
        {
            return;
        }

        ElementDataInfo info = null;
        UnitsData _unitInfo = null;
        LayoutInfo _layoutInfo = null;
        for (int i = 0; i < layoutInfList.Count; i++)
        {
            _layoutInfo = layoutInfList[i];
            //根据id去查找对应的information
			ElementDataInfo tempInfo = ElementModel.Instance.GetElementInfoByCode((int)layoutInfList[i].layoutid);
			if (tempInfo == null)
			{
				Debug.LogError("布局元素在元素列表中不存在~~~!!!");
				continue;
			}
			long id = tempInfo.OnlyId;
            info = ElementModel.Instance.GetElementInfoById(id);
            if (info != null)
            {
                _unitInfo = CreateUnitsData(info, layoutInfList[i]);
            }
            else
            {
                Debug.LogError("布局元素在元素列表中不存在~~~!!!");
            }
        }
    }

    #endregion


    #region 保存，布局改变

    /// <summary>
    /// 布局改变，然会解锁布局
    /// </summary>
    public void InitChangeLayout()
    {
        // Restores the snapshot taken by SaveChangeLayout, without reloading map geometry.
        if (this.ChangedDefenInfo == null)
        {
            Debug.LogError("没有保存布局信息");
            return;
        }
        InitMapAllUnits(ChangedDefenInfo);
        LoadUnitsDataList();
    }

    /// <summary>
    /// 保存解锁布局信息
    /// </summary>
    public void SaveChangeLayout()
    {
        // The snapshot takes its id from the currently enabled layout, but its entries come from
        // the layout at EditEnableLayout.
        this.ChangedDefenInfo = new DefenseInfo();
        this.ChangedDefenInfo.id = UserModel.Instance.CurEnableLayout;
        Dictionary<long, LayoutInfo> savedMapData = new Dictionary<long, LayoutInfo>();
        List<LayoutInfo> layList = UserModel.Instance.GetDefenseInfo(MapModel.Instance.EditEnableLayout).layoutInfoList;
        LayoutInfo temp = null;
        for (int i = 0; i < layList.Count; i++)
        {
            temp = new LayoutInfo();
            temp.layoutid = layList[i].layoutid;
            temp.x = layList[i].x;
            temp.y = layList[i].y;
            temp.isBattle = layList[i].isBattle;
            temp.orientation = layList[i].orientation;
            // Dictionary.Add throws ArgumentException if two entries share a layoutid.
            savedMapData.Add(temp.layoutid, temp);
        }
        // Units on the board overwrite position and orientation and are marked isBattle 1. Entries
        // with no live unit keep their saved values, and live units with no entry are ignored.
        foreach (UnitsData curInfo in DataManager.instant.currentUnitsData.Values)
        {
            if (savedMapData.ContainsKey(curInfo.onlyId))
            {
                savedMapData[curInfo.onlyId].x = curInfo.x;
                savedMapData[curInfo.onlyId].y = curInfo.y;
                savedMapData[curInfo.onlyId].orientation = curInfo.direction;
                savedMapData[curInfo.onlyId].isBattle = 1;
            }
        }
        // Resting units are applied second, so a unit found in both dictionaries ends up with
        // isBattle 0.
        foreach (UnitsData restUnit in DataManager.instant.currentRestUnitsData.Values)
        {
            if (savedMapData.ContainsKey(restUnit.onlyId))
            {
                savedMapData[restUnit.onlyId].x = restUnit.x;
                savedMapData[restUnit.onlyId].y = restUnit.y;
                savedMapData[restUnit.onlyId].orientation = restUnit.direction;
                savedMapData[restUnit.onlyId].isBattle = 0;
            }
        }

        // The new list follows the dictionary's enumeration order.
        ChangedDefenInfo.layoutInfoList = new List<LayoutInfo>(savedMapData.Values);
    }

    /// <summary>
    /// 保存解锁布局信息
    /// </summary>
    public void SaveLevelUpLayout()
    {
        // Uses the same merge as SaveChangeLayout, but the base is LevelUpLayout's own list, so
        // LevelUpLayout must already exist. Assigning a fresh list at the end stops it sharing
        // entries with the DefenseInfo it was loaded from.
        Dictionary<long, LayoutInfo> savedMapData = new Dictionary<long, LayoutInfo>();
        List<LayoutInfo> layList = this.LevelUpLayout.layoutInfoList;
        LayoutInfo temp = null;
        for (int i = 0; i < layList.Count; i++)
        {
            temp = new LayoutInfo();
            temp.layoutid = layList[i].layoutid;
            temp.x = layList[i].x;
            temp.y = layList[i].y;
            temp.isBattle = layList[i].isBattle;
            temp.orientation = layList[i].orientation;
            savedMapData.Add(temp.layoutid, temp);
        }
        foreach (UnitsData curInfo in DataManager.instant.currentUnitsData.Values)
        {
            if (savedMapData.ContainsKey(curInfo.onlyId))
            {
                savedMapData[curInfo.onlyId].x = curInfo.x;
                savedMapData[curInfo.onlyId].y = curInfo.y;
                savedMapData[curInfo.onlyId].orientation = curInfo.direction;
                savedMapData[curInfo.onlyId].isBattle = 1;
            }
        }
        foreach (UnitsData restUnit in DataManager.instant.currentRestUnitsData.Values)
        {
            if (savedMapData.ContainsKey(restUnit.onlyId))
            {
                savedMapData[restUnit.onlyId].x = restUnit.x;
                savedMapData[restUnit.onlyId].y = restUnit.y;
                savedMapData[restUnit.onlyId].orientation = restUnit.direction;
                savedMapData[restUnit.onlyId].isBattle = 0;
            }
        }

        this.LevelUpLayout.layoutInfoList = new List<LayoutInfo>(savedMapData.Values);
    }

    /// <summary>
    /// 保存默认模型，用于修改以后还原布局信息
    /// </summary>
    public void SaveLayout(int mapIndex)
    {
        // Snapshots the layout at mapIndex, merged with the live positions, so InitSavedLayout can
        // restore it after edits.
        this.SavedDefenseInfo = new DefenseInfo();
        Dictionary<long, LayoutInfo> savedMapData = new Dictionary<long, LayoutInfo>();
        List<LayoutInfo> layList = UserModel.Instance.GetDefenseInfo(mapIndex).layoutInfoList;
        LayoutInfo temp = null;
        for (int i = 0; i < layList.Count; i++)
        {
            temp = new LayoutInfo();
            temp.layoutid = layList[i].layoutid;
            temp.x = layList[i].x;
            temp.y = layList[i].y;
            temp.isBattle = layList[i].isBattle;
            temp.orientation = layList[i].orientation;
            savedMapData.Add(temp.layoutid, temp);
        }

        foreach (UnitsData curInfo in DataManager.instant.currentUnitsData.Values)
        {
            if (savedMapData.ContainsKey(curInfo.onlyId))
            {
                savedMapData[curInfo.onlyId].x = curInfo.x;
                savedMapData[curInfo.onlyId].y = curInfo.y;
                savedMapData[curInfo.onlyId].isBattle = 1;
                savedMapData[curInfo.onlyId].orientation = curInfo.direction;
               
            }
        }
        foreach (UnitsData restUnit in DataManager.instant.currentRestUnitsData.Values)
        {
            if (savedMapData.ContainsKey(restUnit.onlyId))
            {
                savedMapData[restUnit.onlyId].x = restUnit.x;
                savedMapData[restUnit.onlyId].y = restUnit.y;
                savedMapData[restUnit.onlyId].isBattle = 0;
                savedMapData[restUnit.onlyId].orientation = restUnit.direction;
            }
        }
        // The id is the mapIndex argument, unlike SaveChangeLayout, which stores CurEnableLayout.
        SavedDefenseInfo.id = mapIndex;
        SavedDefenseInfo.layoutInfoList = new List<LayoutInfo>(savedMapData.Values);
    }

    /// <summary>
    /// 保存攻略步骤
    /// </summary>
    public void SaveSulution(List<int> steps)
    {
        // Steps are attached only when a snapshot exists; otherwise they are dropped silently.
        if (SavedDefenseInfo != null)
        {
            SavedDefenseInfo.solution = steps;
        }
    }

    /// <summary>
    /// 保存攻略步骤
    /// </summary>
    public void SaveLevelUp(List<int> step)
    {
        // Same rule for the level-up snapshot: with no LevelUpLayout the steps are discarded.
        if (LevelUpLayout != null)
        {
            LevelUpLayout.solution = step;
        }
    }

    /// <summary>
    /// 保存攻略步骤
    /// </summary>
    public void SaveChange(List<int> step)
    {
        // Same rule for the changed-layout snapshot.
        if (this.ChangedDefenInfo != null)
        {
			this.ChangedDefenInfo.solution = step;
        }
    }
    #endregion

    #region 开始战斗设置关卡
    /// <summary>
    ///计算剩余守卫数能打死一个食物的次数
    /// </summary>
    /// <returns>The restart and continue.</returns>
    public int GetRestartAndContinue()
    {
        // Returns the highest damage among the loaded guards for property "2", read from setting
        // table type 13. It returns 0 when there are no guards.
        int maxDamage = 0;
        if (DataManager.instant.loadedGards.Count < 1)
        {
            return 0;
        }
         
        foreach (UnitsData gard in DataManager.instant.loadedGards)
        {
            int temp = CalcMaxDamage(gard.level, gard.useSkin,"2");
            if (temp > maxDamage)
            {
                maxDamage = temp;
            }
        }
        return maxDamage;
    }

    /// <summary>
    /// Fixes the table selector at 2, so the base damage always comes from settings of type 13.
    /// </summary>
    public int CalcMaxDamage(int lv, int skin, string property)
    {
        return this.GetDamageOfSkinAndLevel(lv, skin, property, 2);
    }
    #endregion

    #region 初始化默认建筑
    /// <summary>
    /// 加载预先配置的建筑及陷阱信息
    /// </summary>
    /// <param name="mapId">Map identifier.</param>
    /// <param name="type">Type.</param>
    private void InitDefaultUnits(int mapId, DefaultUnitType type)
    {
        // Fills each default unit with level, upgrade flag, onlyId and skin from the owned element
        // whose actionType matches, then appends the list to _unitInfoList.
        List<UnitsData> curBuilds = TSelfMapMgr.Instance.GetDefaultUnitList(mapId, type);

        ElementDataInfo info = null;
        //1.布局数据处理，根据布局数据中的code在elementInfo中找到对应信息
        for (int i = curBuilds.Count - 1; i >= 0; i--)
        {
            info = ElementModel.Instance.GetElementInfoByActionType(curBuilds[i].type);
            if (info == null)
            {
                Debug.LogError("没找到建筑， type = " + curBuilds[i].type);
                curBuilds.RemoveAt(i);
            }
            else
            {
                curBuilds[i].Init(curBuilds[i].x,
                                   curBuilds[i].y,
                                   curBuilds[i].direction,
                                   curBuilds[i].type,
                                   info.Level,
                                   info.IsUpgrade ? 1 : 0,
                                   0,
                                   info.OnlyId,
                                   info.DataMsg.useSkin);
            }
        }

        _unitInfoList.AddRange(curBuilds);
    }
    #endregion

    #region 创建元素的数据模型，用于数据处理
    /// <summary>
    /// Returns null, without touching the list, when either argument is null. Otherwise the new
    /// unit is appended to _unitInfoList, including when it is called outside an Init chain, as
    /// OnRetCreateGuard does.
    /// </summary>
    public UnitsData CreateUnitsData(ElementDataInfo elementInfo, LayoutInfo layoutInfo, bool isLevelUp = false)
    {
        if (elementInfo == null || layoutInfo == null)
        {
            return null;
        }

        UnitsData _unitInfo = new UnitsData();

        int idle = DataManager.instant.loadedRestPoint.Contains(layoutInfo.x * 100 + layoutInfo.y) ? 1 : 0;//是否在等待点

        _unitInfo.Init(layoutInfo.x,
                        layoutInfo.y,
                        layoutInfo.orientation,
                        elementInfo.Table.actionType,
                        elementInfo.Level,
                        elementInfo.IsUpgrade ? 1 : 0,
                        idle,
                        elementInfo.OnlyId,
                        elementInfo.UseSkin,
                        elementInfo.IsVision);

        _unitInfoList.Add(_unitInfo);

        return _unitInfo;
    }


    #endregion    

    #region 通讯相关
    /// <summary>
    /// 购买守卫信息返回
    /// </summary>
    /// <param name="msg"></param>
    public void OnRetCreateGuard(ElementInfo msg, bool update = false)
    {
        // Finds the enabled layout's entry whose layoutid equals the element id and builds its
        // unit. update true refreshes the guard's skin, otherwise a new guard is created. The
        // matching entry in currentUnitsData is then replaced by onlyId.
        UnitsData unitData = null;
        List<LayoutInfo> layList = UserModel.Instance.GetDefenseInfo(UserModel.Instance.CurEnableLayout).layoutInfoList;
        for (int i = 0; i < layList.Count; i++)
        {
            if (layList[i].layoutid == msg.id)
            {
				unitData = CreateUnitsData (ElementModel.Instance.GetElementInfoById (msg.id), layList [i],false);

                break;
            }
        }

        if (unitData != null)
        {
            if (update)
            {
                HomeMode.instant.UpdataGuadSkin(unitData);             
            }
            else
            {
               
                HomeMode.instant.OnCreateGuard(unitData);
                
            }

            Units curUnit = null;

            foreach (var entry in DataManager.instant.currentUnitsData)
            {
                if (entry.Value.onlyId == unitData.onlyId)
                {
                    curUnit = entry.Key;
                    break;
                }
            }

            if (curUnit != null)
            {
                DataManager.instant.currentUnitsData[curUnit] = unitData;
            }
        }
        else if (update)
        {            
            //修改Unit皮肤
            //1.看看是不是猫
            ElementDataInfo elementData = ElementModel.Instance.GetElementInfoById(msg.id);
            if (elementData == null)
            {
                return;
            }
            if (elementData.type == UnitType.Cat)
            {
                ModeManager.instant.currentMode.UpdateCat(msg.id,msg.useSkin);
            }
            else
            {
                UpdataBuildSkin(DataManager.instant.loadedMapId,DefaultUnitType.Build,msg);
            }
        }
        else
        {
            Debugger.Log.Invoke("购买守卫：布局curList中的 unitInfo 类型 为空");
        }
    }

    /// <summary>
    /// Every default unit of the given kind whose type matches the element's actionType takes the
    /// message's skin, id and level, and is passed to HomeMode to redraw.
    /// </summary>
    public void UpdataBuildSkin(int mapId,DefaultUnitType type, ElementInfo msg)
    {
        List<UnitsData> curBuilds = TSelfMapMgr.Instance.GetDefaultUnitList(mapId, type);
        TElement item = TElementManager.Instance.GetItem(msg.code);
        ElementDataInfo info = null;
        for (int i = curBuilds.Count - 1; i >= 0; i--)
        {
            if (curBuilds[i].type == item.actionType)
            {
                curBuilds[i].useSkin = msg.useSkin;
                curBuilds[i].onlyId = msg.id;
                curBuilds[i].level = msg.lv;
                HomeMode.instant.UpdataBuildSkin(curBuilds[i],item.actionType);
            }
        }
    }


    /// <summary>
    /// 购买布局一键解锁返回
    /// </summary>
    /// <param name="msg"></param>
    public void OnRetOnekeyLayout(GC_OnekeyLayout_Msg msg)
    { 
        //这个时候关卡数据中已经包含了一键解锁的数据了
        MapModel.Instance.EditEnableLayout = msg.defenseInfoList.id;//开启的布局编号
        // The reply's DefenseInfo is loaded with the default type 0, so its layoutids are read as
        // unique ids. InitPoints is not called, so map geometry must already be loaded.
        InitMapAllUnits(msg.defenseInfoList);

        LoadUnitsDataList();
    }

    /// <summary>
    /// 一键解锁的返回
    /// </summary>
    /// <param name="info"></param>
    public void OnRetOneKeyLayout(DefenseInfo info)
    {
        // Type 1 makes InitMapAllUnits read every layoutid as an element code rather than an id.
        InitMapAllUnits(info, 1);

        LoadUnitsDataList();
    }
    /// <summary>
    /// 建筑升级完成
    /// </summary>
    /// <param name="info"></param>
    public void OnRetUpgradeFinish(ElementInfo info)
    {
        // Clears the upgrade flag on the first unit whose onlyId matches. Nothing changes when no
        // unit matches.
        UnitsData build = _unitInfoList.Find(a => a.onlyId == info.id);
        if (build != null)
        {
            build.isUpdate = 0;
        }
    }
    #endregion


    /// <summary>
    /// Written by SaveLayout and read by InitSavedLayout and SaveSulution.
    /// </summary>
    public DefenseInfo SavedDefenseInfo { get; set; }

    /// <summary>
    /// After this, InitSavedLayout, InitLevelUpLayout and InitChangeLayout only log errors, and the
    /// solution savers do nothing.
    /// </summary>
    public void ClearDefense()
    {
        SavedDefenseInfo = null;
		LevelUpLayout = null;
        ChangedDefenInfo = null;
    }

    /// <summary>
    /// Every loaded slot and list is reset first, so units from a previous map cannot linger. Each
    /// unit is then registered, the local data is attached, and the callback runs synchronously at
    /// the end.
    /// </summary>
    public void LoadUnitsDataList(Action callbacl = null)
    {
        DataManager.instant.loadedBox = null;
        DataManager.instant.loadedCat = null;
        DataManager.instant.loadedDoor = null;
        DataManager.instant.loadedGoldCreater = null;
        DataManager.instant.loadedHomeStoneCreater = null;
        DataManager.instant.loadedHomeStoneSaver = null;
        DataManager.instant.loadedTotem = null;
        DataManager.instant.homeGardNum = 0;
        DataManager.instant.loadedGards = new List<UnitsData>();
        DataManager.instant.loadedItem = new List<UnitsData>();
        DataManager.instant.loadedBuilds = new List<UnitsData>();
        DataManager.instant.loadedWaitGards = new List<UnitsData>();

        for (int i = 0; i < _unitInfoList.Count; i++)
        {
            DataManager.instant.AddUnitToDataManager(_unitInfoList[i], true);
        }

        DataManager.instant.homeLocalData = UserModel.Instance.GetLocalData();

        if (callbacl!=null)
        {
            callbacl();
        }
    }
}
