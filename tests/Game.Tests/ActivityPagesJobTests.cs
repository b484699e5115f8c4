using System.Linq;
using Message;
using UnityEngine;
using Xunit;

// The activity centre's lottery (10030-10036, its tickets bought for diamonds through 13030, its boxes earned by the day's
// draws), the fish it drops exchanged in the fish shop (10028), the daily recharge (10011, nothing paid) and the share
// page; the shop's gift packs (pay answers unpaid) and advanced guards (got from the lottery); a reward of more than five items.
public class ActivityPagesJobTests : GameTest
{
    ActivityRecord Record()
    {
        return server.activities[Role()];
    }

    static string PageText(string path)
    {
        return ActiveCenterView.Instance.Trans.Find("CenterPosHolder/" + path).GetComponent<UILabel>().text;
    }

    void OpenPage(ActivePageType page)
    {
        GoHome();
        Do("click Button_OpenAcrive", "clicked Button_OpenAcrive");
        WaitFor(() => ActiveCenterView.Instance.IsOpen && ActiveCenterView.Instance.CurShowPage != ActivePageType.None);
        ShowPage(page);
    }

    // The centre's button of that page; a tap while a request is awaited is not taken
    static void ShowPage(ActivePageType page)
    {
        WaitFor(() => NetMsgControl.MsgTypeTempDict.Count == 0);
        int index = ActiveCenterView.Instance.ButtonGroup.CurList.FindIndex(b => b.Page == page);
        Do("click Buttons/grid/" + index, "clicked Buttons/grid/" + index);
        WaitFor(() => ActiveCenterView.Instance.CurShowPage == page);
    }

    // Without a ticket the game offers to buy one for diamonds instead of drawing; bought, the draw spins to its drop,
    // whose fish are then exchanged in the fish shop
    [Fact]
    public void DrawTheLotteryThenExchangeTheFish()
    {
        OpenPage(ActivePageType.LotteryPage);
        Watch(NetMessageType.CG_Use_LuckDraw, NetMessageType.CG_Reward_LuckDraw, NetMessageType.CG_BuyResource);
        Assert.Equal("0", PageText("Active_LotteryPage/lottery_have"));
        Assert.Equal("1", PageText("Active_LotteryPage/lottery_1/lottery1_need"));
        Do("click lottery_1", "clicked lottery_1");
        Assert.Equal("是否消耗钻石兑换抽奖券？", Text("uiview_tip/Table_Content/Label_Content"));
        Assert.Empty(asked);

        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => GetRewardView.Instance.IsOpen);
        Assert.Equal(new int[] { NetMessageType.CG_BuyResource, NetMessageType.CG_Use_LuckDraw, NetMessageType.CG_Reward_LuckDraw }, asked);
        Assert.Equal(40, Role().diamond);
        Assert.Equal(1, Record().Draws);
        UserModel user = Singleton<UserModel>.Instance;
        WaitFor(() => user.GetResourceNum(GoodsType.SMALLFISH) + user.GetResourceNum(GoodsType.BIGFISH) > 0);
        Assert.Equal(Record().items[13], user.GetResourceNum(GoodsType.SMALLFISH));
        Assert.Equal(Record().items[14], user.GetResourceNum(GoodsType.BIGFISH));
        Assert.Equal(0, user.GetResourceNum(GoodsType.LOTTERY));
        Do("click Button_sure", "clicked Button_sure");

        // The box of one draw a day is now earned, once
        Do("click right_box/0", "clicked right_box/0");
        WaitFor(() => Role().diamond == 50);
        Assert.Equal(new[] { 1 }, Record().BoxesTaken);
        WaitFor(() => GetRewardView.Instance.IsOpen && Singleton<LotteryMgr>.Instance.BoxIsDone(1));
        Do("click Button_sure", "clicked Button_sure");

