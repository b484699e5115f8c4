global using TSelfNumberSetting = TCommonNumberSetting;
global using TSelfNumberSettingMgr = TCommonNumberSettingManager;
using System.Collections.Generic;

// A number by type (NumsettingType) and level or count: count is the level, consume the value
public class TCommonNumberSetting : ITableItem
{
    public int id;
    public int type;
    public int count;
    public string consume;

    public int Key()
    {
        return id;
    }
}

// Also reached as TSelfNumberSettingMgr: the lookups by type
public class TCommonNumberSettingManager : TableManager<TCommonNumberSetting, TCommonNumberSettingManager>
{
    public override string TableName()
    {
        return "TCommonNumberSetting";
    }

    public TCommonNumberSetting GetItem(int type, int count)
    {
        return System.Array.Find(GetAllItem(), t => t.type == type && t.count == count);
    }

    public List<TCommonNumberSetting> GetAllItemList(int type)
    {
        return new List<TCommonNumberSetting>(GetAllItem()).FindAll(t => t.type == type);
    }
}
