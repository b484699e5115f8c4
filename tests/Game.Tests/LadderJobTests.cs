using System;
using UnityEngine;
using Xunit;

// The ladder (home screen's cup), the rank lists (Button_OpenRanking) with their gold columns, the season's end and the
// last season, and another player's profile, against the stand-in server.
public class LadderJobTests : GameTest
{
    /// <summary>
    /// Returns the first server account that has a role; LadderAndSeason adds no other accounts, so
    /// there it is the logged-in guest's, whose cup the test then edits directly.
    /// </summary>
    Account Me()
    {
        return server.accounts.Find(a => a.role != null);
    }

    /// <summary>
    /// The null check comes first so that Text is never read from a path whose row has not been
    /// built yet; this makes it usable as a WaitFor poll while a list loads.
    /// </summary>
    static bool Says(string path, string text)
    {
        return Commands.Find(path) != null && Text(path) == text;
    }

    // The profile of the player on that row of a rank list, through its menu's first button
    static void OpenProfile(string row)
    {
        Click(row);
        WaitFor(() => PopupView.Instance.IsOpen);
        // grid/0 is the menu's first button, which ViewAnotherPlayer shows is labelled 个人信息.
        Click("uiview_PopupView/CenterPosHolder/sv/grid/0");
        WaitFor(() => OtherPersonalView.Instance.IsOpen);
    }

    [Fact]
    public void LadderAndSeason()
    {
        GoHome();
        Click("Account_Cup");
        WaitFor(() => NewLadderView.Instance.IsOpen);
        // A new guest has season level 0, so the view opens on the ladder page and the competition
        // page is not found at all.
        Assert.Equal(0, UserModel.Instance.CurSeasonLv);
        Assert.True(Commands.Find("Ladder") != null && Commands.Find("Competition") == null);
        Assert.Equal("白银竞技场", Text("Ladder/Scroll View/grid/0/Label_name"));
        Assert.Equal("500+", Text("Ladder/Scroll View/grid/0/Label_cup"));
        Assert.Equal("最大上阵守卫数:4", Text("Ladder/Scroll View/grid/0/Label_maxguard"));
        Assert.Equal("青铜竞技场", Text("Ladder/Scroll View/grid/1/Label_name"));
        Assert.Equal("400 - 500", Text("Ladder/Scroll View/grid/0/label_coin"));

        Click("btn_competition");
        Assert.Equal("白银赛季", Text("Competition/Scroll View/grid/0/Label_name"));
        Assert.Equal("100+", Text("Competition/Scroll View/grid/1/Label_cup"));
        Assert.Equal("赛季重置后，奖杯重置为100", Text("Competition/Scroll View/grid/0/Label_Intro"));
        // The view is closed and given time to shut, so that the next click on the cup opens it
        // again and reads the cup the server now holds.
        Click("Button_Close");
        Commands.Run("wait 1");
        Assert.False(NewLadderView.Instance.IsOpen);

        // a season cup of 150 reaches the first match level: the ladder opens on the season page
        Me().role.cup = 150;
        Click("Account_Cup");
        WaitFor(() => NewLadderView.Instance.IsOpen);
        Assert.Equal(150, UserModel.Instance.SeasonCup);
        Assert.Equal(1, UserModel.Instance.CurSeasonLv);
        Assert.True(Commands.Find("Competition") != null && Commands.Find("Ladder") == null);
    }

    [Fact]
    public void RankListsWorldAndUnion()
    {
        Other(30001, "猫王", 500);
        Other(30002, "猫二", 200);
        // The union's one member is 猫王 (30001), so the union page's cup of 500 is that member's
        // cup.
        GameServer.UnionRecord union = new GameServer.UnionRecord { id = 20001, name = "猫咪联盟" };
        union.members[30001] = 1;
        server.unions.Add(union);
        GoHome();
        Click("Button_OpenRanking");
        WaitFor(() => Commands.Find("RankList_WroldPage") != null);
        Assert.Equal("猫王", Text("Grid_Self/0/Label_Name"));
        Assert.Equal("第1名", Text("Grid_Self/0/Medal1/Label"));
        Assert.Equal("猫二", Text("Grid_Self/1/Label_Name"));
        Assert.Equal("第3名", Text("PMedal3/Label (2)"));
        // No season has ended yet, so last season's first place reads 暂无数据; SeasonEnds shows the
        // same label naming 猫王 once a season closes.
        Assert.Equal("1. 暂无数据", Text("RankList_WroldPage/RankOneName"));

        // With no last season the button shows an alert instead of opening the view.
        Click("LastResult");
        Commands.Run("wait 0.5");
        Assert.Equal("暂无上赛季数据", Text("AlertLabel"));
        Assert.False(LastSeasonView.Instance.IsOpen);
        Click("desc");
        WaitFor(() => SeasonRuleView.Instance.IsOpen);
        Assert.Equal("个人赛规则", Text("uiview_SeasonRuleView/Label_Title"));
        Assert.StartsWith("个人赛每月一个赛季。\n", Text("Label_Content"));
        Click("uiview_SeasonRuleView/Button_Close");
        Commands.Run("wait 0.5");

        Click("Grid_Tab/1");
        WaitFor(() => Commands.Find("RankList_UnionPage") != null);
        Assert.Equal(4, SeniorityModel.Instance.RankUnionInfo.rankAtt);
        Assert.Equal("猫咪联盟", Text("RankList_UnionPage/ScrollView_Self/Grid_Self/0/Label_Name"));
        Assert.Equal("500", Text("RankList_UnionPage/ScrollView_Self/Grid_Self/0/GetCupLabel"));
        Assert.Equal("第一名:  500", Text("OneLine"));
    }

