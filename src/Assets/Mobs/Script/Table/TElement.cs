global using TSelfElementMgr = TElementManager;

// An element (cat, guard, building, trap): actionType is its EntityType, elementType its UnitType
public class TElement : ITableItem
{
    public int ID;
    public string elementName;
    public int elementType;
    public int actionType;
    public int heightGuard;
    public int openArenaLv;
    public int purchaseType;
    public int price;
    public int creationTime;

    public int Key()
    {
        return ID;
    }
}

// Also reached as TSelfElementMgr: the guard lookups and the upgrade costs
public class TElementManager : TableManager<TElement, TElementManager>
{
    public override string TableName()
    {
        return "TElement";
    }

    // isSpecial asks for the advanced guard (heightGuard 2) of that look
    public TElement GetGuardByActionType(int actionType, bool isSpecial = false)
    {
        return System.Array.Find(GetAllItem(), e => e.elementType == (int)UnitType.Guard && e.actionType == actionType && (e.heightGuard == 2) == isSpecial);
    }

    public int GetGuardID(int actionType)
    {
        return GetGuardByActionType(actionType).ID;
    }

    public int GetUpgradeGoldCost(int id, int level)
    {
        return GetGameValue(id, level).ugradeCostGold;
    }

    public int GetUpgradeTimeCost(int id, int level)
    {
        return GetGameValue(id, level).ugradeCostTime;
    }

    // GameValue ids: 10000 + level for cats, 20000 + level for guards, actionType * 100 + level for the rest
    private ConfigDataGameValue GetGameValue(int id, int level)
    {
        int type = GetItem(id).actionType;
        return ConfigDataGameValue.id_gameValueDic[type < 300 ? type / 100 * 10000 + level : type * 100 + level];
    }
}
