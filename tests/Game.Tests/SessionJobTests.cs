using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

// What the start and the connection show besides the game: the update tip and the notice, the wait mask over a slow
// reply, and a second login of the account that ends the first one's session, which goes back to a clean login.
public class SessionJobTests : GameTest
{
    [Fact]
    public void ANewerVersionShowsTheUpdateTipWhoseDownloadOpensTheUpdateAddressAndTheNoticeStillShows()
    {
        server.version = "1.0.1";
        server.notices.Add("今晚维护");
        Boot();
        WaitFor(() => HotFixTipView.Instance.IsOpen && NoticeView.Instance.IsOpen);
        Assert.Equal("检测更新", Text("uiview_HotFixTipsView/label_title"));
        Assert.Equal("下载", Text("Button_sure/Label_sure"));
        Assert.Equal("今晚维护", Text("uiview_NoticeView/Label_Content"));

        // The download opens the root of the local server this test runs, and closing the tip
        // leaves the notice showing.
        Assert.Contains("Application.OpenURL http://127.0.0.1:" + port + "/", Logged(() => Do("click Button_sure", "clicked Button_sure")));
        Assert.False(HotFixTipView.Instance.IsOpen);
    }

    [Fact]
    public void ASlowReplyShowsTheWaitMaskUntilItComes()
    {
        GoHome();
        ManualResetEventSlim answer = new ManualResetEventSlim();
        // The original handler is kept, so the held reply is still the real one once it is
        // released.
        Action<MsgReader, System.Collections.Generic.List<MsgWriter>> logs = server.handlers[NetMessageType.CG_GetDefenseRecordList];
        server.handlers[NetMessageType.CG_GetDefenseRecordList] = (request, replies) =>
        {
            // The hold ends on Set, or after 10 s at most, so the server thread cannot stay
            // blocked past the test.
            answer.Wait(10000);
            logs(request, replies);
        };

        Do("click Button_OpenLog", "clicked Button_OpenLog");
        // The mask is checked only after 1.5 s of waiting on the held reply.
        Commands.Run("wait 1.5");
        Assert.True(ConnetMaskView.Instance.IsOpen);
        // The mask carries a collider, so taps land on it while the reply is held.
        Assert.NotNull(GameObject.Find("uiview_Mask/Mask").GetComponent<BoxCollider>());
        answer.Set();
        WaitFor(() => LogView.Instance.IsOpen);
        Commands.Run("wait 0.5");
        Assert.False(ConnetMaskView.Instance.IsOpen);
    }

    [Fact]
    public void ASecondLoginOfTheAccountKicksTheFirstWhoseDialogLeadsBackToACleanLogin()
    {
        GoHome();
        Account account = server.accounts.Single();
        // A tag and one mail exist before the kick, so the nulls after it show that the kick
        // cleared them.
        Assert.NotNull(UITagManager.instant.GetComponentInChildren<UITag>());
        Assert.Single(Singleton<MailModel>.Instance.MyMailDic);

        // the same guest on another device: its own sign-in and entry into the game server
        using (HttpClient other = new HttpClient())
        {
            string self = "http://127.0.0.1:" + port + "/";
            // login.py answers '&'-separated fields. Fields 1 and 2 are the user id and code that
            // loginGame.py takes, and loginGame.py's first field "0" means it succeeded.
            string[] signed = other.GetStringAsync(self + "login.py?userName=" + account.name + "&passWord=" + account.password).Result.Split('&');
            Assert.Equal("0", other.GetStringAsync(self + "loginGame.py?userID=" + signed[1] + "&userCode=" + signed[2]).Result.Split('&')[0]);
        }

        WaitFor(() => ReminderView.Instance.IsOpen);
        Assert.False(GameManager.instance.IsConnect);
        Assert.Equal("连接已断开，请重新登录", Text("uiview_ReminderView/Label_Content"));
        Do("click Button_Ok", "clicked Button_Ok");
        Commands.Run("wait 1");
        Assert.True(AtLogin());
        // No LoginBtn: the login is back to before any account was chosen.
        Assert.Null(Commands.Find("LoginBtn"));
        Assert.False(NewHomeView.Instance.IsOpen);
        Assert.Null(ModeManager.instant.currentMode);
        Assert.Null(UITagManager.instant.GetComponentInChildren<UITag>());
        Assert.Null(Singleton<MailModel>.Instance.MyMailDic);
        Do("key Escape", "pressed Escape (seen in the next frame)");
        Commands.Run("wait 0.5");
        Assert.False(QuitView.Instance.IsOpen);

        // back in: the session is this device's again
        Do("click Button_UUID", "clicked Button_UUID");
        WaitFor(() => Commands.Find("LoginBtn") != null);
        Do("click LoginBtn", "clicked LoginBtn");
        WaitFor(AtHome);
        // Still connected 12 s on, so this device is not kicked in turn.
        Commands.Run("wait 12");
        Assert.True(GameManager.instance.IsConnect);
        Assert.False(ReminderView.Instance.IsOpen);
    }

    // The game started before its server found no login server's address (a new process has none): the guest login,
    // once the server is up, fetches it first and goes on to the game
    [Fact]
    public void AGuestLoginAfterTheServerDidNotAnswerGoesOnOnceItDoes()
    {
        server.Stop();
        LoginServerTest.loginServerInfo = string.Empty;
        Boot();
        // The server starts only after Boot, so the game's first fetch of the address has already
        // failed.
        server.Start(port);
        LogInAsGuest();
        Do("click LoginBtn", "clicked LoginBtn");
        WaitFor(AtHome);
    }
}
