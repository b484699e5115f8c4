using AttackModeState = ReplayModeState;
using System.Collections.Generic;
using Xunit;

// Battles one after another: each takes the player's orders, the result panel leaves with its battle, an aid kit on the
// rail gives back life, the rewards and the attack reach the home screen and the tasks at once, a give-up shows the
// defender's solution.
public class BattleRoundJobTests : GameTest
{
    // The PvE map's aid kit (Config/Map.json 101), apart from the one each battle drops at random
    static bool AidKitOnTheRail()
    {
        // The kit is type ItemF at (11,12). The random aid kit is told apart from it by its place.
        return new List<UnitsData>(DataManager.instant.currentUnitsData.Values).Exists(u => u.type == (int)EntityType.ItemF && u.x == 11 && u.y == 12);
    }

    [Fact]
    public void TwoLevelsInARowAndTheAidKitOnTheSecond()
    {
        GoHome();
        EnterLevelOne();
        // Seven swipes right take the cat along level one's rail to its box.
        Swipes("right", 7);
        WaitFor(() => NewResultView.Instance.IsOpen && Shown("Button_NextCheckpoint"));
        // Level one's reward is 10 system gold.
        Assert.Equal(10, Singleton<UserModel>.Instance.SystemGold);

        Do("click Button_NextCheckpoint", "clicked Button_NextCheckpoint");
        WaitFor(() => NewAttackView.Instance.IsOpen && PVEModel.Instance.Level == 2);
        // The result panel has closed by the time the next level's attack view is open.
        Assert.False(NewResultView.Instance.IsOpen);
        EnterBattle();

        // a restart costs 10 of the cat's 100 life; the aid kit three points on gives it all back
        Do("click Button_Restart", "clicked Button_Restart");
        WaitFor(() => Shown("Button_Ok"));
        Do("click Button_Ok", "clicked Button_Ok");
        WaitFor(() => AttackMode.instant.targetState == AttackModeState.waitOrder && !NewTipView.Instance.IsOpen);
        // 100 − 10 for the restart.
        Assert.Equal(90, DataManager.instant.currentLife);
        Assert.True(AidKitOnTheRail());
        // Three swipes from the door reach the kit at (11,12). It is eaten and leaves the map.
        Swipes("right", 3);
        Assert.Equal(100, DataManager.instant.currentLife);
        Assert.Equal("100", Text("Label_CurHp"));
        Assert.True(Singleton<PlayerModel>.Instance.IsEat);
        Assert.False(AidKitOnTheRail());

        // 3 + 4 = 7 swipes right, the same way as level one.
        Swipes("right", 4);
        WaitFor(() => NewResultView.Instance.IsOpen);
        Assert.Equal(3, PVEModel.Instance.win.star);
        // The server keeps three stars for each of the two levels.
        Assert.Equal(new List<int> { 3, 3 }, server.pve[Role()].stars);
        // 10 from level one plus 20 from level two.
        Assert.Equal(30, Role().systemgold);
        Assert.Equal(30, Singleton<UserModel>.Instance.SystemGold);
    }

    [Fact]
    public void AnAttackAfterALevelTakesOrdersAndCountsAtHomeAndInTheTasks()
    {
        GoHome();
        EnterLevelOne();
        Do("click Button_GiveUp", "clicked Button_GiveUp");
        WaitFor(() => NewGiveUpView.Instance.IsOpen);
        Do("click Button_Yes", "clicked Button_Yes");
        WaitFor(() => NewResultView.Instance.IsOpen);
        Do("click Button_Return", "clicked Button_Return");
        WaitFor(AtHome);
        Commands.Run("wait 1");

        AttackAPlayer();
        // 500 less the search's 50.
        Assert.Equal(450, Singleton<UserModel>.Instance.GrowGold);
        // along the opponent's rail to its box at (21,10): seven right, one down, one right
        Swipes("right", 7);
        Swipes("down", 1);
        Swipes("right", 1);
        WaitFor(() => NewResultView.Instance.IsOpen);
        Assert.Equal(3, server.battles[0].stars);
        // 450 plus the three stars' 150.
        Assert.Equal(600, Singleton<UserModel>.Instance.GrowGold);
        Assert.Equal(30, Singleton<UserModel>.Instance.Cup);
        Do("click Button_Return", "clicked Button_Return");
        WaitFor(AtHome);

        // the attack tasks come after the finished ones (the login's and the perfect win's)
        Do("click Button_OpenTask", "clicked Button_OpenTask");
        WaitFor(() => Shown("uiview_Task/page1/GoodsPanel/grid/2/Label_slider"));
        // One attack done of the first page's task of three.
        Assert.Equal("1/3", Text("uiview_Task/page1/GoodsPanel/grid/2/Label_slider"));
        // On the second task tab, the same attack counts 1 of 10.
        Click("uiview_Task/TaskChooseList/1");
        WaitFor(() => Shown("uiview_Task/page2/GoodsPanel/grid/2/Label_slider"));
        Assert.Equal("1/10", Text("uiview_Task/page2/GoodsPanel/grid/2/Label_slider"));
    }

