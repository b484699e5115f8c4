using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The home units' jobs: a finger on a unit (a tap, or a long press) opens the cultivate menu over it
// (CultivateChooseView), whose buttons open the handbook, the upgrade (13024; finished when its time is up, or for
// diamonds, or called off: 13022), the skins (13068, 13070) and the change of a phantom guard through the cultivate
// editor, where guards are dragged and turned, and the check (13072, 13040).
public class CultivateJobTests : GameTest
{
    // A new guest whose record has the unit of that code at that level when the game first loads it (the totem at
    // level 2: guards go up to level 3)
    void GoHomeWith(int code, int level)
    {
        // The handler already in place is kept and called after the record is set up, so the
        // loading reply is built as before.
        System.Action<MsgReader, List<MsgWriter>> load = server.handlers[NetMessageType.CG_Loading_Role];
        server.handlers[NetMessageType.CG_Loading_Role] = (request, replies) =>
        {
            // Only the first load makes the record. Later logins load it as the test left it.
            if (server.current.role == null)
            {
                server.current.role = new Role("", "");
                // The code must be among a new Role's elements: otherwise Find gives null and
                // setting lv throws.
                server.current.role.elements.Find(e => e.code == code).lv = level;
            }
            load(request, replies);
        };
        GoHome();
    }

    // A finger on the player's element of that id (of the guards alike, the one the Player's N counts)
    static void Press(long id, float seconds)
    {
        GameObject unit = HomeMode.instant.GetEntity(id).gameObject;
        // Units of the same name are told apart by index, and n is this unit's place among them,
        // tried from 1 up to 8.
        int n = 1;
        while (n < 9 && Commands.Find(unit.name, n) != unit)
        {
            n++;
        }
        // Only in the home mode does the press first wait for the home to take taps.
        if (ModeManager.instant.currentMode is HomeMode)
        {
            WhenTheHomeTakesTaps();
        }
        Do("press " + unit.name + " " + n + " " + seconds, "pressed " + unit.name + " " + n + " for " + seconds + " s");
        // Half a second for the menu or view that the press opens.
        Commands.Run("wait 0.5");
    }

    static void Tap(long id)
    {
        // A 0.2 s press counts as a tap. The long press in
        // ACatsUpgradeEndsInItsTimeAndFreesTheWorker lasts 1.5 s.
        Press(id, 0.2f);
    }

    // The menu's button of that CultivateType
    static void Choose(CultivateType type)
    {
        // The menu shows only some of its buttons, so the child is looked up by its label, not by
        // a fixed index.
        Click("uiview_CultivateChoose/CenterPosHolder/grid/" + Shown(type));
        Commands.Run("wait 0.5");
    }

    static string Shown(CultivateType type)
    {
        Transform grid = GameObject.Find("uiview_CultivateChoose/CenterPosHolder/grid").transform;
        for (int i = 0; i < grid.childCount; i++)
        {
            Transform item = grid.GetChild(i);
            if (item.gameObject.activeSelf && item.Find("Label_Name").GetComponent<UILabel>().text == Singleton<CultivateModel>.Instance.getNameByType(type))
            {
                return item.name;
            }
        }
        // Null when the menu has no visible button of that type, as for Cancel before an upgrade
        // runs.
        return null;
    }

    // The upgrade's time is up, on the server as in the game
    void TimeIsUp(long id)
    {
        // Both copies are set so the server's record and the game's agree that the upgrade is
        // done.
        Role().elements.Find(e => e.id == id).upgrades = 1;
        Singleton<ElementModel>.Instance.GetElementInfoById(id).DataMsg.upgrades = 1;
    }

