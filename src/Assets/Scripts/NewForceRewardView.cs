/*
 * Shows the reward list last stored in NetMsgControl.rewardList. On confirm, it closes and then
 * runs a one-shot callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 强制布阵奖励
/// </summary>
public class NewForceRewardView : APanelBase
{
    public static NewForceRewardView Instance { get { return Singleton<NewForceRewardView>.Instance; } }

    public Action OnSure;
    UIGridGroup<TaskRewardItem> rewards;

    public NewForceRewardView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        UIUtility.BindClickEvent(Trans, "Button_sure", OnClick);
        rewards = new UIGridGroup<TaskRewardItem>();
        rewards.setObj(Control("grid"));
    }

    public override void Refresh()
    {
        base.Refresh();
        rewards.DefaultRefresh(NetMsgControl.rewardList);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) return;
        CloseUI();
        if (OnSure != null)
        {
            // OnSure is cleared before it runs, so it fires once; a new OnSure set inside the
            // callback is kept for the next confirm.
            Action call = OnSure;
            OnSure = null;
            call();
        }
    }
}
