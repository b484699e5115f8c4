using System.Collections.Generic;
using Xunit;

public class TableTests
{
    [Fact]
    public void TablesGiveTheRowsTheirCallersAskFor()
    {
        TElement door = Singleton<TElementManager>.Instance.GetItem(301, true);
        Assert.Equal((int)UnitType.Door, door.elementType);
        Assert.Equal(11, TElementManager.Instance.GetAllItem().Length);
        Assert.Equal(1, Singleton<TElementManager>.Instance.GetGuardID(201));
        Assert.Null(TElementManager.Instance.GetItem(999));

        TSkin skin = Singleton<TSkinManager>.Instance.getDefaultSkin(201, 1);
        Assert.Equal(GameConst.Element.getSkinDefaultIDByActionType(201), skin.ID);
        Assert.Same(skin, TSkinManager.Instance.GetItem(skin.ID));

        Assert.Equal(100, CityInterface.GetNumberSettingValue(NumsettingType.CatHpAndLevel, 1));
        Assert.Equal(0, CityInterface.GetNumberSettingValue(NumsettingType.CatHpAndLevel, 99));
        Assert.Equal("4_0_5", Singleton<TPveManager>.Instance.GetItem(1, true).need);
    }

    [Fact]
    public void ConfigsLoadedAtStartAnswerTextsAndMaps()
    {
        ConfigDataBase.LoadAll();
        ConfigDataBase.LoadAll();
        LanguageType language = Singleton<UserModel>.Instance.CurLanguage;
        Singleton<UserModel>.Instance.CurLanguage = LanguageType.english;
        Assert.Equal("Shop", StrUtil.GetText("商店"));
        Assert.Equal("Promote to tier 3", StrUtil.GetText("晋级到{0}阶", 3));
        Assert.Equal("not a key", StrUtil.GetText("not a key"));
        Singleton<UserModel>.Instance.CurLanguage = language;

        Assert.Equal(1, Singleton<TMapManager>.Instance.GetItem(1).mapLevel);
        Assert.Contains(612, TMapManager.Instance.GetMapSpotIntList(1));
        List<UnitsData> doorAndBox = TMapManager.Instance.GetDefaultUnitList(1, DefaultUnitType.BoxAndDoor);
        Assert.Equal(new[] { 301, 302 }, doorAndBox.ConvertAll(u => u.type));
        Assert.Equal(5, doorAndBox[0].x);
        Assert.Equal(12, doorAndBox[0].y);
        Assert.Equal(6, TMapManager.Instance.GetDefaultUnitList(1, DefaultUnitType.Build).Count);
    }
}
