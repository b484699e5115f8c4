/*
 * Tests for PvE from the home screen's attack button: the level list, level one won with seven
 * right swipes, the star box and a locked level. Each test checks the view's labels against the
 * server's PveRecord and role. The alias lets AttackMode's targetState be compared with
 * ReplayModeState values.
 */
using AttackModeState = ReplayModeState;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// PvE levels from the home screen: the level list, a battle won through the attack views, the star box.
public class PveJobTests : GameTest
{
    /// <summary>
    /// Only for labels that sit on the found object itself; LabelIn in MoreJobTests looks under a
    /// parent.
    /// </summary>
    static string Label(string name)
    {
        return Commands.Find(name).GetComponent<UILabel>().text;
    }

    [Fact]
    public void LevelOneWonBySwipesGivesThreeStarsAndItsGoldThenHomeTakesTapsAgain()
    {
        GoHome();
        Do("click Button_Attack", "clicked Button_Attack");
        WaitFor(() => NewSearchView.Instance.IsOpen);
        Commands.Run("wait 0.5");
        // No level has a star yet, out of the 3 the first box needs.
        Assert.Equal("0/3", Label("Stars"));
        Do("click Level(Clone)", "clicked Level(Clone)");
        Do("click changeBtn", "clicked changeBtn");
        WaitFor(() => NewAttackView.Instance.IsOpen && AttackMode.instant != null);
        Assert.Equal("10", Label("Label_CanGetGoldPVE"));
        Do("click Button_BeginBattle", "clicked Button_BeginBattle");
        Commands.Run("wait 1");
        Assert.Equal("消耗5个", Label("Label_CostStone"));
        Do("click KeyHoleBtn", "clicked KeyHoleBtn");
        WaitFor(() => NewAttackingView.Instance.IsOpen && AttackMode.instant.targetState == AttackModeState.waitOrder);
        // Entering the level takes 5 of the starting 50 stone.
        Assert.Equal(45, server.accounts[0].role.stone);
        Commands.Run("wait 1");

        // seven steps right along the rail: the cat stands on the box
        Swipes("right", 7);
        WaitFor(() => NewResultView.Instance.IsOpen);
        Assert.Equal("7", Label("Label_Steps"));
        // The server keeps each swipe as one byte: seven right swipes give seven 1s.
        Assert.Equal(new List<byte> { 1, 1, 1, 1, 1, 1, 1 }, server.pve[server.accounts[0].role].steps);
        Assert.Equal(3, PVEModel.Instance.win.star);
        Assert.Equal("10", Label("Label_PVEGetGold"));
        Assert.Equal(new List<int> { 3 }, server.pve[server.accounts[0].role].stars);
        // The 3-star win pays the level's full 10 gold.
        Assert.Equal(10, server.accounts[0].role.systemgold);
        Assert.Equal(10, Singleton<UserModel>.Instance.SystemGold);
        WaitFor(() => PVEModel.Instance.TotalStar == 3);

        // back home, the home map is the player's again: its units' level tags, and a tap opens a unit's menu
        Do("click Button_Return", "clicked Button_Return");
        WaitFor(AtHome);
        WhenTheHomeTakesTaps();
        int tags = 0;
        foreach (Transform tag in UITagManager.instant.transform)
        {
            tags += tag.name == "LevelTag" ? 1 : 0;
        }
        // Back home, the nine level tags show that the home map is drawn again.
        Assert.Equal(9, tags);
        Do("press GardA 0.2", "pressed GardA for 0.2 s");
        Commands.Run("wait 0.5");
        Assert.True(CultivateChooseView.Instance.ItemIsShow);
        Assert.Equal("升级", Text("uiview_CultivateChoose/CenterPosHolder/grid/1/Label_Name"));
    }

    [Fact]
    public void StarsOpenTheBoxAndAWonLevelUnlocksTheNext()
    {
        GoHome();
        // The record is planted before the view opens, so the level list shows level one won with
        // 3 stars.
        server.pve[server.accounts[0].role] = new GameServer.PveRecord { stars = { 3 } };
        Do("click Button_Attack", "clicked Button_Attack");
        WaitFor(() => NewSearchView.Instance.IsOpen);
        Commands.Run("wait 0.5");
        Assert.Equal("3/3", Label("Stars"));
        Assert.Equal("common_star_icon", NewSearchView.Instance.dic[0].stars[2].spriteName);
        // With level one won, level two shows its unlocked sprite.
        Assert.Equal("pve_ordinaryCheckpoint_icon", NewSearchView.Instance.dic[1].dirSpr.spriteName);
        Assert.NotNull(Commands.Find("ActivcEffect"));

        Do("click MyBox", "clicked MyBox");
        WaitFor(() => PVEModel.Instance.RewardList.Count == 1 && GetRewardView.Instance.IsOpen);
        Assert.Equal(new List<int> { 1 }, server.pve[server.accounts[0].role].boxes);
        // Opening the first box moves the counter on to the next box's 6 stars.
        Assert.Equal("3/6", Label("Stars"));
        // The box pays 100 gold.
        Assert.Equal(100, server.accounts[0].role.systemgold);
        Assert.Equal(100, Singleton<UserModel>.Instance.SystemGold);
    }

    [Fact]
    public void ALevelPastTheNextIsRefused()
    {
        GoHome();
        Do("click Button_Attack", "clicked Button_Attack");
        WaitFor(() => NewSearchView.Instance.IsOpen);
        Commands.Run("wait 0.5");
        LevelItem second = NewSearchView.Instance.dic[1];
        Assert.Equal("pve_ordinaryCheckpointLock_icon", second.dirSpr.spriteName);
        // The message is sent straight to the item, bypassing a command click, to check the locked
        // level's own refusal.
        second.gameObject.SendMessage("OnClick");
        Assert.Equal("请先通过前一个关卡", Label("AlertLabel"));
        // The refused level keeps its info panel hidden.
        Assert.False(second.info.activeSelf);
    }
}
