using System.Collections.Generic;
using UnityEngine;
using Xunit;

// A union leader's review, management and box pages, kicks and transfers, another union's info, a friend's gift as mail,
// the season's end and the gold columns, with other players of the server sending their requests on its game channel.
public class UnionJobTests : GameTest
{
    /// <summary>
    /// The player's server account, set by LogIn or directly by tests that go through GoHome.
    /// </summary>
    Account me;

    // The player logs in leading 猫咪联盟 (20001), with the members given
    GameServer.UnionRecord Lead(int cup, params Account[] members)
    {
        // Position 1 is the leader.
        return LogIn(1, cup, members);
    }

    // The player logs in at a position (UnionJobType) of 猫咪联盟, whose first other member leads if the player does not
    GameServer.UnionRecord LogIn(int position, int cup, params Account[] members)
    {
        Boot();
        LogInAsGuest();
        me = server.accounts.Find(a => a.name == GuestName());
        // The role is replaced before LoginBtn, so the server answers with this cup and union
        // 20001.
        me.role = new Role("我猫", "") { cup = cup, guild = 20001 };
        GameServer.UnionRecord union = new GameServer.UnionRecord { id = 20001, name = "猫咪联盟" };
        union.members[me.uid] = position;
        foreach (Account member in members)
        {
            // The player's position decides who leads: with Lead(0, m) m gets 0, and with LogIn(0,
            // 0, leader) leader gets 1 while any later members get 0.
            union.members[member.uid] = position == 1 || member != members[0] ? 0 : 1;
            member.role.guild = union.id;
        }
        server.unions.Add(union);
        Do("click LoginBtn", "clicked LoginBtn");
        WaitFor(AtHome);
        OpenCenter();
        // A player with a union opens on the log page instead of the create page.
        WaitFor(() => Commands.Find("Union_LogPage") != null);
        return union;
    }

    /// <summary>
    /// Unlike the social tests, this OpenCenter does not look up me; LogIn sets it first.
    /// </summary>
    void OpenCenter()
    {
        Click("Button_OpenChat");
        WaitFor(() => UnionCenterView.Instance.CurShowPage == 1);
    }

    [Fact]
    public void ReviewApplications()
    {
        Account asker = Other(30001, "申请猫", 50);
        Account other = Other(30002, "路人猫", 80);
        GameServer.UnionRecord union = Lead(0);
        Click("btn_control");
        WaitFor(() => UnionMgrView.Instance.IsOpen);
        // Turning review on and saving sets the union's checkType to 1.
        Click("uiview_UnionMgrView/btn_check");
        Click("btn_save");
        WaitFor(() => !UnionMgrView.Instance.IsOpen);
        Assert.Equal(1, union.checkType);

        // Each application writes only the union id as a long.
        As(asker, NetMessageType.CG_Guild_Apply, w => w.writeLong(20001));
        As(other, NetMessageType.CG_Guild_Apply, w => w.writeLong(20001));
        // A pending application leaves the asker without a guild.
        Assert.Equal(0, asker.role.guild);
        Click("Union_LogPage/btn_check");
        WaitFor(() => UnionCheckListView.Instance.IsOpen);
        Assert.Equal("申请猫", Text("uiview_UnionCheckListView/sv/grid/0/Label_name"));
        Assert.Equal("路人猫", Text("uiview_UnionCheckListView/sv/grid/1/Label_name"));
        Click("uiview_UnionCheckListView/sv/grid/0/btn_agree");
        // Once the first application is agreed, the list shifts and 路人猫 moves up to row 0.
        WaitFor(() => Text("uiview_UnionCheckListView/sv/grid/0/Label_name") == "路人猫");
        Assert.Equal(0, union.members[asker.uid]);
        Assert.Equal(union.id, asker.role.guild);
        Click("uiview_UnionCheckListView/sv/grid/0/btn_reject");
        WaitFor(() => UnionModel.Instance.GetCheckList().Count == 0);
        Assert.Empty(union.applicants);
        Assert.False(union.members.ContainsKey(other.uid));
        // Each reply of the asker's heartbeat is paired with the union id read from a role-change
        // push (0 for other types), and the pairs must include a role change naming this union.
        Assert.Contains((NetMessageType.GC_Guild_RoleChange, union.id), As(asker, NetMessageType.CG_Heartbeat, w => { }).ConvertAll(p => (p.Item1, p.Item1 == NetMessageType.GC_Guild_RoleChange ? ReadUnion(p.Item2) : 0L)));
    }

