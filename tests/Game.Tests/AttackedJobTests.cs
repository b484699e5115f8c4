using System;
using System.Linq;
using System.Threading;
using Xunit;

// Two players on one server (B attacks A): A's be-attacked alert after a 1-star and a 3-star loss (13087), and the message
// B leaves after a battle (13130) that A reads from the defence log (13032).
public class AttackedJobTests : GameTest
{
    // Another player, who beats the guest's base with that many stars
    void BeatenBy(Account other, int stars)
    {
        GameServer.Battle battle = new GameServer.Battle { id = server.battles.Count + 1, attacker = other, defender = server.accounts[0], stars = stars, gold = 10 * stars, cup = 10 * stars };
        battle.time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        server.battles.Add(battle);
    }

    static void SeeTheAlert()
    {
        WaitFor(() => Commands.Find("Button_InvadeTips") != null);
        Click("Button_InvadeTips");
        WaitFor(() => NewBeAttackView.Instance.IsOpen);
        Assert.Equal("防守结果", Text("uiview_Samplebeattack/Label_Title"));
        Assert.Equal("你的家园被入侵了！", Text("uiview_Samplebeattack/Label"));
    }

    [Fact]
    public void AlertAfterAOneStarAndAThreeStarLoss()
    {
        GoHome();
        Account other = Other(20001, "大橘", 0);
        BeatenBy(other, 1);
        SeeTheAlert();
        Assert.False(Singleton<UserModel>.Instance.HasExitPerfect);
        Assert.Null(Commands.Find("ConditionTip"));
        Click("Button_Close");
        WaitFor(() => !NewBeAttackView.Instance.IsOpen && Commands.Find("Button_InvadeTips") == null);

        // a 3-star loss advises by the totem's level (TFailureReminding 1: two guards of level 1, as the base has)
        BeatenBy(other, 3);
        SeeTheAlert();
        Assert.True(Singleton<UserModel>.Instance.HasExitPerfect);
        Assert.Equal("建议修改布局", Text("ConditionTip"));
        Click("Button_Close");
        WaitFor(() => !NewBeAttackView.Instance.IsOpen && Commands.Find("Button_InvadeTips") == null);
        Assert.Equal(2, server.seenAttacks.Count);
    }

    // 大橘's three stars, then one: the alert brings the gold they took (150, three tenths of 500; 35, a tenth of the 350
    // left), lists them newest first, and advises after the three stars though they came first
    [Fact]
    public void TwoAttacksLowerTheGoldAtTheAlertAndTheThreeStarsAdvise()
    {
        GoHome();
        Account a = server.accounts[0];
        Account other = Other(20001, "大橘", 0);
        foreach (int stars in new[] { 3, 1 })
        {
            As(other, NetMessageType.CG_SearchOpponent, w => { w.writeInt(1); w.writeLong(0); });
            As(other, NetMessageType.CG_BeginBattle, w => { w.writeLong(a.uid); w.writeUTF(""); });
            As(other, NetMessageType.CG_WinBattle, w => { w.writeLong(a.uid); w.writeInt(stars); w.writeInt(0); });
            // the next battle at a later time: the alert orders them by it
            Thread.Sleep(10);
        }
        WaitFor(() => Text("Account_GrowGold/Label_Nums") == "315");
        SeeTheAlert();
        // the alert's list, newest first
        Assert.Equal(new[] { 1, 3 }, Singleton<UserModel>.Instance.SampleDef.Select(d => d.start));
        Assert.True(Singleton<UserModel>.Instance.HasExitPerfect);
        Assert.Equal("建议修改布局", Text("ConditionTip"));
    }

    [Fact]
    public void LeaveAMessageThatTheDefenderReads()
    {
        GoHome();
        Account a = server.accounts[0];
        // B: the game again, with an account of its own
        Boot();
        Click("Button_PCLogin");
        WaitFor(() => Commands.Find("LoginBtn") != null);
        Click("LoginBtn");
        WaitFor(AtHome);
        Account b = server.accounts[1];
        // the PC login registers the account with a password of its own, not one every such account shares
        Assert.NotEqual("123456", b.password);
        Click("Button_Attack");
        WaitFor(() => NewSearchView.Instance.IsOpen);
        Click("Button_Search");
        WaitFor(() => NewAttackView.Instance.IsOpen);
        Assert.Equal(a.uid, Singleton<PlayerModel>.Instance.Id);
        Commands.Run("wait 1");
        Click("Button_BeginBattle");
        Commands.Run("wait 1");
        Click("KeyHoleBtn");
        WaitFor(() => NewAttackingView.Instance.IsOpen);
        Commands.Run("wait 1");
        Click("Button_GiveUp");
        Commands.Run("wait 1");
        Click("Button_Yes");
        WaitFor(() => NewResultView.Instance.IsOpen);

        // the panel opens on the first expression of TExpression; B picks the second and sends it
        Click("Button_Remind");
        WaitFor(() => NewRemindView.Instance.IsOpen);
        Assert.Equal("点赞", Text("Label_name"));
        Click("expressIcon(Clone) " + (NewRemindView.Instance.express[2].transform.GetSiblingIndex() + 1));
        Assert.Equal("挑衅", Text("Label_name"));
        Assert.Equal("有本事再来！", Text("Label_use (1)"));
        Click("btn_set");
        WaitFor(() => !NewRemindView.Instance.IsOpen);
        Assert.Equal("留言发送成功", Text("AlertLabel"));
        Assert.Null(Commands.Find("Button_Remind"));
        GameServer.Battle battle = Assert.Single(server.battles);
        Assert.Equal((b, a, 2), (battle.attacker, battle.defender, battle.message));
        Click("Button_Return");
        WaitFor(AtHome);

        // A again: the defence log offers the message
        Boot();
        LogInAsGuest();
        Click("LoginBtn");
        WaitFor(AtHome);
        Click("Button_OpenLog");
        WaitFor(() => LogView.Instance.IsOpen && Commands.Find("Remind") != null);
        Click("Item_DefendLog/ScrollView_Self/Grid_Self/0");
        WaitFor(() => PopupView.Instance.IsOpen);
        Assert.Equal("查看留言", Text("uiview_PopupView/CenterPosHolder/sv/grid/1/Label_btn"));
        Click("uiview_PopupView/CenterPosHolder/sv/grid/1");
        WaitFor(() => CheckRemind.Instance.IsOpen);
        Assert.Contains(b.role.name, Text("Msg"));
        Assert.Equal("有本事再来！", Text("isGive"));
        Click("uiview_CheckRemind/Button_Close");
        WaitFor(() => !CheckRemind.Instance.IsOpen);
    }
}
