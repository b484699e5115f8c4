/*
 * Turns a list of ShowItemInfo into RewardData entries, one per item in the same order, kept in a
 * single list owned by the singleton.
 */
using System.Collections.Generic;

/// <summary>
/// 奖励数据处理类
/// </summary>
public class RewardModel : MonoSingleton<RewardModel>
{
    public List<RewardData> rewardDataList;

    public RewardModel()
    {
        rewardDataList = new List<RewardData>();
    }

    /// <summary>
    /// 获得一组物品
    /// </summary>
    public List<RewardData> getRewardDataList(List<ShowItemInfo> list)
    {
        // Clearing reuses the same list, so a list returned by an earlier call is emptied and
        // refilled as well.
        rewardDataList.Clear();
        foreach (ShowItemInfo item in list)
        {
            RewardData data = new RewardData();
            data.SetRewardData(item);
            rewardDataList.Add(data);
        }
        return rewardDataList;
    }
}
