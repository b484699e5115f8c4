/*
 * Filters the treasure table down to the entries that can still be granted. The constructor copies
 * every table item once and caches the gold and stone capacities. GetAllTreasure re-reads both
 * capacities and works out each gold or stone item's amount from its ID. It keeps such an item
 * only if that amount is positive and still fits under the capacity, while time items are always
 * kept.
 */
using UnityEngine;
using System.Collections.Generic;

//宝藏福利
public class TreasureDataMgr : Singleton<TreasureDataMgr>
{
    public int maxGold;
    public int maxStone;
    List<TTreasure> _list;
    public TreasureDataMgr()
    {
        maxGold = ElementModel.Instance.GoldCapacity;
        maxStone = ElementModel.Instance.StoneCapacity;
        _list = new List<TTreasure>();
        TTreasure[] tary = TTreasureManager.Instance.GetAllItem();
        for (int i = 0; i < tary.Length; i++)
        {
            _list.Add(tary[i]);
        }
    }
    /// <summary>
    /// 获取所有有库存的物品
    /// </summary>
    public List<TTreasure> GetAllTreasure()
    {
        maxGold = ElementModel.Instance.GoldCapacity;
        maxStone = ElementModel.Instance.StoneCapacity;
        List<TTreasure> temp = new List<TTreasure>();
        for (int i = 0; i < _list.Count; i++)
        {
            TTreasure treas = _list[i];
            // Types other than 1, 2 and 3 are never returned. Within types 1 and 2, an ID outside
            // the three listed leaves the amount at 0, so that item is dropped.
            switch (treas.type)
            {
                case 1: //金币表 8:10% 9:50% 10:max
                    int goldT = 0;
                    switch (treas.ID)
                    {
                        case 8:
                            goldT = (int)(maxGold * 0.1f);
                            break;
                        case 9:
                            goldT = (int)(maxGold * 0.5f);
                            break;
                        case 10:
                            goldT = maxGold - (int)DataManager.instant.homeLocalData.gold;
                            break;
                    }
                    // The gold check adds UserModel's GrowGold rather than the home gold used for
                    // ID 10, and the int cast truncates. Example: capacity 1000 and ID 9 give 500;
                    // with GrowGold 600 the total 1100 exceeds 1000, so the item is dropped.
                    if (goldT > 0 && goldT + UserModel.Instance.GrowGold <= maxGold)  //说明有库存
                    {
                        temp.Add(treas);
                    }
                    break;

                case 2: //中间boss试炼 11:10% 12:50% 13:max
                    int stoneT = 0;
                    switch (treas.ID)
                    {
                        case 11:
                            stoneT = (int)(maxStone * 0.1f);
                            break;
                        case 12:
                            stoneT = (int)(maxStone * 0.5f);
                            break;
                        case 13:
                            stoneT = maxStone - (int)DataManager.instant.homeLocalData.stone;
                            break;
                    }
                    // For ID 13, stoneT plus current stone equals maxStone exactly, so that item
                    // is kept whenever current stone is below capacity.
                    if (stoneT > 0 && stoneT + (int)DataManager.instant.homeLocalData.stone <= maxStone)  //说明有库存
                    {
                        temp.Add(treas);
                    }
                    break;

                case 3: //时间
                    temp.Add(treas);
                    break;
            }
        }
        return temp;
    }

}
