using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The test UI (GAME_TEST_UI=1, or ShowTestUI in the TServer config): the server chooser on the login, and home's
// level-up test view, other players' logs and the admin map editor.
public class TestUiJobTests : GameTest
{
    // The start with the test UI on (BuildMgr reads the setting when the scene wakes)
    static void WithTestUI(Action start)
    {
        // The variable is process-wide. It is set before the scene wakes and cleared in finally,
        // so later tests start without the test UI even when start throws.
        Environment.SetEnvironmentVariable("GAME_TEST_UI", "1");
        try
        {
            start();
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_TEST_UI", null);
        }
    }

    [Fact]
    public void TheServerChooserSendsTheLoginToTheChosenBuildTypesAddress()
    {
        WithTestUI(Boot);
        Do("click Button_Server", "clicked Button_Server");
        Commands.Run("wait 0.5");
        Assert.Equal("当前选择：Develop", Text("CurServer"));
        // Grid_Item/2 is World. Grid_Item/0 is Develop, whose address reaches this test's server.
        Assert.Equal("World", Text("Grid_Item/2/name"));

        // World's address (127.0.0.1:8082 in the TServer config) has no server here
        Do("click Grid_Item/2/Bg", "clicked Grid_Item/2/Bg");
        WaitFor(() => Commands.Find("Button_UUID") != null);
        Assert.Equal("World", Text("Label_ServerName"));
        Assert.Equal("http://127.0.0.1:8082/", BuildMgr.Instance.GetIpByType());
        // The failed address fetch is reported on the login.
        Assert.Equal("下载登陆服务器地址时网络连接错误,请检查您的网络设置", Text("Alert/AlertLabel"));
        // the guest's login asks World again, and reaches no server (none kept from Develop)
        Do("click Button_UUID", "clicked Button_UUID");
        Commands.Run("wait 0.5");
        Do("click Button_sure", "clicked Button_sure");
        Commands.Run("wait 3");
        // No account was made on this test's server.
        Assert.Empty(server.accounts);
        Assert.NotNull(Commands.Find("Button_UUID"));

        Do("click Button_Server", "clicked Button_Server");
        Commands.Run("wait 0.5");
        // Switching back to Develop makes the guest login reach this test's server again.
        Do("click Grid_Item/0/Bg", "clicked Grid_Item/0/Bg");
        WaitFor(() => Commands.Find("Button_UUID") != null);
        Assert.Equal("Develop", Text("Label_ServerName"));
        LogInAsGuest();
        Do("click LoginBtn", "clicked LoginBtn");
        WaitFor(AtHome);
        Assert.Equal(GuestName(), server.accounts[0].name);
    }

    [Fact]
    public void TheLevelUpTestViewOpensTheEditorOnTheTypedMap()
    {
        WithTestUI(GoHome);
        Do("click Button_Test", "clicked Button_Test");
        Commands.Run("wait 0.5");
        // Map 9 is refused, while map 2 below is accepted.
        Do("type Input_Self 9", "typed into Input_Self");
        Do("click Button_Yes", "clicked Button_Yes");
        Commands.Run("wait 0.5");
        Assert.Equal("输入地图Id无效", Text("Alert/AlertLabel"));

        Do("type Input_Self 2", "typed into Input_Self");
        ClickAgain("Button_Yes");
        WaitFor(() => ModeManager.instant.currentMode is EditMode && Commands.Find("SaveBtn") != null);
        Assert.Equal(2, DataManager.instant.loadedMapId);
        Assert.Equal(EditType.TestChangeMap, Singleton<MapModel>.Instance.EditType);
        Assert.False(TestLevelUpView.Instance.IsOpen);
    }

