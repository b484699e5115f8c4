using System;
using Xunit;

// The activity centre from the home screen's button (10017): the daily sign-in (10022/10025), the seven-day gift
// (10018/10020), the month and lifetime cards (10038/10040, bought through pay, which answers unpaid) and the fish shop.
public class ActivityJobTests : GameTest
{
    // A label of the centre's open page
    static string PageText(string path)
    {
        return ActiveCenterView.Instance.Trans.Find("CenterPosHolder/" + path).GetComponent<UILabel>().text;
    }

    void OpenCentre()
    {
        GoHome();
        Do("click Button_OpenAcrive", "clicked Button_OpenAcrive");
        WaitFor(() => ActiveCenterView.Instance.IsOpen && ActiveCenterView.Instance.CurShowPage != ActivePageType.None);
    }

    // The centre's button of that page (the buttons are named by their place in the list)
    void OpenPage(ActivePageType page)
    {
        int index = ActiveCenterView.Instance.ButtonGroup.CurList.FindIndex(b => b.Page == page);
        Do("click Buttons/grid/" + index, "clicked Buttons/grid/" + index);
        WaitFor(() => ActiveCenterView.Instance.CurShowPage == page);
    }

    // The open activities, those with a gift to take first; the sign-in opens at once
    [Fact]
    public void TheCentreListsTheOpenActivities()
    {
        OpenCentre();
        Assert.Equal(7, ActiveCenterView.Instance.ButtonGroup.CurList.Count);
        Assert.Equal("每日签到", Text("Buttons/grid/0/btn_active/Label_active"));
        Assert.Equal("七天奖励", Text("Buttons/grid/1/btn_unactive/Label_unactive"));
        Assert.Equal(ActivePageType.EveryDayPage, ActiveCenterView.Instance.CurShowPage);
        Assert.True(Singleton<ActivityModel>.Instance.CheckActiveIsOpen((int)ActivityType.DayLogin));
    }

    // One sign-in a day: today's diamonds, then the page says so and a second tap is refused before sending
    [Fact]
    public void DailySignIn()
    {
        OpenCentre();
        Assert.Equal("本月已签到0次", PageText("Active_EveryDayPage/Label_count"));
        Assert.Equal("+10", PageText("Active_EveryDayPage/grid/0/table/Label_desc"));
        Do("click btn_get", "clicked btn_get");
        WaitFor(() => PageText("Active_EveryDayPage/Label_count") == "本月已签到1次" && Role().diamond == 60);
        Assert.Equal("已领取", PageText("Active_EveryDayPage/btn_get/Label_get"));
        WaitFor(() => Singleton<UserModel>.Instance.UserInfo.diamond == 60);
        ClickAgain("btn_get");
        Assert.Equal("今日奖励已领取", Text("AlertLabel"));
        Assert.Equal(1, server.activities[Role()].signed);
    }

    // The first of the seven days gives its gold, once
    [Fact]
    public void SevenDayGift()
    {
        OpenCentre();
        OpenPage(ActivePageType.SevenDayPage);
        Assert.Equal(1, Singleton<ActivityModel>.Instance.SevenCurDay);
        Assert.Equal("领取", PageText("Active_SevenDayPage/btn_get/Label_get"));
        Assert.StartsWith("6天", PageText("Active_SevenDayPage/Label_Time"));
        Do("click btn_get", "clicked btn_get");
        WaitFor(() => PageText("Active_SevenDayPage/btn_get/Label_get") == "已领取" && Role().gold == 600);
        Assert.True(Singleton<ActivityModel>.Instance.IsGetCurSeverDayReward);
        Assert.Equal(1, server.activities[Role()].sevenTaken);
    }

    // A guest has no card: the page offers both at their prices and buying goes to pay, which answers unpaid
    [Fact]
    public void MonthCardUnpaid()
    {
        OpenCentre();
        OpenPage(ActivePageType.VipPage);
        Assert.False(Singleton<ActivityModel>.Instance.IsMonthVip);
        Assert.Equal("￥30", PageText("Active_MonthCardPage/month/btn_buymonth/Label_get"));
        Assert.Equal("100(30天)", PageText("Active_MonthCardPage/month/table_two/Label_twoRight"));
        Assert.Null(Commands.Find("btn_getmonth"));
        Do("click btn_buymonth", "clicked btn_buymonth");
        WaitFor(() => PaymentView.Instance.IsOpen);
        Click("uiview_PaymentView/sv/grid/0");
        Commands.Run("wait 3");
        Assert.Equal(0, server.activities[Role()].monthCardEnd);
        Assert.Equal(50, Role().diamond);
    }

    // A month-card holder takes the day's diamonds once
    [Fact]
    public void MonthCardDailyGift()
    {
        GoHome();
        server.activities[Role()] = new ActivityRecord { monthCardEnd = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 10 * 86400000L };
        Do("click Button_OpenAcrive", "clicked Button_OpenAcrive");
        WaitFor(() => ActiveCenterView.Instance.IsOpen && ActiveCenterView.Instance.CurShowPage != ActivePageType.None);
        OpenPage(ActivePageType.VipPage);
        Assert.True(Singleton<ActivityModel>.Instance.IsMonthVip);
        Assert.Equal(10, Singleton<ActivityModel>.Instance.MonthCurDay);
        Assert.Equal("领取", PageText("Active_MonthCardPage/month/btn_getmonth/Label_get"));
        Do("click btn_getmonth", "clicked btn_getmonth");
        WaitFor(() => PageText("Active_MonthCardPage/month/btn_getmonth/Label_get") == "已领取");
        Assert.Equal(150, Role().diamond);
    }

    // Exchanging in the fish shop needs its fish: a guest has none, so the game refuses before sending
    [Fact]
    public void FishShopNeedsFish()
    {
        OpenCentre();
        OpenPage(ActivePageType.FishShopPage);
        Assert.Equal("10", PageText("Active_FishShopPage/sv/grid/0/need/Label_need"));
        Do("click sv/grid/0", "clicked sv/grid/0");
        Do("click Sprite_BuyAndUse", "clicked Sprite_BuyAndUse");
        Assert.Equal("兑换所需货币不足", Text("AlertLabel"));
    }
}
