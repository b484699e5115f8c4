/*
 * Holds tower card skin data and the current card selection. OnRetParseRoleMsg stores the role
 * message and then runs three steps in order. It rebuilds skinDict from the default guard skins,
 * merges in the skins owned in the message, and asks the server to switch certain elements to a
 * default skin. Later queries read skinDict, the skin tables or the stored message, so that call
 * must come first. changeGards uses the selection fields to rewrite matching guards in
 * DataManager's loaded lists, and clearAll resets those fields.
 */
using UnityEngine;
using System.Collections.Generic;
public class CultivateModel : Singleton<CultivateModel> {
    /// <summary>
    /// Set only by OnRetParseRoleMsg; checkSkinData, getAllElemetUseSkin and isHava all dereference
    /// it.
    /// </summary>
    private GC_Loading_Role_Msg _srvMsg;
    /// <summary>
    /// Keyed by skin actionType; each list holds a given skin ID at most once.
    /// </summary>
    private Dictionary<int, List<TSkin>> skinDict = new Dictionary<int, List<TSkin>>();
	
	public CultivateModel() {
        skinDict = new Dictionary<int, List<TSkin>>();
	}

    public void OnRetParseRoleMsg(GC_Loading_Role_Msg msg)
    {
        _srvMsg = msg;
        initStaticData();
        InitInfo();
        checkSkinData();
    }

    private void initStaticData()
    {
        // Cleared here so that skins added by InitInfo for an earlier message do not persist.
        skinDict.Clear();
        List<TSkin> list = Singleton<TSelfSkinMgr>.Instance.getAllGuradDefaultSkin();
        for (int i = 0; i < list.Count; i++)
        {
            TSkin skin = list[i];
            // Skips a skin already listed for its action type; a new action type gets a fresh
            // list.
            if (skinDict.ContainsKey(skin.actionType))
            {
                int index = skinDict[skin.actionType].FindIndex(t => t.ID == skin.ID);
                if (index < 0)
                {
                    skinDict[skin.actionType].Add(skin);
                }
            }
            else
            {
                skinDict[skin.actionType] = new List<TSkin>();
                skinDict[skin.actionType].Add(skin);
            }
        }
    }

    private void InitInfo()
    {
        List<int> skins = _srvMsg.skinList;
        for (int i = 0; i < skins.Count; i++)
        {
            // Owned skins are appended after the defaults, so within a list the defaults come
            // first.
            TSkin skin = getTSkinByID(skins[i]);
            if (skinDict.ContainsKey(skin.actionType))
            {
                int index = skinDict[skin.actionType].FindIndex(t => t.ID == skin.ID);
                if (index < 0)
                {
                    skinDict[skin.actionType].Add(skin);
                }
            }
            else
            {
                skinDict[skin.actionType] = new List<TSkin>();
                skinDict[skin.actionType].Add(skin);
            }
        }
    }

    /// <summary>
    /// 检测当前定制的皮肤是否是小于LV6的卡牌
    /// </summary>
    public void checkSkinData()
    {
        if (HomeMode.instant == null)
        {
            return;
        }
        // Only elements whose lv equals one of these two levels from ElementModel are checked.
        int idx_4 = Singleton<ElementModel>.Instance.GetLevelByIdx(1);
        int idx_5 = Singleton<ElementModel>.Instance.GetLevelByIdx(2);
        for (int i = 0; i < _srvMsg.elementInfoList.Count; i++)
        {
            if (_srvMsg.elementInfoList[i].lv == idx_4 || _srvMsg.elementInfoList[i].lv == idx_5)
            { 
                updateSkin(_srvMsg.elementInfoList[i]);
            }
        }
    }