    [Fact]
    public void TheOtherLogViewListsAPlayersAttacksAndReplaysOne()
    {
        WithTestUI(GoHome);
        // an attack given up at once
        AttackAPlayer();
        Do("click Button_GiveUp", "clicked Button_GiveUp");
        Commands.Run("wait 1");
        Do("click Button_Yes", "clicked Button_Yes");
        WaitFor(() => NewResultView.Instance.IsOpen);
        Do("click Button_Return", "clicked Button_Return");
        WaitFor(AtHome);

        Account opponent = server.accounts[1];
        Do("click Button_OtherLog", "clicked Button_OtherLog");
        Commands.Run("wait 0.5");
        // The log of the first account's attacks lists the second account as its target.
        Do("type Input_Uid " + server.accounts[0].uid, "typed into Input_Uid");
        Do("click uiview_testOherLog/Button_Attack", "clicked uiview_testOherLog/Button_Attack");
        WaitFor(() => TestOtherLog.Instance.IsOpen);
        DefenseRecordInfo record = Assert.Single(Singleton<LogModel>.Instance.AttacTestkLogInfoList);
        Assert.Equal(opponent.uid, record.uid);
        Assert.Equal(opponent.role.name, Text("grid/0/Label_Name"));

        Do("click Button_Replay", "clicked Button_Replay");
        WaitFor(() => ModeManager.instant.currentMode is ReplayMode);
        Assert.False(TestOtherLog.Instance.IsOpen);
        // The replay loads the opponent as the shown player.
        Assert.Equal(opponent.uid, Singleton<PlayerModel>.Instance.Id);
    }

    [Fact]
    public void TheAdminEditorAddsAndTakesOffRailPointsAndUploadsTheRail()
    {
        WithTestUI(GoHome);
        Do("click Button_AdmiEdit", "clicked Button_AdmiEdit");
        WaitFor(() => ModeManager.instant.currentMode is AdmiEditMapMode && Commands.Find("UploadMapBtn") != null);
        AdmiEditMapMode editor = AdmiEditMapMode.instant;
        // the editor's own rail of 89 points, each a point to touch
        Assert.StartsWith("0612|0613|0614|0712|", editor.currentAdmiEditMapSpotList);
        // Each point ends in '|', so 89 separators are 89 points, and each point has its own
        // collider tagged canEditRail.
        Assert.Equal(89, editor.currentAdmiEditMapSpotList.Count(c => c == '|'));
        Assert.Equal(89, editor.GetComponentsInChildren<BoxCollider>().Count(c => c.tag == "canEditRail"));

        // a finger on empty ground adds a rail point there (under this camera the screen's middle is the ground's (640, 360))
        string rail = editor.currentAdmiEditMapSpotList;
        Do("swipe tap", "swiped tap");
        // A point's code is x * 100 + z, padded to at least four digits. (640, 360) gives 64360,
        // which has five digits because x is over 99.
        Assert.Equal(rail + "64360|", editor.currentAdmiEditMapSpotList);
        Assert.Equal(new Vector3(640, 0, 360), editor.transform.GetChild(editor.transform.childCount - 1).position);

        // a finger on a rail point takes it off the rail (its image hides)
        GameObject point = Commands.Find("CanEditPoint");
        // Same code rule: x 6 and z 12 give "0612|".
        string code = ((int)point.transform.position.x * 100 + (int)point.transform.position.z).ToString("0000") + "|";
        Assert.Contains(code, rail);
        // A drag from a point onto itself is a touch on it.
        Do("drag CanEditPoint CanEditPoint", "dragged CanEditPoint to CanEditPoint");
        // The touched code is gone, and the tapped point stays last.
        Assert.Equal(rail.Replace(code, "") + "64360|", editor.currentAdmiEditMapSpotList);
        // The point hides its image rather than leaving the scene.
        Assert.False(point.transform.GetChild(0).gameObject.activeSelf);

        Do("type MapIdInput 7", "typed into MapIdInput");
        Do("type MapLevelInput 3", "typed into MapLevelInput");
        Do("click UploadMapBtn", "clicked UploadMapBtn");
        WaitFor(() => server.maps.ContainsKey(7));
        // The level is stored as text.
        Assert.Equal("3", server.maps[7].level);
        Assert.Equal(editor.currentAdmiEditMapSpotList, server.maps[7].spotList);

        Do("click ReturnBtn", "clicked ReturnBtn");
        WaitFor(AtHome);
    }
}
