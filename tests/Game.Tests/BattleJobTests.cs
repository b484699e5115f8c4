/*
 * These tests play the game through its own UI, tapping with Do and Click and polling with
 * WaitFor, against a server whose accounts and battles each test reads and changes directly. Guest
 * and AttackedBy seed that server: a battle added to server.battles before the log opens is what
 * the defence log, its lost gold and its replay then show. A change made on the server reaches the
 * client only through a fresh GoHome, which is why some tests call it twice.
 */
using System;
using UnityEngine;
using Xunit;

// Attacking another player from the home screen's attack button (13046 search, 13048 begin, 13056 result), the
// battle and defense logs (13032) and a battle's replay (13074).
public class BattleJobTests : GameTest
{
    Account Guest()
    {
        return server.accounts[0];
    }

    // Another player who attacked the guest's base and took two stars
    Account AttackedBy()
    {
        Account other = Other(20001, "大橘", 0);
        // The 40 gold here is what the defence log's Label_LostGold shows; the attacker's uid
        // becomes the log record's uid.
        GameServer.Battle battle = new GameServer.Battle { id = 1, attacker = other, defender = Guest(), stars = 2, gold = 40, cup = 20, aidkitPos = "8,12" };
        // One hour (3,600,000 ms) before now.
        battle.time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 3600000;
        // The replay's BeattackSolution equals these three steps, and its step label counts up to
        // 3, their number.
        battle.steps.AddRange(new[] { 4, 4, 1 });
        server.battles.Add(battle);
        return other;
    }

    // The search's 50 gold (TCommonNumberSetting 12) is taken from the grow and the protected gold: only the rest is lacking
    [Fact]
    public void ASearchWithTooLittleGoldOffersWhatTheGrowAndProtectedGoldLack()
    {
        GoHome();
        // The role is changed on the server after the first GoHome, and the second GoHome loads it
        // into the client.
        Guest().role.gold = 20;
        Guest().role.systemgold = 10;
        GoHome();
        Do("click Button_Attack", "clicked Button_Attack");
        WaitFor(() => NewSearchView.Instance.IsOpen);
        Do("click Button_Search", "clicked Button_Search");
        // Gold 20 plus protected gold 10 is 30 against the search's 50, so the lack offered is 50
        // - 30 = 20.
        WaitFor(() => Shown("Button_BuyLack"));
        Assert.Equal("20", Text("Label_LackGold"));
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => NewAttackView.Instance.IsOpen);
        // Buying the lack spends all 30 that was held, so both kinds of gold end at zero.
        Assert.Equal((0, 0), (Guest().role.gold, Guest().role.systemgold));
    }

    [Fact]
    public void AttackAnotherPlayer()
    {
        GoHome();
        Do("click Button_Attack", "clicked Button_Attack");
        WaitFor(() => NewSearchView.Instance.IsOpen);
        Do("click Button_Search", "clicked Button_Search");
        WaitFor(() => NewAttackView.Instance.IsOpen);
        Account opponent = server.accounts[1];
        Assert.Equal(opponent.uid, Singleton<PlayerModel>.Instance.Id);
        Assert.Equal(opponent.role.name, Text("Label_OpponentName"));
        // The guest already shows 450 gold once the search is paid.
        Assert.Equal("150", Text("Label_CanGetGold"));
        Assert.Equal(450, Guest().role.gold);
        EnterBattle();
        Do("click Button_GiveUp", "clicked Button_GiveUp");
        Commands.Run("wait 1");
        // Giving up shows the 10-cup loss before it is confirmed.
        Assert.Equal("-10", Text("Label_LostCup"));
        Do("click Button_Yes", "clicked Button_Yes");
        WaitFor(() => NewResultView.Instance.IsOpen);
        GameServer.Battle battle = Assert.Single(server.battles);
        Assert.Equal(0, battle.stars);
        Assert.Equal(opponent, battle.defender);
        // The defender ends at 10 cups, the other side of the attacker's -10.
        Assert.Equal(10, opponent.role.cup);
        Assert.Equal("-10", Text("Label_GetCup"));
        Do("click Button_Return", "clicked Button_Return");
        WaitFor(AtHome);
    }

    [Fact]
    public void BattleAndDefenseLog()
    {
        GoHome();
        Account other = AttackedBy();
        Do("click Button_OpenLog", "clicked Button_OpenLog");
        WaitFor(() => LogView.Instance.IsOpen);
        // Assert.Single holds because AttackedBy added exactly one battle against the guest.
        DefenseRecordInfo record = Assert.Single(Singleton<LogModel>.Instance.DefendLogInfoList);
        Assert.Equal(other.uid, record.uid);
        Assert.Equal("大橘", Text("Item_DefendLog/ScrollView_Self/Grid_Self/0/Label_Name"));
        Assert.Equal("40", Text("Item_DefendLog/ScrollView_Self/Grid_Self/0/Label_LostGold"));
        Do("click Button_OpenAttack", "clicked Button_OpenAttack");
        // AtkIsNull appears because the guest has attacked no one, so the attack log is empty.
        WaitFor(() => Commands.Find("AtkIsNull") != null);
        Assert.Empty(Singleton<LogModel>.Instance.AttackLogInfoList);
        Do("click Button_Close", "clicked Button_Close");
        WaitFor(() => !LogView.Instance.IsOpen);
    }

    [Fact]
    public void WatchAReplay()
    {
        GoHome();
        Account other = AttackedBy();
        Do("click Button_OpenLog", "clicked Button_OpenLog");
        WaitFor(() => Commands.Find("Button_Replay") != null);
        Do("click Button_Replay", "clicked Button_Replay");
        WaitFor(() => NewReplayView.Instance.IsOpen);
        Assert.Equal("大橘", Singleton<PlayerModel>.Instance.AtkName);
        Assert.Equal(new[] { 4, 4, 1 }, Singleton<PlayerModel>.Instance.BeattackSolution);
        Assert.Equal("大橘", Text("EnemyNameLabel"));
        Do("click Button_Play", "clicked Button_Play");
        WaitFor(() => Text("Label_Steps") == "3");
        // the replay's end offers to watch it again; leaving it stops the replay at once, with nothing logged
        WaitFor(() => NewTipView.Instance.IsOpen);
        // Logged gathers what is logged while the action runs, so an exception thrown while
        // leaving the replay fails the test.
        Assert.DoesNotContain("Exception", Logged(() =>
        {
            Do("click ReturnBtn", "clicked ReturnBtn");
            WaitFor(AtHome);
        }));
    }

    // A direct match on an id the server doesn't know: its error code's text, and no attack
    [Fact]
    public void DirectMatchOnAnUnknownId()
    {
        GoHome();
        Do("click Button_Attack", "clicked Button_Attack");
        WaitFor(() => NewSearchView.Instance.IsOpen);
        Do("type Input_Self 99999", "typed into Input_Self");
        Do("click Button_DirectMatch", "clicked Button_DirectMatch");
        WaitFor(() => Text("AlertLabel") == "操作失败");
        Commands.Run("wait 1");
        Assert.False(NewAttackView.Instance.IsOpen);
        // The unknown id is refused before any battle starts, so the server has no fight in
        // progress.
        Assert.Empty(server.fighting);
    }
}
