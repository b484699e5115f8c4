/*
 * Reads shop config tables and derives guard purchase data. GetNotBuyGuardList filters element
 * rows by type, guard kind and ownership, then sorts them by arena level and ID.
 * RefreshBuyGuardCost sets the BuyNewGuard properties from number settings for the next guard, so
 * it must run before they are read.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopModel : Singleton<ShopModel>
{
    public ShopModel()
    {

    }
    private List<TTreasure> _list;

    /// <summary>
    /// 获取还未购买的哨兵科技
    /// </summary>
    public List<TElement> GetNotBuyGuardList(GuardType guardType)
    {
        TElement[] mList = Singleton<TElementManager>.Instance.GetAllItem();
        List<TElement> mStateList = new List<TElement>();
        for (int i = 0; i < mList.Length; i++)
        {
            // Only rows with element type 8 are considered.
            if (mList[i].elementType != 8)
            {
                continue;
            }

            // Rows with heightGuard 1 that already exist in ElementModel are dropped as owned;
            // other rows are kept even when owned.
            if (mList[i].heightGuard == 1 && Singleton<ElementModel>.Instance.GetElementInfoByCode(mList[i].ID) != null)
            {
                continue;
            }

            if (mList[i].heightGuard != (int)guardType)
                continue;

            mStateList.Add(mList[i]);
        }

        mStateList.Sort(sortList);
        return mStateList;
    }

    /// <summary>
    /// Orders by openArenaLv ascending, then by ID ascending; for example, (level 2, id 5) comes
    /// before (level 3, id 1).
    /// </summary>
    int sortList(TElement a, TElement b)
    {
        if (a.openArenaLv > b.openArenaLv)
        {
            return 1;
        }
        if (a.openArenaLv < b.openArenaLv)
        {
            return -1;
        }
        if (a.ID > b.ID)
        {
            return 1;
        }
        if (a.ID < b.ID)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// 获取所有礼包列表
    /// </summary>
    /// <returns></returns>
    public TPackage[] GetPackageList()
    {
        return Singleton<TPackageManager>.Instance.GetAllItem();
    }
    public List<TTreasure> GetAllTreasure()
    {
        // Each call replaces the cached list with a fresh copy of the treasure table.
        _list = new List<TTreasure>();
        TTreasure[] list = Singleton<TTreasureManager>.Instance.GetAllItem();
        for (int i = 0; i < list.Length; i++)
        {
            _list.Add(list[i]);
        }

        return _list;
    }
    public int BuyNewGuardCostTime { get; private set; }
    public int BuyNewGuardCostGold { get; private set; }
    public bool CanBuyNewGuard { get; private set; }
    public void RefreshBuyGuardCost()
    {
        int curGuardNum = Singleton<ElementModel>.Instance.GetElementTypeNums(UnitType.Guard);
        // Costs are looked up for the next guard, so with 3 guards owned the setting for 4 is
        // used.
        BuyNewGuardCostTime = CityInterface.GetNumberSettingValue(NumsettingType.CreateGuardCostTimeAndNums, curGuardNum + 1);
        BuyNewGuardCostGold = CityInterface.GetNumberSettingValue(NumsettingType.CreateGuardCostGoldAndNums, curGuardNum + 1);
        // Buying is allowed only when the time cost is positive.
        CanBuyNewGuard = (BuyNewGuardCostTime <= 0) ? false : true;
    }

    public List<TShield> GetAllShield()
    {
        //购买护盾列表
        List<TShield> list = new List<TShield>();
        TShield[] slist = Singleton<TShieldManager>.Instance.GetAllItem();
        for (int i = 0; i < slist.Length; i++)
            list.Add(slist[i]);
        return list;
    }

    public bool GiftCanBuy { get; set; }
}
