/*
 * Hosts the sign-in page. RefreshContent pulls the claim flag and day list from ActivityModel,
 * pushes the list into a grid of EveryDayItem cells and rewrites the button and count labels. The
 * claim button asks the model for the reward and reruns RefreshContent when the request completes.
 * setObj must run first, since it builds the grid and binds the click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///   <para>每日签到 page</para>
/// </summary>
public class EveryDayPage : AItemBase {
    private GameObject Button_Get;

    private UILabel Label_get;

    private UILabel Label_count;

    private UIActionGridGroup<EveryDayItem> itemGroup;

    private List <TActivityDaySignIn> itemDataList;

    /// <summary>
    /// Snapshot of the model's claim flag, written only in RefreshContent; RefreshLabel and
    /// getReward use this copy.
    /// </summary>
    private bool isGetReward;

    public override void setObj(GameObject obj) {
        base.setObj(obj);

        Button_Get = UIUtility.Control("btn_get", m_gameobj);
        Label_get = UIUtility.GetComponent<UILabel>(Trans, "Label_get");
        Label_count = UIUtility.GetComponent<UILabel>(Trans, "Label_count");

        itemGroup = new UIActionGridGroup<EveryDayItem>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj), SortUtility.SortByNameUp);

        UIUtility.BindClickEvent(Button_Get, OnClick);
    }

    public void RefreshContent(Action callback = null) {
        isGetReward = Singleton<ActivityModel>.Instance.IsGetCurEveryDayReward;
        itemDataList = Singleton <ActivityModel>.Instance.GetEveryDayList();

        itemGroup.DefaultRefresh(itemDataList);
        RefreshLabel();
        if (callback != null) { callback();callback = null;}
    }

    
    private void getReward() {
        // Already claimed today: show a notice and skip the request.
        if (isGetReward){
            DebugManager.AlertMsg("今日奖励已领取", true);
            return;
        }

        Singleton <ActivityModel> .Instance.GetEveryDayReward(() => { RefreshContent(); });
    }

    public override void CloseUI() {
        base.CloseUI();
    }

    public override void OnClick(GameObject obj) {
        base.OnClick(obj);

        if (obj.Equals(Button_Get)) {
            getReward();
        }
    }

    public override void RefreshLabel() {
        base.RefreshLabel();
        String strGet = isGetReward?StrUtil.GetText("已领取"):StrUtil.GetText("领取");

        UIUtility.Safe_NGUI(ref Label_get, strGet);

        // The count includes today only once it is claimed; with EveryCurDay 5 it shows 5 after
        // claiming and 4 before.
        string str = StrUtil.GetText("本月已签到{0}次", isGetReward ? Singleton<ActivityModel>.Instance.EveryCurDay : Singleton<ActivityModel>.Instance.EveryCurDay - 1);
        UIUtility.Safe_NGUI(ref Label_count, str);

        itemGroup.RefreshLabel();
    }
}
