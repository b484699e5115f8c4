/*
 * Exercises union and friend screens against server state that each test arranges first: unions,
 * friends, friendRequests and gifts are lists and records the tests fill or read directly.
 * OpenCenter must run after login, since it looks up the player's server account by the guest's
 * name and keeps it in `me`. Other adds further player accounts; added after GoHome, they come
 * after the player, so the player stays server.accounts[0]. Each step is checked against the
 * server's records, the client models (UnionModel, FriendModel, UserModel) and the labels shown.
 */
using Xunit;

// Unions, union chat and friends, from the home screen's chat button (UnionCenterView) against the stand-in server.
public class SocialJobTests : GameTest
{
    /// <summary>
    /// The player's server account, null until OpenCenter sets it.
    /// </summary>
    Account me;

    /// <summary>
    /// Find returns null when no account has the guest's name, and later uses of me.uid would then
    /// throw; page 1 is the page the tests wait for before clicking.
    /// </summary>
    void OpenCenter()
    {
        me = server.accounts.Find(a => a.name == GuestName());
        Do("click Button_OpenChat", "clicked Button_OpenChat");
        WaitFor(() => UnionCenterView.Instance.CurShowPage == 1);
    }

    [Fact]
    public void CreateUnionAndChat()
    {
        GoHome();
        OpenCenter();
        // A player without a union lands on the create page.
        Assert.True(UnionCenterView.Instance.createPage.IsActive);
        Click("btn_setup");
        WaitFor(() => UnionTipsView.Instance.IsOpen);
        Assert.Equal("30", Text("need_num"));
        // a name holding a word of TKeyWordAndroid is refused before anything is sent
        Do("type input_mode/input 傻逼团", "typed into input_mode/input");
        Click("Button_Sure");
        Assert.Equal("包含敏感字段", Text("AlertLabel"));
        // The wait gives any request time to arrive before the server's union list is checked.
        Commands.Run("wait 1");
        Assert.Empty(server.unions);
        Do("type input_mode/input 喵喵团", "typed into input_mode/input");
        Click("Button_Sure");
        WaitFor(() => Commands.Find("Union_LogPage") != null);

        // Position 1 in members is the leader, which the client reports as CDR; 20 diamonds remain
        // after the 30 shown as the cost.
        GameServer.UnionRecord union = server.unions[0];
        Assert.Equal("喵喵团", union.name);
        Assert.Equal(1, union.members[me.uid]);
        Assert.Equal(union.id, UnionModel.Instance.MyUnionID);
        Assert.Equal(UnionJobType.CDR, UnionModel.Instance.GetMyJob());
        Assert.Equal(20, UserModel.Instance.GetResourceNum(GoodsType.DIAMOND));
        Assert.Equal("创建成功", Text("AlertLabel"));
        Assert.False(UnionTipsView.Instance.IsOpen);

        // a chat line's listed word becomes a star a character, the line keeps its length
        Do("type Union_LogPage/input 大家好傻逼", "typed into Union_LogPage/input");
        Click("btn_send");
        WaitFor(() => Commands.Find("my_state") != null);
        // The server's stored line and the shown line are both checked, so the masked text is what
        // reaches the server and what comes back.
        Assert.Equal("大家好**", union.chats[0].msg);
        Assert.Equal("大家好**", Text("my_state"));
        Assert.Equal(me.role.name, Text("my_name"));
    }

    [Fact]
    public void SearchJoinSeeMembersAndLeave()
    {
        // The union exists on the server before login, so the create page lists it with 1 of 30
        // members.
        Account leader = Other(30001, "猫老大", 120);
        GameServer.UnionRecord union = new GameServer.UnionRecord { id = 20001, name = "猫咪联盟" };
        union.members[leader.uid] = 1;
        leader.role.guild = union.id;
        server.unions.Add(union);
        GoHome();
        OpenCenter();
        Assert.Equal("猫咪联盟", Text("Union_CreatePage/grid/0/Label_title"));
        Assert.Equal("1/30", Text("Union_CreatePage/grid/0/mb_num"));

        Do("type Union_CreatePage/input 20001", "typed into Union_CreatePage/input");
        Click("btn_search");
        WaitFor(() => UnionModel.Instance.UnionInfoBySearch != null);
        Click("btn_join");
        WaitFor(() => Commands.Find("Union_LogPage") != null);
        // Joining gives position 0 (member) on the server and sets the client's union id.
        Assert.Equal(0, union.members[me.uid]);
        Assert.Equal(20001, UnionModel.Instance.MyUnionID);

        // Tab 1 of the control page is the member list; with the player joined it reads 2/30,
        // leader in row 0 and the player in row 1.
        Click("Union_ControlPage/grid/1");
        WaitFor(() => Commands.Find("Union_ListPage") != null);
        Assert.Equal("猫咪联盟", Text("detail_name"));
        Assert.Equal("成员:2/30", Text("detail_memer"));
        Assert.Equal("会长", Text("Union_ListPage/sv/grid/0/label_post"));
        Assert.Equal(me.role.name, Text("Union_ListPage/sv/grid/1/Label_name"));

        // Clicking the player's own row opens a popup whose first button is leave.
        Click("Union_ListPage/sv/grid/1");
        WaitFor(() => PopupView.Instance.IsOpen);
        Assert.Equal("退出公会", Text("uiview_PopupView/CenterPosHolder/sv/grid/0/Label_btn"));
        Click("uiview_PopupView/CenterPosHolder/sv/grid/0");
        WaitFor(() => UnionTipsView.Instance.IsOpen);
        Click("Button_Ok");
        WaitFor(() => !UnionModel.Instance.HaveUnion && UnionCenterView.Instance.createPage.IsActive);
        // Leaving removes the member entry and resets the role's guild to 0.
        Assert.False(union.members.ContainsKey(me.uid));
        Assert.Equal(0, me.role.guild);
        Assert.Equal("您已退出公会", Text("AlertLabel"));
    }

