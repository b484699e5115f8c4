/*
 * Each test starts from the home screen, drives the UI with Do, Click and WaitFor, and checks both
 * the labels on screen and the server's MailTaskRecord for the first account. Record reads that
 * record; some tests change it directly to queue mails or force a refusal. Mail tests go through
 * OpenMail and follow annexes into GetRewardView. Task tests read page1 or page2 rows by their
 * grid index. The last test first has a second account attack the player, so defence and replay
 * tasks can be claimed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Mail (LogView's mail tab), daily tasks with their liveness boxes and achievements (NewTaskView pages 1 and 2),
// from the home screen's buttons against the stand-in server's record of the player.
public class MailTaskJobTests : GameTest
{
    /// <summary>
    /// The same record object is returned each time, so changes a test makes to it are what the
    /// server answers from.
    /// </summary>
    GameServer.MailTaskRecord Record()
    {
        return server.MailTask(server.accounts[0].role);
    }

    /// <summary>
    /// The log view must be open before its mail tab can be clicked, so the two clicks wait in this
    /// order.
    /// </summary>
    void OpenMail()
    {
        Do("click Button_OpenLog", "clicked Button_OpenLog");
        WaitFor(() => LogView.Instance.IsOpen);
        Do("click Button_OpenMail", "clicked Button_OpenMail");
        WaitFor(() => Shown("Button_OpenMail/EmChs"));
    }

    /// <summary>
    /// Row paths are built by appending the row index, as in Mails + "0/Label_Title".
    /// </summary>
    const string Mails = "Item_Mail/ScrollView_Mail/Grid_Mail/";
    const string Page1 = "uiview_Task/page1/";

    [Fact]
    public void ReadMailAndReceiveItsAnnex()
    {
        GoHome();
        OpenMail();
        Assert.Equal("欢迎来到喵星", Text(Mails + "0/Label_Title"));
        Do("click 0", "clicked 0");
        WaitFor(() => Shown("Right/0"));
        // Opening the mail is enough for the server to set its status to 1.
        Assert.Equal(1, Record().mails[0].status);
        Assert.Equal("亲爱的游客10001：欢迎来到喵星！送上新手礼物，请查收。", Text("Right/0/Label_Content"));
        Assert.Equal("500", Text("Grid_Prop/0/Label_Num"));
        Do("click Button_Receive", "clicked Button_Receive");
        WaitFor(() => GetRewardView.Instance.IsOpen);
        Assert.Equal("+20", Text("uiview_GetReward/GoodsPanel/grid/1/item_label"));
        // The 20 shown in the reward grid raises the 50 diamonds the account starts with to 70,
        // and gold goes from 500 to 1000.
        Assert.Equal(70, UserModel.Instance.UserInfo.diamond);
        Assert.Equal(1000, UserModel.Instance.UserInfo.growupgold);
        Assert.Equal(70, server.accounts[0].role.diamond);
        WaitFor(() => Shown("Item_Mail/ActObj_IsNull/Label"));
        // Once its annex is taken, the mail is gone from the server and the list shows its empty
        // label.
        Assert.Empty(Record().mails);
    }

    // Mails the server sends come with the next heartbeat; one key takes every annex; read mails are deleted one by one
    // or all at once (after the game asks)
    [Fact]
    public void ReceiveAllAnnexesThenDeleteMails()
    {
        GoHome();
        GameServer.MailTaskRecord record = Record();
        record.unsent.Add(server.NewMail(1, "公告", "明天维护", ""));
        record.unsent.Add(server.NewMail(1, "活动", "周末双倍", ""));
        record.unsent.Add(server.NewMail(2, "补偿", "维护补偿", "4_0_30"));
        // The test waits until the model holds a mail under key 4, taken here as the sign that the
        // queued mails reached the client.
        WaitFor(() => MailModel.Instance.MyMailDic != null && MailModel.Instance.MyMailDic.ContainsKey(4));
        OpenMail();
        Do("click Button_MulReceive", "clicked Button_MulReceive");
        WaitFor(() => GetRewardView.Instance.IsOpen);
        // Receiving all annexes raises stone from the starting 50 to 80.
        Assert.Equal(80, UserModel.Instance.UserInfo.stone);
        // The two mails with annexes are removed, so only rows 0 and 1 remain of the four.
        WaitFor(() => Shown(Mails + "1") && !Shown(Mails + "2"));
        Do("click 0", "clicked 0");
        // A mail without items hides its receive button.
        WaitFor(() => Shown("Right/0") && !Shown("Right/0/ActObj_HasItems/Button_Receive"));
        Do("click Button_Delete", "clicked Button_Delete");
        WaitFor(() => Shown(Mails + "0") && !Shown(Mails + "1"));
        Do("click 0", "clicked 0");
        // Opening the remaining mail marks it read on the server, which gives the multi-delete
        // button something to remove.
        WaitFor(() => record.mails[0].status == 1 && MailModel.Instance.GetReadMailList().Count == 1);
        Do("click Button_MulDelete", "clicked Button_MulDelete");
        // Multi-delete asks for confirmation first; nothing is removed until Button_Ok.
        Assert.Equal("是否删除已读邮件", Text("uiview_tip/Table_Content/Label_Content"));
        Do("click Button_Ok", "clicked Button_Ok");
        WaitFor(() => record.mails.Count == 0 && Shown("Item_Mail/ActObj_IsNull/Label"));
    }

    // The game refuses what it knows can't be done, and shows the server's refusal of what it can't know
    [Fact]
    public void MailRefusals()
    {
        GoHome();
        OpenMail();
        Do("click Button_MulDelete", "clicked Button_MulDelete");
        // With no read mail the game alerts on its own, before any request.
        Assert.Equal("没有已读邮件可以删除", Text("Alert/AlertLabel"));
        Do("click 0", "clicked 0");
        WaitFor(() => Shown("Right/0"));
        // Emptying the server's list makes the next receive fail on the server while the client
        // still shows the mail.
        Record().mails.Clear();
        Do("click Button_Receive", "clicked Button_Receive");
        WaitFor(() => Text("Alert/AlertLabel") == "操作失败");
        // After the refusal the client keeps its one mail.
        Assert.Single(MailModel.Instance.MyMailDic);
    }

    // The login finished the login task: its reward brings liveness, which opens the first box
    [Fact]
    public void DailyTaskRewardAndLivenessBox()
    {
        GoHome();
        Do("click Button_OpenTask", "clicked Button_OpenTask");
        WaitFor(() => Shown(Page1 + "GoodsPanel/grid/0"));
        Assert.Equal("每日登录", Text(Page1 + "GoodsPanel/grid/0/Label_title"));
        Assert.Equal("1/1", Text(Page1 + "GoodsPanel/grid/0/Label_slider"));
        // Liveness is 0 until the login task's reward is claimed.
        Assert.Equal("0", Text(Page1 + "Label_fire"));
        // Only a finished task shows a reward button, and the second row's task is not finished.
        Assert.False(Shown(Page1 + "GoodsPanel/grid/1/btn_reward"));
        Do("click btn_reward", "clicked btn_reward");
        WaitFor(() => GetRewardView.Instance.IsOpen);
        // The reward adds 100 gold to the starting 500.
        Assert.Equal(600, UserModel.Instance.UserInfo.growupgold);
        WaitFor(() => Text(Page1 + "Label_fire") == "20");
        // Status 2 on the server marks the task as claimed.
        Assert.Equal(2, Record().daily[0].status);
        Do("click Button_sure", "clicked Button_sure");
        WaitFor(() => !GetRewardView.Instance.IsOpen);
        // Liveness 20 reaches the first box, which shows its active effect.
        Assert.True(Shown(Page1 + "list_box/0/ActivcEffect"));
        Click(Page1 + "list_box/0");
        WaitFor(() => GetRewardView.Instance.IsOpen);
        Assert.Equal(new List<int> { 1 }, Record().boxes);
        // The box adds 1 diamond to the starting 50.
        Assert.Equal(51, UserModel.Instance.UserInfo.diamond);
        Assert.Equal("task_box_open", GameObject.Find(Page1 + "list_box/0/sprite_box1").GetComponent<UISprite>().spriteName);
    }

    // A box whose liveness isn't reached shows what it holds and asks the server nothing
    [Fact]
    public void ClosedBoxShowsItsRewards()
    {
        GoHome();
        Do("click Button_OpenTask", "clicked Button_OpenTask");
        WaitFor(() => Shown(Page1 + "list_box/1"));
        Click(Page1 + "list_box/1");
        WaitFor(() => NewTaskRewardView.Instance.IsOpen);
        // A closed box lists each reward's amount as a range.
        Assert.Equal("200 - 300", Text("uiview_TaskReward/GoodsPanel/grid/0/Label_num"));
        // No box is recorded, since the view opened without a server call.
        Assert.Empty(Record().boxes);
    }

    [Fact]
    public void AchievementReward()
    {
        GoHome();
        // The red point is up before the task view is opened, because an achievement is already
        // claimable.
        Assert.True(RedPointModel.Instance.IsShowRedPt(RedPointType.AchieveTask, 1));
        Do("click Button_OpenTask", "clicked Button_OpenTask");
        WaitFor(() => Shown(Page1 + "GoodsPanel/grid/0"));
        Click("uiview_Task/TaskChooseList/1");
        WaitFor(() => Shown("uiview_Task/page2/GoodsPanel/grid/0/btn_reward"));
        Assert.Equal("初来乍到", Text("uiview_Task/page2/GoodsPanel/grid/0/Label_title"));
        // The next achievement shows its progress as a count toward 10.
        Assert.Equal("0/10", Text("uiview_Task/page2/GoodsPanel/grid/1/Label_slider"));
        Do("click btn_reward", "clicked btn_reward");
        WaitFor(() => GetRewardView.Instance.IsOpen);
        // The achievement adds 20 diamonds to the starting 50.
        Assert.Equal(70, UserModel.Instance.UserInfo.diamond);
        WaitFor(() => Shown("uiview_Task/page2/GoodsPanel/grid/4/btn_done"));
        // Claiming the only ready achievement clears its red point.
        Assert.False(RedPointModel.Instance.IsShowRedPt(RedPointType.AchieveTask, 1));
    }

    // A daily task and an achievement each for a defence (another player's attack won no star), a replay watched (from
    // the defence log) and a 3-star win (on that player's base), each ready to claim (the second reward button)
    [Fact]
    public void DefenceReplayAndPerfectWinTasksPay()
    {
        GoHome();
        Account me = server.accounts[0];
        Account other = Other(20001, "大橘", 0);
        // These three requests are sent as the other account, so the server records an attack on
        // the player without any UI.
        As(other, NetMessageType.CG_SearchOpponent, w => { w.writeInt(3); w.writeLong(me.uid); });
        As(other, NetMessageType.CG_BeginBattle, w => { w.writeLong(me.uid); w.writeUTF("8,12"); });
        As(other, NetMessageType.CG_WinBattle, w => { w.writeLong(me.uid); w.writeInt(0); w.writeInt(0); });

        Do("click Button_OpenLog", "clicked Button_OpenLog");
        // The replay button only exists once the defence log has loaded the attack.
        WaitFor(() => Commands.Find("Button_Replay") != null);
        Do("click Button_Replay", "clicked Button_Replay");
        WaitFor(() => NewReplayView.Instance.IsOpen);
        Do("click ReturnBtn", "clicked ReturnBtn");
        WaitFor(AtHome);

        AttackAPlayer();
        // This path of swipes wins the attack on the other player's base with 3 stars.
        foreach (string way in new[] { "right", "right", "right", "right", "right", "right", "right", "down", "right" })
        {
            Commands.Run("swipe " + way);
            Commands.Run("wait 3");
        }
        WaitFor(() => NewResultView.Instance.IsOpen);
        // Battle 0 is the other player's attack, so the player's win is battle 1.
        Assert.Equal((other, 3), (server.battles[1].defender, server.battles[1].stars));
        Do("click Button_Return", "clicked Button_Return");
        WaitFor(AtHome);

        Do("click Button_OpenTask", "clicked Button_OpenTask");
        WaitFor(() => Shown(Page1 + "GoodsPanel/grid/3/btn_reward"));
        Assert.Equal(("每日防守", "每日观战", "每日完胜"), (Text(Page1 + "GoodsPanel/grid/1/Label_title"), Text(Page1 + "GoodsPanel/grid/2/Label_title"), Text(Page1 + "GoodsPanel/grid/3/Label_title")));
        // the defence's claimed, its 200 gold paid (TDailyTask 4): a plain gift, not a buy: no buy effect
        int gold = Singleton<UserModel>.Instance.GrowGold;
        // The 2 picks the second visible reward button, the defence task's.
        Do("click btn_reward 2", "clicked btn_reward 2");
        WaitFor(() => Record().daily.Find(t => t.taskid == 4).status == 2 && GetRewardView.Instance.IsOpen);
        WaitFor(() => Singleton<UserModel>.Instance.GrowGold == gold + 200);
        // A gift reward opens GetRewardView without its buy effect.
        Assert.False(Shown("uiview_GetReward/OutEffect"));
        Do("click Button_sure", "clicked Button_sure");

        Click("uiview_Task/TaskChooseList/1");
        WaitFor(() => Shown("uiview_Task/page2/GoodsPanel/grid/3/btn_reward"));
        Assert.Equal(("固若金汤", "前车之鉴", "完美胜利"), (Text("uiview_Task/page2/GoodsPanel/grid/1/Label_title"), Text("uiview_Task/page2/GoodsPanel/grid/2/Label_title"), Text("uiview_Task/page2/GoodsPanel/grid/3/Label_title")));
    }
}
