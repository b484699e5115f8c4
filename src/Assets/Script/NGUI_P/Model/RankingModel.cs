/*
 * Converts the season list of a ranking reply into DataManager.LadderLocalDataList, one entry per
 * player, with the ranking value stored as cup.
 */
using UnityEngine;
using System.Collections.Generic;
public class RankingModel : Singleton<RankingModel>
{
    public RankingModel() { }

    public void OnRetGetRanking(GC_GetRanking_Msg msg)
    {
        List<RankingInfo> rankingList = msg.seasonRankingInfoList;
        // The list is replaced before the null check, so a missing or empty reply leaves an empty
        // list instead of older data.
        DataManager.instant.LadderLocalDataList = new List<LadderLocalData>();
        if (rankingList == null || rankingList.Count == 0) return;
        for (int i = 0; i < rankingList.Count; i++)
        {
            LadderLocalData data = new LadderLocalData()
            {
                id = rankingList[i].uid,
                uname = rankingList[i].name,
                cup = rankingList[i].value,
            };
            DataManager.instant.LadderLocalDataList.Add(data);
        }
    }
}
