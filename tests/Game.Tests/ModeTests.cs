using AttackModeState = ReplayModeState;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The modes on map 1 (Config/Map.json): the door stands at (5,12), the box at (21,10); (6,12), (8,12), ... are on the rail.
public class ModeTests
{
    const long DoorId = 1, BoxId = 2, CatId = 3, GardId = 4;

    // What the start creates for the modes: the data and UI-tag managers and a camera, with configs and tables.
    static ModeTests()
    {
        ConfigDataBase.LoadAll();
        new GameObject("DataManager").AddComponent<DataManager>();
        new GameObject("UITagManager").AddComponent<UITagManager>();
        new GameObject("Main Camera").AddComponent<Camera>();
    }

    // The player's elements and layout 1, as GC_Loading_Role brings them; the buildings stand where the map puts them.
    static void LoadRole(int gardX, int gardY, int gardDirection)
    {
        GC_Loading_Role_Msg msg = new GC_Loading_Role_Msg { uid = 7, name = "tester", lv = 1, maplv = 1, mapid = 1, layout = 1 };
        DefenseInfo layout = new DefenseInfo { id = 1 };
        foreach ((long id, int code, int x, int y, int dir) in new[] { (DoorId, 301, 5, 12, 2), (BoxId, 302, 21, 10, 2), (CatId, 101, 5, 12, 2), (GardId, 1, gardX, gardY, gardDirection) })
        {
            msg.elementInfoList.Add(new ElementInfo { id = id, code = code, lv = 1 });
            layout.layoutInfoList.Add(new LayoutInfo { layoutid = id, x = x, y = y, orientation = dir, isBattle = 1 });
        }
        for (int code = 303; code <= 306; code++)
        {
            msg.elementInfoList.Add(new ElementInfo { id = code, code = code, lv = 1 });
        }
        msg.defenseInfoList.Add(layout);
        Singleton<ElementModel>.Instance.OnRetLoadingRoleMsg(msg.elementInfoList);
        Singleton<UserModel>.Instance.OnRetParseRoleMsg(msg);
    }

    static KeyValuePair<Units, UnitsData> Unit(int type)
    {
        return DataManager.instant.currentUnitsData.First(pair => pair.Value.type == type);
    }

    [Fact]
    public void HomeModeBuildsTheHomeMapFromTheLoadedLayout()
    {
        LoadRole(9, 12, 3);
        Singleton<MapModel>.Instance.InitHomeMap();
        DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
        PlayerLoop.Step(1f);

        Assert.IsType<HomeMode>(ModeManager.instant.currentMode);
        Assert.Equal(HomeModeState.manage, HomeMode.instant.targetState);
        KeyValuePair<Units, UnitsData> gard = Unit(201);
        Assert.IsAssignableFrom<Gard>(gard.Key);
        Assert.Equal((9, 12, 3), (gard.Value.x, gard.Value.y, gard.Value.direction));
        Assert.Equal(new Vector3(9, 0.01f, 12), gard.Key.transform.position);
        Assert.Same(gard.Key, HomeMode.instant.GetEntity(GardId));
        Assert.IsType<Door>(Unit(301).Key);
        Assert.Equal((21, 10), (Unit(302).Value.x, Unit(302).Value.y));
        Assert.IsType<Cat>(Unit(101).Key);
        Assert.Equal("1", gard.Key.LevelTag.LevelLabel.text);
        // the buildings the map places: totem, gold mine, stone mine, stone jar
        Assert.Equal(new[] { (303, 2, 4), (304, 2, 8), (305, 2, 16), (306, 2, 20) },
            DataManager.instant.currentBuildsData.Values.Select(b => (b.type, b.x, b.y)).OrderBy(b => b.type));
        Assert.IsType<GoldCreater>(HomeMode.instant.GetEntity(304));
    }

    [Fact]
    public void EditModeMovesAGuardAndTheSavedLayoutHasItThere()
    {
        LoadRole(9, 12, 3);
        Singleton<MapModel>.Instance.InitHomeMap();
        DataManager.instant.TransformMode(TransformModeType.ToEditMode);
        PlayerLoop.Step(1f);
        Assert.IsType<EditMode>(ModeManager.instant.currentMode);

        // what dragging the guard onto the point (12,12) does (MapEditMode.Control; the stand-in has no pointer rays)
        Units gard = Unit(201).Key;
        DataManager.instant.currentUnitsData[gard].x = 12;
        DataManager.instant.currentUnitsData[gard].y = 12;
        EditMode.alreadyDrag = true;

        Singleton<MapModel>.Instance.SaveLayout(1);
        LayoutInfo saved = Singleton<MapModel>.Instance.SavedDefenseInfo.layoutInfoList.Single(l => l.layoutid == GardId);
        Assert.Equal((12, 12, 1), (saved.x, saved.y, saved.isBattle));
        LayoutInfo door = Singleton<MapModel>.Instance.SavedDefenseInfo.layoutInfoList.Single(l => l.layoutid == DoorId);
        Assert.Equal((5, 12), (door.x, door.y));
    }

    [Fact]
    public void AttackStepWhereTheGuardReachesTheCatCostsLifeAndRestartsTheTry()
    {
        LoadRole(9, 12, 3);
        List<BattleLayoutInfo> level = new List<BattleLayoutInfo>
        {
            new BattleLayoutInfo { code = 301, lv = 1, x = 5, y = 12, orientation = 2 },
            new BattleLayoutInfo { code = 302, lv = 1, x = 21, y = 10, orientation = 2 },
            new BattleLayoutInfo { code = 1, lv = 1, skin = 801, x = 9, y = 12, orientation = 3 },
        };
        Singleton<MapModel>.Instance.InitPlayerMap(1, level, 1, 601);
        AttackMode.attackType = AttackType1.PVE;
        DataManager.instant.maxLife = DataManager.instant.currentLife = 1000;
        DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode);
        PlayerLoop.Step(1f);
        AttackMode mode = AttackMode.instant;
        Assert.Same(mode, ModeManager.instant.currentMode);
        Assert.Equal(AttackModeState.waitDecision, mode.targetState);
        Assert.Equal((5, 12), (Unit(101).Value.x, Unit(101).Value.y));

        mode.targetState = AttackModeState.waitOrder;
        PlayerLoop.Step(1f);
        // a swipe to the right: the cat steps to (7,12), right in front of the guard looking left from (9,12)
        mode.orders.Add(PlayerOrder.right);
        PlayerLoop.Step(3f);

        Assert.Equal(new List<int> { (int)PlayerOrder.right }, mode.allActionRecord);
        Assert.Equal(1000 - Singleton<MapModel>.Instance.CalcMaxDamage(1, 801, "2"), DataManager.instant.currentLife);
        // struck, the try starts over: a new cat at the door, the guard back at its place, waiting for the next order
        Assert.Equal(AttackModeState.waitOrder, mode.targetState);
        Assert.Equal((5, 12), (Unit(101).Value.x, Unit(101).Value.y));
        Assert.Equal((9, 12, 3), (Unit(201).Value.x, Unit(201).Value.y, Unit(201).Value.direction));
        Assert.Single(DataManager.instant.currentUnitsData.Keys.OfType<Cat>());
    }
}