    [Fact]
    public void Friends()
    {
        GoHome();
        Account asker = Other(30001, "求友猫", 300);
        Account stranger = Other(30002, "路人猫", 10);
        // accounts[0] is the player, since GoHome ran before Other added the others.
        server.friendRequests.Add((asker.uid, server.accounts[0].uid));
        OpenCenter();
        Click("btn_list/1");
        // The friend list starts with one entry, the player's own row.
        WaitFor(() => FriendModel.Instance.GetFriendList().Count == 1);
        Assert.Equal(me.role.name, Text("Friend_ListPage/sv/grid/0/Label_name"));

        Click("Union_ControlPage/grid/1");
        WaitFor(() => Commands.Find("Friend_RequestPage") != null);
        Assert.Equal("求友猫", Text("Friend_RequestPage/sv/grid/0/Label_name"));
        Click("Button_agree");
        WaitFor(() => FriendModel.Instance.GetFriendRequsetList().Count == 0);
        // Agreeing stores the pair as (player, asker).
        Assert.Contains((me.uid, asker.uid), server.friends);

        Click("Union_ControlPage/grid/0");
        // Tab 0 reloads the list, now two rows with the asker ranked first.
        WaitFor(() => FriendModel.Instance.GetFriendList().Count == 2);
        Assert.Equal("求友猫", Text("Friend_ListPage/sv/grid/0/Label_name"));
        Assert.Equal("第1名", Text("Friend_ListPage/sv/grid/0/rank_num"));
        Click("Button_give");
        // The gift is recorded on the server as (giver, receiver) and the row shows it as given.
        WaitFor(() => FriendModel.Instance.IsGiveByUid(asker.uid));
        Assert.Contains((me.uid, asker.uid), server.gifts);
        Assert.Equal("已赠送", Text("Friend_ListPage/sv/grid/0/isGive"));

        Click("Union_ControlPage/grid/2");
        WaitFor(() => Commands.Find("Friend_AddPage") != null);
        Assert.Equal("路人猫", Text("Friend_AddPage/sv/grid/0/Label_name"));
        Click("Button_add");
        // Adding a stranger creates a request from the player to that account.
        WaitFor(() => server.friendRequests.Contains((me.uid, stranger.uid)));
        Do("type Friend_AddPage/input 99999", "typed into Friend_AddPage/input");
        Click("btn_search");
        // Searching for an id that has no account gets 操作失败.
        WaitFor(() => Text("AlertLabel") == "操作失败");

        Click("Union_ControlPage/grid/0");
        WaitFor(() => Commands.Find("Friend_ListPage") != null);
        Click("Friend_ListPage/sv/grid/0");
        WaitFor(() => PopupView.Instance.IsOpen);
        // The friend's popup holds remove as its fourth button; after confirming, the list is back
        // to one row and the server pair is gone.
        Assert.Equal("移除好友", Text("uiview_PopupView/CenterPosHolder/sv/grid/3/Label_btn"));
        Click("uiview_PopupView/CenterPosHolder/sv/grid/3");
        WaitFor(() => UnionTipsView.Instance.IsOpen);
        Click("Button_Ok");
        WaitFor(() => FriendModel.Instance.GetFriendList().Count == 1);
        Assert.DoesNotContain((me.uid, asker.uid), server.friends);
    }

    // The game refuses a union whose cost the player can't pay, and sends nothing
    [Fact]
    public void CreateUnionWithoutDiamondsIsRefused()
    {
        Boot();
        LogInAsGuest();
        // The role is replaced before LoginBtn, so the server serves 10 diamonds, fewer than the
        // 30 a union costs.
        server.accounts[0].role = new Role("穷猫", "") { diamond = 10 };
        Do("click LoginBtn", "clicked LoginBtn");
        WaitFor(AtHome);
        OpenCenter();
        Click("btn_setup");
        WaitFor(() => UnionTipsView.Instance.IsOpen);
        Do("type input_mode/input 穷猫团", "typed into input_mode/input");
        Click("Button_Sure");
        Commands.Run("wait 1");
        Assert.Equal("货币不足", Text("AlertLabel"));
        Assert.Empty(server.unions);
        Assert.False(UnionModel.Instance.HaveUnion);
    }

    [Fact]
    public void SearchForNoSuchUnionSaysSo()
    {
        GoHome();
        OpenCenter();
        Do("type Union_CreatePage/input 99999", "typed into Union_CreatePage/input");
        Click("btn_search");
        // A numeric id with no union is checked on the server and answered with an alert, so it
        // needs a wait.
        WaitFor(() => Text("AlertLabel") == "您所搜索的公会不存在");
        Do("type Union_CreatePage/input 喵", "typed into Union_CreatePage/input");
        ClickAgain("btn_search");
        // Text that is not a number is answered at once, without a wait.
        Assert.Equal("请输入正确格式的公会ID", Text("AlertLabel"));
    }
}
