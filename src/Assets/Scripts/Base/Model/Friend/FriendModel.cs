/*
 * Holds the client-side friend state: friends, uids already marked as given, pending requests,
 * recommended players and the last search result. Server messages replace these lists wholesale,
 * while the Delete and Remove calls edit single entries by id. Request changes also rebuild the
 * Friend red points, and most edits end by refreshing the union center view, but only when it is
 * open on page 2.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// 好友单例对象
/// </summary>
public class FriendModel : Singleton<FriendModel>
{
    /// <summary>
    /// 好友列表
    /// </summary>
    List<GayfriendInfo> friendList;

    /// <summary>
    /// 挑战好友次数
    /// </summary>
    List<long> giveList;

    /// <summary>
    /// 请求列表
    /// </summary>
    List<GayfriendInfo> requestList;

    /// <summary>
    /// 推荐玩家列表
    /// </summary>
    List<GayfriendInfo> recommendList;


    public FriendModel()
    {
        Init();
    }

    public void Init()
    {
        giveList = new List<long>();
        friendList = new List<GayfriendInfo>();
        requestList = new List<GayfriendInfo>();
        recommendList = new List<GayfriendInfo>();
    }

    /// <summary>
    /// Replaces the friend and given lists with the message contents; unlike the request path, this
    /// touches neither red points nor the view.
    /// </summary>
    public void UpdateFriendList(GC_Gayfriend_List_Msg msg)
    {
        friendList.Clear();
        giveList.Clear();
        giveList.AddRange(msg.giveList);
        friendList.AddRange(msg.gayfriendList);
    }

    public void DeleteFriend(long friendId)
    {
        // Only the first entry with a matching id is removed, and the view is refreshed even when
        // nothing matched.
        int index = friendList.FindIndex(t => t.id == friendId);
        if (index >= 0)
        {
            friendList.RemoveAt(index);
        }
        RefreshCurOpenView();
    }

    /// <summary>
    /// Returns the live internal list, so a caller that changes it changes the model.
    /// </summary>
    public List<GayfriendInfo> GetFriendList()
    {
        return friendList;
    }

    public void UpdateFriendRequestList(List<GayfriendInfo> gayfriendList)
    {
        requestList.Clear();
        requestList.AddRange(gayfriendList);
        // Red points are rebuilt only after requestList is replaced, because CheckFriendRedPt
        // reads that list.
        CheckFriendRedPt();
        RefreshCurOpenView();
    }
    public List<GayfriendInfo> GetFriendRequsetList()
    {
        return requestList;
    }

    public List<GayfriendInfo> GetFriendRecommendList()
    {
        return recommendList;
    }

    internal void UpdateFriendRecommendList(GC_Gayfriend_Recommend_Msg msg)
    {
        recommendList.Clear();
        recommendList.AddRange(msg.gayfriendList);
    }

    public  void UpdateSearchFriend(GayfriendInfo gayfriend)
    {
        SearchFriend = gayfriend;
    }
    public  GayfriendInfo SearchFriend
    {
        get;
        set;
    }


    public  void UpdateGiveFriend(long uid)
    {
        // Ignores uids of zero or below and uids already present, so giveList holds each positive
        // uid once.
        if (uid > 0 && !giveList.Contains(uid))
        {
            giveList.Add(uid);
        }
    }

    public bool IsGiveByUid(long uid)
    {
         return giveList.Contains(uid);
    }

    public  bool IsFriendByUid(long uid)
    {
        var index = friendList.FindIndex(t => t.id == uid);
        return index >= 0 ? true : false;
    }

    public bool IsCapacity
    {
        get
        {
            // True once the count minus one reaches the limit read from constant item 95; with a
            // limit of 50, 51 friends give 50 >= 50 and report full.
            return friendList.Count - 1 >= int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(95).value);
        }
    }

    public void RemoveFriendReqList(long uid)
    {
        int index = requestList.FindIndex(t => t.id == uid);
        if (index >= 0)
        {
            requestList.RemoveAt(index);
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Friend, uid);
        }
        RefreshCurOpenView();
    }

    private  void CheckFriendRedPt()
    {
        // Drops every Friend red point first and then adds one per request id, so points for
        // requests no longer listed disappear.
        Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Friend);
        foreach (GayfriendInfo info in requestList)
        {
            Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.Friend, info.id);
        }
    }


    public void RefreshUnionView()
    {
        if (UnionCenterView.Instance.IsOpen && UnionCenterView.Instance.CurShowPage == 2)
        {
            UnionCenterView.Instance.RefreshContent(2);
        }
    }

    //刷新当前打开的页面
    public void RefreshCurOpenView(bool needNet = false)
    {
        if (UnionCenterView.Instance.IsOpen && UnionCenterView.Instance.CurShowPage == 2)
        {
            UnionCenterView.Instance.RefreshCurOpenPage(needNet);
        }
    }
}
