/*
 * Tracks recharge purchase ids in two lists and turns purchase replies into reward panels. rcgList
 * holds ids of type-2 purchases and drives isCanBuy and isRecharge; msyList holds ids of type-1
 * purchases and decides whether a gem reward is doubled. ShowRewardInfo looks each purchase up in
 * the package or treasure table, builds display items through getShowItemInfo (which also applies
 * skin items) and opens the reward panel. The first-recharge region keeps a state number and keeps
 * the recharge red point and view in step with it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RechargeModel : Singleton<RechargeModel>
{

    private List<int> rcgList;//有红色!的
    private List<int> msyList;//双倍
    public RechargeModel()
    {
        // Called from the constructor so both lists exist before any other call.
        Init();
    }
    public List<int> RechargeList
    {
        get { return rcgList; }
    }
    public List<int> MasonryList
    {
        get { return msyList; }
    }

    public void Init()
    {
        rcgList = new List<int>();
        msyList = new List<int>();
    }

    //充值|宝石 
    public void InitRechargeData(List<int> list)
    {
        rcgList.Clear();
        rcgList.AddRange(list);
    }
    //双倍宝石
    public void InitMasonryData(List<int> list)
    {
        msyList.Clear();
        msyList.AddRange(list);
    }

    /// <summary>
    /// Merges purchase updates without duplicates: type-2 ids go into rcgList, type-1 ids into
    /// msyList, and other types are ignored.
    /// </summary>
    public void RefreshData(List<ChargeBean> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].type == 2)
            {
                if (!rcgList.Contains(list[i].id))
                    rcgList.Add(list[i].id);
            }
            else if (list[i].type == 1)
            {
                AddOrUpdateRechargeID(list[i].id);
            }
        }
    }

    public void ShowRewardInfo(List<ChargeBean> msg)
    {
        for (int i = 0; i < msg.Count; i++)
        {
            int type = msg[i].type;
            int id = msg[i].id;
            bool isDoubleGem = false;
            List<TypeAndValue> list = new List<TypeAndValue>();
            RewardFrom rwdFrom = RewardFrom.Buy;
            if (type == 2)
            {
                //是礼包
                List<TPackage> packList = Singleton<GiftsDataMgr>.Instance.GetAllPackage();
                // The id must exist in the package table; if it doesn't, Find returns null and
                // reading pacProp throws.
                TPackage package = packList.Find(t => { return t.ID == id; });
                list = GameConst.getTypeAndMaxValueByData(package.pacProp);
                // Package id 1 is shown as a Get reward; all other packages are shown as Buy.
                rwdFrom = package.ID == 1 ? RewardFrom.Get : RewardFrom.Buy;
            }
            else if (type == 1)
            {
                //是宝石或金币
                TTreasure treasure = null;
                TTreasure[] arrList = Singleton<TTreasureManager>.Instance.GetAllItem();
                for (int j = 0, jmax = arrList.Length; j < jmax; j++)
                {
                    if (arrList[j].ID == id)
                    {
                        treasure = (TTreasure)arrList[j];
                        break;
                    }
                }
                // Rewards are doubled when the id is not yet in msyList; once RefreshData adds the
                // id, isDouble is false for it.
                isDoubleGem = !isDoubleRecharge(treasure.ID);
                list = GameConst.getTypeAndMaxValueByData(treasure.contain);
            }
            else if (type == 4)
            {
                rwdFrom = RewardFrom.Buy;
                isDoubleGem = false;
                // Types 4 and 5 show a fixed item list from a constant-table entry and return at
                // once, which also ends the loop.
                List<ShowItemInfo> sList = GameConst.getShowItemInfoByStr(Singleton<TCommonConstantHorizManager>.Instance.GetItem(102).value);
                Singleton<UIMgr>.Instance.ShowRewardPanel(rwdFrom, sList, -3500);
                return;
            }
            else if (type == 5)
            {
                rwdFrom = RewardFrom.Buy;
                isDoubleGem = false;
                List<ShowItemInfo> sList1 = GameConst.getShowItemInfoByStr(Singleton<TCommonConstantHorizManager>.Instance.GetItem(105).value);
                Singleton<UIMgr>.Instance.ShowRewardPanel(rwdFrom, sList1, -3500);
                return;
            }

            List<ShowItemInfo> sList2 = getShowItemInfo(list, isDoubleGem);
            // An empty item list opens no panel.
            if (sList2 != null && sList2.Count > 0)
                Singleton<UIMgr>.Instance.ShowRewardPanel(rwdFrom, sList2, -3500);
        }
    }

    private void checkSkinOrElement(ShowItemInfo info)
    {
        // Skin items are applied to the role through UserModel and CultivateModel.
        if (info.itemType == (int)ItemType.SkinItem)//皮肤
        {
            Singleton<CultivateModel>.Instance.OnRetParseRoleMsg(Singleton<UserModel>.Instance.OnRetBuySkin(info.itemId));
        }
        else if (info.itemType == (int)ItemType.ElementItem)//元素
        {

        }

    }

    /// <summary>
    /// Maps each TypeAndValue to a display item using minValue, doubled when isDouble, so 50
    /// becomes 100. Each call also applies skin items through checkSkinOrElement, so calling it has
    /// that side effect.
    /// </summary>
    public List<ShowItemInfo> getShowItemInfo(List<TypeAndValue> list, bool isDouble = false)
    {
        List<ShowItemInfo> sRewardList = new List<ShowItemInfo>();
        for (int i = 0; i < list.Count; i++)
        {
            ShowItemInfo info = new ShowItemInfo();
            info.itemType = list[i].type;
            info.itemId = list[i].id;
            if (isDouble)
                info.itemNum = list[i].minValue * 2;
            else
                info.itemNum = list[i].minValue;
            sRewardList.Add(info);

            checkSkinOrElement(info);
        }
        return sRewardList;
    }


    public bool isCanBuy(int shopItemId)
    {
        int index = rcgList.FindIndex((int t) => { return t == shopItemId; });
        // Returns true when the id is not in rcgList.
        return index < 0;
    }
    public bool isRecharge
    {
        get { return rcgList.Count > 0; }
    }

    public bool isDoubleRecharge(int id)
    {
        int index = msyList.FindIndex((int t) => { return t == id; });
        return index >= 0;
    }
    public void AddOrUpdateRechargeID(int id)
    {
        if (!msyList.Contains(id))
            msyList.Add(id);
    }

    #region 首充奖励
    private int _firstState;
    public int FirstRecharge { get { return _firstState; } }
    /// <summary>
    /// Refreshes the open view first. State 1 then adds the recharge red point; any other value
    /// removes every id of that type.
    /// </summary>
    public void RefreshFirstRechargeState(int state)
    {
        _firstState = state;
        RefreshFirstRechargeView();
        if (_firstState == 1)
        {
            Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.Recharge);
        }
        else
        {
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Recharge, -1);
        }
    }
    public void RefreshFirstRechargeView()
    {
        if (FristRechargeView.Instance != null && FristRechargeView.Instance.IsOpen)
        {
            FristRechargeView.Instance.Refresh();
        }

    }

    public void GetFirstRechargeRewardView(List<ShowItemInfo> list)
    {
        // The reward is shown only after the first-recharge view finishes closing: the close
        // callback waits 0.1 s, refreshes the home recharge button and opens the panel. If the
        // view is not open, the callback is stored but not run here.
        FristRechargeView.Instance.OnCloseTweenDone = () =>
        {
            DataManager.instant.DelayFuncHandle(0.1f, () =>
            {
                NewHomeView.Instance.RefreshRechargeBtn();
                Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, list, 0);
            });
        };

        if (FristRechargeView.Instance.IsOpen)
            FristRechargeView.Instance.CloseUI();
    }
    #endregion

}
