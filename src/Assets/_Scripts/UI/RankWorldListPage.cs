/*
 * Drives the world ranking page, which switches between three boards through the static
 * CurSenority (1 to 3); every RankWorldListItem reads the same value. setObj binds the list, the
 * player's own row, the board captions, the arrows and buttons, reads the rule text and fixes the
 * season dates. RefreshContent fills the list, renders the player's own entry, shows the current
 * board's caption and value label, and refreshes the top three, countdown and title. The arrows
 * cycle CurSenority, request that board and refresh on reply. Update throttles countdown rewrites,
 * and CloseUI resets the board to 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class RankWorldListPage : AItemBase
{
    private UIScrollView ScrollView_Self;
    private UILoopGroup<RankWorldListItem, RankingInfo> Grid_Item;

    /// <summary>
    /// RankCupV, RankGetGoldV and RankLostGoldV are the three board caption objects, and only the
    /// current board's caption is shown. The arrows move between boards.
    /// </summary>
    private GameObject RankCupV,RankGetGoldV,RankLostGoldV, RightArrow, LeftArrow;
    private UILabel RankTypeName, Season1, Season2, Season3, SeasonName1, SeasonName2, SeasonName3, TimeLabel;
    private UISprite RankTypeSpr;
    private UITexture Head;
    private UILabel PlayerID;
    private UILabel PlayerName;
    private UILabel RankingLev;
    private UISprite RankingType;

    private GameObject Sort1, Sort2, Sort3, Common;
    private UILabel GetCupLabel, GetGoldLabel, LostGoldLabel,titleName;

    private UILabel lb_downTip, lb_lastBtn, Label_TimeTitle, lb_RankCupV, lb_RankGetGoldV, lb_RankLostGoldV;
    private UILabel lb_pm1, lb_pm2, lb_pm3;
    private GameObject LastSeasonBtn;
    private GameObject WorldDescBtn;

    private string worldDesc;
    private bool canShowTime;
    private DateTime today;
    private DateTime target;
    private DateTime NextMonth;
    private long NextMonthTime;
    private int timeflag;
    private int timeInterval = 60;
    /// <summary>
    /// Static, so the selection is shared by every instance of this page and every list item. It
    /// persists until CloseUI sets it back to 1.
    /// </summary>
    public static int CurSenority = 1;
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        ScrollView_Self = UIUtility.GetComponent<UIScrollView>(Trans, "ScrollView_Self");
        Grid_Item = new UILoopGroup<RankWorldListItem, RankingInfo>();
        Grid_Item.setObj(UIUtility.Control("Grid_Self", m_gameobj));

        titleName = UIUtility.GetComponent<UILabel>(Trans, "DateResult");
        RankTypeName = UIUtility.GetComponent<UILabel>(Trans, "RankingTypeLabel");
        RankTypeSpr = UIUtility.GetComponent<UISprite>(Trans, "RaningTypeSprite");
        Season1 = UIUtility.GetComponent<UILabel>(Trans, "RankOne");
        Season2 = UIUtility.GetComponent<UILabel>(Trans, "RankTwo");
        Season3 = UIUtility.GetComponent<UILabel>(Trans, "RankThree");
        SeasonName1 = UIUtility.GetComponent<UILabel>(Trans, "RankOneName");
        SeasonName2 = UIUtility.GetComponent<UILabel>(Trans, "RankTwoName");
        SeasonName3 = UIUtility.GetComponent<UILabel>(Trans, "RankTreeName");
        // This is the same RankingTypeLabel object that is read as RankTypeName above. lb_RankCupV
        // below is its UILabel.
        RankCupV = UIUtility.Control("RankingTypeLabel",m_gameobj);
        RankGetGoldV = UIUtility.Control("RankingTypeLabel2", m_gameobj);
        RankLostGoldV = UIUtility.Control("RankingTypeLabel3", m_gameobj);
        TimeLabel = UIUtility.GetComponent<UILabel>(Trans, "TimeLabel");

        Head = UIUtility.GetComponent<UITexture>(Trans, "PHead");
        PlayerID = UIUtility.GetComponent<UILabel>(Trans, "PLabel_Id");
        PlayerName = UIUtility.GetComponent<UILabel>(Trans, "PLabel_Name");
        RankingLev = UIUtility.GetComponent<UILabel>(Trans, "PCommonLev");
        
        Sort1 = UIUtility.Control("PMedal1", m_gameobj);
        Sort2 = UIUtility.Control("PMedal2", m_gameobj);
        Sort3 = UIUtility.Control("PMedal3", m_gameobj);
        Common = UIUtility.Control("PMedalCommon", m_gameobj);
        // The rank label under each medal is found by that medal's own child name.
        lb_pm1 = UIUtility.GetComponent<UILabel>(Sort1.transform, "Label");
        lb_pm2 = UIUtility.GetComponent<UILabel>(Sort2.transform, "Label (1)");
        lb_pm3 = UIUtility.GetComponent<UILabel>(Sort3.transform, "Label (2)");

        GetCupLabel = UIUtility.GetComponent<UILabel>(Trans, "PGetCupLabel");
        GetGoldLabel = UIUtility.GetComponent<UILabel>(Trans, "PGetGoldLabel");
        LostGoldLabel = UIUtility.GetComponent<UILabel>(Trans, "PLostGoldLabel");

        RightArrow = UIUtility.BindClickEvent(Trans, "RightArrow", OnClick);
        LeftArrow = UIUtility.BindClickEvent(Trans, "LeftArrow", OnClick);
        LastSeasonBtn = UIUtility.BindClickEvent(Trans, "LastResult" , OnClick);
        WorldDescBtn = UIUtility.BindClickEvent(Trans, "desc", OnClick);

        lb_downTip = UIUtility.GetComponent<UILabel>(Trans, "Label_downTitle");
        lb_lastBtn = UIUtility.GetComponent<UILabel>(LastSeasonBtn.transform, "Label");
        Label_TimeTitle = UIUtility.GetComponent<UILabel>(Trans, "Label_TimeTitle");

        lb_RankCupV = RankCupV.GetComponent<UILabel>();
        lb_RankGetGoldV = RankGetGoldV.GetComponent<UILabel>();
        lb_RankLostGoldV = RankLostGoldV.GetComponent<UILabel>();

        // Rule text shown by the desc button, read from the constant table with key 112.
        worldDesc = Singleton<TCommonConstantHorizManager>.Instance.GetItem(112, true).value;
        // InitTime has to run before RefreshContent, which reads target, today and NextMonthTime
        // through RefreshTime. canShowTime is set last, so Update ticks only after setup.
        InitTime();
        canShowTime = true;
    }
    public void RefreshContent(System.Action callback = null)
    {
        if (Grid_Item != null)
        {
            // Ranking holds whichever board was requested last, so the list and CurSenority match
            // only after a request for that board has completed.
            Grid_Item.DefaultRefresh(SeniorityModel.Instance.Ranking);
        }
        ScrollView_Self.ResetPosition();

        // The player's own row comes from PersonRanking. Its fields are read directly, so it must
        // be non-null whenever RefreshContent runs.
        RankingInfo info = SeniorityModel.Instance.PersonRanking;
        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref Head, info.image, info.uid);
        // Everything in the player row is hidden first. The two switches then enable one medal and
        // the current board's value label.
        Sort1.SetActive(false);
        Sort2.SetActive(false);
        Sort3.SetActive(false);
        Common.SetActive(false);
        UIUtility.Safe_NGUI(ref PlayerID, info.uid);
        UIUtility.Safe_NGUI(ref PlayerName, info.name);
        GetCupLabel.gameObject.SetActive(false);
        GetGoldLabel.gameObject.SetActive(false);
        LostGoldLabel.gameObject.SetActive(false);
        switch (info.ranking)
        {
            case 1:
                Sort1.SetActive(true);
                UIUtility.Safe_NGUI(ref lb_pm1, StrUtil.GetText("第{0}名", 1));
                break;
            case 2:
                Sort2.SetActive(true);
                UIUtility.Safe_NGUI(ref lb_pm2, StrUtil.GetText("第{0}名", 2));
                break;
            case 3:
                Sort3.SetActive(true);
                UIUtility.Safe_NGUI(ref lb_pm3, StrUtil.GetText("第{0}名", 3));
                break;
            default:
                Common.SetActive(true);
                // Ranks above 50 show the unranked text instead of a number. For example, 51 shows
                // the unranked text and 12 shows place 12. A 0 or negative rank still prints as a
                // number.
                UIUtility.Safe_NGUI(ref RankingLev, info.ranking > 50 ? StrUtil.GetText("未上榜") : StrUtil.GetText("第{0}名", info.ranking.ToString()));
                break;
        }

        // Only the current board's caption is turned back on. RefreshDownLeft is called inside
        // each case, so a CurSenority outside 1 to 3 leaves the captions, value label and top
        // three as they were.
        RankCupV.SetActive(false);
        RankGetGoldV.SetActive(false);
        RankLostGoldV.SetActive(false);
        switch (CurSenority)
        {
            case 1:
                UIUtility.Safe_NGUI(ref GetCupLabel, Utils.GetNumToStr(info.value));
                GetCupLabel.gameObject.SetActive(true);
                RefreshDownLeft();
                RankCupV.SetActive(true);
                // The last-season button is shown only for board 1 and hidden for boards 2 and 3.
                // After a refresh, ShowLastSeasonList is reachable only while CurSenority is 1.
                LastSeasonBtn.SetActive(true);
                break;
            case 2:
                UIUtility.Safe_NGUI(ref GetGoldLabel, Utils.GetNumToStr(info.value));
                GetGoldLabel.gameObject.SetActive(true);
                RefreshDownLeft();
                RankGetGoldV.SetActive(true);
                LastSeasonBtn.SetActive(false);
                break;
            case 3:
                UIUtility.Safe_NGUI(ref LostGoldLabel, Utils.GetNumToStr(info.value));
                LostGoldLabel.gameObject.SetActive(true);
                RefreshDownLeft();
                RankLostGoldV.SetActive(true);
                LastSeasonBtn.SetActive(false);
                break;
        }
        // RefreshTime rewrites both the countdown and the season title. RefreshLabel then
        // reapplies the captions.
        RefreshTime();
        RefreshLabel();
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }
    private void RefreshTime()
    {
        string str = TimeUtility.EndTimeToDHMS(NextMonthTime);
        UIUtility.Safe_NGUI(ref TimeLabel, str);

        DateTime lastmonthfirstday = TimeUtility.GetLastMonthFirstDay();
        // Until this month's first Monday, the title names last month's season. Example: today is
        // the 2nd and the first Monday is the 5th, so last month's year and month are used.
        int month = target.Day > today.Day ? lastmonthfirstday.Month : today.Month;
        int year = target.Day > today.Day ? lastmonthfirstday.Year : today.Year;
        string str2 = StrUtil.GetText("{0}年{1}月赛季", year, month);
        UIUtility.Safe_NGUI(ref titleName, str2);
    }
    /// <summary>
    /// Writes one name into all three name labels and one value into all three value labels.
    /// </summary>
    private void RefreshSeason(string name, string lab)
    {
        UIUtility.Safe_NGUI(ref SeasonName1, name);
        UIUtility.Safe_NGUI(ref SeasonName2, name);
        UIUtility.Safe_NGUI(ref SeasonName3, name);
        UIUtility.Safe_NGUI(ref Season1, lab);
        UIUtility.Safe_NGUI(ref Season2, lab);
        UIUtility.Safe_NGUI(ref Season3, lab);
    }
    private void ShowLastSeasonList()
    {
        // SeasonRanking is read as a single list. With none, an alert is shown and the view is not
        // opened.
        List<RankingInfo> last = SeniorityModel.Instance.SeasonRanking;
        if (last == null || last.Count <= 0)
        {
            DebugManager.AlertMsg("暂无上赛季数据",true);
            return;
        }

        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LastSeasonView, (panel) =>
        {
            // The board number is passed to the last-season view as a LastRankType by a plain
            // cast.
            LastSeasonView.Instance.RefreshContent((LastRankType)CurSenority, last);
        });
    }
    #region 事件响应
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(LastSeasonBtn))
        {
            ShowLastSeasonList();
        }
        else if (obj.Equals(RightArrow))
        {
            // Right arrow wraps forward: 1→2, 2→3, and 3→4, which becomes 1 because 4 % 4 is 0.
            CurSenority++;
            CurSenority = CurSenority % 4 == 0 ? 1 : CurSenority % 4;
            // The new board is requested with 1 as the first argument. RefreshContent runs only in
            // the callback passed third, so the page redraws after the reply arrives, while
            // CurSenority has already changed.
            Singleton<NetMsgControl>.Instance.RequestGetRanking(1, CurSenority, () =>
            {
                RefreshContent();
            },null,true);
        }
        else if (obj.Equals(LeftArrow))
        {
            CurSenority--;
            // Left arrow wraps backward: 3→2, 2→1, and 1→0, which becomes 3 because 0 % 4 is 0.
            CurSenority = CurSenority % 4 == 0 ? 3 : CurSenority % 4;
            Singleton<NetMsgControl>.Instance.RequestGetRanking(1, CurSenority, () =>
            {
                RefreshContent();
            },null,true);
        }
        else if (obj.Equals(WorldDescBtn))
        {
            // Shows the rule tips with the text read in setObj.
            Singleton<UIMgr>.Instance.ShowSeasonRuleTips("个人赛规则", worldDesc);
        }
    }
    #endregion
    public override void CloseUI()
    {
        base.CloseUI();
        // Resetting the static here means the next open starts on board 1. List items read the
        // same value, so they follow it too.
        CurSenority = 1;
        ScrollView_Self.DisableSpring();
    }
    private void InitTime()
    {
        today = TimeUtility.GetTodayDateTime();
        target = TimeUtility.GetEachMonthFirstWeek(today, DayOfWeek.Monday);
        DateTime nextmonthfirstday = TimeUtility.GetNextMonthFirstDay();
        // target is this month's first Monday, and NextMonth is next month's first Monday, where
        // the countdown ends. Both are fixed once, at setup.
        NextMonth = TimeUtility.GetEachMonthFirstWeek(nextmonthfirstday.Year, nextmonthfirstday.Month, DayOfWeek.Monday);
        NextMonthTime = TimeUtility.GetTimeSpan(NextMonth);
    }
    private void UpdateTime()
    {
        // Going through RefreshTime means each throttled tick also rewrites the season title, not
        // just the countdown.
        RefreshTime();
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
        // Restarting the count puts the next rewrite exactly timeInterval calls after this one.
        timeflag = 0;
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
    private void RefreshDownLeft()
    {
        // The list may be null or shorter than three. Placeholders go in first, and only rows with
        // data are overwritten. With one entry, rows two and three keep the placeholder text and
        // the dashes.
        List<RankingInfo> RankingList = SeniorityModel.Instance.GetSeasonRankThree();

        UIUtility.Safe_NGUI(ref SeasonName1, "1. " + StrUtil.GetText("暂无数据"));
        UIUtility.Safe_NGUI(ref SeasonName2, "2. " + StrUtil.GetText("暂无数据"));
        UIUtility.Safe_NGUI(ref SeasonName3, "3. " + StrUtil.GetText("暂无数据"));

        UIUtility.Safe_NGUI(ref Season1, "- - - -");
        UIUtility.Safe_NGUI(ref Season2, "- - - -");
        UIUtility.Safe_NGUI(ref Season3, "- - - -");
        if (RankingList != null && RankingList.Count > 0)
        {
            UIUtility.Safe_NGUI(ref SeasonName1, string.Format("1. {0}", RankingList[0].name));
            UIUtility.Safe_NGUI(ref Season1, RankingList[0].value);
        }
        if (RankingList != null && RankingList.Count > 1)
        {
            UIUtility.Safe_NGUI(ref SeasonName2, string.Format("2. {0}", RankingList[1].name));
            UIUtility.Safe_NGUI(ref Season2, RankingList[1].value);
        }
        if (RankingList != null && RankingList.Count > 2)
        {
            UIUtility.Safe_NGUI(ref SeasonName3, string.Format("3. {0}", RankingList[2].name));
            UIUtility.Safe_NGUI(ref Season3, RankingList[2].value);
        }
    }
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_downTip, StrUtil.GetText("上赛季前三名"));
        UIUtility.Safe_NGUI(ref lb_lastBtn, StrUtil.GetText("上赛季详情"));
        UIUtility.Safe_NGUI(ref Label_TimeTitle, StrUtil.GetText("剩余时间") + "：");
        // The three board captions are written on every refresh, even though only the current
        // board's caption object is active.
        UIUtility.Safe_NGUI(ref lb_RankCupV, StrUtil.GetText("奖杯排行"));
        UIUtility.Safe_NGUI(ref lb_RankGetGoldV, StrUtil.GetText("盗取金币"));
        UIUtility.Safe_NGUI(ref lb_RankLostGoldV, StrUtil.GetText("被盗金币"));

    }
}
