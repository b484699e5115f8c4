using System;
using UnityEngine;
using Xunit;

// The season's end (its results on the rank list's last-season page, its reward by mail) and the gold columns of the rank
// lists and profiles, from battles other players of the server fight on its game channel.
public class SeasonJobTests : GameTest
{
    // The mails a test before left in the model go, as when the game logs out
    public SeasonJobTests()
    {
        MailModel.Instance.Clear();
    }

    Account Other(long uid, string name, int cup)
    {
        Account other = new Account { uid = uid, name = name, role = new Role(name, "") { cup = cup } };
        server.accounts.Add(other);
        return other;
    }

    static void Click(string path)
    {
        Do("click " + path, "clicked " + path);
    }

    static bool Says(string path, string text)
    {
        return Commands.Find(path) != null && Text(path) == text;
    }

    [Fact]
    public void SeasonEnds()
    {
        Other(30001, "猫王", 150);
        Other(30002, "小猫", 50);
        Boot();
        LogInAsGuest();
        Account me = server.accounts.Find(a => a.name == GuestName());
        me.role = new Role("我猫", "") { cup = 120 };
        Click("LoginBtn");
        WaitFor(() => AtHome() && MailModel.Instance.MyMailDic != null && MailModel.Instance.MyMailDic.Count == 1);

        // a season that ends now: the next heartbeat closes it
        server.seasonLength = TimeSpan.Zero;
        WaitFor(() => MailModel.Instance.MyMailDic.Count == 2);
        server.seasonLength = TimeSpan.FromDays(30);
        Assert.Contains(MailModel.Instance.MyMailDic.Values, m => m.Content == "青铜赛季结束，你以120奖杯位列第2名，送上赛季奖励，请查收。" && m.DataMsg.accessory == "3_0_50");
        Assert.Equal(0, me.role.cup);

        Click("Button_OpenRanking");
        WaitFor(() => Commands.Find("RankList_WroldPage") != null);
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
            As(thief, 13046, w => { w.writeInt(1); w.writeLong(0); });
            As(thief, 13056, w => { w.writeLong(victim.uid); w.writeInt(stars); w.writeInt(0); });
        }
        Click("Button_OpenRanking");
        WaitFor(() => Commands.Find("RankList_WroldPage") != null);
        Click("RightArrow");
        WaitFor(() => Says("Grid_Self/0/Label_Name", "大盗猫") && Says("Grid_Self/0/GetGoldLabel", "150"));
        Click("RightArrow");
        WaitFor(() => Says("Grid_Self/0/Label_Name", "富猫") && Says("Grid_Self/0/LostGoldLabel", "150"));

        Click("Grid_Self/0");
        WaitFor(() => PopupView.Instance.IsOpen);
        Click("uiview_PopupView/CenterPosHolder/sv/grid/0");
        WaitFor(() => OtherPersonalView.Instance.IsOpen);
        Assert.Equal("50.00%", Text("uiview_OtherPersonal/HistoryDefenseRate"));
        Assert.Equal("100", Text("uiview_OtherPersonal/HistoryCup"));
    }
}
