using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The layout jobs from the home screen: edit the layout (13040), change the map (13064, 13066) and advance the base's
// level (13060, 13062). Each layout must pass the check: on maps 1 and 2 (Config/Map.json) the cat goes from the door
// (5,12) along the rail to the box (21,10) with seven swipes right, one down and one right.
public class EditJobTests : GameTest
{
    /// <summary>
    /// From the door (5,12) along the rail to the box (21,10).
    /// </summary>
    static readonly string[] ToTheBox = { "right", "right", "right", "right", "right", "right", "right", "down", "right" };

    // The orders as the game records them (PlayerOrder: up 0, right 1, down 2, left 3)
    static readonly List<int> Solution = new List<int> { 1, 1, 1, 1, 1, 1, 1, 2, 1 };

    // A new guest whose record has these cups and diamonds when the game first loads it
    void GoHomeWith(int cup, int diamond)
    {
        // The handler already in place runs after the record is made, so the loading reply is
        // built as before.
        System.Action<MsgReader, List<MsgWriter>> load = server.handlers[NetMessageType.CG_Loading_Role];
        server.handlers[NetMessageType.CG_Loading_Role] = (request, replies) =>
        {
            // Only the first load makes the record with these values. Later logins load it as
            // changed.
            server.current.role = server.current.role ?? new Role("", "") { cup = cup, diamond = diamond };
            load(request, replies);
        };
        GoHome();
    }

    // The check: a tap starts it, then the cat's way to the box
    static void PassTheCheck()
    {
        WaitFor(() => Commands.Find("DisableButton") != null);
        Do("click DisableButton", "clicked DisableButton");
        Commands.Run("wait 1.5");
        foreach (string way in ToTheBox)
        {
            Do("swipe " + way, "swiped " + way);
            Commands.Run("wait 2");
        }
    }

    [Fact]
    public void EditTheLayoutAndSaveItByPassingTheCheck()
    {
        GoHome();
        Do("click Button_Edit", "clicked Button_Edit");
        WaitFor(() => ModeManager.instant.currentMode is EditMode && Commands.Find("SaveBtn") != null);
        Do("click SaveBtn", "clicked SaveBtn");
        PassTheCheck();
        WaitFor(AtHome);

        // Nine steps, one per swipe.
        Assert.Equal("9", NewCheckView.Instance.Cat_step.text);
        Assert.Equal(Solution, Role().layout.solution);
        Assert.Equal(Solution, Singleton<UserModel>.Instance.GetDefenseInfo(1).solution);
        // The unplaced guard stays at its rest spot (4,10), out of battle.
        Assert.Contains(Role().layout.layoutInfoList, l => l.layoutid == 1008 && l.x == 4 && l.y == 10 && l.isBattle == 0);
    }

    // A solution may take 30 steps (TCommonConstantHoriz 58): the 30th order that does not reach the box, the cat in line
    // with it on (17,10) and (19,10), shows the limit
    [Fact]
    public void ASolutionLongerThanThirtyStepsIsStopped()
    {
        GoHome();
        Do("click Button_Edit", "clicked Button_Edit");
        WaitFor(() => ModeManager.instant.currentMode is EditMode && Commands.Find("SaveBtn") != null);
        Do("click SaveBtn", "clicked SaveBtn");
        WaitFor(() => Commands.Find("DisableButton") != null);
        Do("click DisableButton", "clicked DisableButton");
        Commands.Run("wait 1.5");
        // Eight swipes of the way, then 11 left-right pairs: 8 + 22 = 30 orders, none reaching the
        // box.
        List<string> ways = ToTheBox.Take(8).ToList();
        for (int i = 0; i < 11; i++)
        {
            ways.AddRange(new[] { "left", "right" });
        }
        foreach (string way in ways)
        {
            // This is checked before each swipe, so the limit shows after the 30th and not before.
            Assert.False(LimitStepView.Instance.IsOpen);
            Do("swipe " + way, "swiped " + way);
            Commands.Run("wait 2.5");
        }
        Assert.True(LimitStepView.Instance.IsOpen);
        Assert.Equal("解法不可超过30步", Text("Msg"));
    }