    public void updateSkin(ElementInfo info)
    {
        TSkin tSkin = Singleton<TSkinManager>.Instance.GetItem(info.useSkin);
        // Only skins with buyType 1 are considered. When a default exists for the action type and
        // element level and differs from the skin in use, a server request switches to it.
        if (tSkin.buyType != 1)
        {
            return;
        }
        TSkin defSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(tSkin.actionType, info.lv);
        if (defSkin != null)
        {
            if (info.useSkin != defSkin.ID)
            {
                Debug.Log("actionType:" + tSkin.actionType + " == useSkin:" + info.useSkin + " == target:" + defSkin.ID);
                NetMsgControl.Instance.RequestUseSkinFunction(info.id, defSkin.ID, false, null, null, true);
            }
        }
    }

    /// <summary>
    /// 获取装备在当前卡牌的塔防皮肤列表
    /// </summary>
    /// <param name="type">卡牌类型</param>
    /// <returns></returns>
    public List<TSkin> getHavaTSkinListByType(int type)
    {
        List<TSkin> results;
        // Returns null when no list exists for the type.
        skinDict.TryGetValue(type, out results);
        return results;
    }

    /// <summary>
    /// 获取该类型塔防的所有皮肤列表
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<TSkin> getAllTSkinListByType(int type)
    {
        List<TSkin> skinList = Singleton<TSelfSkinMgr>.Instance.getAllSkinByType(type);
        // Returns a new list holding only the skins with isShow 1.
        return skinList.FindAll(t => t.isShow == 1);;
    }

    /// <summary>
    /// 获取单个皮肤
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public TSkin getTSkinByID(int id)
    {
        return Singleton<TSkinManager>.Instance.GetItem(id);
    }

    /// <summary>
    /// 获取所有塔防最低级皮肤列表
    /// </summary>
    /// <returns></returns>
    public List<TSkin> getAllElemetDefaultTSkinList()
    {
        List<TSkin> defaults = new List<TSkin>();
        foreach (var kv in skinDict)
        {
            // Adds one entry per action type; Find gives null when a type has no LV1 skin, so the
            // list can hold nulls.
            defaults.Add(kv.Value.Find(t => t.rarity == (int)SkinLvType.LV1));
        }
        return defaults;
    }

    /// <summary>
    /// 获取所有已定制的皮肤列表
    /// </summary>
    /// <returns></returns>
    public List<TSkin> getAllElemetUseSkin()
    {
        List<TSkin> uses = new List<TSkin>();
        // Returns one skin per element in the stored message, in the same order.
        for (int i = 0; i < _srvMsg.elementInfoList.Count; i++)
        {
            uses.Add(getTSkinByID(_srvMsg.elementInfoList[i].useSkin));
        }

        return uses;
    }

    /// <summary>
    /// 服务器中是否装备了该皮肤
    /// </summary>
    /// <param name="skinID">皮肤ID</param>
    /// <returns></returns>
    public bool isHava(int skinID)//来自服务器
    {
        // Checks the server's owned list, not skinDict, so a default skin missing from that list
        // returns false.
        int index = _srvMsg.skinList.FindIndex(t => t == skinID);
        return index >= 0;
    }

    //根据各类卡牌类型获取能升级的卡牌类型
    public List<int> getNameListByType(UnitType type)
    {
        // Each call returns a new list of fixed level indices for the unit type; unlisted types
        // return null.
        switch (type)
        {
            case UnitType.Cat:
                List<int> dicLevelCat = new List<int>();
                dicLevelCat.Add(0);
                dicLevelCat.Add(1);
                dicLevelCat.Add(2);
                dicLevelCat.Add(3);
                return dicLevelCat;
            case UnitType.Totem:
                dicLevelCat = new List<int>();
                dicLevelCat.Add(0);
                dicLevelCat.Add(1);
                dicLevelCat.Add(2);
                return dicLevelCat;
            case UnitType.GoldCreator:
            case UnitType.StoneCreator:
                dicLevelCat = new List<int>();
                dicLevelCat.Add(0);
                dicLevelCat.Add(1);
                dicLevelCat.Add(2);
                dicLevelCat.Add(6);
                return dicLevelCat;
            case UnitType.Box:
            case UnitType.StoneSaver:
            case UnitType.Door:
                dicLevelCat = new List<int>();
                dicLevelCat.Add(0);
                dicLevelCat.Add(1);
                dicLevelCat.Add(2);
                return dicLevelCat;
            case UnitType.Guard:
                dicLevelCat = new List<int>();
                dicLevelCat.Add(0);
                dicLevelCat.Add(1);
                dicLevelCat.Add(2);
                dicLevelCat.Add(3);
                dicLevelCat.Add(5);
                return dicLevelCat;
            case UnitType.Trap:
                dicLevelCat = new List<int>();
                dicLevelCat.Add(0);
                return dicLevelCat;
        }
        return null;
    }

