using UnityEngine;
using Xunit;

// The home base's jobs from the home screen: collecting what the mines made (13020), and a tap on a building whose
// cultivate menu opens its upgrade panel to upgrade (13024), speed up with gold or finish with diamonds (13022).
public class HomeJobTests : GameTest
{
    static ElementDataInfo Element(UnitType type)
    {
        return Singleton<ElementModel>.Instance.GetOnlyElement(type);
    }

    // A tap on the unit opens the cultivate menu over it; its second button (升级) the upgrade panel
    static void OpenUpgrade(string unit)
    {
        WhenTheHomeTakesTaps();
        Do("press " + unit + " 0.2", "pressed " + unit + " for 0.2 s");
        Commands.Run("wait 0.5");
        Assert.Equal("升级", Text("uiview_CultivateChoose/CenterPosHolder/grid/1/Label_Name"));
        Click("uiview_CultivateChoose/CenterPosHolder/grid/1");
    }

    // The unit's upgrade begun, its lacking gold bought with diamonds
    static void BeginUpgrade(string unit, ElementDataInfo info)
    {
        OpenUpgrade(unit);
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => info.IsUpgrade && !NewUpgradeView.Instance.IsOpen);
    }

    // The upgrade finished at once for diamonds
    static void FinishForDiamonds(string unit, ElementDataInfo info)
    {
        OpenUpgrade(unit);
        Do("click Button_Finish", "clicked Button_Finish");
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => info.Level == 2 && !info.IsUpgrade);
    }

    // The upgrade's time is up, on the server as in the game
    void TimeIsUp(ElementDataInfo info)
    {
        // The server's record and the game's copy are both set, so the next sync agrees that the
        // time is up.
        Role().elements.Find(e => e.id == info.OnlyId).upgrades = 1;
        info.DataMsg.upgrades = 1;
        WaitFor(() => info.Level == 2 && !info.IsUpgrade);
    }

    [Fact]
    public void CollectGold()
    {
        // a new player's mine starts with an hour's making, its tag shown
        GoHome();
        WaitFor(() => Commands.Find("GetBtn") != null);
        Do("click GetBtn", "clicked GetBtn");
        // The 500 starting gold plus the hour's 100 from the mine.
        WaitFor(() => Singleton<UserModel>.Instance.GrowGold == 600);
        Assert.Equal(100, Singleton<UserModel>.Instance.CollectedGold);
        Assert.Equal(600, Role().gold);
        Assert.Equal(0, Element(UnitType.GoldCreator).ResNum);
        WaitFor(() => Text("Account_GrowGold/Label_Nums") == "600");
    }

    [Fact]
    public void UpgradeSpeedUpAndFinish()
    {
        GoHome();
        ElementDataInfo mine = Element(UnitType.GoldCreator);
        OpenUpgrade("GoldCreater");
        Assert.Equal("升级到2级?", Text("uiview_upgrade/Label_Content"));
        // The 300 cost leaves 500 - 300 = 200 gold, which is asserted after the upgrade.
        Assert.Equal("300", Text("Label_CostGold"));
        Assert.Equal("200", Text("Grid_Content/1/Table/Label_To"));
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        WaitFor(() => mine.IsUpgrade && !NewUpgradeView.Instance.IsOpen);
        Assert.Equal(200, Role().gold);
        WaitFor(() => Singleton<UserModel>.Instance.GrowGold == 200);

        OpenUpgrade("GoldCreater");
        // Speeding up costs 150 of the remaining 200, leaving 50.
        Assert.Equal("150", Text("Label_SpeedUpNeedGold"));
        Do("click Button_SpeedUp", "clicked Button_SpeedUp");
        Assert.Equal("支付金币以减少50%的时间(5分)", Text("uiview_tip/Table_Content/Label_Content"));
        Do("click Button_Common", "clicked Button_Common");
        // Under 300000 ms is under the 5 minutes that the tip names.
        WaitFor(() => mine.UpgradeLeftTime < 300000);
        Assert.Equal(50, Role().gold);

        OpenUpgrade("GoldCreater");
        Do("click Button_Finish", "clicked Button_Finish");
        Assert.Equal("1", Text("Label_CostDiamond"));
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => mine.Level == 2 && !mine.IsUpgrade);
        // Finishing costs 1 diamond of the 50, leaving 49.
        Assert.Equal(49, Role().diamond);
        Assert.Equal(2, Role().elements.Find(e => e.id == mine.OnlyId).lv);
        Assert.Equal(200, mine.ProduceSpeed);

        // a level won gives 10 protected gold; a guard of 200 then takes the 50 grow gold, the 10 and 5 diamonds for the
        // lack of 140 (140 * 60 / (the mine's 200 an hour * diamondGold 10))
        NewSearchView.Instance.Clear();
        EnterLevelOne();
        Swipes("right", 7);
        WaitFor(() => NewResultView.Instance.IsOpen && Singleton<UserModel>.Instance.SystemGold == 10);
        Do("click Button_Return", "clicked Button_Return");
        WaitFor(AtHome);
        Do("click Button_OpenShop", "clicked Button_OpenShop");
        WaitFor(() => NewShopView.Instance.IsOpen);
        Do("click shop5", "clicked shop5");
        Commands.Run("wait 1");
        Do("click Guard0", "clicked Guard0");
        Do("click Sprite_BuyAndUse", "clicked Sprite_BuyAndUse");
        Assert.Equal("140", Text("Label_LackGold"));
        Assert.Equal("5", Text("Label_CostDiamond"));
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => Role().elements.Exists(e => e.code == 2) && Singleton<UserModel>.Instance.SystemGold == 0);
        // The 5 diamonds for the lack take the 49 down to 44; both golds are spent to 0.
        Assert.Equal((0, 0, 44), (Role().gold, Role().systemgold, Role().diamond));
        WaitFor(() => Text("Account_Diamond/Label_Nums") == "44");
    }

    // A build takes the one worker: a shop buy's push and a new login keep it busy, and the next upgrade is offered to
    // finish the first instead of being sent
    [Fact]
    public void AWorkerStaysBusyThroughABuyAndALogin()
    {
        GoHome();
        Watch(NetMessageType.CG_UpgradeElement);
        OpenUpgrade("GoldCreater");
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        WaitFor(() => Element(UnitType.GoldCreator).IsUpgrade && !NewUpgradeView.Instance.IsOpen);
        ShopJobTests.Buy("shop2");
        // The buy's push reached the model before the worker count is read.
        WaitFor(() => Singleton<UserModel>.Instance.GrowGold == 300);
        Commands.Run("wait 1");
        Assert.Equal("0/1", Text("Account_Worker/Label_Nums"));

        GoHome();
        Assert.Equal("0/1", Text("Account_Worker/Label_Nums"));
        OpenUpgrade("StoneCreater");
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        Assert.Equal("蓝色喵精灵全部都在忙。是否立刻完成当前建造？", Text("uiview_tip/Table_Content/Label_Content"));
        Commands.Run("wait 1");
        // Only the first upgrade was sent; the second click only showed the offer.
        Assert.Equal(new int[] { NetMessageType.CG_UpgradeElement }, asked);
    }

    // The door and the box stand on the map as Units, not Builds: each finishes its upgrade, the door when its time is up
    // (its lacking 100 gold bought for 6 diamonds), the box for diamonds, and shows level 2
    [Fact]
    public void TheDoorAndTheBoxFinishTheirUpgrades()
    {
        GoHome();
        ElementDataInfo door = Element(UnitType.Door);
        BeginUpgrade("Door", door);
        TimeIsUp(door);
        Commands.Run("wait 1");
        Assert.Equal("2", HomeMode.instant.GetEntity(door.OnlyId).LevelTag.LevelLabel.text);

        ElementDataInfo box = Element(UnitType.Box);
        BeginUpgrade("Box", box);
        FinishForDiamonds("Box", box);
        Commands.Run("wait 1");
        Assert.False(NewUpgradeView.Instance.IsOpen);
        Assert.Equal("2", HomeMode.instant.GetEntity(box.OnlyId).LevelTag.LevelLabel.text);
        Assert.Equal((2, 2), (Role().elements.Find(e => e.id == door.OnlyId).lv, Role().elements.Find(e => e.id == box.OnlyId).lv));
        // Both lacks of gold and the box's finish were paid from the starting 50 diamonds.
        Assert.Equal(25, Role().diamond);
    }

    // The door's upgrade costs 600 of the 500 gold: the game offers to buy the lack and sends nothing (while the offer
    // shows, the map takes no taps); with the one worker busy, a second upgrade is offered to finish the first
    [Fact]
    public void UpgradeRefusals()
    {
        GoHome();
        OpenUpgrade("Door");
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        // The door costs 600 against 500 gold, a lack of 100.
        Assert.Equal("100", Text("Label_LackGold"));
        Do("press GoldCreater 0.2", "pressed GoldCreater for 0.2 s");
        // While the offer shows, the press does not open the mine's menu.
        Assert.False(CultivateChooseView.Instance.ItemIsShow);
        Commands.Run("wait 1");
        Assert.False(Element(UnitType.Door).IsUpgrade);
        Assert.Equal(500, Role().gold);
        Do("click Button_Close", "clicked Button_Close");
        // The first close dismisses the offer, the second the upgrade panel.
        Do("click Button_Close", "clicked Button_Close");

        OpenUpgrade("GoldCreater");
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        WaitFor(() => Element(UnitType.GoldCreator).IsUpgrade && !NewUpgradeView.Instance.IsOpen);
        OpenUpgrade("StoneCreater");
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        Assert.Equal("蓝色喵精灵全部都在忙。是否立刻完成当前建造？", Text("uiview_tip/Table_Content/Label_Content"));
        Commands.Run("wait 1");
        Assert.False(Element(UnitType.StoneCreator).IsUpgrade);
    }

    // The totem's upgrade shows its time over the totem, leaves the map its taps, and finishes when its time is up
    [Fact]
    public void TheTotemsUpgradeShowsItsTimeAndFinishesByIt()
    {
        GoHome();
        // its level 2 waits for the door's: the door's lacking gold bought, its upgrade finished with diamonds
        ElementDataInfo door = Element(UnitType.Door);
        BeginUpgrade("Door", door);
        // The totem's upgrade to level 2 needs the door at level 2 first.
        FinishForDiamonds("Door", door);

        ElementDataInfo totem = Element(UnitType.Totem);
        BeginUpgrade("Totem", totem);
        Commands.Run("wait 1");
        UILabel time = HomeMode.instant.GetEntity(totem.OnlyId).UpgradeTag.LeftTimeLabel;
        Assert.True(time.gameObject.activeInHierarchy);
        // of its 20 minutes
        Assert.StartsWith("19分", time.text);

        // a tap on the mine still opens its menu; then the totem's time is up
        OpenUpgrade("GoldCreater");
        Do("click Button_Close", "clicked Button_Close");
        TimeIsUp(totem);
        Assert.Equal(2, Role().elements.Find(e => e.id == totem.OnlyId).lv);
    }
}