    // The guards of a new guest rest on the spots (4,10) and (4,14) (RestPoint 1 and 2); the editor's own touch handling
    // (MapEditMode.Control) moves the first onto the free spot (4,18), not onto the other's, and turns it with a tap
    [Fact]
    public void DragAGuardToAFreeSpotAndTurnIt()
    {
        GoHome();
        Do("click Button_Edit", "clicked Button_Edit");
        WaitFor(() => ModeManager.instant.currentMode is EditMode && Commands.Find("SaveBtn") != null);
        Units gard = Commands.Find("GardA").GetComponent<Units>();
        UnitsData data = DataManager.instant.currentRestUnitsData[gard];

        // RestPoint 2 holds the other guard, so this one stays at (4,10).
        Do("drag GardA RestPoint 2", "dragged GardA to RestPoint 2");
        Assert.Equal((4, 10), (data.x, data.y));
        Do("drag GardA RestPoint 3", "dragged GardA to RestPoint 3");
        // A drag onto itself acts as a tap and turns the guard to direction 3.
        Do("drag GardA GardA", "dragged GardA to GardA");
        Assert.Equal((4, 18, 3), (data.x, data.y, data.direction));
        // The guard stands 0.01 above the ground.
        Assert.Equal(new Vector3(4f, 0.01f, 18f), gard.transform.position);

        Do("click SaveBtn", "clicked SaveBtn");
        PassTheCheck();
        WaitFor(AtHome);
        Assert.Contains(Role().layout.layoutInfoList, l => l.layoutid == 1008 && l.x == 4 && l.y == 18 && l.orientation == 3);

        GoHome();
        // After the reload, the moved guard is the one past z 17, whichever index it has.
        Transform shown = new[] { Commands.Find("GardA", 1), Commands.Find("GardA", 2) }.First(g => g.transform.position.z > 17f).transform;
        Assert.Equal(new Vector3(4f, 0.01f, 18f), shown.position);
        // Direction 3 shows as 270°.
        Assert.Equal(270f, shown.eulerAngles.y, 1);
    }

    [Fact]
    public void ChangeTheMapForItsDiamonds()
    {
        GoHome();
        Do("click Button_Edit", "clicked Button_Edit");
        WaitFor(() => Commands.Find("ChangeMapBtn") != null);
        Do("click ChangeMapBtn", "clicked ChangeMapBtn");
        // Changing the map costs 10 diamonds.
        Assert.Equal("10", Text("Label_CostDiamond"));
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => Commands.Find("LimitLabel") != null);
        Assert.Equal(2, DataManager.instant.loadedMapId);
        Assert.Equal("已上阵守卫数:0/3", Text("LimitLabel"));
        // Nothing is taken from the server's 50 before the save. The game shows 40 after it.
        Assert.Equal(50, Role().diamond);

        Do("click SaveBtn", "clicked SaveBtn");
        PassTheCheck();
        WaitFor(() => AtHome() && Singleton<UserModel>.Instance.UserInfo.diamond == 40);
        Assert.Equal(2, Singleton<UserModel>.Instance.MapId);
        Assert.Equal(2, Role().mapid);
        Assert.Equal(Solution, Role().layout.solution);
        // the game keeps the same elements in its layout as the server (the cat too)
        Assert.Equal(Role().layout.layoutInfoList.ConvertAll(l => l.layoutid), Singleton<UserModel>.Instance.GetDefenseInfo(1).layoutInfoList.ConvertAll(l => l.layoutid));
    }

    [Fact]
    public void WithoutTheDiamondsTheMapStays()
    {
        // 5 diamonds, fewer than the map change's 10.
        GoHomeWith(0, 5);
        Do("click Button_Edit", "clicked Button_Edit");
        WaitFor(() => Commands.Find("ChangeMapBtn") != null);
        Do("click ChangeMapBtn", "clicked ChangeMapBtn");
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        Commands.Run("wait 1");

        Assert.Equal("钻石不足", Text("AlertLabel"));
        // No map was offered on the server.
        Assert.Empty(server.offeredMap);
        Assert.Equal(1, DataManager.instant.loadedMapId);
    }

    [Fact]
    public void AdvanceTheBaseLevelOnceTheCupsReachTheNextArena()
    {
        // 600 cups reach the next arena.
        GoHomeWith(600, 50);
        Assert.Equal("晋级到2阶", Text("Button_LevelUp/Label"));
        Do("click Button_LevelUp", "clicked Button_LevelUp");
        Commands.Run("wait 0.5");
        Assert.Equal("+100", Text("GoldLabel"));
        Assert.Equal("+10", Text("Row1/DiamondLabel"));
        Assert.Equal("2", Text("Box2Label"));
        Do("click ConfirmBtn", "clicked ConfirmBtn");
        WaitFor(() => Commands.Find("LimitLabel") != null);
        // Base level 2 allows four guards in battle.
        Assert.Equal("已上阵守卫数:0/4", Text("LimitLabel"));

        Do("click SaveBtn", "clicked SaveBtn");
        PassTheCheck();
        WaitFor(() => Commands.Find("uiview_GetLevelUpReward") != null);
        Do("click Button_sure", "clicked Button_sure");
        WaitFor(() => AtHome() && Singleton<UserModel>.Instance.MapLevel == 2);

        Assert.Equal(2, Singleton<UserModel>.Instance.MapId);
        // 50 plus the reward's 10.
        Assert.Equal(60, Singleton<UserModel>.Instance.UserInfo.diamond);
        // Gold is 500 plus the reward's 100.
        Assert.Equal((2, 600, 60, 70), (Role().lv, Role().gold, Role().diamond, Role().stone));
        Assert.Equal(Solution, Role().layout.solution);
    }

    [Fact]
    public void TheLevelUpWaitsForTheNextArenasCups()
    {
        GoHomeWith(499, 50);
        // 499 cups are short of the next arena, so there is no level-up button.
        Assert.Null(Commands.Find("Button_LevelUp"));
    }
}