    [Fact]
    public void SeasonEnds()
    {
        // the mails a test before left in the model go, as when the game logs out
        MailModel.Instance.Clear();
        Other(30001, "猫王", 150);
        Other(30002, "小猫", 50);
        Boot();
        LogInAsGuest();
        // The role is set on the guest's account before the login button, so this login loads 我猫
        // with 120 cups.
        Account me = server.accounts.Find(a => a.name == GuestName());
        me.role = new Role("我猫", "") { cup = 120 };
        Click("LoginBtn");
        WaitFor(() => AtHome() && MailModel.Instance.MyMailDic != null && MailModel.Instance.MyMailDic.Count == 1);

        // a season that ends now: the next heartbeat closes it
        server.seasonLength = TimeSpan.Zero;
        WaitFor(() => MailModel.Instance.MyMailDic.Count == 2);
        // Restored at once so that no second season ends while the rest of the test runs.
        server.seasonLength = TimeSpan.FromDays(30);
        // 120 cups ranks second, between 猫王's 150 and 小猫's 50.
        Assert.Contains(MailModel.Instance.MyMailDic.Values, m => m.Content == "青铜赛季结束，你以120奖杯位列第2名，送上赛季奖励，请查收。" && m.DataMsg.accessory == "3_0_50");
        // The season's end leaves the role's cup at 0 on the server.
        Assert.Equal(0, me.role.cup);

        Click("Button_OpenRanking");
        WaitFor(() => Commands.Find("RankList_WroldPage") != null);
        // After the close, last season's first place is 猫王 with 150.
        Assert.Equal("1. 猫王", Text("RankList_WroldPage/RankOneName"));
        Click("LastResult");
        WaitFor(() => LastSeasonView.Instance.IsOpen);
        Assert.Equal("我猫", Text("uiview_LastSeasonView/sv/grid/1/world/Label_Name"));
        Assert.Equal("120", Text("uiview_LastSeasonView/sv/grid/1/world/GetCupLabel"));
        Assert.Equal("小猫", Text("uiview_LastSeasonView/sv/grid/2/world/Label_Name"));
    }

    // 大盗猫 takes three stars (a tenth of 富猫's 500 gold a star), then none: 富猫 defended one of two
    [Fact]
    public void GoldColumns()
    {
        Account thief = Other(30001, "大盗猫", 100);
        Account victim = Other(30002, "富猫", 100);
        GoHome();
        foreach (int stars in new[] { 3, 0 })
        {
            // Each round sends a search and then a win report naming the victim's uid and the
            // stars: 3 stars take 3 × 50 = 150 gold, and 0 stars take none, so both gold columns
            // total 150.
            As(thief, NetMessageType.CG_SearchOpponent, w => { w.writeInt(1); w.writeLong(0); });
            As(thief, NetMessageType.CG_WinBattle, w => { w.writeLong(victim.uid); w.writeInt(stars); w.writeInt(0); });
        }
        Click("Button_OpenRanking");
        WaitFor(() => Commands.Find("RankList_WroldPage") != null);
        // The right arrow steps the list to its gold-won column, and the next step goes to gold
        // lost, where 富猫's row leads.
        Click("RightArrow");
        WaitFor(() => Says("Grid_Self/0/Label_Name", "大盗猫") && Says("Grid_Self/0/GetGoldLabel", "150"));
        ClickAgain("RightArrow");
        WaitFor(() => Says("Grid_Self/0/Label_Name", "富猫") && Says("Grid_Self/0/LostGoldLabel", "150"));

        OpenProfile("Grid_Self/0");
        // Two battles against 富猫, one of them won with no stars, give 1 / 2 = 50.00%.
        Assert.Equal("50.00%", Text("uiview_OtherPersonal/HistoryDefenseRate"));
        Assert.Equal("100", Text("uiview_OtherPersonal/HistoryCup"));
    }

    [Fact]
    public void ViewAnotherPlayer()
    {
        Other(30001, "猫王", 500);
        Other(30002, "走了的猫", 300);
        GoHome();
        Click("Button_OpenRanking");
        WaitFor(() => Commands.Find("RankList_WroldPage") != null);
        Click("Grid_Self/0");
        WaitFor(() => PopupView.Instance.IsOpen);
        Assert.Equal("个人信息", Text("uiview_PopupView/CenterPosHolder/sv/grid/0/Label_btn"));
        Click("uiview_PopupView/CenterPosHolder/sv/grid/0");
        WaitFor(() => OtherPersonalView.Instance.IsOpen);
        Assert.Equal("猫王", Text("uiview_OtherPersonal/Label_Name"));
        Assert.Equal("500", Text("uiview_OtherPersonal/Label_Cup"));
        Assert.Equal("1阶竞技场", Text("uiview_OtherPersonal/AreneLv"));
        Assert.Equal("当前暂无公会", Text("uiview_OtherPersonal/Union/table/UnionName"));
        Assert.Equal(6, GameObject.Find("uiview_OtherPersonal/Build_Grid_Self").transform.childCount - 1);
        Click("uiview_OtherPersonal/Button_Close");
        Commands.Run("wait 1");

        // a player no longer on the server: its error, and no profile
        Click("Button_OpenRanking");
        WaitFor(() => Commands.Find("RankList_WroldPage") != null);
        // The account is removed after the list has been shown, so its row still opens a menu but
        // the profile request fails.
        server.accounts.RemoveAll(a => a.uid == 30002);
        Click("Grid_Self/1");
        WaitFor(() => PopupView.Instance.IsOpen);
        Click("uiview_PopupView/CenterPosHolder/sv/grid/0");
        Commands.Run("wait 1");
        Assert.Equal("操作失败", Text("AlertLabel"));
        Assert.False(OtherPersonalView.Instance.IsOpen);
    }
}
