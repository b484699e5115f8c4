/*
 * Drives the guild chest page: RefreshContent reads the current chest record from UnionModel,
 * fills the member list and the chest panel (level, progress bar, countdown, icon by state) and
 * resets the new-day tracking. Clicking the chest icon either previews the rewards, reports an
 * earlier claim or sends the claim request. Update throttles itself with a call counter: every
 * 50th call redraws the countdown, and every 600th call runs the day-change check, which refetches
 * chest info and calls RefreshContent one check after it detects a new day.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class UnionBoxPage : AItemBase
{
    #region 参数
    private UILoopGroup<UnionBoxListItem, GuildRoleInfo> itemGroup;
    private List<GuildRoleInfo> itemData;
    GameObject grid;
    GameObject itemPrefab;
    GameObject box_Get;
    GameObject Effect;

    UISprite Box_icon;
    UILabel box_title;
    UITable timeTable;
    UILabel label_time;
    UISlider slider;
    UILabel slider_num;
    UILabel box_lv;
    UILabel box_desc;
    UILabel tips;

    /// <summary>
    /// Text from the common constant table, read once in setObj and passed through StrUtil.GetText
    /// on every refresh.
    /// </summary>
    string boxDesc;

    /// <summary>
    /// Last weekday number of the claim window, compared with DayOfWeek (Sunday = 0); parsed in
    /// setObj, so a non-numeric table value makes int.Parse throw there.
    /// </summary>
    int dayOfWeek;
    #endregion
    #region 属性
    public bool IsOpen
    {
        get { return m_gameobj != null && m_gameobj.activeInHierarchy; }
    }
    #endregion

    public UnionBoxPage()
    {
    }
    #region 初始化
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        grid = UIUtility.Control("grid", m_gameobj);
        itemPrefab = UIUtility.Control("item", grid);
        box_Get = UIUtility.Control("box_icon", m_gameobj);
        Effect = UIUtility.Control("Effect", m_gameobj);
        timeTable = UIUtility.GetComponent<UITable>(Trans, "table_time");
        label_time = UIUtility.GetComponent<UILabel>(Trans, "label_time");
        slider = UIUtility.GetComponent<UISlider>(Trans, "slider");
        slider_num = UIUtility.GetComponent<UILabel>(Trans, "slider_num");
        box_lv = UIUtility.GetComponent<UILabel>(Trans, "box_lv");
        box_desc = UIUtility.GetComponent<UILabel>(Trans, "box_desc");
        Box_icon = UIUtility.GetComponent<UISprite>(Trans, "bg_icon");
        box_title = UIUtility.GetComponent<UILabel>(Trans, "title");
        tips = UIUtility.GetComponent<UILabel>(Trans, "tips");
        itemGroup = new UILoopGroup<UnionBoxListItem, GuildRoleInfo>();
        itemGroup.setObj(grid);

        itemPrefab.SetActive(false);
        UIUtility.BindClickEvent(box_Get, OnClick);

        boxDesc = Singleton<TCommonConstantHorizManager>.Instance.GetItem(78).value;
        dayOfWeek = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(88).value);
    }
    #endregion
    #region 显示
    public void RefreshContent(Action callBack = null)
    {
        itemData = Singleton<UnionModel>.Instance.CurUnionBoxInfo.roleList;
        itemGroup.DefaultRefresh(itemData);

        RefreshInfo();

        // Stores the day the data was loaded for checkNewTime to compare against; clearing
        // IsNewDay cancels a refetch that was already flagged.
        ClintToday = TimeUtility.GetTodayTimeDay();

        IsNewDay = false;

        if(callBack != null)
        {
            callBack();
            callBack = null;
        }
    }
    void RefreshInfo()
    {
        UIUtility.Safe_NGUI(ref box_desc, StrUtil.GetText(boxDesc));
        UIUtility.Safe_NGUI(ref tips, StrUtil.GetText("下次进阶:"));
        UIUtility.Safe_NGUI(ref box_lv, Singleton<UnionModel>.Instance.CurUnionBoxInfo.level);

        int curIntegral = Singleton<UnionModel>.Instance.GetBoxIntegralByLv(Singleton<UnionModel>.Instance.CurUnionBoxInfo.level);

        // The 1.0f forces float division: integral 30 against a threshold of 120 gives 0.25
        // instead of integer 0.
        slider.value = 1.0f * Singleton<UnionModel>.Instance.CurUnionBoxInfo.integral / curIntegral;

        string curuIntegral_str = string.Format("{0}/{1}", Singleton<UnionModel>.Instance.CurUnionBoxInfo.integral, curIntegral);
        // Full needs both enough points and the top level: at the max level 120/120 shows the full
        // text, while below it the same 120/120 still shows the counter.
        bool full = Singleton<UnionModel>.Instance.CurUnionBoxInfo.integral >= curIntegral && !(Singleton<UnionModel>.Instance.CurUnionBoxInfo.level < Singleton<UnionModel>.Instance.BoxMaxLv());

        UIUtility.Safe_NGUI(ref slider_num, full ? StrUtil.GetText("满了") : curuIntegral_str);

        int thisDay = (int)(TimeUtility.GetTodayDateTime().DayOfWeek);
        // Sunday is 0, so the first text applies Monday through weekday dayOfWeek; with dayOfWeek
        // 3, Monday to Wednesday show the remaining-claim text and Thursday to Sunday show the
        // time until claiming.
        string tip = (thisDay > 0 && thisDay <= dayOfWeek) ? StrUtil.GetText("领奖剩余:") : StrUtil.GetText("距离领奖:");

        UIUtility.Safe_NGUI(ref label_time, tip + TimeUtility.EndTimeToDHMS(Singleton<UnionModel>.Instance.CurUnionBoxInfo.nextTime));
        UIUtility.Safe_NGUI(ref box_title, StrUtil.GetText("{0}级公会宝箱", Singleton<UnionModel>.Instance.CurUnionBoxInfo.level));

        SetBoxIcon();
    }
    void SetBoxIcon()
    {
        // State 0 shows the closed chest with its level, no effect, and clears the chest red
        // point; state 1 shows the closed chest with the effect; state 2 shows the open chest and
        // hides the level. Any other state leaves the widgets as they were before the snap.
        if(Singleton<UnionModel>.Instance.CurUnionBoxInfo.state == 0)
        {
            UIUtility.Safe_NGUI(ref Box_icon, "task_guildBox_close");
            box_lv.gameObject.SetActive(true);
            Effect.SetActive(false);
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.UnionBox, -1);
        }
        else if(Singleton<UnionModel>.Instance.CurUnionBoxInfo.state == 1)
        {
            UIUtility.Safe_NGUI(ref Box_icon, "task_guildBox_close");
            box_lv.gameObject.SetActive(true);
            Effect.SetActive(true);
        }
        else if(Singleton<UnionModel>.Instance.CurUnionBoxInfo.state == 2)
        {
            UIUtility.Safe_NGUI(ref Box_icon, "task_guildBox_open");
            box_lv.gameObject.SetActive(false);
            Effect.SetActive(false);
        }

        UIUtility.Snap_Sprite(Box_icon, 1.0f);

    }
    #endregion
    #region 点击方法
    /// <summary>
    /// 领取宝箱奖励
    /// </summary>
    void OnGetReward()
    {
        // A positive remaining time until nextTime means the countdown is still running.
        bool IsWating = TimeUtility.SrvTimeLastToLong(Singleton<UnionModel>.Instance.CurUnionBoxInfo.nextTime) > 0;

        // Branch order decides the result: once the countdown has ended this shows the preview
        // whatever the state, so the already-claimed message appears only while counting down with
        // state 2, and the claim is requested only while counting down with a state other than 0
        // or 2.
        if(!IsWating || Singleton<UnionModel>.Instance.CurUnionBoxInfo.state == 0)
        {
            //提示
            Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Show, Singleton<UnionModel>.Instance.GetShowBoxReward());
        }
        else if(Singleton<UnionModel>.Instance.CurUnionBoxInfo.state == 2)
        {
            DebugManager.AlertMsg("您已经领取过啦", true);
        }
        else
        {
            //领取奖励
            Singleton<NetMsgControl>.Instance.RequestGuildBoxReward(() =>
                {
                    // After a successful claim only the icon is redrawn, from whatever state
                    // UnionModel then holds.
                    SetBoxIcon();
                });
        }
    }
    /// <summary>
    /// Day value recorded at the last refresh or check; 0 means none recorded yet.
    /// </summary>
    int ClintToday;
    bool IsNewDay = false;
    /// <summary>
    /// Day rollover takes two checks: one that sees a different day sets IsNewDay and stores the
    /// new day, and the next one (600 Update calls later) clears the flag and refetches, with
    /// RefreshContent storing the day again. The first change away from 0 only records the day and
    /// flags nothing.
    /// </summary>
    void checkNewTime()
    {
        if(!IsNewDay)
        {
            if(ClintToday != TimeUtility.GetTodayTimeDay())
            {
                if(ClintToday != 0)
                {
                    //新的一天了
                    IsNewDay = true;
                }

                ClintToday = TimeUtility.GetTodayTimeDay();
            }
        }
        else
        {
            //新的一天请求
            IsNewDay = false;

            Singleton<NetMsgControl>.Instance.RequestGuildBoxInfo(() =>
                {
                    RefreshContent(null);
                });
        }
    }
    #endregion
    #region 相应事件
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;

        if (obj.Equals(box_Get))
        {
            OnGetReward();
        }
    }
    /// <summary>
    /// Counts Update calls; it is reset after the 600-call check, so it stays between 0 and 600.
    /// </summary>
    int timeflag = 0;
    public override void Update()
    {
        base.Update();

        timeflag++;
        if (timeflag % 50 != 0)
        {
            return;
        }

        // Nothing runs until the widgets are bound and chest info exists.
        if (timeTable == null || Singleton<UnionModel>.Instance.CurUnionBoxInfo == null)
        {
            return;
        }

        // While the countdown runs, the time table is shown and its text rewritten; once time is
        // up the table is hidden and the label keeps its last text.
        if(TimeUtility.SrvTimeLastToLong(Singleton<UnionModel>.Instance.CurUnionBoxInfo.nextTime) > 0)
        {
            int thisDay = (int)(TimeUtility.GetTodayDateTime().DayOfWeek);
            string tip = (thisDay > 0 && thisDay <= dayOfWeek) ? StrUtil.GetText("领奖剩余:") : StrUtil.GetText("距离领奖:");

            UIUtility.Safe_NGUI(ref label_time, tip + TimeUtility.EndTimeToDHMS(Singleton<UnionModel>.Instance.CurUnionBoxInfo.nextTime));

            if (!timeTable.gameObject.activeSelf)
            {
                timeTable.gameObject.SetActive(true);
            }
        }
        else
        {
            if (timeTable.gameObject.activeSelf)
            {
                timeTable.gameObject.SetActive(false);
            }
        }

        // 600 = 50 × 12, so the day check runs on every twelfth countdown pass.
        if (timeflag % (50 * 12) != 0)
        {
            return;
        }
        checkNewTime();
        timeflag = 0;
    }
    #endregion
}
