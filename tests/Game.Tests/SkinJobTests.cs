/*
 * Drives the running game through UI commands and then checks three layers after each shop action:
 * the client models (UserModel, CultivateModel, DataManager), the role returned by Role(), and the
 * labels on screen. Watch names the net messages to record in asked, so each test also pins down
 * exactly which requests were sent and in what order. Each test begins with GoHome.
 */
using System.Linq;
using Xunit;

// Guards and skins from the shop: a basic guard bought for gold onto the map's free rest spot, a guard's skin bought for
// diamonds and put on, and the guard handbook the skin page opens.
public class SkinJobTests : GameTest
{
    static void OpenShop(string page)
    {
        // Do sends a command and expects the given reply; the one-second wait gives the chosen
        // page time to fill its rows before they are read.
        Do("click Button_OpenShop", "clicked Button_OpenShop");
        WaitFor(() => NewShopView.Instance.IsOpen);
        Do("click " + page, "clicked " + page);
        Commands.Run("wait 1");
    }

    static void ClickAndWait(string path)
    {
        Click(path);
        Commands.Run("wait 0.5");
    }

    // The skin page's item of the first guard (守卫, actionType 201)
    static string GuardSkins()
    {
        string table = "uiview_ShopSkin/GoodsPanel/BigTable/";
        int i = 0;
        // Rows are checked from index 0 upward and the first whose name label matches is returned,
        // so the row's position in the table does not matter.
        while (Text(table + i + "/Label_Name") != "守卫")
        {
            i++;
        }
        return table + i;
    }

    [Fact]
    public void ABasicGuardCostsItsGoldAndStandsOnTheFreeRestSpot()
    {
        GoHome();
        Watch(NetMessageType.CG_BuyGuard);
        OpenShop("shop5");
        Assert.Equal("守卫B", Text("Guard0/Label_Name"));
        Assert.Equal("200", Text("Guard0/table_twoLine/Label_twoRight"));
        Do("click Guard0", "clicked Guard0");
        Do("click Sprite_BuyAndUse", "clicked Sprite_BuyAndUse");
        // Waiting on both the gold and the view closing makes sure the purchase reply has been
        // handled before the asserts below run.
        WaitFor(() => Singleton<UserModel>.Instance.GrowGold == 300 && !ShopGuardView.Instance.IsOpen);
        Assert.Equal(300, Role().gold);
        WaitFor(() => Text("Account_GrowGold/Label_Nums") == "300");
        ElementInfo guard = Singleton<UserModel>.Instance.UserInfo.elementInfoList.Single(e => e.code == 2);
        Assert.Equal(901, guard.useSkin);
        LayoutInfo spot = Singleton<UserModel>.Instance.GetDefenseInfo(Singleton<UserModel>.Instance.CurEnableLayout).layoutInfoList.Single(l => l.layoutid == guard.id);
        // The guard must land on the single free rest position, after which DataManager reports no
        // free one left.
        Assert.Equal((4, 18), (spot.x, spot.y));
        Assert.False(DataManager.instant.IsEmptyRestPos(out _));
        // asked must hold exactly one buy request, with no retries or extra messages.
        Assert.Equal(new int[] { NetMessageType.CG_BuyGuard }, asked);

        // An owned basic guard is no longer offered
        OpenShop("shop5");
        // Guard0 now shows the next offer and no Guard1 exists, so the bought guard's row is gone
        // from the list.
        Assert.Equal("暴走龙", Text("Guard0/Label_Name"));
        Assert.Null(Commands.Find("Guard1"));
    }

    [Fact]
    public void ASkinBoughtForDiamondsIsPutOnTheGuard()
    {
        GoHome();
        Watch(NetMessageType.CG_BuySkin, NetMessageType.CG_UseSkin);
        OpenShop("shop4");
        string guard = GuardSkins();
        Assert.Equal("1/2", Text(guard + "/table_twoLine/Label_twoRight"));
        ClickAndWait(guard);
        Assert.Equal("金甲守卫", Text(guard + "/SmallTabel/1/Label_Name"));
        Assert.Equal("购买并启用", Text(guard + "/SmallTabel/1/Sprite_BuyAndUse/Label_Hint"));
        Assert.Equal("20", Text(guard + "/SmallTabel/1/table_buy/Label_Money"));
        ClickAndWait(guard + "/SmallTabel/1");
        ClickAndWait(guard + "/SmallTabel/1/Sprite_BuyAndUse");
        // The wait ends once the view has closed and the diamonds read 30 after paying the price
        // of 20.
        WaitFor(() => !ShopSkinView.Instance.IsOpen && Singleton<UserModel>.Instance.UserInfo.diamond == 30);
        Assert.Equal(new[] { 802 }, Role().skinList);
        Assert.True(Singleton<CultivateModel>.Instance.isHava(802));
        Assert.Equal(802, Role().elements.Single(e => e.id == 1008).useSkin);
        Assert.Equal(802, Singleton<UserModel>.Instance.UserInfo.elementInfoList.Single(e => e.id == 1008).useSkin);
        Assert.Equal("30", Text("Account_Diamond/Label_Nums"));
        // The buy request must come before the use request, and each is sent once.
        Assert.Equal(new int[] { NetMessageType.CG_BuySkin, NetMessageType.CG_UseSkin }, asked);
        // the guard on the home map is rebuilt in the skin's model
        Assert.NotNull(HomeMode.instant.GetEntity(1008).transform.Find("Models/GardA_2(Clone)"));
    }

    [Fact]
    public void ASkinTheServerRefusesIsNeitherOwnedNorPutOn()
    {
        GoHome();
        Watch(NetMessageType.CG_BuySkin, NetMessageType.CG_UseSkin);
        // With 10 diamonds the 20-diamond skin cannot be paid for, so the buy is refused.
        Role().diamond = 10;
        OpenShop("shop4");
        string guard = GuardSkins();
        ClickAndWait(guard);
        ClickAndWait(guard + "/SmallTabel/1");
        ClickAndWait(guard + "/SmallTabel/1/Sprite_BuyAndUse");
        Commands.Run("wait 1");
        Assert.Equal("操作失败", Text("Alert/AlertLabel"));
        Assert.False(Singleton<CultivateModel>.Instance.isHava(802));
        Assert.Empty(Role().skinList);
        Assert.Equal(801, Role().elements.Single(e => e.id == 1008).useSkin);
        // No use request follows a refused buy, and the guard keeps skin 801.
        Assert.Equal(new int[] { NetMessageType.CG_BuySkin }, asked);
    }

    [Fact]
    public void TheSkinPageOpensTheGuardsHandbook()
    {
        GoHome();
        OpenShop("shop4");
        // The handbook opens from the same row that GuardSkins finds.
        ClickAndWait(GuardSkins() + "/sprite_handbook");
        WaitFor(() => HandbookView.Instance.IsOpen);
        Assert.Equal("守卫", Text("uiview_Handbook/Label_Name"));
        Assert.Equal("1", Text("uiview_Handbook/Label_Level"));
        ClickAndWait("uiview_Handbook/Button_Close");
        WaitFor(() => !HandbookView.Instance.IsOpen);
    }
}
