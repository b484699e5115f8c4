/*
 * Caches the ladder records from TLadderManager and the match records from TMatchManager, each
 * sorted with the larger ID first, and hands out the cached lists. A list is filled on the first
 * get that finds it empty. Init clears both lists, so the next get reloads them.
 */
using UnityEngine;
using System.Collections.Generic;
public class LadderDataMgr : Singleton<LadderDataMgr>
{
    public List<TLadder> _list = new List<TLadder>();
    public List<TMatch> _mathlist = new List<TMatch>();

    public LadderDataMgr()
        : base()
    {
        Init();
    }

    public void Init()
    {
        _list.Clear();
        _mathlist.Clear();
    }

    void initLadder()
    {
        var lst = Singleton<TLadderManager>.Instance.GetAllItem();
        _list.AddRange(lst);
        _list.Sort(sortList);
    }

    void initMath()
    {
        var lst = Singleton<TMatchManager>.Instance.GetAllItem();
        _mathlist.AddRange(lst);
        _mathlist.Sort(sortList);
    }

    /// <summary>
    /// Sorts the larger ID first: for IDs 3, 7, 5 the sorted list is 7, 5, 3. The TMatch overload
    /// below gives the same order.
    /// </summary>
    private int sortList(TLadder t1, TLadder t2)
    {
        if (t1.ID < t2.ID)
            return 1;
        if (t1.ID > t2.ID)
            return -1;

        return 1;
    }


    private int sortList(TMatch t1, TMatch t2)
    {
        if (t1.ID < t2.ID)
            return 1;
        if (t1.ID > t2.ID)
            return -1;

        return 1;
    }


    public List<TLadder> getTLadderList()
    {
        // If the source returns no items, the list stays empty and every later call queries the
        // manager again.
        if (_list == null || _list.Count <= 0)
        {
            initLadder();
        }

        return _list;
    }

    public List<TMatch> getMathList()
    {

        if (_mathlist == null || _mathlist.Count <= 0)
        {
            initMath();
        }
        return _mathlist;
    }

    public int GetMaxLvByCup()
    {
        // Clamps the season level to at least 1, so a level of 0 or below yields 1.
        int mapBuildingLv = Singleton<UserModel>.Instance.CurSeasonLv;
        return mapBuildingLv < 1 ? 1 : mapBuildingLv;
    }

}
