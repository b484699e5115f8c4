/*
 * Tests for the rest of a PvE level, a report of a replay's attacker, the be-attacked alert and
 * the back key's quit panel. The alias lets AttackMode's targetState be compared with
 * ReplayModeState values. Level tests start at home, enter level one and either swipe to the box
 * or lose all life through RestartUntilTheCatDies, checking life, stone and gold on both the
 * client and the server's Role. Server handlers and records are changed in place to force refusals
 * or to plant a battle.
 */
using AttackModeState = ReplayModeState;
using System;
using UnityEngine;
using Xunit;

// The rest of PvE (retry after the cat dies, double, see the solution, next level), reporting a player from a replay,
// the be-attacked alert on the home screen, and the back key's quit panel.
public class MoreJobTests : GameTest
{
    /// <summary>
    /// The label is looked up by name under the given parent, for labels whose names repeat across
    /// views.
    /// </summary>
    static string LabelIn(string parent, string name)
    {
        return UIUtility.GetComponent<UILabel>(Commands.Find(parent).transform, name).text;
    }

    // Each restart costs the life the strongest guard would take (10 of 100): the tenth leaves none
    static void RestartUntilTheCatDies()
    {
        // The loop checks NewCatDieView before each restart, so it stops right after the restart
        // that empties life.
        while (!NewCatDieView.Instance.IsOpen)
        {
            // A restart is only clicked once the cat waits for an order and no tip covers the
            // button.
            WaitFor(() => AttackMode.instant.targetState == AttackModeState.waitOrder && !NewTipView.Instance.IsOpen);
            Do("click Button_Restart", "clicked Button_Restart");
            WaitFor(() => Shown("Button_Ok"));
            Do("click Button_Ok", "clicked Button_Ok");
            Commands.Run("wait 1");
        }
    }

    [Fact]
    public void RetryAfterTheCatDiesPaysStoneAndRefillsLife()
    {
        GoHome();
        EnterLevelOne();
        RestartUntilTheCatDies();
        Assert.Equal(0, DataManager.instant.currentLife);
        // Retrying after death costs 5 stone.
        Assert.Equal("5", Text("Label_CostStone"));
        Do("click Button_Yes", "clicked Button_Yes");
        WaitFor(() => !NewCatDieView.Instance.IsOpen);
        Assert.Equal(100, DataManager.instant.currentLife);
        // Stone is 40: the starting 50 minus 5 to enter and 5 to retry.
        Assert.Equal(40, Role().stone);
        Assert.Equal(40, Singleton<UserModel>.Instance.GrowStone);
        Assert.True(AttackMode.instant.canControl);

        // a win after a retry counts one star: its share of the level's gold (TCommonConstantHoriz 76: 30 of 100)
        Swipes("right", 7);
        WaitFor(() => NewResultView.Instance.IsOpen);
        Assert.Equal(1, PVEModel.Instance.win.star);
        // One star earns 30 of 100 of the level's 10 gold, which is 3.
        Assert.Equal("3", Text("Label_PVEGetGold"));
        Assert.Equal(3, Role().systemgold);
    }

    [Fact]
    public void RetryWithTooLittleStoneIsRefused()
    {
        GoHome();
        // Stone 8 pays the 5 to enter and leaves 3, short of the 5 a retry costs.
        Role().stone = 8;
        EnterLevelOne();
        Assert.Equal(3, Singleton<UserModel>.Instance.GrowStone);
        bool asked = false;
        // Replacing the handler records whether the retry request was ever sent.
        server.handlers[NetMessageType.CG_Pve_Again] = (request, replies) => asked = true;
        RestartUntilTheCatDies();
        Do("click Button_Yes", "clicked Button_Yes");
        WaitFor(() => NewTipView.Instance.IsOpen);
        Assert.Equal("喵石不足", LabelIn("uiview_tip", "Label_Title"));
        Assert.True(NewCatDieView.Instance.IsOpen);
        Commands.Run("wait 1");
        // The wait gives a request time to arrive, so asked staying false shows that the game
        // refused on its own.
        Assert.False(asked);
    }

    [Fact]
    public void DoubleTheGoldThenGoOnToTheNextLevel()
    {
        GoHome();
        EnterLevelOne();
        Swipes("right", 7);
        WaitFor(() => NewResultView.Instance.IsOpen && Shown("Button_PVEDouble"));
        Assert.False(Shown("Button_Solution"));
        Do("click Button_PVEDouble", "clicked Button_PVEDouble");
        WaitFor(() => LabelIn("uiview_result", "jibeiPVE") == "已加2倍");
        // Doubling turns the level's 10 gold into 20.
        Assert.Equal(20, Role().systemgold);
        Assert.Equal(2, Role().doubleCard);
        Assert.Equal(2, Singleton<UserModel>.Instance.UserInfo.doubleCard);
        Assert.Equal(20, Singleton<UserModel>.Instance.SystemGold);

        // a second double of the same win is refused with the error's text
        server.pve[server.accounts[0].role].won.Clear();
        NewResultView.Instance.CloseUINow();
        // Reopening the result view brings the double button back for the second try.
        NewResultView.Instance.ShowUI(UIPanelName.NewResultView);
        WaitFor(() => Shown("Button_PVEDouble"));
        Do("click Button_PVEDouble", "clicked Button_PVEDouble");
        WaitFor(() => Text("AlertLabel") == "操作失败");
        Assert.Equal(20, Role().systemgold);

        Do("click Button_NextCheckpoint", "clicked Button_NextCheckpoint");
        WaitFor(() => NewAttackView.Instance.IsOpen && PVEModel.Instance.Level == 2);
        // Level 2 offers 20 gold.
        Assert.Equal("20", Text("Label_CanGetGoldPVE"));
    }

