/*
 * Tests for the shop from the home screen's button: its eight pages, a shield with its cool-down,
 * gold bought with stone, a blue elf that adds a worker, a server refusal, an unpaid recharge and
 * the first-recharge panel. Buy opens a page and buys its first item. Where a test calls Watch, it
 * then checks asked to see which requests reached the server, and compares the client's UserModel
 * with the server's Role.
 */
using System.Linq;
using Xunit;

// The shop from the home screen's button: its hub, shields, resources and blue elves, recharges (billing answers unpaid)
// and the first-recharge panel, each bought through the item's buy button against the stand-in server.
public class ShopJobTests : GameTest
{
    // Opens the shop's page (ShopType - 1) and buys its first item
    internal static void Buy(string page)
    {
        // Every call starts from the home screen's shop button, so a test can call Buy again after
        // the previous purchase.
        Do("click Button_OpenShop", "clicked Button_OpenShop");
        WaitFor(() => NewShopView.Instance.IsOpen);
        Do("click " + page, "clicked " + page);
        Commands.Run("wait 0.5");
        Do("click 0", "clicked 0");
        Commands.Run("wait 0.2");
        // The buy click goes through Commands.Run without a check, so Buy goes on even when the
        // game refuses.
        Commands.Run("click Sprite_BuyAndUse");
        Commands.Run("wait 1");
    }

    [Fact]
    public void TheShopButtonOpensTheEightPages()
    {
        GoHome();
        Do("click Button_OpenShop", "clicked Button_OpenShop");
        WaitFor(() => NewShopView.Instance.IsOpen);
        Assert.Equal("商店", Text("uiview_Shop/Label_TitleName"));
        // The page names are checked against shop0 to shop7 in order.
        string[] names = { "礼包", "宝藏", "资源", "道具", "皮肤", "基础守卫", "高级守卫", "护盾" };
        for (int i = 0; i < names.Length; i++)
        {
            Assert.Equal(names[i], Text("shop_grid/shop" + i + "/Label"));
        }
        Do("click Button_Close", "clicked Button_Close");
        WaitFor(() => !NewShopView.Instance.IsOpen);
    }

    [Fact]
    public void AShieldCostsItsDiamondsAndCoolsDown()
    {
        GoHome();
        Watch(NetMessageType.CG_BuyShield);
        Buy("shop7");
        // The shield takes 10 of the starting 50 diamonds.
        WaitFor(() => !ShopShieldView.Instance.IsOpen && Role().diamond == 40);
        Commands.Run("wait 0.5");
        Assert.Equal(40, Singleton<UserModel>.Instance.UserInfo.diamond);
        Assert.Equal(Role().shieldTime, Singleton<UserModel>.Instance.ShieldTime);
        // The new shield ends 7,000,000 to 7,200,000 past the server's current time.
        Assert.InRange(Role().shieldTime - TimeUtility.LastSrvTimeNow(), 7000000, 7200000);
        Assert.Equal("40", Text("Account_Diamond/Label_Nums"));
        Assert.Contains("小时", Text("Account_Shield/Label_Nums"));

        // Again within its cool-down: the item says so and offers no buy button
        Do("click Button_OpenShop", "clicked Button_OpenShop");
        WaitFor(() => NewShopView.Instance.IsOpen);
        Do("click shop7", "clicked shop7");
        Commands.Run("wait 0.5");
        Do("click 0", "clicked 0");
        Assert.Equal("护盾购买冷却中", Text("Alert/AlertLabel"));
        // In cool-down the buy button is hidden, so the click finds no active target.
        Assert.Equal("no active Sprite_BuyAndUse", Commands.Run("click Sprite_BuyAndUse"));
        // Only the first shield reached the server.
        Assert.Equal(new int[] { NetMessageType.CG_BuyShield }, asked);
    }