    /// <summary>
    /// Reads the leading int and drops it, then returns the long after it; the reader is read in
    /// order, so the int must be read first.
    /// </summary>
    static long ReadUnion(MsgReader roleChange)
    {
        roleChange.readInt();
        return roleChange.readLong();
    }

    [Fact]
    public void RenameAndChangeIcon()
    {
        GameServer.UnionRecord union = Lead(0);
        Click("btn_control");
        WaitFor(() => UnionMgrView.Instance.IsOpen);
        Assert.Equal("猫咪联盟", Text("uiview_UnionMgrView/Label_name"));
        Click("name_alter");
        WaitFor(() => UnionTipsView.Instance.IsOpen);
        // Renaming shows a cost of 10, and an empty name is refused before anything is paid.
        Assert.Equal("10", Text("need_num"));
        Click("Button_Sure");
        Assert.Equal("公会名字不能为空", Text("AlertLabel"));
        Do("type input_mode/input 喵星联盟", "typed into input_mode/input");
        ClickAgain("Button_Sure");
        WaitFor(() => Text("uiview_UnionMgrView/Label_name") == "喵星联盟");
        Assert.Equal("喵星联盟", union.name);
        // 40 diamonds remain after the 10 paid for the new name.
        Assert.Equal(40, me.role.diamond);
        WaitFor(() => UserModel.Instance.GetResourceNum(GoodsType.DIAMOND) == 40);

        Click("btn_alter");
        WaitFor(() => UnionHeadIconView.Instance.IsOpen);
        Assert.Equal("盾", Text("uiview_UnionHeadIconView/Label_name"));
        // Row 1 of the icon grid is stored as pic "2" and shown as union_icon_2.
        Click("uiview_UnionHeadIconView/sv/grid/1");
        Assert.Equal("爪", Text("uiview_UnionHeadIconView/Label_name"));
        Click("btn_set");
        WaitFor(() => !UnionHeadIconView.Instance.IsOpen);
        Assert.Equal("2", union.pic);
        Assert.Equal("union_icon_2", GameObject.Find("uiview_UnionMgrView/icon").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void UnionBox()
    {
        Account member = Other(30001, "成员猫", 200);
        Lead(150, member);
        Click("Union_ControlPage/grid/2");
        WaitFor(() => Commands.Find("Union_BoxPage") != null);
        Assert.Equal("2级公会宝箱", Text("Union_BoxPage/title"));
        // 350 matches the player's 150 plus the 200 given to 成员猫 by Other.
        Assert.Equal("350/1000", Text("slider_num"));
        Assert.Equal("成员猫", Text("Union_BoxPage/sv/grid/0/Label_name"));
        Assert.Equal("会长", Text("Union_BoxPage/sv/grid/1/label_post"));
    }

    // The kicked member hears of it (no union, a mail) and can no longer chat; the chat says who left
    [Fact]
    public void KickMember()
    {
        Account member = Other(30001, "捣蛋猫", 20);
        GameServer.UnionRecord union = Lead(0, member);
        Click("Union_ControlPage/grid/1");
        WaitFor(() => Commands.Find("Union_ListPage") != null);
        Click("Union_ListPage/sv/grid/1");
        WaitFor(() => PopupView.Instance.IsOpen);
        // The member's popup holds kick as its fourth button.
        Assert.Equal("请出公会", Text("uiview_PopupView/CenterPosHolder/sv/grid/3/Label_btn"));
        Click("uiview_PopupView/CenterPosHolder/sv/grid/3");
        WaitFor(() => UnionTipsView.Instance.IsOpen);
        Click("Button_Ok");
        WaitFor(() => Text("AlertLabel") == "踢出成员成功");
        Assert.False(union.members.ContainsKey(member.uid));
        Assert.Equal(0, member.role.guild);

        // A heartbeat as the kicked member collects a role-change push and a mail push.
        List<int> told = As(member, NetMessageType.CG_Heartbeat, w => { }).ConvertAll(p => p.Item1);
        Assert.Contains(NetMessageType.GC_Guild_RoleChange, told);
        Assert.Contains(NetMessageType.GC_EmailInfoPush, told);
        // The kick mail is the second in the member's list, with mode id 3.
        Assert.Equal(3, server.MailTask(member.role).mails[1].modeid);
        // The chat request writes channel 2, the union id and the text; the server keeps no line
        // from someone outside the union.
        As(member, NetMessageType.CG_Chat_Send, w => { w.writeInt(2); w.writeLong(20001); w.writeUTF("我还在"); });
        Assert.DoesNotContain(union.chats, c => c.msg == "我还在");

        Click("Union_ControlPage/grid/0");
        // Back on the log page, the chat shows the kick as a line of its own.
        WaitFor(() => Commands.Find("other_state") != null && Text("other_state") == "捣蛋猫被请出了公会");
    }

    // The player is the member a leader puts out: the next heartbeat takes the union page away and brings the mail
    [Fact]
    public void KickedMemberIsTold()
    {
        Account leader = Other(30001, "会长猫", 300);
        // Logging in at position 0 makes the given account the leader.
        LogIn(0, 0, leader);
        // The leader's kick writes an int 1 and the player's uid.
        As(leader, NetMessageType.CG_Guild_Out, w => { w.writeInt(1); w.writeLong(me.uid); });
        Do("type Union_LogPage/input 我还在", "typed into Union_LogPage/input");
        Click("btn_send");
        // The player's next chat is refused before the client has noticed the kick.
        WaitFor(() => Text("AlertLabel") == "操作失败");
        Assert.DoesNotContain(server.unions[0].chats, c => c.msg == "我还在");
        WaitFor(() => !UnionModel.Instance.HaveUnion && UnionCenterView.Instance.createPage.IsActive);
        // Two mails are expected: the kick mail and one already held.
        WaitFor(() => MailModel.Instance.MyMailDic != null && MailModel.Instance.MyMailDic.Count == 2);
        Assert.Contains(MailModel.Instance.MyMailDic.Values, m => m.Content == "你已被请出公会猫咪联盟。");
    }

    [Fact]
    public void TransferLeader()
    {
        Account member = Other(30001, "接班猫", 20);
        GameServer.UnionRecord union = Lead(0, member);
        Click("Union_ControlPage/grid/1");
        WaitFor(() => Commands.Find("Union_ListPage") != null);
        Click("Union_ListPage/sv/grid/1");
        WaitFor(() => PopupView.Instance.IsOpen);
        Assert.Equal("转让会长", Text("uiview_PopupView/CenterPosHolder/sv/grid/0/Label_btn"));
        Click("uiview_PopupView/CenterPosHolder/sv/grid/0");
        WaitFor(() => UnionTipsView.Instance.IsOpen);
        Click("Button_Ok");
        // Once the player is reported as a member, the server shows the positions swapped.
        WaitFor(() => UnionModel.Instance.GetMyJob() == UnionJobType.Member);
        Assert.Equal(1, union.members[member.uid]);
        Assert.Equal(0, union.members[me.uid]);
        Assert.Equal("转让成功", Text("AlertLabel"));
        Assert.Equal(1, UnionModel.Instance.CurRoleList.Find(r => r.id == member.uid).position);
        Click("Union_ControlPage/grid/1");
        WaitFor(() => Commands.Find("Union_ListPage") != null);
        // The rows keep the player first, so only the posts change places.
        Assert.Equal("成员", Text("Union_ListPage/sv/grid/0/label_post"));
        Assert.Equal("会长", Text("Union_ListPage/sv/grid/1/label_post"));
    }

    [Fact]
    public void OtherUnionInfoFromRankList()
    {
        Account leader = Other(30001, "猫老大", 400);
        // The union is placed on the server before GoHome, so the union ranking can list it.
        GameServer.UnionRecord union = new GameServer.UnionRecord { id = 20001, name = "猫咪联盟", desc = "一起抓鱼" };
        union.members[leader.uid] = 1;
        leader.role.guild = union.id;
        server.unions.Add(union);
        GoHome();
        Click("Button_OpenRanking");
        WaitFor(() => Commands.Find("RankList_WroldPage") != null);
        Click("Grid_Tab/1");
        WaitFor(() => Commands.Find("RankList_UnionPage") != null);
        // The first row under Grid_Self opens a popup whose first button shows the union's info.
        Click("RankList_UnionPage/ScrollView_Self/Grid_Self/0");
        WaitFor(() => PopupView.Instance.IsOpen);
        Assert.Equal("公会信息", Text("uiview_PopupView/CenterPosHolder/sv/grid/0/Label_btn"));
        Click("uiview_PopupView/CenterPosHolder/sv/grid/0");
        WaitFor(() => UnionOtherTeamView.Instance.IsOpen);
        Assert.Equal("猫咪联盟", Text("uiview_UnionOtherInfoView/detail_name"));
        Assert.Equal("成员:1/30", Text("uiview_UnionOtherInfoView/detail_memer"));
        Assert.Equal("一起抓鱼", Text("uiview_UnionOtherInfoView/detail_desc"));
        Assert.Equal("猫老大", Text("uiview_UnionOtherInfoView/sv/grid/0/Label_name"));
        // The join button is shown for this union.
        Assert.True(GameObject.Find("uiview_UnionOtherInfoView/Button_join").activeInHierarchy);
    }

    // A friend's gift reaches the player as a mail with its annex: two mails to read; a second gift the same day is refused
    [Fact]
    public void FriendGiftArrivesAsMail()
    {
        GoHome();
        me = server.accounts.Find(a => a.name == GuestName());
        Account friend = Other(30001, "好友猫", 100);
        // Friendship is stored in both directions, and the gift needs it.
        server.friends.Add((friend.uid, me.uid));
        server.friends.Add((me.uid, friend.uid));
        // The reply's first int is 0 for the first gift and -1 for a second one the same day.
        Assert.Equal(0, As(friend, NetMessageType.CG_Gayfriend_Give, w => w.writeLong(me.uid))[0].Item2.readInt());
        List<(int, MsgReader)> again = As(friend, NetMessageType.CG_Gayfriend_Give, w => w.writeLong(me.uid));
        Assert.Equal(-1, again[0].Item2.readInt());
        WaitFor(() => MailModel.Instance.MyMailDic != null && MailModel.Instance.MyMailDic.Count == 2);
        Click("Button_OpenLog");
        WaitFor(() => LogView.Instance.IsOpen);
        Click("Button_OpenMail");
        // Waits until the mail tab and a second mail row exist, so both mails are listed.
        WaitFor(() => Commands.Find("Button_OpenMail/EmChs") != null && Commands.Find("Item_Mail/ScrollView_Mail/Grid_Mail/1") != null);
        Assert.Equal("好友赠礼", Text("Item_Mail/ScrollView_Mail/Grid_Mail/0/Label_Title"));
        Assert.Equal("欢迎来到喵星", Text("Item_Mail/ScrollView_Mail/Grid_Mail/1/Label_Title"));
        Click("Item_Mail/ScrollView_Mail/Grid_Mail/0");
        WaitFor(() => Commands.Find("Right/0") != null);
        Assert.Equal("你的好友好友猫送来一份礼物，请查收。", Text("Right/0/Label_Content"));
        // The gift's annex shows 100.
        Assert.Equal("100", Text("Grid_Prop/0/Label_Num"));
    }
}