        // Every drop is worth one exchange: 10 small fish for gold, or 5 big fish for diamonds
        bool big = Record().items[14] > 0;
        int fish = Record().items[big ? 14 : 13];
        ShowPage(ActivePageType.FishShopPage);
        Do("click sv/grid/" + (big ? 1 : 0), "clicked sv/grid/" + (big ? 1 : 0));
        Do("click Sprite_BuyAndUse", "clicked Sprite_BuyAndUse");
        WaitFor(() => GetRewardView.Instance.IsOpen);
        // a buy: its pop-up shows the buy effect
        Assert.True(Shown("uiview_GetReward/OutEffect"));
        Assert.Equal(fish - (big ? 5 : 10), Record().items[big ? 14 : 13]);
        WaitFor(() => user.GetResourceNum(big ? GoodsType.BIGFISH : GoodsType.SMALLFISH) == fish - (big ? 5 : 10));
        Assert.Equal(big ? 100 : 50, Role().diamond);
    }

    // Nothing was paid today: each pack offers its price, and the day's box stays shut (a tap on it sends nothing)
    [Fact]
    public void DailyRechargeHasNothingToClaim()
    {
        OpenPage(ActivePageType.RechargePage);
        Watch(NetMessageType.CG_GetBoxReward);
        Assert.Equal("每日小礼包", PageText("Active_EveryDayRecharge/grid/0/Label_title"));
        Assert.Equal("60钻石+1000金币", PageText("Active_EveryDayRecharge/grid/0/Label_desc"));
        Assert.Equal("￥30", PageText("Active_EveryDayRecharge/grid/1/btn_Buy/Label_buy"));
        Assert.NotNull(Commands.Find("grid/1/btn_Buy"));
        Assert.Null(Commands.Find("grid/1/btn_done"));
        Assert.False(Singleton<ActivityModel>.Instance.CanGetDrBox);
        Assert.NotNull(Commands.Find("title_icon/iconOpen"));
        Do("click title_icon", "clicked title_icon");
        Commands.Run("wait 1");
        Assert.Empty(asked);
    }

    // A box of ten draws, not yet earned, shows its six rewards
    [Fact]
    public void ALotteryBoxShowsItsSixRewards()
    {
        OpenPage(ActivePageType.LotteryPage);
        Assert.Equal("每日10次", PageText("Active_LotteryPage/right_box/2/box_title"));
        Do("click right_box/2", "clicked right_box/2");
        WaitFor(() => GetRewardTwoView.Instance.IsOpen);
        Assert.Equal(6, GameObject.Find("uiview_GetRewardTwo/GoodsPanel/grid").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Assert.Equal("+2000", Text("uiview_GetRewardTwo/GoodsPanel/grid/3/item_label"));
        Do("click Button_sure", "clicked Button_sure");
        WaitFor(() => !GetRewardTwoView.Instance.IsOpen);
    }

    // Sharing captures the page, but there is no share SDK here, so no reward is asked for
    [Fact]
    public void TheSharePageSharesNothing()
    {
        OpenPage(ActivePageType.SharePage);
        Assert.Equal(0, Singleton<ShareModel>.Instance.State);
        Do("click Button_Get", "clicked Button_Get");
        WaitFor(() => ScreenCapture.Inst.PicBytes != null);
        Commands.Run("wait 1");
        Assert.EndsWith("0.png", ScreenCapture.Inst.getTexturePath());
        Assert.Equal(0, Singleton<ShareModel>.Instance.State);
    }

    static void OpenShop(string page)
    {
        Do("click Button_OpenShop", "clicked Button_OpenShop");
        WaitFor(() => NewShopView.Instance.IsOpen);
        Do("click " + page, "clicked " + page);
        Commands.Run("wait 0.5");
    }

    // The packs of TPackage: the one got by any recharge leads there, the other is bought through pay, which answers unpaid
    [Fact]
    public void AGiftPackGoesToPayWhichAnswersUnpaid()
    {
        GoHome();
        OpenShop("shop0");
        WaitFor(() => ShopGiftsView.Instance.IsOpen);
        Assert.Equal("礼包", Text("uiview_ShopGiftsView/Label_TitleName"));
        Assert.Equal("充值任意金额获得", Text("BigTable/0/table_twoLine/Label_twoLeft"));
        Assert.Equal("金甲守卫礼包", Text("BigTable/1/Label_Name"));
        Assert.Equal("30", Text("BigTable/1/table_twoLine/Label_twoRight"));
        Assert.Equal("300", Text("BigTable/1/table_oneLine/Label_oneRight2"));
        Do("click BigTable/1", "clicked BigTable/1");
        Do("click Sprite_BuyAndUse", "clicked Sprite_BuyAndUse");
        WaitFor(() => PaymentView.Instance.IsOpen);
        Click("uiview_PaymentView/sv/grid/0");
        Commands.Run("wait 3");
        Assert.Equal(50, Role().diamond);
        Assert.True(Singleton<RechargeModel>.Instance.isCanBuy(2));
    }

    // An advanced guard (TElement heightGuard 2) is not sold: its button leads to the lottery it is drawn from
    [Fact]
    public void AnAdvancedGuardLeadsToTheLottery()
    {
        GoHome();
        OpenShop("shop6");
        WaitFor(() => ShopGuardView.Instance.IsOpen);
        Assert.Equal(GuardType.AdvanceGuard, ShopGuardView.Instance.CurPageType);
        Assert.Equal("抽取", Text("Guard0/table_twoLine/Label_twoRight"));
        Do("click Guard0", "clicked Guard0");
        Assert.Equal("前往获得", Text("Guard0/Sprite_BuyAndUse/Label_Hint"));
        Do("click Sprite_BuyAndUse", "clicked Sprite_BuyAndUse");
        WaitFor(() => ActiveCenterView.Instance.IsOpen && ActiveCenterView.Instance.CurShowPage == ActivePageType.LotteryPage);
        Assert.False(NewShopView.Instance.IsOpen);
        WaitFor(() => PageText("Active_LotteryPage/lottery_1/Label_title") == "抽一次");
    }
}