    /// <summary>
    /// Unlisted types return an empty string.
    /// </summary>
    public string getNameByType(CultivateType type)
    {
        switch (type)
        {
            case CultivateType.HandBook:
                return StrUtil.GetText("图鉴");
            case CultivateType.LevelUp:
                return StrUtil.GetText("升级");
            case CultivateType.Cancel:
                return StrUtil.GetText("取消");
            case CultivateType.Skin:
                return StrUtil.GetText("皮肤");
            case CultivateType.Warehouse:
                return StrUtil.GetText("仓库");
            case CultivateType.Change:
                return StrUtil.GetText("更换");
        }
        return string.Empty;
    }

    public string getIconNameByType(CultivateType type)
    {
        switch (type)
        {
            case CultivateType.HandBook:
                return "common_book_icon";
            case CultivateType.LevelUp:
                return "common_upgrade_icon";
            case CultivateType.Cancel:
                return "common_cancel_icon";
            case CultivateType.Skin:
                return "common_skin_icon";
            case CultivateType.Warehouse:
                return "edit_save_icon";
            case CultivateType.Change:
                return "common_change_icon";
        }
        return string.Empty;
    }

    public TSkin getTSkinByData(ElementDataInfo data)
    {
        int skinID = 0;
        // A useSkin of 0 falls back to the default skin of the element's action type.
        if (data.useSkin == 0)
        {
            skinID = GameConst.Element.getSkinDefaultIDByActionType(data.Table.actionType);
        }
        else
        {
            skinID = data.useSkin;
        }
        var skin = Singleton<TSkinManager>.Instance.GetItem(skinID);
        return skin;
    }

    /// <summary>
    /// 获取皮肤影响的属性加成
    /// </summary>
    /// <param name="skin"></param>
    /// <returns></returns>
    public Dictionary<int , float> getSkinAttrBySkin(TSkin skin)
    {
        // Parses "key_value|key_value", treating each value as a percentage scaled by 0.01:
        // "3_5|7_12" gives {3: 0.05, 7: 0.12}. Empty input returns null, and parts without '_' are
        // skipped. A repeated key or a non-numeric part throws.
        if(string.IsNullOrEmpty(skin.addAttribute))
        {
            return null;
        }
        Dictionary<int, float> newDic = new Dictionary<int, float>();
        if (!string.IsNullOrEmpty(skin.addAttribute))
        {
            string[] tempS = skin.addAttribute.Split('|');
            for (int i = 0; i < tempS.Length; i++)
            {
                string[] tempSS = tempS[i].Split('_');
                if (tempSS.Length > 1)
                {
                    int key = int.Parse(tempSS[0]);
                    // float.Parse follows the current culture's decimal separator.
                    float value = float.Parse(tempSS[1]) * 0.01f;
                    newDic.Add(key, value);
                }
            }
        }

        return newDic;//eg：攻击力增加5%
    }

