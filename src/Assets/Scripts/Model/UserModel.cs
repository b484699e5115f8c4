/*
 * Keeps the signed-in player's account state as one server role message in _srvMsg and exposes
 * most of its fields as read-only properties. The OnRet*, Update* and On* handlers receive later
 * server replies and patch parts of that message in place. Several of them dispatch
 * Game_Account_Update so that listeners can refresh. OnRetParseRoleMsg has to run first, because
 * almost every member reads _srvMsg, and it also rebuilds the shield dictionary that is kept
 * beside the message. Capacities, layouts and element lookups come from ElementModel, MapModel,
 * CultivateModel and the table managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class UserModel : Singleton<UserModel>
{
    /// <summary>
    /// 当前地图id
    /// </summary>
    private int _curMapid;
    /// <summary>
    /// 是否需要强制布局
    /// </summary>
    private bool needForceLayout = false;
    /// <summary>
    /// Cache behind CurLanguage. While it equals LanguageType.NONE, the getter loads it again from
    /// saved language data.
    /// </summary>
    private LanguageType _curLanguage;

    /// <summary>
    /// These pass-through properties give whatever the last stored role message holds, so they only
    /// make sense after OnRetParseRoleMsg.
    /// </summary>
    public string Name
    {
        get { return _srvMsg.name; }
    }

    public long UserId
    {
        get { return _srvMsg.uid; }
    }

    public int Cup
    {
        get { return _srvMsg.cup; }
    }

    public int MapLevel
    {
        get { return _srvMsg.maplv; }
    }

    public int SystemGold
    {
        get { return _srvMsg.systemgold; }
    }

    public int GrowGold
    {
        get { return _srvMsg.growupgold; }
    }

    public int GrowStone
    {
        get { return _srvMsg.stone; }
    }

    public int WorkerNums
    {
        // This is the total worker count (maxThread), not the free count.
        // GetAccountTypeNum(AccountType.Worker) subtracts useThread to get the free count.
        get { return _srvMsg.maxThread; }
    }

    public long BattleId
    {
        get { return _srvMsg.battleId; }
    }

	//金币是否达到上限
    public bool IsGoldFull
    {
        // Uses >=, so reaching the capacity exactly counts as full. For example, 5000 gold against
        // a capacity of 5000 returns true.
        get { return this.GrowGold >= ElementModel.Instance.GoldCapacity; }
    }
	//石头是否达到上限
    public bool IsStoneFull
    {
        get { return this.GrowStone >= ElementModel.Instance.StoneCapacity; }
    }

    public int MapId
    {
        get
        {
            return _srvMsg.mapid;
        }
    }

    public GC_Loading_Role_Msg UserInfo
    {
        get
        {
            return _srvMsg;
        }
    }

    private GC_Loading_Role_Msg _srvMsg;
    /// <summary>
    /// 当前采集的金币数量
    /// </summary>
    public int CollectedGold
    {
        // Set only by OnRetCollectRes. It holds the count from the latest collect reply, not a
        // running total.
        get;
        private set;
    }
    /// <summary>
    /// 当前采集的石头数量
    /// </summary>
    public int CollectedStone
    {
        get;
        private set;
    }
    /// <summary>
    /// 游戏开始时间
    /// </summary>
    public DateTime GameStartTime
    {
        // Set together with SrvNowTime in OnRetSysTimeUpdate, so the two properties pair the local
        // clock reading with the server time received at that moment.
        get;
        private set;
    }
    /// <summary>
    /// 后端给的时间
    /// </summary>
    public long SrvNowTime
    {
        get;
        private set;
    }


    /// <summary>
    /// 头像地址
    /// </summary>
    public string Image
    {
        get { return _srvMsg.image; }
    }

    /// <summary>
    /// 护盾
    /// </summary>
    public long ShieldTime
    { get { return _srvMsg.shieldTime; } }

    public long douleCardTime
    {
        // Returns the end time of the double card, not a duration.
        get { return _srvMsg.doubleCardEndTime; }
    }

    /// <summary>
    /// 已使用的替换魂灵次数
    /// </summary>
    public int ReplaceCount
    {
        get
        {
            return _srvMsg.replaceElementCount;
        }
    }

    /// <summary>
    /// 当前启用的布局,考虑到有自动布局功能，所以此id不代表方案id
    /// </summary>
    public int CurEnableLayout
    {
        get
        {
            return _srvMsg.layout;
        }
    }

    /// <summary>
    /// 强制布局否
    /// </summary>
    public bool NeedForceLayout
    {
        // Any nonzero status reads as true. The setter ignores the assigned value and always
        // writes 0, so any assignment makes the getter return false afterwards.
        get { return _srvMsg.mandatoryLayoutStatus == 0 ? false : true; }
        set
        {
            _srvMsg.mandatoryLayoutStatus = 0;
        }
    }

    /// <summary>
    /// 当前的语言类型
    /// </summary>
    public LanguageType CurLanguage
    {
        get
        {
            // Lazy load: the saved language is read only once, and a null result falls back to
            // GameConst.DefaultLanguage. Either result is cached for later calls.
            if(_curLanguage == LanguageType.NONE)
            {
                LanguageData data = UtilsTools.Instance.ReadLanguageData();
                _curLanguage = data != null ? data.type : GameConst.DefaultLanguage;
            }
            return _curLanguage;
        }
        set
        {
            _curLanguage = value;
        }
    }

    /// <summary>
    /// 当前的存储引导
    /// </summary>
    public int CurGuideState
    {
        get { return _srvMsg.guideState; }
    }

    public bool IsBuyBlueElves
    {
        // Only the stored value 1 reads as true, and any other number reads as false. The setter
        // writes only 1 or 0.
        get { return _srvMsg.buyBlueElves == 1; }
        set { _srvMsg.buyBlueElves = value ? 1 : 0; }
    }

    /// <summary>
    /// 初始化一些数据
    /// </summary>
    private void InitInfo()
    {
        // Called from OnRetParseRoleMsg after the shield dictionary has been reset. It fills the
        // shields, syncs the guide step to the loaded guideState, and raises the Log red point
        // when noteRedPoint is 1.
        InitShieldInfos();
        GuideModel.Instance.updataStep(_srvMsg.guideState);
        if (_srvMsg.noteRedPoint == 1)
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.Log);
    }

    public void SetMapID(int mapid)
    {
        _srvMsg.mapid = mapid;
    }

    /// <summary>
    /// 护盾信息字典
    /// </summary>
    private Dictionary<ShieldType, BuyItemInfo> _shieldInfoDic = new Dictionary<ShieldType, BuyItemInfo>();

    /// <summary>
    /// 初始化护盾信息
    /// </summary>
    private void InitShieldInfos()
    {
        // Keys each purchase record by its code cast to ShieldType. If a code appears twice, the
        // first record is kept and the duplicate only logs an error.
        List<BuyItemInfo> infoList = _srvMsg.buyItemInfoList;
        for (int i = 0; i < infoList.Count; i++)
        {
            if (!_shieldInfoDic.ContainsKey((ShieldType)infoList[i].code))
            {
                _shieldInfoDic.Add((ShieldType)infoList[i].code, infoList[i]);
            }
            else
            {
                Debug.LogError("护盾类型重复");
            }
        }
    }

    /// <summary>
    /// 类型护盾信息
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public BuyItemInfo GetBuyItemInfo(int code)
    {
        BuyItemInfo info = null;
        // TryGetValue leaves info as null when the code has no record, so callers get null for
        // unknown shield types.
        _shieldInfoDic.TryGetValue((ShieldType)code, out info);
        return info;
    }

    public DefenseInfo GetDefenseInfo(int index)
    {
        // Only indices 0 to 3 are accepted. Inside that range the list is searched by each entry's
        // id, not by position, so index 2 returns the entry whose id is 2 wherever it sits. If no
        // id matches, it logs and returns null.
        if (index < 0 || index > 3)
        {
            Debug.LogError( "不存在该布局");
            return null;
        }
        for (int i = 0; i < _srvMsg.defenseInfoList.Count; i++)
        {
            if (_srvMsg.defenseInfoList[i].id == index)
            {
                return _srvMsg.defenseInfoList[i];
            }
        }
        Debugger.LogError.Invoke("不存在该布局" + index);
        return null;
    }

    /// <summary>
    /// 护盾上次购买时间
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public long GetShildLastBuyTime(ShieldType type)
    {
        // Returns 0 when no purchase record exists for the type.
        if (_shieldInfoDic.ContainsKey(type))
            return _shieldInfoDic[type].lastBuyTime;
        return 0;
    }


    public void OnResult()
    {
        
    }

    public void OnRetParseRoleMsg(GC_Loading_Role_Msg msg)
    {
        // Replaces the whole snapshot. _curMapid takes msg.lv, not mapid, and is read later by
        // OnRetFinishAdvanceMap. The dictionary is recreated before InitInfo so that shield
        // records from an earlier load don't survive.
        _srvMsg = msg;
        _curMapid = msg.lv;
        _shieldInfoDic = new Dictionary<ShieldType, BuyItemInfo>();
        InitInfo();
    }

    /// <summary>
    /// 收集资源返回
    /// </summary>
    /// <param name="msg"></param>
    public void OnRetCollectRes(GC_CollectResources_Msg msg, CollectResType type)
    {
        // An unknown element id makes the method return early, leaving the collected counts
        // unchanged.
        ElementDataInfo elementInfo = ElementModel.Instance.GetElementInfoById(msg.elementInfo.id);
        if (elementInfo == null)
            return;

        // The count overwrites the previous value and is not added to it. Types other than
        // GrowGold and GrowStone still update the element info below.
        int collectCount = msg.count;
        if (type == CollectResType.GrowGold)
        {
            CollectedGold = collectCount;
        }
        else if (type == CollectResType.GrowStone)
        {
            CollectedStone = collectCount;
        }

        // 更新魂灵资源时间点
        elementInfo.UpdateMsg(msg.elementInfo);
    }

    /// <summary>
    /// 更新账户信息
    /// </summary>
    /// <param name="msg"></param>
    public void UpdateDataByServer(GC_UpdateAtt_Msg msg)
    {
        // Copies a fixed set of account fields from the update and leaves the others untouched,
        // then notifies listeners.
        _srvMsg.shieldTime = msg.shieldTime;
        _srvMsg.useThread = msg.useThread;
        _srvMsg.maxThread = msg.maxThread;
        _srvMsg.replaceElementCount = msg.replaceElementCount;
        _srvMsg.yellowStartTime = msg.yellowStartTime;
        _srvMsg.yellowEndTime = msg.yellowEndTime;
        _srvMsg.violetStartTime = msg.violetStartTime;
        _srvMsg.violetEndTime = msg.violetEndTime;
        _srvMsg.doubleCard = msg.doubleCard;
        _srvMsg.doubleCardEndTime = msg.doubleCardEndTime;
        EventDispatcher.Instance.DispatchEvent(new GameEvent(GameEvent.Game_Account_Update, null));
    }

    public void OnRetSysTimeUpdate(GC_System_Time_Msg msg)
    {
        // Uses local wall-clock time, not the server clock.
        GameStartTime = DateTime.Now;
        SrvNowTime = msg.time;
    }

    public void OnRetItemUpdate(GC_UpdateItemInfoList_Msg msg)
    {
        List<UpdateItemInfo> infoList = msg.UpdateItemInfoList;
        // A null or empty item list returns before anything else, so the history fields below are
        // not copied and no update event is sent.
        if (infoList == null || infoList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < infoList.Count; i++)
        {
            UpdateItem(infoList[i]);
        }
        _srvMsg.maxCup = msg.maxCup;
        _srvMsg.swipeGold = msg.swipeGold;
        _srvMsg.defendNum = msg.defendNum;
        _srvMsg.defendSuccess = msg.defendSuccess;
        EventDispatcher.Instance.DispatchEvent(new GameEvent(GameEvent.Game_Account_Update, null));
    }

    IEnumerator DelaySend(int num)
    {
        // Waits num seconds before raising the account update event. The wait only takes effect
        // when this runs as a Unity coroutine.
        yield return new WaitForSeconds(num);
        EventDispatcher.Instance.DispatchEvent(new GameEvent(GameEvent.Game_Account_Update, null));
    }

    /// <summary>
    /// 切换布局
    /// </summary>
    /// <param name="id"></param>
    public void OnRetEnableLayout(int id)
    {
        _srvMsg.layout = id;
    }

    /// <summary>
    /// 保存布局,
    /// </summary>
    /// <param name="mapId"></param>
    public void OnRetSaveLayout(int mapId)
    {
        // This has to be computed before mapid is overwritten on the next line. A save for a map
        // other than the current one is treated as a level-up save.
        bool fromLevelUp = MapId != mapId; //是否是升级时的更新

        _srvMsg.mapid = mapId;
        DefenseInfo info = null;//要保存到本地文件的布局
        // When the view was opened from Cultivate, the edited layout (ChangedDefenInfo) is used
        // and openFrom is reset to other. Without that reset, the next save would also use the
        // edited layout instead of SavedDefenseInfo.
        if (CultivateModel.Instance.openFrom == CheckViewOpenFrom.Cultivate)
        {
            info = MapModel.Instance.ChangedDefenInfo;          // 当前编辑的布局id
            _srvMsg.layout = MapModel.Instance.ChangedDefenInfo.id;          // 当前编辑的布局id
            CultivateModel.Instance.openFrom = CheckViewOpenFrom.other;
        }
        else
        {
            info = MapModel.Instance.SavedDefenseInfo;
            _srvMsg.layout = MapModel.Instance.SavedDefenseInfo.id;
        }
        //更新本地布局
        for (int i = 0; i < _srvMsg.defenseInfoList.Count; i++)
        {
            // On a level-up save every defense entry receives the saved layout. Otherwise only the
            // entry with the same id does. New list objects are built so that adding to or
            // removing from the source lists does not change the stored entries.
            if (fromLevelUp || _srvMsg.defenseInfoList[i].id == info.id)
            {
                _srvMsg.defenseInfoList[i].layoutInfoList = new List<LayoutInfo>(info.layoutInfoList);
                _srvMsg.defenseInfoList[i].solution = new List<int>(info.solution);
            }
        }
    }

    /// <summary>
    /// 购买护盾回应
    /// </summary>
    /// <param name="msg"></param>
    public void OnRetBuyShield(GC_BuyShield_Msg msg)
    {
        // The indexer adds a new shield record or replaces an existing one for that code.
        _shieldInfoDic[(ShieldType)msg.buyItemInfo.code] = msg.buyItemInfo;
    }

    public void OnRetBuyRes(int buyType)
    {
        // Handles only buyType 3 (yellow) and 4 (violet). Any other value changes nothing but
        // still raises the update event at the end.
        switch (buyType)
        {
            case 3://购买黄金灵气时间
                long timeGold = 0;
                // If the constant-table value doesn't parse, TryParse leaves the duration at 0, so
                // a purchase sets or leaves the end time equal to its current value.
                long.TryParse(TCommonConstantHorizManager.Instance.GetItem(23).value, out timeGold);
                // When start and end are both 0, the purchase is the first one and runs from the
                // last known server time. An active period (start > 0 and end > start) is extended
                // from its current end, for example end 1000 plus duration 3600 gives 4600. Any
                // other combination only logs an error.
                if (_srvMsg.yellowStartTime == 0 && _srvMsg.yellowEndTime == 0)
                {
                    _srvMsg.yellowStartTime = TimeUtility.LastSrvTimeNow();
                    _srvMsg.yellowEndTime = _srvMsg.yellowStartTime + timeGold;
                }
                else if (_srvMsg.yellowStartTime > 0 && _srvMsg.yellowEndTime > _srvMsg.yellowStartTime)
                {
                    _srvMsg.yellowEndTime = _srvMsg.yellowEndTime + timeGold;
                }

                else
                {
                    Debug.LogError("后端给的时间错了");
                }
                break;
            case 4://购买紫色灵气时间
                long timeCup = 0;
                long.TryParse(TCommonConstantHorizManager.Instance.GetItem(24).value, out timeCup);
                // Same three cases as the yellow branch, using constant-table entry 24 for the
                // duration.
                if (_srvMsg.violetStartTime == 0 && _srvMsg.violetEndTime == 0)
                {
                    //第一次购买
                    _srvMsg.violetStartTime = TimeUtility.LastSrvTimeNow();
                    _srvMsg.violetEndTime = _srvMsg.violetStartTime + timeCup;
                }
                else if (_srvMsg.violetStartTime > 0 && _srvMsg.violetEndTime > _srvMsg.violetStartTime)
                {
                    _srvMsg.violetEndTime = _srvMsg.violetEndTime + timeCup;
                }

                else
                {
                    Debug.LogError("后端给的时间错了");
                }
                break;
            default:
                break;
        }
        EventDispatcher.Instance.DispatchEvent(new GameEvent(GameEvent.Game_Account_Update, null));
    }

    /// <summary>
    /// 完成进阶
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    public void OnRetFinishAdvanceMap(GC_FinishAdvanced_Msg msg)
    {
        // _curMapid is written only in OnRetParseRoleMsg, so this always compares against the
        // value stored at load. The Shop red point is skipped while that value is 0.
        if (_curMapid != msg.mapid && _curMapid != 0)
        {
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.Shop);
        }
        _srvMsg.mapid = msg.mapid;
        _srvMsg.maplv = msg.maplv;
        // Clear followed by AddRange refills the existing list object, so code holding a reference
        // to defenseInfoList sees the new entries.
        _srvMsg.defenseInfoList.Clear();
        _srvMsg.defenseInfoList.AddRange(msg.defenseInfoList);
        RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.LevelUp);
    }

    public void OnRetLayoutChanged(List<DefenseInfo> infoList)
    {
        // Replaces all defense entries in place, keeping the same list object.
        _srvMsg.defenseInfoList.Clear();
        _srvMsg.defenseInfoList.AddRange(infoList);
    }

    public void onReMoveLayoutChanged(long layoutid)
    {
        // Only the enabled layout (id equal to CurEnableLayout) is searched. The first LayoutInfo
        // with the given layoutid is removed, and the method returns after that entry even when
        // nothing matched. If no layout is enabled, nothing changes.
        for (int i = 0; i < _srvMsg.defenseInfoList.Count; i++)
        {
            if (_srvMsg.defenseInfoList[i].id == CurEnableLayout)
            {
                int index = _srvMsg.defenseInfoList[i].layoutInfoList.FindIndex(delegate (LayoutInfo t)
                {
                    return t.layoutid == layoutid;
                });
                if (index>=0)
                {
                    _srvMsg.defenseInfoList[i].layoutInfoList.RemoveAt(index);
                }
                return;
            }
        }
    }

    /// <summary>
    /// 更新布局
    /// </summary>
    /// <param name="info"></param>
    public void OnRetLayoutChanged(DefenseInfo info)
    {
        // Replaces every entry whose id equals info.id, so duplicate ids are all overwritten with
        // the same object.
        for (int i = 0; i < _srvMsg.defenseInfoList.Count; i++)
        {
            if (_srvMsg.defenseInfoList[i].id == info.id)
            {
                _srvMsg.defenseInfoList[i] = info;
            }
        }
    }

    /// <summary>
    /// 更新布局
    /// </summary>
    /// <param name="info"></param>
    public void OnRetLayoutChanged(DefenseInfo info, int enable)
    {
        for (int i = 0; i < _srvMsg.defenseInfoList.Count; i++)
        {
            // Matches on enable instead of info.id, so info can be stored in a slot whose id
            // differs from its own.
            if (_srvMsg.defenseInfoList[i].id == enable)
            {
                _srvMsg.defenseInfoList[i] = info;
            }
        }
    }

    /// <summary>
    /// 改变id
    /// 0为自动布局
    /// 1为替换单位
    /// </summary>
    /// <param name="info"></param>
    public DefenseInfo ReplaceLayout(DefenseInfo info ,int type =0, bool allLayout = false)
    {
        // ReplaceNewID changes the passed info in place and returns that same object. Its lists
        // are then copied into the entry with the same id, or into every entry when allLayout is
        // true.
        DefenseInfo newInfo = ReplaceNewID(info,type);
        for (int i = 0; i < _srvMsg.defenseInfoList.Count; i++)
        {
            if (!allLayout && _srvMsg.defenseInfoList[i].id != newInfo.id)
                continue;
            _srvMsg.defenseInfoList[i].layoutInfoList = new List<LayoutInfo>(newInfo.layoutInfoList);
            _srvMsg.defenseInfoList[i].solution = new List<int>(newInfo.solution);
        }
        return newInfo;
    }

    /// <summary>
    /// 保存的改变的东西
    /// </summary>
    public UnitsData ChangeGard
    { get; set; }

    /// <summary>
    /// 替换info
    /// </summary>
    /// <param name="old"></param>
    /// <returns></returns>
    private DefenseInfo ReplaceNewID(DefenseInfo old, int type)
    {
        // Type 0 treats each layoutid as an element code and swaps it for that element's OnlyId.
        // Codes that ElementModel doesn't know are left unchanged.
        if (type == 0)
        {
            for (int i = 0; i < old.layoutInfoList.Count; i++)
            {
                ElementDataInfo info = ElementModel.Instance.GetElementInfoByCode((int)old.layoutInfoList[i].layoutid);
                if (info != null)
                {
                    old.layoutInfoList[i].layoutid = info.OnlyId;
                }
            }
        }
        else
        {
            // The non-zero type depends on ChangeGard and CultivateModel.curTEle being set before
            // the call. targ is the first table element whose actionType matches the unit type and
            // whose ID matches the replaced element's table ID.
            UnitsData _changeCurrentUnitsData = ChangeGard;
            ElementDataInfo elementInfo = ElementModel.Instance.GetElementInfoById(_changeCurrentUnitsData.onlyId);
            TElement[] tVisions = TElementManager.Instance.GetAllItem();
            TElement targ = null;
            TElement ele = CultivateModel.Instance.curTEle;
            for (int i = 0; i < tVisions.Length; i++)
            {
                if (tVisions[i].actionType == _changeCurrentUnitsData.type && tVisions[i].ID == elementInfo.Table.ID) //解决整个光环的替换问题
                {
                    targ = tVisions[i];
                    break;
                }
            }

            for (int i = 0; i < old.layoutInfoList.Count; i++)
            {
                // Entries that point at the current element or at targ take the new unit's onlyId.
                // The continue skips the code lookup below, so the new onlyId is not read as an
                // element code again.
                if (old.layoutInfoList[i].layoutid == ele.ID)
                {
                    old.layoutInfoList[i].layoutid = _changeCurrentUnitsData.onlyId;
                    continue;
                }
                else
                {
                    if (targ != null && old.layoutInfoList[i].layoutid == targ.ID)
                    {
                        old.layoutInfoList[i].layoutid = _changeCurrentUnitsData.onlyId;
                        continue;
                    }
                }
                ElementDataInfo info = ElementModel.Instance.GetElementInfoByCode((int)old.layoutInfoList[i].layoutid);
                if (info != null)
                {
                    old.layoutInfoList[i].layoutid = info.OnlyId;
                }
            }
        }
        return old;
    }

    public GC_Loading_Role_Msg OnRetBuySkin(GC_BuySkin_Msg msg)
    {
        // The skin list is replaced as a whole. Returned elements overwrite stored ones with the
        // same id, and ids not already stored are ignored rather than added.
        _srvMsg.skinList = msg.skinList;
        foreach (var item in msg.elementInfo)
        {
            int index = _srvMsg.elementInfoList.FindIndex(delegate (ElementInfo t)
            {
                return t.id == item.id;
            });
            if (index >= 0)
            {
                _srvMsg.elementInfoList[index] = item;
            }
        }
        return _srvMsg;
    }

    public GC_Loading_Role_Msg OnRetBuySkin(int skinID)
    {
        int index = _srvMsg.skinList.FindIndex(delegate (int t)
        {
            return t == skinID;
        });
        // Adds the skin only when it is absent. A present skin is rewritten with the same value,
        // so the list never gains a second copy of skinID.
        if(index<0)
        {
            _srvMsg.skinList.Add(skinID);
        }
        else
        {
            _srvMsg.skinList[index] = skinID;
        }
        return _srvMsg;
    }

    public ElementInfo OnRetUseSkin(GC_UseSkin_Msg msg)
    { 
        // The element must already be in elementInfoList. Otherwise FindIndex returns -1 and the
        // indexer assignment throws ArgumentOutOfRangeException.
        int index = _srvMsg.elementInfoList.FindIndex(delegate (ElementInfo t)
        {
            return t.id == msg.elementInfo.id;
        });
        _srvMsg.elementInfoList[index] = msg.elementInfo;
        return msg.elementInfo;
    }
    /// <summary>
    /// 添加光环
    /// </summary>
    /// <param name="ele"></param>
    public void OnBuyGuard(ElementInfo ele)
    {
        int index = _srvMsg.elementInfoList.FindIndex(delegate (ElementInfo t)
        {
            return t.id == ele.id;
        });
        // Inserts the element or replaces the one with the same id.
        if(index<0)
        {
            _srvMsg.elementInfoList.Add(ele);
        }
        else
        {
            _srvMsg.elementInfoList[index] = ele;
        }
    }

    /// <summary>
    /// 改变光环
    /// </summary>
    /// <param name="ele"></param>
    public void OnChangeGuard(ElementInfo ele)
    {
        int index = _srvMsg.elementInfoList.FindIndex(delegate (ElementInfo t)
        {
            return t.id == ele.id;
        });
        // Updates only an element that is already stored. Unknown ids are ignored.
        if (index >= 0)
        {
            _srvMsg.elementInfoList[index] = ele;
        }
    }

    /// <summary>
    /// 删除光环
    /// </summary>
    /// <param name="ele"></param>
    public void OnReMoveGuard(ElementInfo ele)
    {
        int index = _srvMsg.elementInfoList.FindIndex(delegate (ElementInfo t)
        {
            return t.id == ele.id;
        });
        // Removes only the first element with a matching id.
        if (index >= 0)
        {
            _srvMsg.elementInfoList.RemoveAt(index);
        }
    }

    private void UpdateItem(UpdateItemInfo info)
    {
        // Maps each item type to one account field. Unlisted item types are ignored without any
        // log.
        switch (info.itemType)
        {
            case 1:
                _srvMsg.growupgold = info.itemNum;
                break;
            case 2:
                _srvMsg.systemgold = info.itemNum;
                break;
            case 3:
                _srvMsg.diamond = info.itemNum;
                break;
            case 4:
                _srvMsg.stone = info.itemNum;
                break;
            case 5:
                _srvMsg.cup = info.itemNum;
                break;
            case 13:
                _srvMsg.smallFish = info.itemNum;
                break;
            case 14:
                _srvMsg.bigFish = info.itemNum;
                break;
            case 16:
                _srvMsg.lottery = info.itemNum;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 范例进攻
    /// </summary>
    public List<DefenseRecordInfo> SampleDef
    {
        get;
        private set;
    }

    /// <summary>
    /// 有五星红包
    /// </summary>
    public bool HasExitPerfect
    {
        get; private set;
    }

    public void OnRefreshSampleRecord(GC_SeeAttackedRecord_Msg msg)
    {
        // SampleDef keeps the reply's own list, so the sort below reorders that list object
        // itself.
        SampleDef = msg.attackedPromptList;
        HasExitPerfect = false;
        if (SampleDef.Count > 1)
        {
            // Bubble sort with Count - 1 full passes, ordering records by battleTime from newest
            // to oldest. For example, times [1,3,2] become [3,2,1]. Each inner pass visits every
            // adjacent pair, so the start >= 3 check reaches every record.
            for (int b = 0; b < SampleDef.Count - 1; b++)
            for (int a = 0; a < SampleDef.Count - 1; a++)
            {
                if (SampleDef[a].battleTime < SampleDef[a + 1].battleTime)
                {
                    DefenseRecordInfo temp = SampleDef[a];
                    SampleDef[a] = SampleDef[a + 1];
                    SampleDef[a + 1] = temp;
                }
                if (SampleDef[a].start >= 3 || SampleDef[a + 1].start >= 3)
                {
                    HasExitPerfect = true;
                }
            }
        }

        else if (SampleDef.Count == 1)
        {
            // A single record skips the sort and is checked on its own. An empty list leaves
            // HasExitPerfect false, and the Log red point is raised in every case.
            if (SampleDef[0].start >= 3)
            {
                HasExitPerfect = true;
            }
        }
        RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.Log);
    }

    public void OnClearBattleId()
    {
        _srvMsg.battleId = 0;
    }

    /// <summary>
    /// 账户数量(通过类型获取)
    /// </summary>
    /// <returns>The account type number.</returns>
    /// <param name="type">Type.</param>
    public string GetAccountTypeNum(AccountType type)
    {
        switch (type)
        {
            case AccountType.GrowGold:
                return _srvMsg.growupgold.ToString();
            case AccountType.SystemGold:
                return _srvMsg.systemgold.ToString();
            case AccountType.Stone:
                return _srvMsg.stone.ToString();
            case AccountType.Diamond:
                return _srvMsg.diamond.ToString();
            case AccountType.Cup:
                return _srvMsg.cup.ToString();
            case AccountType.Worker:
                // Free workers equal max minus used, for example 5 - 2 gives "3".
                return (_srvMsg.maxThread - _srvMsg.useThread).ToString();
            case AccountType.GoldCard:
                return _srvMsg.doubleCard.ToString();
            case AccountType.DamagePerStep:
                int dps = 0;
                // Sums the skin and level damage of current units whose type lies between 201 and
                // 299, then divides by 10 and floors the result. For example, a total of 125 gives
                // "12". Unlisted account types give "0".
                foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
                {
                    if (pair.Value.type > 200 && pair.Value.type < 300)
                    { 
                        dps += MapModel.Instance.GetDamageOfSkinAndLevel(pair.Value.level, pair.Value.useSkin, "3");
                    }
                }

                return (Mathf.FloorToInt(dps / 10f)) + "";
            default:
                break;
        }
        return "0";
    }

    public int GetResourceNum(GoodsType goodsType)
    {
        switch (goodsType)
        {
            case GoodsType.GROWUPGOLD:
                return _srvMsg.growupgold;
            case GoodsType.SYSTEMGOLD:
                return _srvMsg.systemgold;
            case GoodsType.DIAMOND:
                return _srvMsg.diamond;
            case GoodsType.STONE:
                return _srvMsg.stone;
            case GoodsType.CUP:
                return _srvMsg.cup;
            // Skin, spirit and shield goods are not counted here and always report 0.
            case GoodsType.SKIN:
                return 0;
            case GoodsType.BLUESPIRIT:
                return 0;
            case GoodsType.VISIONSPRIT:
                return 0;
            case GoodsType.YELLOWSPIRIT:
                return 0;
            case GoodsType.PURPLESPIRIT:
                return 0;
            case GoodsType.SHIELD:
                return 0;
            case GoodsType.DOUBLECAD:
                return _srvMsg.doubleCard;
            case GoodsType.SMALLFISH:
                return _srvMsg.smallFish;
            case GoodsType.BIGFISH:
                return _srvMsg.bigFish;
            case GoodsType.LOTTERY:
                return _srvMsg.lottery;
            default:
                break;
        }
        return 0;
    }

    /// <summary>
    /// 资源上限
    /// </summary>
    /// <returns>The account type capcity.</returns>
    /// <param name="type">Type.</param>
    public int GetAccountTypeCapcity(AccountType type)
    {
        // Returns 0 when no ElementModel instance exists. Otherwise the system-gold cap is looked
        // up from the totem's level in the number settings.
        if(ElementModel.Instance == null)
        {
            return 0;
        }
        switch (type)
        {
            case AccountType.GrowGold:
                return ElementModel.Instance.GoldCapacity;
            case AccountType.SystemGold:
                return (int)CityInterface.GetNumberSettingValue(NumsettingType.TotemCapacityAndLevel, ElementModel.Instance.GetOnlyElement(UnitType.Totem).Level);
            case AccountType.Stone:
                return ElementModel.Instance.StoneCapacity;
            case AccountType.Worker:
                return _srvMsg.maxThread;
            case AccountType.GoldCard:
                // Uses int.Parse, unlike the TryParse used in OnRetBuyRes, so a non-numeric
                // constant throws FormatException here.
                return int.Parse(TCommonConstantHorizManager.Instance.GetItem(43).value);
            default:
                break;
        }
        return 0;
    }

    public List<int> getAllUseSkin()
    {
        // One entry per stored element, in list order, with repeated skins kept.
        List<int> temp = new List<int>();
        for (int j = 0; j < _srvMsg.elementInfoList.Count; j++)
        {
            temp.Add(_srvMsg.elementInfoList[j].useSkin);
        }
        return temp;
    }

    public TSkin getSkinIDByUseSkinList(TSkin sk)
    {
        TSkin tsk = null;
        for(int i=0;i<_srvMsg.elementInfoList.Count;i++)
        {
            int temp = _srvMsg.elementInfoList[i].useSkin;
            TSkin tempTsk = TSkinManager.Instance.GetItem(temp);
            // Among the skins in use that share sk's actionType, the one with the lowest ID wins.
            // For example, 305 and 302 give 302. If no skin in use shares the type, sk itself is
            // returned.
            if(tempTsk.actionType==sk.actionType)
            {
                if (tsk == null || tsk.ID > tempTsk.ID)
                {
                    tsk = tempTsk;
                }
            }
        }
        if(tsk==null)
        {
            tsk = sk;
        }
        return tsk;
    }    

    public int OnUpdateGuideState(int state)
    {
        // The guide state only moves forward. With 5 stored and 3 passed in, it stays 5, and
        // GuideModel is still synced with 5 and 5 is returned.
        if (state >= _srvMsg.guideState)
        {
            _srvMsg.guideState = state;
        }
        GuideModel.Instance.updataStep(_srvMsg.guideState);
        return _srvMsg.guideState;
    }

    public int ReNameCount
    {
        get { return _srvMsg.renameCount; }
    }

    public int HistoryCup
    {
        get { return _srvMsg.maxCup; }
    }

    public long HistoryGetGold
    {
        get { return _srvMsg.swipeGold; }
    }

    public float HistoryDefenseRate
    {
        // Returns 0 when there were no defenses, so nothing is divided by zero. For example, 3
        // successes out of 4 defenses gives 0.75.
        get { return _srvMsg.defendNum == 0 ? 0 : (float)_srvMsg.defendSuccess / _srvMsg.defendNum; }
    }

    public void ReName(GC_Rename_Msg msg)
    {
        _srvMsg.name = msg.name;
        _srvMsg.renameCount = msg.renameCount;
    }

    public void OnUpdatePersonInfo(GC_RoleInfo_Msg msg)
    {
        _srvMsg.maxCup = msg.maxCup;
        _srvMsg.swipeGold = msg.swipeGold;
        _srvMsg.defendNum = msg.defendNum;
        _srvMsg.defendSuccess = msg.defendSuccess;
    }

    public void ReUnionID(long unionID)
    {
        // Guild chat data is cleared only when the guild id actually changes.
        if(_srvMsg.guild != unionID)
        {
            ChatModel.Instance.ClearData(ChatType.Guid);
        }
        _srvMsg.guild = unionID;
    }

    public List<int> LongPress
    { get; private set; }
    public void UpdateLongPress(List<int> longpress)
    {
        // Stores a copy, so later changes to the caller's list don't show here.
        LongPress = new List<int>(longpress);
    }

    public LocalData GetLocalData()
    {
        // Builds a new LocalData from the snapshot. Both edit-number fields take the current
        // layout, and the timers, token and unit strings start at zero or empty.
        LocalData localData = new LocalData()
        {
            time = 0,
            token = 0,
            umapId = MapId,
            uname = _srvMsg.name,
            id = (int)_srvMsg.uid,
            phoneNum = string.Empty,

            lastGetGoldTime = 0,
            lastGetStoneTime = 0,

            upgradeTime = 0,
            upgradeNeedTime = 0,
            clientUpgradeTime = 0,
            ulevel = _srvMsg.maplv,
            LocalEnabledEditNum = _srvMsg.layout,
            enabledEditNum = _srvMsg.layout,

            units = string.Empty,
            units2 = string.Empty,
            units3 = string.Empty
        };
        return localData;
    }
    private GC_Get_RoleInfo_Msg _otherPlayerInfo;
    public GC_Get_RoleInfo_Msg OtherPlayerInfo
    {
        get { return _otherPlayerInfo; }
    }
    public void UpdateOtherPlayerInfo(GC_Get_RoleInfo_Msg msg)
    {
        _otherPlayerInfo = msg;
    }
    public int SeasonCup
    {
        get;
        set;
    }
    public int CurSeasonLv
    {
        get; set;
    }
    public void UpdateSeasonCup(int cup)
    {
        SeasonCup = cup;
        // The season level is derived from the cup count every time the cup count is set through
        // this method.
        CurSeasonLv = GetMaxLvByCup(cup);
    }

    public int GetMaxLvByCup(int cup)
    {
        // The thresholds are read as sorted from highest matchNumber to lowest. At or above the
        // first threshold the level is Count, below the last it is 0, and otherwise the i where
        // list[i] > cup >= list[i+1] gives Count - i - 1. For thresholds [300,200,100], cup 250
        // gives 2, 350 gives 3 and 50 gives 0. Fewer than two entries skip the loop and give 0.
        var list = LadderDataMgr.Instance.getMathList();
        int curLevel = 0;

        for (int i = 0; i < list.Count-1; i++)
        {
            if (list[0].matchNumber <= cup)
            { curLevel = list.Count; break; }
            if(list[list.Count-1].matchNumber>cup)
            { curLevel = 0; break; }
            TMatch a = list[i];
            TMatch b = list[i+1];
            if (a.matchNumber > cup && b.matchNumber <= cup)
            {
                curLevel = list.Count - i - 1;
                break;
            }
        }

        return curLevel < 0 ? 0 : curLevel;
    }

}
