using System.Linq;
using UnityEngine;
using Xunit;

// The activity centre's lottery (10030-10036, its tickets bought for diamonds through 13030), the fish it drops exchanged
// in the fish shop (10028), the daily recharge (10011, nothing paid) and the share page; the shop's gift packs (pay
// answers unpaid) and advanced guards (got from the lottery); a reward of more than five items.
public class ActivityPagesJobTests : GameTest
{
    Role Role()
    {
        return server.accounts.Single().role;
    }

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
        Watch(10032, 10034, 13030);
        Assert.Equal("0", PageText("Active_LotteryPage/lottery_have"));
        Assert.Equal("1", PageText("Active_LotteryPage/lottery_1/lottery1_need"));
        Do("click lottery_1", "clicked lottery_1");
        Assert.Equal("是否消耗钻石兑换抽奖券？", Text("uiview_tip/Table_Content/Label_Content"));
        Assert.Empty(asked);

        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => GetRewardView.Instance.IsOpen);
        Assert.Equal(new[] { 13030, 10032, 10034 }, asked);
        Assert.Equal(40, Role().diamond);
        Assert.Equal(1, Record().Draws);
        UserModel user = Singleton<UserModel>.Instance;
        WaitFor(() => user.GetResourceNum(GoodsType.SMALLFISH) + user.GetResourceNum(GoodsType.BIGFISH) > 0);
        Assert.Equal(Record().items[13], user.GetResourceNum(GoodsType.SMALLFISH));
        Assert.Equal(Record().items[14], user.GetResourceNum(GoodsType.BIGFISH));
        Assert.Equal(0, user.GetResourceNum(GoodsType.LOTTERY));
        Do("click Button_sure", "clicked Button_sure");

        // Every drop is worth one exchange: 10 small fish for gold, or 5 big fish for diamonds
        bool big = Record().items[14] > 0;
        int fish = Record().items[big ? 14 : 13];
        int index = ActiveCenterView.Instance.ButtonGroup.CurList.FindIndex(b => b.Page == ActivePageType.FishShopPage);
        Do("click Buttons/grid/" + index, "clicked Buttons/grid/" + index);
        WaitFor(() => ActiveCenterView.Instance.CurShowPage == ActivePageType.FishShopPage);
        Do("click sv/grid/" + (big ? 1 : 0), "clicked sv/grid/" + (big ? 1 : 0));
        Do("click Sprite_BuyAndUse", "clicked Sprite_BuyAndUse");
        WaitFor(() => GetRewardView.Instance.IsOpen);
        Assert.Equal(fish - (big ? 5 : 10), Record().items[big ? 14 : 13]);
        WaitFor(() => user.GetResourceNum(big ? GoodsType.BIGFISH : GoodsType.SMALLFISH) == fish - (big ? 5 : 10));
        Assert.Equal(big ? 90 : 40, Role().diamond);
    }
}