    [Fact]
    public void AGuardUpgradedTwiceOnceBuyingTheLackingGold()
    {
        // The totem at level 2 lets the guard reach level 3.
        GoHomeWith(303, 2);
        ElementDataInfo guard = Singleton<ElementModel>.Instance.GetElementInfoById(1008);
        Tap(guard.OnlyId);
        Assert.True(CultivateChooseView.Instance.ItemIsShow);
        Choose(CultivateType.LevelUp);
        Assert.Equal("升级到2级?", Text("uiview_upgrade/Label_Content"));
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        WaitFor(() => guard.IsUpgrade && !NewUpgradeView.Instance.IsOpen);
        // 500 − 200 for the first upgrade.
        Assert.Equal(300, Role().gold);

        TimeIsUp(guard.OnlyId);
        WaitFor(() => guard.Level == 2 && !guard.IsUpgrade);
        // The finished upgrade frees its worker.
        Assert.Equal(0, Singleton<UserModel>.Instance.UserInfo.useThread);

        Tap(guard.OnlyId);
        Choose(CultivateType.LevelUp);
        Assert.Equal("升级到3级?", Text("uiview_upgrade/Label_Content"));
        Assert.Equal("30", Text("Grid_Content/0/Table/Label_To"));
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        // The upgrade to 3 needs 100 more than the 300 left, so it costs 400 gold.
        Assert.Equal("100", Text("Label_LackGold"));
        Assert.Equal("6", Text("Label_CostDiamond"));
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => guard.IsUpgrade);
        // 50 − 6 diamonds, and all the gold is spent.
        Assert.Equal((0, 44), (Role().gold, Role().diamond));

