/*
 * Panel listing the activity sign-in days. Callers set isGetReward and pass a list to
 * RefreshContent, which stores it, fills a grid of ActiveEveryDayItem cells, resets the scroll
 * view and swaps the claim sprites. Cells read ItemDataList and CurDayIdx back through Instance,
 * so both must be current before the grid refreshes. Init must run before the listeners are bound,
 * and Refresh replays the stored list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActiveEveryDayView : APanelBase {
    public static ActiveEveryDayView Instance {
        get { return Singleton<ActiveEveryDayView>.Instance; }
    }

    public ActiveEveryDayView() {
        isFilm = true;
    }

    private GameObject Button_Close;

    private GameObject Button_Get;

    private GameObject sprite_get;

    private GameObject sprite_isdone;

    private UISprite active_sevenday;

    private UIScrollView scrollView;

    private UIGrid grid;

    private UIGridGroup<ActiveEveryDayItem> itemGroup;

    private List<ActivityItemBean> itemDataList;

    private List<ShowItemInfo> RewardList;

    private int activityId;

    /// <summary>
    /// Zero-based index of the current day; a cell shows its effect when its own index matches.
    /// </summary>
    public int CurDayIdx;

    private int ConditionId;

    /// <summary>
    /// Set by callers before RefreshContent, where it decides which of the two claim sprites shows.
    /// </summary>
    public bool isGetReward;


    public List<ActivityItemBean> ItemDataList {
        get { return itemDataList; }
    }

    public override void Init() {
        base.Init();
        Button_Get = UIUtility.Control("Button_Get", m_gameobj);
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        sprite_get = UIUtility.Control("sprite_get", m_gameobj);
        sprite_isdone = UIUtility.Control("sprite_isdone", m_gameobj);

        active_sevenday = UIUtility.GetComponent<UISprite>(Trans, "active_sevenday");
        grid = UIUtility.GetComponent<UIGrid>(Trans, "grid");

        itemGroup = new UIGridGroup<ActiveEveryDayItem>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj), SortUtility.SortByNameUp);

        scrollView = GetComponent<UIScrollView>("GoodsPanel");
    }

    /// <summary>
    /// Each binding made here is undone one for one in RemoveEventListener.
    /// </summary>
    public override void AddEventListener() {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Get, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);
        itemGroup.AddEventListener();
    }

    public override void RemoveEventListener() {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Get);
        UIUtility.RemoveClickEvent(Button_Close);
        itemGroup.RemoveEventListener();
    }

    public void RefreshContent(List<ActivityItemBean> list) {
        // Stored before DefaultRefresh because each cell looks its index up in this list while
        // refreshing.
        itemDataList = list;
        itemGroup.DefaultRefresh(itemDataList);
        // Scrolls back to the start after the contents change.
        scrollView.ResetPosition();
        sprite_get.SetActive(isGetReward);
        sprite_isdone.SetActive(!isGetReward);
    }

    public override void Refresh() {
        base.Refresh();
        // A null or empty stored list leaves the grid as it is.
        if (itemDataList != null && itemDataList.Count > 0) {
            RefreshContent(itemDataList);
        }
    }

    private void getReward() {
        if (!isGetReward) {
            DebugManager.AlertMsg("今日奖励已领取", true);
            return;
        }
    }

    public override void CloseUI() {
        base.CloseUI();
    }

    public override void OnClick(GameObject obj) {
        base.OnClick(obj);

        // Close and get are the only buttons handled here; any other object only reaches the base
        // handler.
        if (obj.Equals(Button_Close)) {
            CloseUI();
        } else if (obj.Equals(Button_Get)) {
            getReward();
        }
    }

    public override void RefreshLabel() {
        base.RefreshLabel();
        itemGroup.RefreshLabel();
    }
}
