/*
 * Stores world and union ranking replies for display and returns the top three season entries of
 * each. The instance is reached through Singleton<SeniorityModel>, so all callers share one. Each
 * Get method needs its matching Write method to have run first, because the lists start out null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class SeniorityModel
{
    public SeniorityModel()
    {
    }

    public int RankingType { get; private set; }
    public int RankingR { get; private set; }
    
    public static SeniorityModel Instance
    {
        get { return Singleton<SeniorityModel>.Instance; }
    }

    #region 世界
    /// <summary>
    /// 全球排名
    /// </summary>
    public List<RankingInfo> Ranking { get; private set; }

    /// <summary>
    /// 赛季排名
    /// </summary>
    public List<RankingInfo> SeasonRanking { get; private set; }

    /// <summary>
    /// Returns at most the first three entries and fewer when the list is shorter; two entries give
    /// two.
    /// </summary>
    public List<RankingInfo> GetSeasonRankThree()
    {
        List<RankingInfo> list = new List<RankingInfo>();
        for (int i = 0; i < 3; i++)
        {
            if (i < SeasonRanking.Count)
                list.Add(SeasonRanking[i]);
        }
        return list;
    }

    /// <summary>
    /// 自己的排名
    /// </summary>
    public RankingInfo PersonRanking { get; private set; }

    public void WriteWorldData(GC_GetRanking_Msg msg)
    {
        Ranking = msg.rankingInfoList;
        SeasonRanking = msg.seasonRankingInfoList;
        RankingR = msg.rankAtt;
        RankingType = msg.rankType;
        PersonRanking = msg.roleRankingInfo;
    }
    #endregion

    #region 公会
    public GC_GetRanking_Msg RankUnionInfo { get; set; }
    public void WriteUnionData(GC_GetRanking_Msg msg)
    {
        RankUnionInfo = msg;
    }

    /// <summary>
    /// Works like GetSeasonRankThree, but over the season list of the union reply.
    /// </summary>
    public List<RankingInfo> GetUnionLastThree()
    {
        List<RankingInfo> list = new List<RankingInfo>();
        for (int i = 0; i < 3; i++)
        {
            if (i < RankUnionInfo.seasonRankingInfoList.Count)
                list.Add(RankUnionInfo.seasonRankingInfoList[i]);
        }
        return list;
    }
    #endregion
}
