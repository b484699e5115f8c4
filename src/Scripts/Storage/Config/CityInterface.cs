/*
 * Lookups over the TSelfNumberSetting table, keyed by setting type and level. The class returns
 * the raw consume strings and their integer parse, the totem level needed before a further
 * upgrade, and, for each unit type, the list and labels of the properties it displays.
 */
using System.Collections.Generic;

/// <summary>
/// 主城数值 (TCommonNumberSetting)
/// </summary>
public static class CityInterface
{
    public static string GetNumberSettingStringValue(NumsettingType type, int level)
    {
        TSelfNumberSetting item = Singleton<TSelfNumberSettingMgr>.Instance.GetItem((int)type, level);
        // A missing row gives the empty string rather than null, which GetNumberSettingValue
        // relies on.
        return item == null ? string.Empty : item.consume;
    }

    //表中没有该等级时为0
    public static int GetNumberSettingValue(NumsettingType type, int level)
    {
        string value = GetNumberSettingStringValue(type, level);
        // A non-empty value that is not an integer makes int.Parse throw.
        return value.Length == 0 ? 0 : int.Parse(value);
    }

    //该等级的元素再升级所需的图腾等级 (等级上限高于该等级)
    public static int GetNeedTotem(int level)
    {
        // The search takes the first row in list order whose consume, read as a level cap, is
        // above level. For example, with caps 3, 6 and 9 and level 5, the row with cap 6 is chosen
        // and its count is returned. If no cap is higher, the result is 0.
        TSelfNumberSetting item = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList((int)NumsettingType.TotemLimitAndLevel).Find(t => int.Parse(t.consume) > level);
        return item == null ? 0 : item.count;
    }

    public static string GetStarRemark(int star)
    {
        // A positive star count gives a victory text with the count; zero or less gives the
        // failure text.
        return star > 0 ? StrUtil.GetText("{0}星胜利", star) : StrUtil.GetText("失败");
    }

    public static List<int> GetElementPropertysNumberSetting(UnitType type)
    {
        List<NumsettingType> list = new List<NumsettingType>();
        switch (type)
        {
            case UnitType.GoldCreator:
                list.Add(NumsettingType.GoldCreatorCapacityAndLevel);
                list.Add(NumsettingType.GoldCreatorSpeedAndLevel);
                break;
            case UnitType.StoneCreator:
                list.Add(NumsettingType.StoneCreatorCapacityAndLevel);
                list.Add(NumsettingType.StoneCreatorSpeedAndLevel);
                break;
            case UnitType.Box:
                list.Add(NumsettingType.BoxCapacityAndLevel);
                list.Add(NumsettingType.ProtectedGoldAndLevel);
                break;
            case UnitType.StoneSaver:
                list.Add(NumsettingType.StoneSavaerCapacityAndLevel);
                break;
            case UnitType.Totem:
                list.Add(NumsettingType.TotemCapacityAndLevel);
                list.Add(NumsettingType.TotemLimitAndLevel);
                break;
            case UnitType.Cat:
                list.Add(NumsettingType.CatHpAndLevel);
                break;
            case UnitType.Guard:
                list.Add(NumsettingType.GuardAttackAndLevel);
                break;
        }
        // Types with no case give an empty list. Entries are returned as the enum's int values, in
        // the order they were added.
        return list.ConvertAll(t => (int)t);
    }

    public static string GetElementPropertyDescription(NumsettingType type)
    {
        switch (type)
        {
            case NumsettingType.GoldCreatorSpeedAndLevel:
            case NumsettingType.StoneCreatorSpeedAndLevel:
                return StrUtil.GetText("每小时产量");
            case NumsettingType.ProtectedGoldAndLevel:
                return StrUtil.GetText("保护额度");
            case NumsettingType.TotemLimitAndLevel:
                return StrUtil.GetText("等级上限");
            case NumsettingType.CatHpAndLevel:
                return StrUtil.GetText("生命值");
            case NumsettingType.GuardAttackAndLevel:
                return StrUtil.GetText("伤害");
            // Every other setting, the capacity ones included, is labelled as maximum capacity.
            default:
                return StrUtil.GetText("最大容量");
        }
    }
}
