using System.Linq;
using Xunit;

// The start as a player meets it, driven with the Player's commands: the title screen, a guest login on the stand-in
// server that reaches the home screen, a login the server refuses, and a connection that is lost.
public class StartTests : GameTest
{
    [Fact]
    public void AGuestLogsInAndTheHomeScreenShowsThePlayerFromTheServer()
    {
        Boot();
        // The dump must name both the title view and the WeChat login panel.
        string title = Commands.Run("screen");
        Assert.Contains("TitleView", title);
        Assert.Contains("uiview_WXLogin", title);
        Assert.True(AtLogin());

        // After the guest login the WeChat panel is closed and the server button reads 本地服.
        LogInAsGuest();
        Assert.False(WXLoginView.Instance.IsOpen);
        Assert.Equal("本地服", Text("ServerBtn/Label_ServerName"));
        // Opening the server list and clicking Bg closes it again with server 1 still chosen.
        Do("click ServerBtn", "clicked ServerBtn");
        Commands.Run("wait 0.5");
        Assert.Equal("本地服", Text("Grid_Item/0/server_name"));
        Do("click Bg", "clicked Bg");
        Assert.Equal(1, LoginServerTest.Instance.CurGameServer.ID);
        Do("click LoginBtn", "clicked LoginBtn");
        // The extra two seconds let home fill its labels before they are read.
        WaitFor(AtHome);
        Commands.Run("wait 2");

        // Single also checks that the guest login created exactly one account.
        Account account = server.accounts.Single();
        Assert.Equal(GuestName(), account.name);
        Role role = account.role;
        Assert.True(GameManager.instance.IsConnect);
        Assert.False(WXLoginView.Instance.IsOpen);
        Assert.False(TitleView.instance.gameObject.activeInHierarchy);
        Assert.Equal(role.name, Text("HomeView(Clone)/UnameLabel"));
        // The title is the role's name followed by " 的 家园".
        Assert.Equal(role.name + " 的 家园", Text("HomeView(Clone)/TitleLabel"));
        Assert.Equal(account.uid.ToString(), Text("HomeView(Clone)/UidLabel"));
        Assert.Equal(role.lv.ToString(), Text("HomeView(Clone)/MapIdLabel"));
        Assert.Equal(role.gold.ToString(), Text("Account_GrowGold/Label_Nums"));
        Assert.Equal(role.diamond.ToString(), Text("Account_Diamond/Label_Nums"));
        Assert.Equal(role.cup.ToString(), Text("Account_Cup/Label_Nums"));
        Assert.Equal(role.stone.ToString(), Text("KeyBar/StoneLabelTween"));
        Assert.Contains("LevelLabel \"1\"", Commands.Run("screen"));
    }

    [Fact]
    public void ALoginTheServerRefusesShowsTheGamesTextForItsCodeAndStaysOnTheLogin()
    {
        // The refusal is set before Boot, so the very first guest login meets it.
        server.refused.Add(GuestName());
        Boot();

        Do("click Button_UUID", "clicked Button_UUID");
        Commands.Run("wait 0.5");
        // Button_sure confirms the guest login's notice, and the wait lasts until the login
        // buttons are back.
        Do("click Button_sure", "clicked Button_sure");
        WaitFor(() => Commands.Find("Button_UUID") != null);
        Commands.Run("wait 2");

        // login.py answers 11 (LOGIN_PASSWORD_ERROR), so the guest registers; register.py answers 1002 (REGISTER_FAILED)
        Assert.Equal("注册失败", Text("Alert/AlertLabel"));
        Assert.True(AtLogin());
        Assert.False(GameManager.instance.IsConnect);
        Assert.False(NewHomeView.Instance.IsOpen);
        // Find is null only if no account got a role, so no login reached the game.
        Assert.Null(server.accounts.Find(a => a.role != null));
    }

    // The account login (the title's test inputs) after a guest login whose notice was cancelled: no guest login is
    // under way, so the login server's 11 is a wrong password, not an unknown guest to register
    [Fact]
    public void AWrongPasswordAfterACancelledGuestLoginSaysSoAndLogsNobodyIn()
    {
        Boot();
        Do("click Button_UUID", "clicked Button_UUID");
        Commands.Run("wait 0.5");
        // Cancelling the guest notice leaves the account login inputs in use.
        Do("click Button_cancel", "clicked Button_cancel");
        WaitFor(() => Commands.Find("Button_UUID") != null);
        Do("type Test_LoginIdInput nobody", "typed into Test_LoginIdInput");
        Do("type Test_LoginPhoneNumInput wrong", "typed into Test_LoginPhoneNumInput");
        Do("click Test_PhoneNumLoginBtn", "clicked Test_PhoneNumLoginBtn");
        // Waits for any alert text, then two more seconds, so the text checked is the one that
        // stays.
        WaitFor(() => Text("Alert/AlertLabel") != "");
        Commands.Run("wait 2");

        Assert.Equal("用户名或者密码错误", Text("Alert/AlertLabel"));
        Assert.True(AtLogin());
        // A wrong password creates no account.
        Assert.Empty(server.accounts);
    }

    [Fact]
    public void WhenTheServerStopsAnsweringTheHeartbeatTheReconnectPanelLeadsBackToTheLogin()
    {
        GoHome();

        // The replaced handler sends no reply to any heartbeat.
        server.handlers[NetMessageType.CG_Heartbeat] = (request, replies) => { };
        Commands.Run("wait 10");
        // After ten silent seconds the panel is still closed; it opens only later, so a lost
        // connection is reported after more than ten seconds without an answer.
        Assert.False(DisConnectView.Instance.IsOpen);
        WaitFor(() => DisConnectView.Instance.IsOpen);
        Assert.False(GameManager.instance.IsConnect);
        string screen = Commands.Run("screen");
        Assert.Contains("uiview_DisConnectView", screen);
        Assert.Contains("CommonBtn", screen);

        // The reconnect button closes the panel and home, and leaves the player at the login.
        Do("click CommonBtn", "clicked CommonBtn");
        Commands.Run("wait 1");
        Assert.False(DisConnectView.Instance.IsOpen);
        Assert.False(NewHomeView.Instance.IsOpen);
        Assert.True(AtLogin());
    }

    [Fact]
    public void TheServersNoticeShowsOverTheLoginAndCloses()
    {
        // The notice is added before Boot and shows over the login; closing it keeps the login
        // open.
        server.notices.Add("今晚维护");
        Boot();
        WaitFor(() => NoticeView.Instance.IsOpen);
        Assert.Equal("今晚维护", Text("uiview_NoticeView/Label_Content"));
        Assert.True(AtLogin());
        Do("click Button_Close", "clicked Button_Close");
        Commands.Run("wait 0.5");
        Assert.False(NoticeView.Instance.IsOpen);
        Assert.True(AtLogin());
    }
}