        Tap(guard.OnlyId);
        Choose(CultivateType.LevelUp);
        // Finishing at once asks for diamonds through the same lack offer.
        Do("click Button_Finish", "clicked Button_Finish");
        Do("click Button_BuyLack", "clicked Button_BuyLack");
        WaitFor(() => guard.Level == 3 && !guard.IsUpgrade);
        Assert.Equal(3, Role().elements.Find(e => e.id == 1008).lv);
    }

    static void ClickAndWait(string path)
    {
        Click(path);
        Commands.Run("wait 0.5");
    }

    [Fact]
    public void AGuardsSkinBoughtAndPutOnThenItsOwnSkinAgain()
    {
        GoHome();
        Watch(NetMessageType.CG_BuySkin, NetMessageType.CG_UseSkin);
        Tap(1008);
        Choose(CultivateType.Skin);
        string skins = "uiview_CultivateSkin/GoodsPanel/BigTable/0";
        Assert.Equal("守卫", Text(skins + "/Label_Name"));
        // The guest owns 1 of the guard's 2 skins.
        Assert.Equal("1/2", Text(skins + "/Label_Have"));
        ClickAndWait(skins);
        Assert.Equal("金甲守卫", Text(skins + "/Small_Tabel/1/Label_Name"));
        ClickAndWait(skins + "/Small_Tabel/1");
        Assert.Equal("购买并启用", Text(skins + "/Small_Tabel/1/Sprite_BuyAndUse/Label_Hint"));
        ClickAndWait(skins + "/Small_Tabel/1/Sprite_BuyAndUse");
        WaitFor(() => !CultivateSkinView.Instance.IsOpen && Role().elements.Find(e => e.id == 1008).useSkin == 802);
        // The skin costs 20 diamonds: 50 − 20.
        Assert.Equal(30, Role().diamond);
        Assert.Equal(802, Singleton<ElementModel>.Instance.GetElementInfoById(1008).UseSkin);

        Tap(1008);
        Choose(CultivateType.Skin);
        Assert.Equal("金甲守卫", Text(skins + "/Label_Name"));
        ClickAndWait(skins);
        Assert.Equal("守卫", Text(skins + "/Small_Tabel/1/Label_Name"));
        ClickAndWait(skins + "/Small_Tabel/1");
        ClickAndWait(skins + "/Small_Tabel/1/Sprite_BuyAndUse");
        WaitFor(() => !CultivateSkinView.Instance.IsOpen && Role().elements.Find(e => e.id == 1008).useSkin == 801);
        // Going back to an owned skin is free. Only a second UseSkin is sent, with no BuySkin.
        Assert.Equal(30, Role().diamond);
        Assert.Equal(new int[] { NetMessageType.CG_BuySkin, NetMessageType.CG_UseSkin, NetMessageType.CG_UseSkin }, asked);
    }

    // The check: a tap starts it, then the cat's way to the box (see EditJobTests)
    static void PassTheCheck()
    {
        WaitFor(() => Commands.Find("DisableButton") != null);
        Do("click DisableButton", "clicked DisableButton");
        Commands.Run("wait 1.5");
        foreach (string way in new[] { "right", "right", "right", "right", "right", "right", "right", "down", "right" })
        {
            Do("swipe " + way, "swiped " + way);
            Commands.Run("wait 2");
        }
    }

    // The new record's phantom guard becomes 守卫B: in the editor it goes onto the far point (10,20) and is turned to
    // face along its dead end, the other guard goes out of the rest area and back; the check passes the cat's way
    [Fact]
    public void APhantomGuardChangedForAnotherThroughTheCultivateEditor()
    {
        GoHome();
        Watch(NetMessageType.CG_ReplaceElement, NetMessageType.CG_SaveLayout);
        Tap(1009);
        Choose(CultivateType.Change);
        string item = "uiview_CultivateChange/GoodsPanel/BigTable/0";
        Assert.Equal("守卫B", Text(item + "/Label_Name"));
        ClickAndWait(item);
        ClickAndWait(item + "/btn_change");
        WaitFor(() => ModeManager.instant.currentMode is CultivateEditMode && Commands.Find("SaveBtn") != null);
        // The phantom guard counts 0 of 3 guards in battle until it is placed.
        Assert.Equal("已上阵守卫数:0/3", Text("uiview_CultivateEditView/LimitLabel"));
        // The second GardA is the phantom, and Point 34 is (10,20).
        Do("drag GardA 2 Point 34", "dragged GardA 2 to Point 34");
        Assert.Equal("已上阵守卫数:1/3", Text("uiview_CultivateEditView/LimitLabel"));
        // A short press turns it, and it ends at orientation 3.
        Do("press GardA 2 0.2", "pressed GardA 2 for 0.2 s");
        Do("drag GardA 1 Point 7", "dragged GardA 1 to Point 7");
        Assert.Equal("已上阵守卫数:2/3", Text("uiview_CultivateEditView/LimitLabel"));
        // Back to RestPoint 1 at (4,10), out of battle again, so the count drops to 1.
        Do("drag GardA 1 RestPoint 1", "dragged GardA 1 to RestPoint 1");
        Assert.Equal("已上阵守卫数:1/3", Text("uiview_CultivateEditView/LimitLabel"));
        Do("click SaveBtn", "clicked SaveBtn");
        PassTheCheck();
        WaitFor(AtHome);

        ElementInfo guard = Role().elements.Find(e => e.id == 1009);
        // Code 2, skin 901, isVision still 1.
        Assert.Equal((2, 901, 1), (guard.code, guard.useSkin, guard.isVision));
        Assert.Equal(2, Singleton<ElementModel>.Instance.GetElementInfoById(1009).Table.ID);
        // The map's unit for 1009 takes type 202.
        Assert.Equal(202, DataManager.instant.currentUnitsData.Values.Single(u => u.onlyId == 1009).type);
        LayoutInfo phantom = Role().layout.layoutInfoList.Single(l => l.layoutid == 1009);
        LayoutInfo back = Role().layout.layoutInfoList.Single(l => l.layoutid == 1008);
        Assert.Equal((10, 20, 3, 1), (phantom.x, phantom.y, phantom.orientation, phantom.isBattle));
        Assert.Equal((4, 10, 0), (back.x, back.y, back.isBattle));
        Assert.Equal(new int[] { NetMessageType.CG_ReplaceElement, NetMessageType.CG_SaveLayout }, asked);
    }

    // A long press opens the menu at once; its handbook and its skin page show the cat, its upgrade ends when its time
    // is up, and the level-2 cat begins a PvE level with its life
    [Fact]
    public void ACatsUpgradeEndsInItsTimeAndFreesTheWorker()
    {
        GoHome();
        ElementDataInfo cat = Singleton<ElementModel>.Instance.GetOnlyElement(UnitType.Cat);
        // A 1.5 s press opens the menu with no tap first.
        Press(cat.OnlyId, 1.5f);
        Assert.True(CultivateChooseView.Instance.ItemIsShow);
        Choose(CultivateType.HandBook);
        WaitFor(() => HandbookView.Instance.IsOpen);
        Assert.Equal(("猫", "1"), (Text("uiview_Handbook/Label_Name"), Text("uiview_Handbook/Label_Level")));
        ClickAndWait("uiview_Handbook/Button_Close");
        WaitFor(() => !HandbookView.Instance.IsOpen);

        Tap(cat.OnlyId);
        Choose(CultivateType.Skin);
        string skins = "uiview_CultivateSkin/GoodsPanel/BigTable/0";
        Assert.Equal(("猫", "1/1"), (Text(skins + "/Label_Name"), Text(skins + "/Label_Have")));
        ClickAndWait(skins);
        Assert.Equal(("猫", "已获得"), (Text(skins + "/Small_Tabel/0/Label_Name"), Text(skins + "/Small_Tabel/0/Label_get")));
        ClickAndWait("uiview_CultivateSkin/Button_Close");
        WaitFor(() => !CultivateSkinView.Instance.IsOpen);

        Tap(cat.OnlyId);
        Choose(CultivateType.LevelUp);
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        WaitFor(() => cat.IsUpgrade && !NewUpgradeView.Instance.IsOpen);
        // The upgrade holds one worker while it runs.
        Assert.Equal(1, Singleton<UserModel>.Instance.UserInfo.useThread);
        TimeIsUp(cat.OnlyId);
        WaitFor(() => cat.Level == 2 && !cat.IsUpgrade);
        Assert.Equal(2, Role().elements.Find(e => e.id == cat.OnlyId).lv);
        Assert.Equal(0, Singleton<UserModel>.Instance.UserInfo.useThread);
        Assert.Equal("2", HomeMode.instant.GetEntity(cat.OnlyId).LevelTag.LevelLabel.text);

        EnterLevelOne();
        // The level-2 cat's life is 200.
        Assert.Equal(200, DataManager.instant.maxLife);
        Assert.Equal("200", Text("uiview_attacking/ProgressBar_Hp/Label_CurHp"));
        Assert.False(NewCatDieView.Instance.IsOpen);
    }

    // The box at level 2 (as its upgrade leaves it, loaded by the next login) holds the gold of another unit's upgrade,
    // which starts; its own next level waits for the totem's (its level limit: the totem's level + 1)
    [Fact]
    public void ABoxAtLevelTwoLetsAnotherUpgradeStartAndWaitsForTheTotem()
    {
        GoHomeWith(302, 2);
        Tap(Singleton<ElementModel>.Instance.GetOnlyElement(UnitType.Box).OnlyId);
        Choose(CultivateType.LevelUp);
        // The box holds 2000 gold at level 2, and would hold 3000 at level 3.
        Assert.Equal(("2000", "3000"), (Text("Grid_Content/0/Table/Label_From"), Text("Grid_Content/0/Table/Label_To")));
        // The box's level 3 waits for the totem at 2, since the limit is the totem's level + 1.
        Assert.Equal("请先升级图腾至2级", Text("uiview_upgrade/Button_Upgrade/Label_Limit"));
        ClickAndWait("uiview_upgrade/Button_Close");

        ElementDataInfo mine = Singleton<ElementModel>.Instance.GetOnlyElement(UnitType.GoldCreator);
        Tap(mine.OnlyId);
        Choose(CultivateType.LevelUp);
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        WaitFor(() => mine.IsUpgrade && !NewUpgradeView.Instance.IsOpen);
        // 500 − 300 for the mine's upgrade.
        Assert.Equal(200, Role().gold);
    }

    // While a unit upgrades its menu offers to call the upgrade off (13022, type 3): the gold comes back
    [Fact]
    public void AnUpgradeCalledOffGivesItsGoldBack()
    {
        GoHome();
        Watch(NetMessageType.CG_AccelerateUpgradeElement);
        Tap(1008);
        // There is no Cancel before an upgrade runs.
        Assert.Null(Shown(CultivateType.Cancel));
        Choose(CultivateType.LevelUp);
        Do("click Button_Upgrade", "clicked Button_Upgrade");
        WaitFor(() => Role().gold == 300 && !NewUpgradeView.Instance.IsOpen);
        Tap(1008);
        Choose(CultivateType.Cancel);
        WaitFor(() => !Singleton<ElementModel>.Instance.GetElementInfoById(1008).IsUpgrade);
        // The 200 paid comes back: 300 + 200.
        Assert.Equal(500, Role().gold);
        // Still level 1, with upgrades back to 0.
        Assert.Equal((1, 0L), (Role().elements.Find(e => e.id == 1008).lv, Role().elements.Find(e => e.id == 1008).upgrades));
        Assert.Equal(0, Singleton<UserModel>.Instance.UserInfo.useThread);
        Assert.Equal(new int[] { NetMessageType.CG_AccelerateUpgradeElement }, asked);
    }
}
