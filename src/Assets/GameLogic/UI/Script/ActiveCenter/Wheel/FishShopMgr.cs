/*
 * Keeps the fishing shop entries and computes diamond prices for resource exchange.
 * setFishShopList turns config ids into table rows sorted by their sort field.
 * MoneyCanvertResource looks up the capacity, production speed and exchange rate for a fish
 * currency and resource pair. It then turns a fraction of that capacity into a rounded-up diamond
 * count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///   <para>钓鱼商城 - 管理器</para>
/// </summary>
public class FishShopMgr : Singleton<FishShopMgr> {
    /// <summary>
    /// Created once in the constructor and refilled in place, so holders of FishShopList see the
    /// new contents.
    /// </summary>
    private List <TActivityLuckDrawShop> fishShopList;

    public FishShopMgr() {
        fishShopList = new List<TActivityLuckDrawShop>();
    }

    public List<TActivityLuckDrawShop> FishShopList {
        get { return fishShopList; }
    }

    public void InitData(List <int> list) {
        setFishShopList(list);
    }

    /// <summary>
    /// Replaces the whole list, resolving each id through the shop table manager and ordering the
    /// rows by ascending sort. List.Sort is not stable, so rows with equal sort values may come out
    /// in any order.
    /// </summary>
    public void setFishShopList(List<int> list) {
        fishShopList.Clear();
        for (int index = 0; index < list.Count; index++) {
            TActivityLuckDrawShop fishShopItem = Singleton <TActivityLuckDrawShopManager> .Instance.GetItem(list[index], true);
            fishShopList.Add(fishShopItem);
        }
        fishShopList.Sort(sortList);
    }

    private int sortList(TActivityLuckDrawShop t1,TActivityLuckDrawShop t2) {
        if (t1.sort > t2.sort) {
            return 1;
        } else if (t1.sort < t2.sort) {
            return -1;
        } else {
            return 0;
        }
    }

    public void ShowReward(List<ShowItemInfo> list) {
        Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Buy, list, 0f, null);
    }

    private void RefreshView() {
        ActiveCenterView.Instance.RefreshCurOpenPage();
    }

    /// <summary>
    /// 计算钻石可兑换货币功能
    /// </summary>
    /// <param name="money"> 兑换使用的货币 </param>
    /// <param name="resource"> 兑换出的资源 </param>
    /// <param name="conver"> 兑换会获得的资源数</param>
    /// <returns> 钻石数 </returns>   
    public int MoneyCanvertResource(GoodsType money,GoodsType resource,float conver) {
        int num = 0;
        int Speed = 0;
        float Rate = 0;
        int Capacity = 0;
        GetCanvertData(money,resource,out Capacity,out Speed, out Rate);
        num = MoneyCanvertResource(conver, Speed, Capacity, Rate);
        return num;
    }

    /// <summary>
    /// Only four pairs are handled: big or small fish currency against system gold or stone.
    /// Capacity and speed come from ElementModel, and the rate is a constant table entry parsed as
    /// float. Any other pair leaves all three at zero.
    /// </summary>
    private void GetCanvertData(GoodsType money, GoodsType resource, out int capacity, out int speed, out float rate) {
        capacity = 0;
        speed = 0;
        rate = 0;

        if (money == GoodsType.BIGFISH && resource == GoodsType.SYSTEMGOLD) {//大鱼货币和系统金币
            capacity = Singleton<ElementModel>.Instance.ProetectedGoldCap;
            speed = Singleton<ElementModel>.Instance.GoldSpeed;
            // float.Parse throws if the table value is not a number.
            rate = float.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(120).value);
        } else if (money == GoodsType.BIGFISH && resource == GoodsType.STONE) { //大鱼货币和绿宝石
            capacity = Singleton<ElementModel>.Instance.StoneCapacity;
            speed = Singleton<ElementModel>.Instance.StoneSpeed;
            rate = float.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(118).value);
        } else if (money == GoodsType.SMALLFISH && resource == GoodsType.SYSTEMGOLD) {//小鱼货币和系统金币
            capacity = Singleton<ElementModel>.Instance.ProetectedGoldCap;
            speed = Singleton<ElementModel>.Instance.GoldSpeed;
            rate = float.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(121).value);
        } else if (money == GoodsType.SMALLFISH && resource == GoodsType.STONE) {//小鱼货币和绿宝石
            capacity = Singleton<ElementModel>.Instance.StoneCapacity;
            speed = Singleton<ElementModel>.Instance.StoneSpeed;
            rate = float.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(119).value);
        }
    }

    private int MoneyCanvertResource(float canvert,int speed,int CurCap,float rate) {
        int goldCap = CurCap;
        // The share of capacity is floored here, whereas the two helpers below round it up.
        int num = Mathf.FloorToInt(goldCap * canvert);
        // Diamonds are rounded up, so any leftover fraction costs a whole diamond.
        int Diamond = Mathf.CeilToInt((num * 60f) / (speed * rate));
        return Diamond;
    }

    //计算钻石可用来兑换的金币
    private int BigFishCanverGold(float rote) {
        int goldCap = Singleton<ElementModel>.Instance.ProetectedGoldCap;
        int num = Mathf.CeilToInt(goldCap * rote);
        float diamondRate = GameConst.Diamond.GetDiamondByType(GameConst.Diamond.diamondGold);
        int Diamond = Mathf.CeilToInt((num * 60f) / (Singleton<ElementModel>.Instance.GoldSpeed * diamondRate));
        return Diamond;
    }

    //计算钻石可用来兑换的绿宝石
    private int BigFishCanverStone(float rote) {
        int goldCap = Singleton<ElementModel>.Instance.StoneCapacity;
        int num = Mathf.CeilToInt(goldCap * rote);
        float diamondRate = GameConst.Diamond.GetDiamondByType(GameConst.Diamond.diamondGold);
        int Diamond = Mathf.CeilToInt((num * 60f) / (Singleton<ElementModel>.Instance.StoneSpeed * diamondRate));
        return Diamond;
    }
}
