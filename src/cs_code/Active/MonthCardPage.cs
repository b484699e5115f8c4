/*
 * Shows two purchasable cards: a month card and a lifetime card named 终身卡, whose data is kept in
 * the year fields. Each card has a price, two reward rows, and either a buy or a claim button.
 * setObj binds the widgets and reads prices, reward strings and store product ids from the
 * common-constant table once. RefreshContent then draws both cards from those values and the
 * ActivityModel flags. Claims go through NetMsgControl, purchases through LoginServerTest, and
 * Update polls for a day change so the page can request VIP data again and redraw.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MonthCardPage : AItemBase
{
    private Transform month;
    private Transform year;

    private UILabel lb_tips;
    private UITexture texture;

    private UILabel Label_monthprice;
    private UILabel month_oneLeft;
    private UILabel month_oneRight;
    private UILabel month_twoLeft;
    private UILabel month_twoRight;
    private UISprite month_oneSprite;
    private UISprite month_twoSprite;
    private UITable month_oneTable;
    private UITable month_twoTable;
    private GameObject btn_getmonth;
    private GameObject btn_buymonth;
    private UILabel month_getState;

    private UILabel Label_yearprice;
    private UILabel year_oneLeft;
    private UILabel year_oneRight;
    private UILabel year_twoLeft;
    private UILabel year_twoRight;
    private UISprite year_oneSprite;
    private UISprite year_twoSprite;
    private UITable year_oneTable;
    private UITable year_twoTable;
    private GameObject btn_getyear;
    private GameObject btn_buyyear;
    private UILabel year_getState;

    private int monthPrice;
    private int yearPrice;

    private string monthReward;
    private string yearReward;

    private string monthBuyReward;
    private string yearBuyReward;

    private int VipMax;

    private string monthIosPayID;
    private string yearIosPayID;

    private string monthOneRight;
    private string monthTwoRight;
    private string yearOneRight;
    private string yearTwoRight;

    private int ClintToday = 0;
    private bool IsNewDay = false;
    private int timeflag = 0;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        // month and year are the two card roots; each card widget below is looked up beneath one
        // of them.
        month = UIUtility.Control("month", m_gameobj).transform;
        year = UIUtility.Control("year", m_gameobj).transform;
        lb_tips = UIUtility.GetComponent<UILabel>(Trans, "Label_tip");

        texture = UIUtility.GetComponent<UITexture>(Trans, "bg");

        //月卡
        month_oneLeft = UIUtility.GetComponent<UILabel>(month, "Label_oneLeft");
        month_oneRight = UIUtility.GetComponent<UILabel>(month, "Label_oneRight");
        month_twoLeft = UIUtility.GetComponent<UILabel>(month, "Label_twoLeft");
        month_twoRight = UIUtility.GetComponent<UILabel>(month, "Label_twoRight");
        month_oneSprite = UIUtility.GetComponent<UISprite>(month, "sprite_one");
        month_twoSprite = UIUtility.GetComponent<UISprite>(month, "sprite_two");
        month_oneTable = UIUtility.GetComponent<UITable>(month, "table_one");
        month_twoTable = UIUtility.GetComponent<UITable>(month, "table_two");
        btn_getmonth = UIUtility.Control("btn_getmonth", month.gameObject);
        btn_buymonth = UIUtility.Control("btn_buymonth", month.gameObject);
        month_getState = UIUtility.GetComponent<UILabel>(btn_getmonth.transform, "Label_get");
        Label_monthprice = UIUtility.GetComponent<UILabel>(btn_buymonth.transform, "Label_get");

        ////终身卡
        year_oneLeft = UIUtility.GetComponent<UILabel>(year, "Label_oneLeft");
        year_oneRight = UIUtility.GetComponent<UILabel>(year, "Label_oneRight");
        year_twoLeft = UIUtility.GetComponent<UILabel>(year, "Label_twoLeft");
        year_twoRight = UIUtility.GetComponent<UILabel>(year, "Label_twoRight");
        year_oneSprite = UIUtility.GetComponent<UISprite>(year, "sprite_one");
        year_twoSprite = UIUtility.GetComponent<UISprite>(year, "sprite_two");
        year_oneTable = UIUtility.GetComponent<UITable>(year, "table_one");
        year_twoTable = UIUtility.GetComponent<UITable>(year, "table_two");
        btn_getyear = UIUtility.Control("btn_getyear", year.gameObject);
        btn_buyyear = UIUtility.Control("btn_buyyear", year.gameObject);
        year_getState = UIUtility.GetComponent<UILabel>(btn_getyear.transform, "Label_get");
        Label_yearprice = UIUtility.GetComponent<UILabel>(btn_buyyear.transform, "Label_get");


        UIUtility.BindClickEvent(btn_getmonth, OnClick);
        UIUtility.BindClickEvent(btn_buymonth, OnClick);
        UIUtility.BindClickEvent(btn_getyear, OnClick);
        UIUtility.BindClickEvent(btn_buyyear, OnClick);

        //月卡
        monthPrice = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(100).value);
        // Constant ids used here: 100 month price, 101 VipMax, 103 monthReward and 102
        // monthBuyReward, with 104 to 106 in the same roles for the year card. The prices and
        // VipMax go through int.Parse, which throws on non-numeric text.
        VipMax = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(101).value);
        monthReward = Singleton<TCommonConstantHorizManager>.Instance.GetItem(103).value;
        monthBuyReward = Singleton<TCommonConstantHorizManager>.Instance.GetItem(102).value;

        //年卡
        yearPrice = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(104).value);
        yearReward = Singleton<TCommonConstantHorizManager>.Instance.GetItem(106).value;
        yearBuyReward = Singleton<TCommonConstantHorizManager>.Instance.GetItem(105).value;

        // Both platforms store their product id in the IosPayID fields: the iospay column on iOS,
        // and googlepay otherwise.
        if (GameManager.instance.IsIOS)
        {
            monthIosPayID = Singleton<TCommonConstantHorizManager>.Instance.GetItem(100).iospay;
            yearIosPayID = Singleton<TCommonConstantHorizManager>.Instance.GetItem(104).iospay;
        }
        else
        {
            monthIosPayID = Singleton<TCommonConstantHorizManager>.Instance.GetItem(100).googlepay;
            yearIosPayID = Singleton<TCommonConstantHorizManager>.Instance.GetItem(104).googlepay;
        }
    }

    public void RefreshContent(Action callback = null)
    {
        // The background texture loads through a callback, so it may be assigned after the rest of
        // the page has been drawn.
        TextrueLoadMgr.GetInstance().GetTextureByName("active_monthCard_bg.jpg", (Texture2D tex) => { texture.mainTexture = tex; });
        RefreshMonthInfo();
        RefreshYearInfo();
        // Resetting the tracked day here means that a refresh triggered by checkNewTime restarts
        // day detection from the new date.
        SetCurDay();
        if (callback != null)
        {
            callback();
        }
    }

    #region 月卡
    private void RefreshMonthInfo()
    {
        List<TypeAndValue> monthOneList = GameConst.getTypeAndValueByStr(monthReward);
        List<TypeAndValue> monthTwoList = GameConst.getTypeAndValueByStr(monthBuyReward);
        // Only the first entry of each parsed reward list is used; an empty list would make the
        // [0] access throw.
        string oneStr = GameConst.Currency.getIconNameByType(monthOneList[0].type, 0);
        string twoStr = GameConst.Currency.getIconNameByType(monthTwoList[0].type, 0);

        // Row one pairs the icon from monthReward's type with the value from monthBuyReward, and
        // row two does the reverse.
        monthOneRight = monthTwoList[0].value.ToString();
        monthTwoRight = monthOneList[0].value.ToString();
        UIUtility.Safe_NGUI(ref month_oneSprite, oneStr);
        UIUtility.Safe_NGUI(ref month_twoSprite, twoStr);

        UIUtility.Snap_Sprite(month_oneSprite, 0.65f, false);
        UIUtility.Snap_Sprite(month_twoSprite, 0.65f, false);

        SetBtnState(ref month_getState, Singleton<ActivityModel>.Instance.IsGetCurMonth);

        RefreshMonthLabel();

        // Only one button shows: claim for a month VIP, and buy otherwise.
        btn_getmonth.SetActive(Singleton<ActivityModel>.Instance.IsMonthVip);
        btn_buymonth.SetActive(!Singleton<ActivityModel>.Instance.IsMonthVip);
    }

    private void RefreshMonthLabel()
    {
        UIUtility.Safe_NGUI(ref Label_monthprice, StrUtil.GetText("￥{0}", monthPrice));

        UIUtility.Safe_NGUI(ref month_oneLeft, StrUtil.GetText("激活后,立即返还"));
        UIUtility.Safe_NGUI(ref month_oneRight, StrUtil.GetText(monthOneRight));
        UIUtility.Safe_NGUI(ref month_twoLeft, StrUtil.GetText("每日可领取"));

        // A MonthCurDay of 0 or more is shown as the day count, and a negative value falls back to
        // VipMax. MonthCurDay 12 shows (12天), while -1 shows VipMax days.
        int num = Singleton<ActivityModel>.Instance.MonthCurDay >= 0 ? Singleton<ActivityModel>.Instance.MonthCurDay : VipMax;
        UIUtility.Safe_NGUI(ref month_twoRight, StrUtil.GetText("{0}({1}天)", monthTwoRight, num));

        // Table repositioning is deferred by 0.01 s through DelayFuncHandle rather than run in the
        // same call that changes the labels.
        DataManager.instant.DelayFuncHandle(0.01f, () =>
        {
            month_oneTable.Reposition();
            month_twoTable.Reposition();
        });
    }
    #endregion

    #region 年卡
    private void RefreshYearInfo()
    {
        List<TypeAndValue> yearOneList = GameConst.getTypeAndValueByStr(yearReward);
        List<TypeAndValue> yearTwoList = GameConst.getTypeAndValueByStr(yearBuyReward);
        string oneStr = GameConst.Currency.getIconNameByType(yearOneList[0].type, 0);
        string twoStr = GameConst.Currency.getIconNameByType(yearTwoList[0].type, 0);

        // As on the month card, row one's value comes from the buy reward string and row two's
        // from the other reward string.
        yearOneRight = yearTwoList[0].value.ToString();
        yearTwoRight = yearOneList[0].value.ToString();
        UIUtility.Safe_NGUI(ref year_oneSprite, oneStr);
        UIUtility.Safe_NGUI(ref year_twoSprite, twoStr);

        UIUtility.Snap_Sprite(year_oneSprite, 0.65f, false);
        UIUtility.Snap_Sprite(year_twoSprite, 0.65f, false);

        SetBtnState(ref year_getState, Singleton<ActivityModel>.Instance.IsGetCurYear);

        RefreshYearLabel();

        btn_getyear.SetActive(Singleton<ActivityModel>.Instance.IsYearVip);
        btn_buyyear.SetActive(!Singleton<ActivityModel>.Instance.IsYearVip);
    }

    private void RefreshYearLabel()
    {
        UIUtility.Safe_NGUI(ref Label_yearprice, StrUtil.GetText("￥{0}", yearPrice));

        UIUtility.Safe_NGUI(ref year_oneLeft, StrUtil.GetText("激活后,立即返还"));
        UIUtility.Safe_NGUI(ref year_oneRight, StrUtil.GetText(yearOneRight));
        UIUtility.Safe_NGUI(ref year_twoLeft, StrUtil.GetText("每日可领取"));
        // The lifetime card shows no day count, only the (终身) suffix.
        UIUtility.Safe_NGUI(ref year_twoRight, StrUtil.GetText("{0}(终身)", yearTwoRight));

        // The shared tip label is set only here, so it is filled only when the year label refresh
        // runs.
        UIUtility.Safe_NGUI(ref lb_tips, StrUtil.GetText("温馨提示:本页面购买不计入首充活动"));

        DataManager.instant.DelayFuncHandle(0.01f, () =>
        {
            year_oneTable.Reposition();
            year_twoTable.Reposition();
        });
    }
    #endregion 

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        // Rewrites the text and schedules table repositioning for both cards. Button visibility
        // and claim-state text are not touched.
        RefreshMonthLabel();
        RefreshYearLabel();
    }

    private void SetBtnState(ref UILabel label, bool isGet)
    {
        // Both texts go through StrUtil.GetText, so a language change is picked up the next time
        // this runs.
        string str = isGet ? StrUtil.GetText("已领取") : StrUtil.GetText("领取");
        UIUtility.Safe_NGUI(ref label, str);
    }

    #region 领取与购买
    private void OnGetMonthReward()
    {
        // Checked locally before any request is sent.
        if (Singleton<ActivityModel>.Instance.IsGetCurMonth)
        {
            DebugManager.AlertMsg("今日奖励已领取", true);
            return;
        }
        // Request type 1 is used for the month card and 2 for the year card, matching the ids
        // given to ReMoveVipRedPt.
        Singleton<NetMsgControl>.Instance.RequestActiveVipReward(1, () =>
            {
                // On success the claim text switches to claimed, button visibility is read again
                // from IsMonthVip, and the red point is removed 0.2 s later.
                SetBtnState(ref month_getState, true);

                //月卡是伪终身卡
                btn_getmonth.SetActive(Singleton<ActivityModel>.Instance.IsMonthVip);
                btn_buymonth.SetActive(!Singleton<ActivityModel>.Instance.IsMonthVip);

                DataManager.instant.DelayFuncHandle(0.2f, () => Singleton<ActivityModel>.Instance.ReMoveVipRedPt(1));
            }
        );
    }

    private void OnGetYearReward()
    {
        if (Singleton<ActivityModel>.Instance.IsGetCurYear)
        {
            DebugManager.AlertMsg("今日奖励已领取", true);
            return;
        }
        Singleton<NetMsgControl>.Instance.RequestActiveVipReward(2, () =>
            {
                // Unlike the month path, the year reply updates only the claim text and the red
                // point and leaves button visibility unchanged.
                SetBtnState(ref year_getState, true);
                DataManager.instant.DelayFuncHandle(0.2f, () => Singleton<ActivityModel>.Instance.ReMoveVipRedPt(2));
            }
        );
    }

    private void OnBuyMonthCard()
    {
        if (Singleton<ActivityModel>.Instance.IsMonthVip)
        {
            DebugManager.AlertMsg("已是月卡用户,无需再次购买", true);
            return;
        }

        // 充值IOS_ID做到配置表 
        int type = 4;

        // Pay type 4 is passed both as an int and as a string, along with the price as text and
        // the product id read in setObj.
        LoginServerTest.Instance.Pay(type, monthPrice.ToString(), "月卡", type.ToString(), monthIosPayID);
    }

    private void OnBuyYearCard()
    {
        if (Singleton<ActivityModel>.Instance.IsYearVip)
        {
            DebugManager.AlertMsg("已是终身卡用户,无需再次购买", true);
            return;
        }

        // 充值IOS_ID做到配置表
        int type = 5;

        // Same call shape as the month card, using type 5, the year price and the year product id.
        LoginServerTest.Instance.Pay(type, yearPrice.ToString(), "终身卡", type.ToString(), yearIosPayID);
    }
    #endregion


    private void SetCurDay()
    {
        // Records the current day and clears any pending day change.
        ClintToday = TimeUtility.GetTodayTimeDay();
        IsNewDay = false;
    }

    private void checkNewTime()
    {
        // A day change takes two checks. The first notices the new day and sets IsNewDay; the next
        // one clears it and requests VIP data, redrawing on reply. For example, ClintToday 100
        // with today 101 sets IsNewDay and stores 101, and the following check sends
        // RequestActiveVip.
        if (!IsNewDay)
        {
            if (ClintToday != TimeUtility.GetTodayTimeDay())
            {
                // A ClintToday of 0 means no day was recorded yet, so the first reading is stored
                // without flagging a change.
                if (ClintToday != 0)
                {
                    IsNewDay = true;
                }
                ClintToday = TimeUtility.GetTodayTimeDay();
            }
        }
        else
        {
            IsNewDay = false;
            Singleton<NetMsgControl>.Instance.RequestActiveVip(() => RefreshContent());
        }
    }

    public override void Update()
    {
        base.Update();
        // checkNewTime runs whenever timeflag is a multiple of 600, and timeflag is then set to 0.
        if (timeflag % 600 == 0)
        {
            checkNewTime();
            timeflag = 0;
        }
    }

    #region 点击事件

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        // Clicks are ignored while CanClick returns false.
        if (!CanClick())
            return;

        // Each of the four buttons bound in setObj maps to one handler; any other object reaches
        // only the base handler.
        if (obj.Equals(btn_getmonth))
        {
            OnGetMonthReward();
        }
        else if (obj.Equals(btn_buymonth))
        {
            OnBuyMonthCard();
        }
        else if (obj.Equals(btn_getyear))
        {
            OnGetYearReward();
        }
        else if (obj.Equals(btn_buyyear))
        {
            OnBuyYearCard();
        }
    }
    #endregion
}
