/*
 * Drives the guild-season ranking page. setObj binds the labels, the looping list and the two
 * buttons, reads a rule text and a reward list from config tables, and fixes the season dates
 * once. RefreshContent fills the list from SeniorityModel's union ranking, then writes the season
 * title and countdown, the reward lines, last season's top three and the captions. Update counts
 * calls and rewrites the countdown through UpdateTime at intervals, but only after setObj has set
 * canShowTime. Clicks open either the rule tips or the last-season view.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class RankUnionListPage : AItemBase
{
    private UILabel title, TimeLabel;
    private UILabel OneLine, TwoLine, ThreeLine;
    private UILabel RankOneName, RankTwoName, RankTreeName;
    private UILabel RankOne, RankTwo, RankThree;
    private UILabel Label_TimeTitle,label_diamond;
    private GameObject btn_LastResult;
    /// <summary>
    /// Recycling list whose item views are RankUnionListItem, each bound to one RankingInfo row; it
    /// is built in setObj and filled by RefreshContent.
    /// </summary>
    private UILoopGroup<RankUnionListItem, RankingInfo> Grid_Item;
    private UIScrollView ScrollView_Self;
    private UILabel lb_downTip, lb_lastBtn;
    private GameObject unionDescBtn;

    private string unionDesc;
    private bool canShowTime;
    /// <summary>
    /// today and target are captured once in InitTime, so the season title reflects the date when
    /// setObj ran, not the date of a later refresh.
    /// </summary>
    private DateTime today;
    private DateTime target;
    private DateTime NextMonth;
    /// <summary>
    /// NextMonthTime is NextMonth passed through TimeUtility.GetTimeSpan. The countdown text and
    /// the UpdateTime threshold are both measured against it.
    /// </summary>
    private long NextMonthTime;
    private List<TSelfNumberSetting> rewardList;
    /// <summary>
    /// timeflag counts Update calls since the last countdown rewrite, and timeInterval is how many
    /// calls to wait. It starts at 60 and is retuned by UpdateTime.
    /// </summary>
    private int timeflag;
    private int timeInterval = 60;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        title = UIUtility.GetComponent<UILabel>(Trans, "DateResult");
        TimeLabel = UIUtility.GetComponent<UILabel>(Trans, "TimeLabel");
        OneLine = UIUtility.GetComponent<UILabel>(Trans, "OneLine");
        TwoLine = UIUtility.GetComponent<UILabel>(Trans, "TwoLine");
        ThreeLine = UIUtility.GetComponent<UILabel>(Trans, "ThreeLine");
        RankOneName = UIUtility.GetComponent<UILabel>(Trans, "RankOneName");
        RankTwoName = UIUtility.GetComponent<UILabel>(Trans, "RankTwoName");
        RankTreeName = UIUtility.GetComponent<UILabel>(Trans, "RankTreeName");
        // The rank value labels are looked up under each name label's transform, so the three name
        // labels must resolve first.
        RankOne = UIUtility.GetComponent<UILabel>(RankOneName.transform, "RankOne");
        RankTwo = UIUtility.GetComponent<UILabel>(RankTwoName.transform, "RankTwo");
        RankThree = UIUtility.GetComponent<UILabel>(RankTreeName.transform, "RankThree");

        Grid_Item = new UILoopGroup<RankUnionListItem, RankingInfo>();
        Grid_Item.setObj(UIUtility.Control("Grid_Self", m_gameobj));
        ScrollView_Self = UIUtility.GetComponent<UIScrollView>(Trans, "ScrollView_Self");
        btn_LastResult = UIUtility.BindClickEvent(Trans, "LastResult", OnClick);
        unionDescBtn = UIUtility.BindClickEvent(Trans, "desc", OnClick);
        lb_downTip = UIUtility.GetComponent<UILabel>(Trans, "Label_downTitle");
        lb_lastBtn = UIUtility.GetComponent<UILabel>(btn_LastResult.transform, "Label");
        Label_TimeTitle = UIUtility.GetComponent<UILabel>(Trans, "Label_TimeTitle");
        label_diamond = UIUtility.GetComponent<UILabel>(Trans, "label_diamond");

        // Rule text shown by the desc button, read from the constant table with key 111.
        unionDesc = Singleton<TCommonConstantHorizManager>.Instance.GetItem(111, true).value;
        rewardList = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(39);
        // InitTime has to run before any RefreshContent, because RefreshTopLeft reads target,
        // today and NextMonthTime. canShowTime is set last, so Update starts ticking only after
        // setup.
        InitTime();
        canShowTime = true;

    }
    public void RefreshContent(System.Action callBack = null)
    {
        if (Grid_Item != null)
        {
            // Grid_Item is checked for null here, but ScrollView_Self on the next line is used
            // directly, so RefreshContent assumes setObj has run.
            Grid_Item.DefaultRefresh(SeniorityModel.Instance.RankUnionInfo.rankingInfoList);
        }
        ScrollView_Self.ResetPosition();
        RefreshTopLeft();
        RefreshDownLeft();
        RefreshLabel();
        // The callback runs only after every label has been written, so it sees the refreshed
        // page.
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }   
    private void InitTime()
    {
        today = TimeUtility.GetTodayDateTime();
        // target is the first Monday of the current month. NextMonth is the first Monday of next
        // month, which is where the countdown ends.
        target = TimeUtility.GetEachMonthFirstWeek(today, DayOfWeek.Monday);
        DateTime nextmonthfirstday = TimeUtility.GetNextMonthFirstDay();
        NextMonth = TimeUtility.GetEachMonthFirstWeek(nextmonthfirstday.Year, nextmonthfirstday.Month, DayOfWeek.Monday);
        NextMonthTime = TimeUtility.GetTimeSpan(NextMonth);
    }
    private void RefreshTopLeft()
    {
        DateTime lastmonthfirstday = TimeUtility.GetLastMonthFirstDay();
        // Until this month's first Monday arrives, the title still names last month's season.
        // Example: today is the 3rd and the first Monday is the 6th, so 6 > 3 and last month's
        // year and month are used; on the 10th, this month's are used. Taking the year from
        // lastmonthfirstday makes January roll back to December of the previous year.
        int month = target.Day > today.Day ? lastmonthfirstday.Month : today.Month;
        int year = target.Day > today.Day ? lastmonthfirstday.Year : today.Year;
        string str = StrUtil.GetText("{0}年{1}月赛季", year, month);
        UIUtility.Safe_NGUI(ref title, str);

        string TimeStr = TimeUtility.EndTimeToDHMS(NextMonthTime);
        UIUtility.Safe_NGUI(ref TimeLabel, TimeStr);

        // Each of the first three reward rows is split on '_' and its third segment is shown
        // beside the place label. rewardList therefore needs at least three entries, and each
        // consume string needs at least three segments, or the indexing throws.
        var data1 = rewardList[0].consume.Split('_');
        UIUtility.Safe_NGUI(ref OneLine, StrUtil.GetText("第一名:") + "  " + data1[2]);

        var data2 = rewardList[1].consume.Split('_');
        UIUtility.Safe_NGUI(ref TwoLine, StrUtil.GetText("第二名:") + "  " + data2[2]);

        var data3 = rewardList[2].consume.Split('_');
        UIUtility.Safe_NGUI(ref ThreeLine, StrUtil.GetText("第三名:") + "  " + data3[2]);
    }
    private void UpdateTime()
    {
        string str = TimeUtility.EndTimeToDHMS(NextMonthTime);
        UIUtility.Safe_NGUI(ref TimeLabel, str);

        //动态处理计时问题
        long t = NextMonthTime - TimeUtility.LastSrvTimeNow();
        //距离赛季结束还剩1h
        if (t >= 3600 * 1000)
        {
            // With at least 3,600,000 left, the next rewrite waits 216000 Update calls. Below that
            // threshold it comes every 60 calls.
            timeInterval = 60 * 60 * 60;
        }
        else
        {
            timeInterval = 60;
        }
        // Restarting the count at zero puts the next rewrite exactly timeInterval calls after this
        // one.
        timeflag = 0;
    }

    private void RefreshDownLeft()
    {
        // The list may be null or shorter than three; each row below checks the count on its own.
        List<RankingInfo> RankingList = SeniorityModel.Instance.GetUnionLastThree();

        // Placeholders go in first, and only rows that have data are overwritten. With two
        // entries, the third row keeps the placeholder text and the dashes.
        UIUtility.Safe_NGUI(ref RankOneName, "1. " + StrUtil.GetText("暂无数据"));
        UIUtility.Safe_NGUI(ref RankTwoName, "2. " + StrUtil.GetText("暂无数据"));
        UIUtility.Safe_NGUI(ref RankTreeName, "3. " + StrUtil.GetText("暂无数据"));

        UIUtility.Safe_NGUI(ref RankOne, "- - - -");
        UIUtility.Safe_NGUI(ref RankTwo, "- - - -");
        UIUtility.Safe_NGUI(ref RankThree, "- - - -");
        if (RankingList != null && RankingList.Count > 0)
        {
            UIUtility.Safe_NGUI(ref RankOneName, string.Format("1. {0}", RankingList[0].name));
            UIUtility.Safe_NGUI(ref RankOne, RankingList[0].value);
        }
        if (RankingList != null && RankingList.Count > 1)
        {
            UIUtility.Safe_NGUI(ref RankTwoName, string.Format("2. {0}", RankingList[1].name));
            UIUtility.Safe_NGUI(ref RankTwo, RankingList[1].value);
        }
        if (RankingList != null && RankingList.Count > 2)
        {
            UIUtility.Safe_NGUI(ref RankTreeName, string.Format("3. {0}", RankingList[2].name));
            UIUtility.Safe_NGUI(ref RankThree, RankingList[2].value);
        }
    }
    private void OnLastSeason()
    {
        List<RankingInfo> last = SeniorityModel.Instance.RankUnionInfo.seasonRankingInfoList;
        // With no previous-season data, an alert is shown and the view is not opened.
        if (last == null || last.Count <= 0)
        {
            DebugManager.AlertMsg("暂无上赛季数据",true);
            return;
        }

        // The list is handed over in the ShowUI callback, after the panel is shown, tagged as
        // LastRankType.union.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LastSeasonView, (panel) =>
        {
            LastSeasonView.Instance.RefreshContent(LastRankType.union, last);
        });
    }

    public override void Update()
    {
        base.Update();
        if (TimeLabel == null || !canShowTime)
        {
            return;
        }
        timeflag++;
        // UpdateTime runs once every timeInterval calls. With the initial 60, the first rewrite
        // comes on the 60th call after setup.
        if (timeflag % timeInterval != 0)
        {
            return;
        }
        UpdateTime();
    }
    #region 事件响应
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // base.OnClick always runs first, and CanClick then decides whether this page reacts to
        // the click at all.
        if (!CanClick())
            return;
        if (obj.Equals(unionDescBtn))
        {
            Singleton<UIMgr>.Instance.ShowSeasonRuleTips("公会赛规则", unionDesc);
        }
        else if (obj.Equals(btn_LastResult))
        {
            OnLastSeason();
        }
    }
    #endregion
    public override void CloseUI()
    {
        base.CloseUI();
        // Stops any spring motion left on the scroll view as the page closes.
        ScrollView_Self.DisableSpring();
    }
    public override void RefreshLabel()
    {
        // Each caption is re-read through StrUtil.GetText, so calling RefreshLabel again
        // re-applies all four.
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_downTip, StrUtil.GetText("上赛季前三名"));
        UIUtility.Safe_NGUI(ref lb_lastBtn, StrUtil.GetText("上赛季详情"));
        UIUtility.Safe_NGUI(ref Label_TimeTitle, StrUtil.GetText("剩余时间") + "：");
        UIUtility.Safe_NGUI(ref label_diamond, StrUtil.GetText("赛季钻石奖励"));
    }
}