    [Fact]
    public void GiveUpThenWatchTheSolution()
    {
        GoHome();
        EnterLevelOne();
        Do("click Button_GiveUp", "clicked Button_GiveUp");
        WaitFor(() => NewGiveUpView.Instance.IsOpen);
        Do("click Button_Yes", "clicked Button_Yes");
        WaitFor(() => NewResultView.Instance.IsOpen && Shown("Button_Solution"));
        Assert.Equal("失败", Text("Label_Remark"));
        Assert.False(Shown("Button_PVEDouble"));
        Assert.False(Shown("Button_NextCheckpoint"));
        // Giving up records no stars and leaves gold at 500.
        Assert.Empty(server.pve[server.accounts[0].role].stars);
        Assert.Equal(500, Role().gold);

        Do("click Button_Solution", "clicked Button_Solution");
        WaitFor(() => Shown("Button_BuyLack"));
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => NewSolutionView.Instance.IsOpen && SolutionMode.instant != null);
        // The solution replay plays the server's steps.
        Assert.Equal(GameServer.PveSolution, BattleInterface.othersStep.ToArray());
        Do("click PlayBtn", "clicked PlayBtn");
        // The step label counts up to the solution's 7 steps.
        WaitFor(() => Text("StepLabel") == "7");
        WaitFor(() => Shown("Button_Cancle"));
        Do("click Button_Cancle", "clicked Button_Cancle");
        WaitFor(AtHome);
    }

    [Fact]
    public void ReportTheAttackerOfAReplay()
    {
        GoHome();
        Account other = Other(20001, "大橘", 0);
        GameServer.Battle battle = new GameServer.Battle { id = 1, attacker = other, defender = server.accounts[0], stars = 2, gold = 40, cup = 20, aidkitPos = "8,12" };
        // The battle is placed an hour (3,600,000 ms) before now.
        battle.time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 3600000;
        // These are the attack's steps, so the replay has something to play.
        battle.steps.AddRange(new[] { 4, 4, 1 });
        server.battles.Add(battle);

        // the alert comes with the next heartbeat; it shows the attack, which then counts as seen
        WaitFor(() => Shown("Button_InvadeTips"));
        Do("click Button_InvadeTips", "clicked Button_InvadeTips");
        WaitFor(() => NewBeAttackView.Instance.IsOpen);
        Transform grid = Commands.Find("BeAttack_Grid_Self").transform;
        // The attack is the grid's second child, where its name and lost gold are read.
        Assert.Equal(2, grid.childCount);
        Assert.Equal("大橘", UIUtility.GetComponent<UILabel>(grid.GetChild(1), "Label_Name").text);
        Assert.Equal("-40", UIUtility.GetComponent<UILabel>(grid.GetChild(1), "Label_LostGold").text);
        // Showing the attack marks battle 1 as seen on the server, so the alert button goes away.
        Assert.Contains(1L, server.seenAttacks);
        Do("click Button_Close", "clicked Button_Close");
        WaitFor(() => !NewBeAttackView.Instance.IsOpen && !Shown("Button_InvadeTips"));

        Do("click Button_OpenLog", "clicked Button_OpenLog");
        WaitFor(() => Shown("Button_Replay"));
        Do("click Button_Replay", "clicked Button_Replay");
        WaitFor(() => NewReplayView.Instance.IsOpen);
        Do("click ReportBtn", "clicked ReportBtn");
        WaitFor(() => Report.Instance.IsOpen);
        Do("click Button_Commit", "clicked Button_Commit");
        // Committing without a reason is refused on the client.
        Assert.Equal("请选择举报原因", Text("AlertLabel"));
        Do("click Toggle_2", "clicked Toggle_2");
        Do("type Input_Content cheats", "typed into Input_Content");
        ClickAgain("Button_Commit");
        WaitFor(() => server.reports.Count == 1 && !Report.Instance.IsOpen);
        CG_Report_Msg sent = server.reports[0];
        // The reason toggle gives code 2 and reportedType "2", and logId is the battle's id 1.
        Assert.Equal((2, server.accounts[0].uid, 20001L, "2", "cheats", 1L), (sent.code, sent.reportedUid, sent.beReportedUid, sent.reportedType, sent.report, sent.logId));
        Assert.Equal("已成功举报", Text("AlertLabel"));
    }

    [Fact]
    public void BackKeyAsksBeforeQuitting()
    {
        GoHome();
        // The key is only seen in the next frame, hence the wait before checking QuitView.
        Do("key Escape", "pressed Escape (seen in the next frame)");
        Commands.Run("wait 0.5");
        Assert.True(QuitView.Instance.IsOpen);
        Assert.Equal("确认退出游戏?", Text("Label_Content"));
        Do("click Button_Cancle", "clicked Button_Cancle");
        WaitFor(() => !QuitView.Instance.IsOpen);
        Assert.True(HomeMode.instant.canControl);

        Do("key Escape", "pressed Escape (seen in the next frame)");
        Commands.Run("wait 0.5");
        // Quitting is checked through the log, where the call shows up as Application.Quit.
        Assert.Contains("Application.Quit", Logged(() => Do("click Button_Ok", "clicked Button_Ok")));
    }
}
