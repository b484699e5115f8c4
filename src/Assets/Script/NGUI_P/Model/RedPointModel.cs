/*
 * Keeps red-point markers as a list of ids per RedPointType and pushes each change to whichever
 * views are open. Every add and remove calls RefreshViewRedPt, which refreshes the matching open
 * view and then the home view. Ids tell items apart within a type; in queries and removal, -1
 * means the whole type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class RedPointModel : Singleton<RedPointModel>
{
    Dictionary<RedPointType, List<long>> RedPtDict = new Dictionary<RedPointType, List<long>>();
    public RedPointModel(){ }

    public void InitRedData()
    {
        RedPtDict = new Dictionary<RedPointType, List<long>>();
    }
    /// <summary>
    /// Adds the id once per type. The default id is 0, so callers that pass no id share a single
    /// marker.
    /// </summary>
    public void AddOrUpDateRedPt(RedPointType type, long id = 0)
    {
        if (RedPtDict.ContainsKey(type))
        {
            if (!RedPtDict[type].Contains(id))
                RedPtDict[type].Add(id);
        }
        else
        {
            RedPtDict.Add(type, new List<long>() { id });
        }
        RefreshViewRedPt(type);
    }
    /// <summary>
    /// With id -1, any id of the type counts; a type that was never added reports false.
    /// </summary>
    public bool IsShowRedPt(RedPointType type, long id = -1)
    {
        if (RedPtDict.ContainsKey(type))
        {
            if (id != -1)
                return RedPtDict[type].Contains(id);
            else
                return RedPtDict[type].Count > 0;
        }
        return false;
    }
    /// <summary>
    /// With id -1 the type's list is emptied but its key is kept, and IsShowRedPt then reports
    /// false. Views are refreshed even when nothing was removed.
    /// </summary>
    public void ReMoveRedPt(RedPointType type, long id = -1)
    {
        if (RedPtDict.ContainsKey(type))
        {
            if (id != -1)
                RedPtDict[type].Remove(id);
            else
                RedPtDict[type].Clear();
        }
        RefreshViewRedPt(type);
    }


    public void RefreshViewRedPt(RedPointType type)
    {
        switch (type)
        {
            case RedPointType.Log:
                if (LogView.Instance.IsOpen)
                {
                }
                break;
            case RedPointType.Shop:
                if (NewShopView.Instance.IsOpen)
                    NewShopView.Instance.RefreshRedPt();
                break;
            case RedPointType.Task:
            case RedPointType.AchieveTask:
                if (NewTaskView.Instance.IsOpen)
                    NewTaskView.Instance.RefreshRedPt();
                break;
            case RedPointType.Email:
                if (LogView.Instance.IsOpen)
                    LogView.Instance.RefreshRedPt();
                break;
            case RedPointType.Active:
            case RedPointType.Lottery:
            case RedPointType.FishShop:
            case RedPointType.DayRecharge:
            case RedPointType.SevenDay:
            case RedPointType.EveryDay:
            case RedPointType.Share:
            case RedPointType.MonthVip:
                if (ActiveCenterView.Instance.IsOpen)
                    ActiveCenterView.Instance.RefreshButtonRedPt();
                break;
            case RedPointType.Friend:
            case RedPointType.UnionCheck:
            case RedPointType.UnionBox:
                if (UnionCenterView.Instance.IsOpen)
                    UnionCenterView.Instance.RefreshCurPageRedPt();
                break;
            case RedPointType.LevelUp:
                if (NewLadderView.Instance.IsOpen)
                    NewLadderView.Instance.RefreshRedPt();
                break;
        }
        // Runs for every type, after the view specific to that type.
        NewHomeView.Instance.RefreshRedPoint();
    }

    /// <summary>
    /// Any lucky item with a positive count marks Lottery under id 1000; several such items still
    /// add it only once.
    /// </summary>
    public void CheckRedPt(List<UpdateItemInfo> list)
    {
        for (int i = 0, imax = list.Count; i < imax; i++)
        {
            if (list[i].itemType == (int)ItemType.LuckyItem && list[i].itemNum > 0)
            {
                AddOrUpDateRedPt(RedPointType.Lottery, 1000);
            }
        }
    }
    /// <summary>
    /// True if any of the six listed activity types has a marker.
    /// </summary>
    public bool IsCanShowHomeActiveRedPt()
    {
        if (IsShowRedPt(RedPointType.Lottery)
            || IsShowRedPt(RedPointType.FishShop)
            || IsShowRedPt(RedPointType.DayRecharge)
            || IsShowRedPt(RedPointType.SevenDay)
            || IsShowRedPt(RedPointType.EveryDay)
            || IsShowRedPt(RedPointType.Share)) return true;
        return false;
    }
}