    public List<TElement> getAllGuardReMoveUse(TElement use)
    {
        var elements = Singleton<TElementManager>.Instance.GetAllItem();
        List<TElement> newList = new List<TElement>();
        List<int> actionTypeList = new List<int>();//用来检测类型是否存在。
        for (int i = 0; i < elements.Length; i++)
        {
            // Keeps guards with heightGuard 1 that the user does not own and whose action type
            // differs from use. Only the first element of each action type is taken.
            if (elements[i].elementType == (int)ElementType.Guard && elements[i].heightGuard == 1 && 
                !ElementIsHave(elements[i].ID) && elements[i].actionType != use.actionType && !actionTypeList.Contains(elements[i].actionType) && elements[i].ID < 99)
            {
                newList.Add(elements[i]);
                actionTypeList.Add(elements[i].actionType);
            }
        }
        #region 这个放在后边，为了防止和塔防列表中固有值重复。
        // The Codesite guard is added whenever use is not Codesite, without applying the ownership
        // filters above.
        if (use.ID != (int)GuardDefineValue.Guard_Code.Codesite)
        {
            TElement newGuard = Singleton<TElementManager>.Instance.GetItem((int)GuardDefineValue.Guard_Code.Codesite);
            if (newGuard != null)
            {
                newList.Add(newGuard);
                actionTypeList.Add(newGuard.actionType);
            }
        }
        #endregion
        newList.Sort(sortList);
        return newList;
    }

    /// <summary>
    /// The Codesite guard sorts first, then ascending openArenaLv, then ascending ID.
    /// </summary>
    public int sortList(TElement t1, TElement t2)
    {
        bool isT1Codesite = t1.ID == (int)GuardDefineValue.Guard_Code.Codesite;
        bool isT2Codesite = t2.ID == (int)GuardDefineValue.Guard_Code.Codesite;
        if (isT1Codesite && !isT2Codesite)
        {
            return -1;
        }
        else if (!isT1Codesite && isT2Codesite)
        {
            return 1;
        }
        if (t1.openArenaLv > t2.openArenaLv)
        {
            return 1;
        }
        else if (t1.openArenaLv < t2.openArenaLv)
        {
            return -1;
        }
        if (t1.ID > t2.ID)
        {
            return 1;
        }
        else if (t1.ID < t2.ID)
        {
            return -1;
        }
        return 1;
    }

    private bool ElementIsHave(int code)
    {
        // Checks the user's element list by code, not the stored role message.
        foreach (ElementInfo info in Singleton<UserModel>.Instance.UserInfo.elementInfoList)
        {
            if (info.code == code)
            {
                return true;
            }
        }
        return false;
    }
    
    public void changeGards()
    {
        // curTEle and curUnitData must be set beforehand. Every guard in the loaded and waiting
        // lists whose onlyId matches curUnitData gets the new action type, the vision flag and the
        // default skin of that type.
        TSkin skin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(curTEle.actionType);
        for (int i = 0; i < DataManager.instant.loadedGards.Count; i++)
        {
            if (DataManager.instant.loadedGards[i].onlyId == curUnitData.onlyId)
            {
                DataManager.instant.loadedGards[i].type = curTEle.actionType;
                DataManager.instant.loadedGards[i].IsVision = curUnitData.IsVision;
                DataManager.instant.loadedGards[i].useSkin = skin.ID;
            }
        }
        for (int i = 0; i < DataManager.instant.loadedWaitGards.Count; i++)
        {
            if (DataManager.instant.loadedWaitGards[i].onlyId == curUnitData.onlyId)
            {
                DataManager.instant.loadedWaitGards[i].type = curTEle.actionType;
                DataManager.instant.loadedWaitGards[i].IsVision = curUnitData.IsVision;
                DataManager.instant.loadedWaitGards[i].useSkin = skin.ID;
            }
        }
    }

    /// <summary>
    /// These selection fields are shared with the view code, and clearAll resets them.
    /// </summary>
    public CheckViewOpenFrom openFrom;
    public UnitsData curUnitData;
    public TElement curTEle;

    /// <summary>
    /// After this, changeGards must not run until both card fields are set again.
    /// </summary>
    public void clearAll()
    {
        openFrom = CheckViewOpenFrom.other;
        curUnitData = null;
        curTEle = null;
    }
}
