/*
 * Keeps the client-side record of the player's placed elements and derives city totals from them,
 * such as production speeds, capacities and per-step guard cost. Elements are indexed two ways, by
 * unique id and by UnitType, and both indexes share the same ElementDataInfo instances, so an
 * in-place update shows up in both. OnRetLoadingRoleMsg must run first because it creates
 * InUpgradeElements, which every add and update path then writes to. Separate side collections
 * track upgrading elements sorted by time left, advanced guards, and a plain list of ids being
 * upgraded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ElementModel : Singleton<ElementModel>
{
    /// <summary>
    /// Filled lazily by InitLevelList from common constant item 115; it stays empty until the first
    /// GetLevelByIdx call.
    /// </summary>
    List<int> lvList = new List<int>();
    public int GetLevelByIdx(int index)
    {
        // Parsing happens only while the list is empty, so later calls reuse the cached values.
        InitLevelList();
        if (index >= 0 && index < lvList.Count)
        {
            return lvList[index];
        }
        // Out-of-range indexes, negative ones included, return 999 rather than throwing; e.g. with
        // a value of "1|5|10", index 1 gives 5 and index 3 gives 999.
        return 999;
    }

    void InitLevelList()
    {
        if (lvList.Count <= 0)
        {
            string[] temp = Singleton<TCommonConstantHorizManager>.Instance.GetItem(115).value.Split(new char[] { '|' });
            for (int i = 0; i < temp.Length; i++ )
            {
                // int.Parse throws on any segment that is not an integer, so every '|'-separated
                // part of the constant must be numeric.
                lvList.Add(int.Parse(temp[i]));
            }
        }
    }
    #region 六大属性信息
    /// <summary>
    /// 每秒获取得金币数量
    /// </summary>
    public int GoldSpeed
    {
        get
        {
            int speed = 0;
            // GetElementInfoList returns an empty list for an unknown type, so no gold creators
            // gives a speed of 0.
            List<ElementDataInfo> infoList = GetElementInfoList(UnitType.GoldCreator);
            for (int i = 0; i < infoList.Count; i++)
            {
                speed += infoList[i].ProduceSpeed;
            }
            return speed;
        }
    }

    /// <summary>
    /// 石头生产速度
    /// </summary>
    public int StoneSpeed
    {
        get
        {
            int speed = 0;
            List<ElementDataInfo> infoList = GetElementInfoList(UnitType.StoneCreator);
            for (int i = 0; i < infoList.Count; i++)
            {
                speed += infoList[i].ProduceSpeed;
            }
            return speed;
        }
    }

    /// <summary>
    /// 石灰储藏室储量
    /// </summary>
    public int Stone
    {
        get
        {
            List<ElementDataInfo> infoList = GetElementInfoList(UnitType.StoneSaver);
            // Only the first StoneSaver's level is used, and the list must hold at least one
            // element or the indexer throws.
            return CityInterface.GetNumberSettingValue(NumsettingType.StoneSavaerCapacityAndLevel, infoList[0].Level);
        }
    }

    /// <summary>
    /// 被保护的金币
    /// </summary>
    public int ProtectedGold
    {
        get
        {
            int temp = 0;
            List<ElementDataInfo> infoList = GetElementInfoList(UnitType.Box);
            for (int i = 0; i < infoList.Count; i++)
            {
                // Each box contributes the table value for its own level, so two level-3 boxes add
                // the level-3 amount twice.
                temp += CityInterface.GetNumberSettingValue(NumsettingType.ProtectedGoldAndLevel, infoList[i].Level);
            }
            return temp;
        }
    }

    /// <summary>
    /// 城镇中心金币的最大值(总值)
    /// </summary>
    public int GoldCapacity
    {
        get
        {
            int capacity = 0;
            List<ElementDataInfo> infoList = GetElementInfoList(UnitType.Box);
            for (int i = 0; i < infoList.Count; i++)
            {
                capacity += infoList[i].Capacity;
            }
            return capacity;
        }
    }

    /// <summary>
    /// 石头储藏室最大值
    /// </summary>
    public int StoneCapacity
    {
        get
        {
            int capacity = 0;
            List<ElementDataInfo> infoList = GetElementInfoList(UnitType.StoneSaver);
            for (int i = 0; i < infoList.Count; i++)
            {
                capacity += infoList[i].Capacity;
            }
            return capacity;
        }
    }

    /// <summary>
    /// 守卫走一步花费的金币数
    /// </summary>
    public int CostLifePerStep
    {
        get
        {
            // newDamage is rebuilt on every read, keeping only type-12 settings, and
            // GetDamageOfTemp reads it, so this filtering has to come before the guard loop.
            newDamage.Clear();
            foreach (var temp in temps)
            {
                if (temp.type == 12)
                {
                    newDamage.Add(temp);
                }
            }
            int totalDamage = 0;
            List<ElementDataInfo> infoList = GetElementInfoList(UnitType.Guard);
            for (int i = 0; i < infoList.Count; i++)
            {
                totalDamage += GetDamageOfTemp(infoList[i]);
            }
            return totalDamage;
        }
    }

    /// <summary>
    /// Read once when the singleton is constructed, so the number-setting manager must already be
    /// loaded by then; later reloads are not seen here.
    /// </summary>
    TCommonNumberSetting[] temps = Singleton<TCommonNumberSettingManager>.Instance.GetAllItem();

    List<TCommonNumberSetting> newDamage = new List<TCommonNumberSetting>();

    /// <summary>
    /// Finds the type-12 setting whose count equals the guard's level and takes its consume value.
    /// If several match, the last one wins; if none match, the base is 0.
    /// </summary>
    int GetDamageOfTemp(ElementDataInfo _temp)
    {
        int temp = 0;
        foreach (var _tempo in newDamage)
        {
            if (Convert.ToInt32(_tempo.count) == _temp.Level)
            {
                temp = Convert.ToInt32(_tempo.consume);
            }
        }
        // The guard's skin can raise the base cost through a "3_" entry in its addAttribute
        // string.
        TSkin _skin = Singleton<TSkinManager>.Instance.GetItem(_temp.UseSkin);
        string addAttribute = _skin.addAttribute;
        if (addAttribute == null)
        {
            return temp;
        }

        if (!string.IsNullOrEmpty(addAttribute))
        {
            string[] tempArray = addAttribute.Split(new[] { '|' });
            string tempstr = string.Empty;
            foreach (var ts in tempArray)
            {
                // If more than one entry contains "3_", the last one is used.
                if (ts.Contains("3_"))
                {
                    tempstr = ts;
                }
            }
            if (string.IsNullOrEmpty(tempstr))
            {
                return temp;
            }
            var numArray = tempstr.Split(new[] { '_' });
            // The second '_' part is a percentage increase, rounded up. For example, a base of 10
            // with "3_25" gives ceil(10 * 1.25) = ceil(12.5) = 13.
            temp = Mathf.CeilToInt(temp * (1f + Convert.ToInt32(numArray[1]) / 100f));
        }

        return temp;
    }
    /// <summary>
    /// 被保护的金币的最大值 ("沙漏"，容量最大)
    /// </summary>
    public int ProetectedGoldCap
    {
        get
        {
            List<ElementDataInfo> infoList = GetElementInfoList(UnitType.Totem);
            // Like Stone, this reads only the first Totem's level and needs at least one Totem to
            // exist.
            return CityInterface.GetNumberSettingValue(NumsettingType.TotemCapacityAndLevel,infoList[0].Level);
        }
    }

    /// <summary>
    /// 兵营等级限制
    /// </summary>
    public int LevelLimit
    {
        get
        {
            // GetOnlyElement returns null when no Totem exists, so this needs a Totem to be
            // present.
            return GetOnlyElement(UnitType.Totem).Level+1;
        }
    }

    /// <summary>
    /// 城墙等级
    /// </summary>
    public int DoorLevel
    {
        get
        {
            return GetOnlyElement(UnitType.Door).Level;
        }
    }

    /// <summary>
    /// 升级线程数（升级中的建筑数）
    /// </summary>
    public int UpgradeThreads
    {
        // Throws until OnRetLoadingRoleMsg has assigned InUpgradeElements.
        get { return InUpgradeElements.Count; }
    }

    /// <summary>
    /// 升级中的建筑数
    /// </summary>
    public List<ElementDataInfo> InUpgradeElements
    {
        get;
        private set;
    }
    #endregion

    Dictionary<long, ElementDataInfo> advanceGuardDict = new Dictionary<long, ElementDataInfo>();

    //唯一Id索引
    Dictionary<long, ElementDataInfo> _elementInfoIdDic = new Dictionary<long, ElementDataInfo>();

    //type 索引
    Dictionary<UnitType, List<ElementDataInfo>> _elementInfoTypeDic = new Dictionary<UnitType, List<ElementDataInfo>>();
    public List<ElementDataInfo> GetAllElements
    {
        // Returns a new list on each call, so callers may change it without touching the index,
        // though the element objects are shared.
        get { return new List<ElementDataInfo>(_elementInfoIdDic.Values); }
    }

    //登录
    public void OnRetLoadingRoleMsg(List<ElementInfo> dataList)
    {
        Debug.Log("元素保存成功");
        // All three indexes and the upgrading list are reset before rebuilding, so a repeated
        // login message replaces the state instead of duplicating it.
        _elementInfoIdDic.Clear();
        _elementInfoTypeDic.Clear();
        advanceGuardDict.Clear();
        InUpgradeElements = new List<ElementDataInfo>();
        if (dataList != null && dataList.Count != 0)
        {
            for (var i = 0; i < dataList.Count; i++)
            {
                OnRetAddElement(dataList[i]);
            }
        }
    }

    //刷新升级状态
    public void UpdateUpgradeData(ElementDataInfo info)
    {
        // Matches by OnlyId rather than by reference, so the list holds at most one entry per
        // element.
        int _index = InUpgradeElements.FindIndex(t => t.OnlyId == info.OnlyId);
        if (info.IsUpgrade)
        {
            if (_index < 0)
            {
                InUpgradeElements.Add(info);
            }
        }
        else 
        {
            if (_index >=0)
            {
                InUpgradeElements.RemoveAt(_index);
            }
        }
    }
    public  void ReMoveUpgradeData(ElementDataInfo info)
    {
        int _index = InUpgradeElements.FindIndex(t => t.OnlyId == info.OnlyId);
        if (_index >= 0)
        {
            InUpgradeElements.RemoveAt(_index);
        }
    }

    public Dictionary<long, ElementDataInfo> GetAllElement()
    {
        // Returns the live index itself, unlike GetAllElements, so changing it changes the model.
        return _elementInfoIdDic;
    }

    public ElementDataInfo getUpgradeData()
    {
       ElementDataInfo data=null;
       if (InUpgradeElements != null && InUpgradeElements.Count > 0)
       {
           // Sorts the shared list in place by ascending UpgradeLeftTime, so index 0 is the
           // element closest to finishing, and the list order stays changed afterwards.
           InUpgradeElements.Sort(sortList);
           data = InUpgradeElements[0];
       }
       return data;
    }

    private int sortList(ElementDataInfo d1, ElementDataInfo d2)
    {
        if (d1.UpgradeLeftTime > d2.UpgradeLeftTime)
        {
            return 1;
        }
        else if (d1.UpgradeLeftTime < d2.UpgradeLeftTime)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    //添加元素
    public void OnRetAddElement(ElementInfo msg)
    {
        ElementDataInfo dataInfo = null;
        // A repeated id is logged and ignored; the existing element is kept and no index is
        // touched.
        if (_elementInfoIdDic.ContainsKey(msg.id))
        {
            Debug.LogError("元素唯一id重复， id = "+msg.id);
        }
        else
        {
            // Create may return null, and then the message is dropped before anything is indexed.
            dataInfo = ElementDataInfo.Create(msg);
            if (dataInfo == null)
            {
                return;
            }
            // The element is entered in the id index, the advanced-guard set, the upgrading list
            // and the type index, in that order.
            _elementInfoIdDic.Add(msg.id, dataInfo);
            AddAdvanceGuardDict(dataInfo);
            UpdateUpgradeData(dataInfo);
            if (_elementInfoTypeDic.ContainsKey(dataInfo.type))
            {
                _elementInfoTypeDic[dataInfo.type].Add(dataInfo);
            }
            else
            {
                _elementInfoTypeDic.Add(dataInfo.type, new List<ElementDataInfo>() { dataInfo });
            }
        }
    }

    //添加守卫数据
    public void UpdateGuardData(ElementInfo msg)
    {
        ElementDataInfo info = null;
        long tempKey = 0;
        // Linear search by OnlyId; the dictionary key that is found is the one replaced.
        foreach (var pair in _elementInfoIdDic)
        {
            if (pair.Value.OnlyId == msg.id)
            {
                tempKey = pair.Key;
                break;
            }
        }
        // A found key of 0 or below counts as not found, and nothing is replaced.
        if (tempKey > 0)
        {
            info = ElementDataInfo.Create(msg);
            // The element is replaced with a new instance rather than updated in place, so the
            // type index entry is swapped below to keep both indexes pointing at the same object.
            _elementInfoIdDic[tempKey] = info;
            updateAdvanceGuardDict(info);
        }

        if (info != null && _elementInfoTypeDic.ContainsKey(info.type))
        {
            var index = _elementInfoTypeDic[info.type].FindIndex(t => t.OnlyId == info.OnlyId);
            if (index >= 0)
            {
                _elementInfoTypeDic[info.type][index] = info;
            }
        }
    }

    public void AddGuardData(ElementInfo info)
    {
        ;
    }

    //更新元素信息
    public void OnELementUpdate(ElementInfo msg)
    {

        ElementDataInfo info = GetElementInfoById(msg.id);
        if (info != null)
        {
            // Updates the shared instance in place, so both indexes see the change without being
            // reassigned.
            info.UpdateMsg(msg);
            UpdateUpgradeData(info);
        }
    }

    //获取建筑
    public ElementDataInfo GetElementInfoById(long id)
    {
        if (_elementInfoIdDic.ContainsKey(id))
        {
            return _elementInfoIdDic[id];
        }
        return null;
    }

    public ElementDataInfo GetOnlyElement(UnitType type)
    {
        // Scans in dictionary enumeration order and returns the first match, which suits types
        // expected to have a single instance.
        foreach (var pair in _elementInfoIdDic)
        {
            if (pair.Value.type == type)
            {
                return pair.Value;
            }
        }
        return null;
    }

    //type 下所有元素
    public List<ElementDataInfo> GetElementInfoList(UnitType type)
    {
        if (_elementInfoTypeDic.ContainsKey(type))
        {
            return _elementInfoTypeDic[type];
        }
        return new List<ElementDataInfo>();
    }

    public int GetElementTypeNums(UnitType type)
    {
        var infoList = GetElementInfoList(type);
        // An element marked IsVision is left out of the count, but only one, even if several are
        // marked.
        var index = infoList.FindIndex(t => t.IsVision == true);
        if (index < 0)
        {
            return infoList.Count;
        }
        else
        {
            return infoList.Count - 1;
        }
    }

    //根据callcode获取元素
    public ElementDataInfo GetElementInfoByCode(int code)
    {
        // Returns the first element whose table ID matches, or null.
        foreach (var info in _elementInfoIdDic.Values)
        {
            if (info.Table.ID == code)
            {
                return info;
            }
        }
        return null;
    }

    //根据类型获取元素
    public ElementDataInfo GetElementInfoByActionType(int type)
    {
        foreach (var info in _elementInfoIdDic.Values)
        {
            if (info.Table.actionType == type)
            {
                return info;
            }
        }
        return null;
    }

    //获取将要升级元素
    public ElementDataInfo GetUpgradeElement()
    {
        long minleftTime = 0;
        ElementDataInfo ret = null;
        foreach (var info in _elementInfoIdDic.Values)
        {
            if (info.IsUpgrade)
            {
                // Keeps the smallest remaining time, and on a tie the element seen later replaces
                // the earlier one; e.g. upgrading times 30, 10, 10 return the second 10.
                if (minleftTime == 0 || info.UpgradeLeftTime <= minleftTime)
                {
                    ret = info;
                    minleftTime = info.UpgradeLeftTime;
                }
            }
        }
        return ret;
    }

    public bool CanUpgrade()
    {
        // Upgrading is allowed while used threads are strictly below the maximum, e.g. 1 of 2 is
        // true and 2 of 2 is false.
        return Singleton<UserModel>.Instance.UserInfo.useThread < Singleton<UserModel>.Instance.UserInfo.maxThread;
    }

    public int GetUpgrdeWorkerNums()
    {
        int ret = 0;
        // Counts IsUpgrade across every indexed element and does not read InUpgradeElements.
        foreach (var info in _elementInfoIdDic.Values)
        {
            if (info.IsUpgrade)
            {
                ret += 1;
            }
        }
        return ret;
    }

    public void ReMoveElement(ElementDataInfo info)
    {

        ReMoveUpgradeData(info);
        // Uses OnlyId as the key into the id index, which matches only where OnlyId equals the
        // message id used when the element was added.
        if (_elementInfoIdDic.ContainsKey(info.OnlyId))
        {
            _elementInfoIdDic.Remove(info.OnlyId);
        }
        if (_elementInfoTypeDic.ContainsKey(info.type))
        {
            var index = _elementInfoTypeDic[info.type].FindIndex(t => t.OnlyId == info.OnlyId);
            if (index >= 0)
            {
                _elementInfoTypeDic[info.type].RemoveAt(index);
            }
        }
    }

    public void ReMoveElement(ElementInfo info)
    {
        // Resolves the message id to the stored element before it is removed from every index.
        ElementDataInfo tempinfo = GetElementInfoById(info.id);
        ReMoveElement(tempinfo);
        ReMoveUpgradeData(tempinfo);
    }

    public void RemoveElement(long code)
    {
        // An unknown id is ignored.
        var info = GetElementInfoById(code);
        if (info != null)
        {
            ReMoveElement(info);
        }
    }

    public bool ElementContains(long id)
    {
        return _elementInfoIdDic.ContainsKey(id);
    }

    public void AddAdvanceGuardDict(ElementDataInfo info)
    {
        // Taken in when the table marks heightGuard as 2 and it is not already present, or
        // whenever the element is IsVision.
        if ((info.Table.heightGuard == 2 && !advanceGuardDict.ContainsKey(info.OnlyId)) || info.IsVision)
        {
            advanceGuardDict.Add(info.OnlyId, info);
        }
    }

    public void updateAdvanceGuardDict(ElementDataInfo info)
    {
        // Only existing entries are replaced; an element that was never added here stays absent.
        if (advanceGuardDict.ContainsKey(info.OnlyId))
        {
            advanceGuardDict[info.OnlyId] = info;
        }
    }

    public bool isGetAdvanceGuard(int id)
    {
        foreach (var pair in advanceGuardDict)
        {
            // Passing 99 also counts any IsVision element as a match, besides a direct table ID
            // match.
            if (pair.Value.Table.ID == id || (id == 99 && pair.Value.IsVision))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An id list kept apart from InUpgradeElements and the element indexes; the add and remove
    /// methods keep each id at most once.
    /// </summary>
    public List<Int64> upgradeList = new List<Int64>();
    public void addUpgradeList(long OnlyId)
    {
        if (!upgradeList.Contains(OnlyId))
        {
            upgradeList.Add(OnlyId);
        }
    }

    public void RemoveUpgradeList(Int64 OnlyId)
    {
        if (upgradeList.Contains(OnlyId))
        {
            upgradeList.Remove(OnlyId);
        }
    }

    public bool IsInUpgradeList(long OnlyId)
    {
        return upgradeList.Contains(OnlyId);
    }

    public void Clear()
    {
        // Clears only the upgrade id list; the element indexes and other collections keep their
        // contents.
        upgradeList.Clear();
    }
}