    // 大橘 moved its base to map 2 (13064, 13066): the attack meets it there, its door (level 1) takes 5 of the guest's
    // 50 stones, and the double of the three stars' 150 gold takes a double card, still taken after a new login
    [Fact]
    public void AnAttackOnAnotherMapTakesTheDoorsStonesAndTheDoubleItsCard()
    {
        GoHome();
        Account other = Other(20001, "大橘", 0);
        // These messages are sent from the other account: its base moves to map 2 and its layout
        // is saved there.
        As(other, NetMessageType.CG_ModifyMapId, w => { });
        As(other, NetMessageType.CG_SaveModifyMapId, w => new CG_SaveModifyMapId_Msg { defenseInfoList = other.role.layout }.Write(w));
        AttackAPlayer();
        Assert.Equal(2, Singleton<PlayerModel>.Instance.MapId);
        // 50 − 5 for the level-1 door.
        Assert.Equal(45, Role().stone);
        Assert.Equal(45, Singleton<UserModel>.Instance.GrowStone);
        Swipes("right", 7);
        Swipes("down", 1);
        Swipes("right", 1);
        WaitFor(() => NewResultView.Instance.IsOpen && Shown("Button_Double"));
        Do("click Button_Double", "clicked Button_Double");
        // 600 after the win, then another 150 for the double.
        WaitFor(() => Singleton<UserModel>.Instance.GrowGold == 750);
        // One of three cards is used. The home screen shows "2/3" after the new login.
        Assert.Equal(2, Role().doubleCard);
        Do("click Button_Return", "clicked Button_Return");
        WaitFor(AtHome);

        GoHome();
        Assert.Equal("2/3", Text("Account_GoldCard/Label_Nums"));
        Assert.Equal(45, Singleton<UserModel>.Instance.GrowStone);
    }

    // With no double card left the double offers one for its diamonds (TMiaoElf 3: 10): bought, it doubles the 150 gold
    [Fact]
    public void TheDoubleWithNoCardBuysOne()
    {
        GoHome();
        // No double cards, set before the second GoHome loads the record.
        Role().doubleCard = 0;
        GoHome();
        AttackAPlayer();
        Swipes("right", 7);
        Swipes("down", 1);
        Swipes("right", 1);
        WaitFor(() => NewResultView.Instance.IsOpen && Shown("Button_Double"));
        Do("click Button_Double", "clicked Button_Double");
        WaitFor(() => Shown("Button_BuyLack"));
        Assert.Equal("10", Text("Label_CostDiamond"));
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => Singleton<UserModel>.Instance.GrowGold == 750);
        // 50 − 10 diamonds for the card.
        Assert.Equal(40, Singleton<UserModel>.Instance.UserInfo.diamond);
        // The bought card is spent at once, so none are left.
        Assert.Equal((40, 0), (Role().diamond, Role().doubleCard));
    }

    // With no stones for the door (5 at level 1) its lack is bought with diamonds: the door opens and the battle takes orders
    [Fact]
    public void ABattleWhoseDoorStonesWereBoughtTakesOrders()
    {
        GoHome();
        // No stones, so all of the door's 5 are lacking.
        Role().stone = 0;
        GoHome();
        Do("click Button_Attack", "clicked Button_Attack");
        WaitFor(() => NewSearchView.Instance.IsOpen);
        Do("click Button_Search", "clicked Button_Search");
        WaitFor(() => NewAttackView.Instance.IsOpen && AttackMode.instant != null);
        Commands.Run("wait 1");
        Do("click Button_BeginBattle", "clicked Button_BeginBattle");
        Commands.Run("wait 1");
        // The door asks for its stones. With none, the lack offer shows.
        Do("click KeyHoleBtn", "clicked KeyHoleBtn");
        WaitFor(() => Shown("Button_BuyLack"));
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => NewAttackingView.Instance.IsOpen && AttackMode.instant.targetState == ReplayModeState.waitOrder);
        Commands.Run("wait 1");
        Swipes("right", 7);
        Swipes("down", 1);
        Swipes("right", 1);
        WaitFor(() => NewResultView.Instance.IsOpen);
        Assert.Equal(3, Assert.Single(server.battles).stars);
    }

    [Fact]
    public void AGivenUpAttackShowsTheDefendersSolution()
    {
        GoHome();
        // the player met, a new record: the map's start layout, never checked, whose solution the map table carries
        Other(20001, "大橘", 0);
        AttackAPlayer();
        Do("click Button_GiveUp", "clicked Button_GiveUp");
        WaitFor(() => NewGiveUpView.Instance.IsOpen);
        Do("click Button_Yes", "clicked Button_Yes");
        WaitFor(() => NewResultView.Instance.IsOpen && Shown("Button_Solution"));
        Do("click Button_Solution", "clicked Button_Solution");
        WaitFor(() => Shown("Button_BuyLack"));
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => NewSolutionView.Instance.IsOpen && SolutionMode.instant != null);
        Assert.False(NewResultView.Instance.IsOpen);
        // A record never checked carries the map table's default solution for map 1.
        Assert.Equal(TMapManager.Instance.GetMapDefaultSolutionList(1), BattleInterface.othersStep);
        Assert.Equal("大橘", Commands.Find("EnemyNameLabel").GetComponent<UILabel>().text);

        // played to its end
        Do("click PlayBtn", "clicked PlayBtn");
        WaitFor(() => NewTipView.Instance.IsOpen && Text("uiview_tip/Label_Title") == "解法播放结束");
        // The default solution plays nine steps: seven right, one down, one right.
        Assert.Equal("9", Text("StepLabel"));
    }
}