    [Fact]
    public void GoldCostsStoneAndABlueElfAddsAWorker()
    {
        GoHome();
        Watch(NetMessageType.CG_BuyResource);
        Buy("shop2");
        // Gold goes from 500 to 600 for 10 of the starting 50 stone.
        WaitFor(() => !ShopResourceView.Instance.IsOpen && Singleton<UserModel>.Instance.GrowGold == 600);
        Assert.Equal(40, Singleton<UserModel>.Instance.UserInfo.stone);
        Assert.Equal("购买成功！", Text("Alert/AlertLabel"));

        Buy("shop3");
        WaitFor(() => Singleton<UserModel>.Instance.WorkerNums == 2);
        // The elf costs 30 of the 50 diamonds, leaving 20 and raising workers to 2.
        Assert.Equal(20, Singleton<UserModel>.Instance.UserInfo.diamond);
        Assert.Equal("2/2", Text("Account_Worker/Label_Nums"));

        // A second elf costs more diamonds than are left: the game refuses before asking the server
        Buy("shop3");
        Assert.Equal("钻石数量不足", Text("Alert/AlertLabel"));
        // Two requests mean the third buy never left the client.
        Assert.Equal(new int[] { NetMessageType.CG_BuyResource, NetMessageType.CG_BuyResource }, asked);
        Assert.Equal(2, Role().maxThread);
    }

    [Fact]
    public void GoldTheServerRefusesGivesNothing()
    {
        GoHome();
        // With no stone the server refuses the gold.
        Role().stone = 0;
        Buy("shop2");
        Commands.Run("wait 1");
        Assert.Equal(500, Singleton<UserModel>.Instance.GrowGold);
        Assert.Equal(500, Role().gold);
        // After the refusal the resource view stays open and gold stays at 500.
        Assert.True(ShopResourceView.Instance.IsOpen);
    }

    [Fact]
    public void AnUnpaidRechargeGivesNoDiamonds()
    {
        GoHome();
        Do("click Button_OpenShop", "clicked Button_OpenShop");
        WaitFor(() => NewShopView.Instance.IsOpen);
        Do("click shop1", "clicked shop1");
        WaitFor(() => ShopTreasureView.Instance.IsOpen);
        Assert.Equal("一小袋钻石", Text("uiview_ShopTreasureView/GoodsPanel/BigTable/0/Label_Name"));
        Assert.Equal("60+60", Text("uiview_ShopTreasureView/GoodsPanel/BigTable/0/table_oneLine/Label_oneRight"));
        Assert.Equal("6", Text("uiview_ShopTreasureView/GoodsPanel/BigTable/0/table_twoLine/Label_twoRight"));
        Do("click 0", "clicked 0");
        Do("click Sprite_BuyAndUse", "clicked Sprite_BuyAndUse");
        WaitFor(() => PaymentView.Instance.IsOpen);
        Assert.Equal("微信支付", Text("uiview_PaymentView/sv/grid/0/Label"));
        Click("uiview_PaymentView/sv/grid/0");
        Commands.Run("wait 3");
        // Without payment, diamonds stay at the starting 50 and no recharge is recorded.
        Assert.Equal(50, Singleton<UserModel>.Instance.UserInfo.diamond);
        Assert.Equal(50, Role().diamond);
        Assert.False(Singleton<RechargeModel>.Instance.isRecharge);
        Assert.Equal(0, Singleton<RechargeModel>.Instance.FirstRecharge);
    }

    [Fact]
    public void TheFirstRechargePanelLeadsToTheShopBeforeAnyRecharge()
    {
        GoHome();
        Do("click Button_FirstBuy", "clicked Button_FirstBuy");
        WaitFor(() => FristRechargeView.Instance.IsOpen);
        // Before any recharge, the panel lists its rewards and sends the player to the shop.
        Assert.Equal("+100", Text("uiview_Active_FristRecharge/grid/0/item_label"));
        Assert.Equal("+2000", Text("uiview_Active_FristRecharge/grid/1/item_label"));
        Assert.Equal("去充值", Text("Button_Get/Label_Get"));
        Do("click Button_Get", "clicked Button_Get");
        WaitFor(() => NewShopView.Instance.IsOpen);
    }
}
