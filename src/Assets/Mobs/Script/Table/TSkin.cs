global using TSelfSkinMgr = TSkinManager;
using System.Collections.Generic;

// A skin of an element (actionType); buyType 1 is the default skin the element has by its level
public class TSkin : ITableItem
{
    public int ID;
    public string elementName;
    public string desc;
    public int actionType;
    public int rarity;
    public int sort;
    public int isShow;
    public int buyType;
    public string buyTypePar;
    public string addAttribute;
    public string modelPreset;
    public int linkGo;
    public int yesOrNoLink;

    public int Key()
    {
        return ID;
    }
}

// Also reached as TSelfSkinMgr: the skin lookups by element type
public class TSkinManager : TableManager<TSkin, TSkinManager>
{
    public override string TableName()
    {
        return "TSkin";
    }

    public List<TSkin> getAllSkinByType(int actionType)
    {
        return new List<TSkin>(GetAllItem()).FindAll(t => t.actionType == actionType);
    }

    public List<TSkin> getAllGuradDefaultSkin()
    {
        return new List<TSkin>(GetAllItem()).FindAll(t => t.buyType == 1 && t.actionType > 200 && t.actionType < 300);
    }

    // The default skins of a type follow one another at the model levels (constant 115, as ElementModel.GetLevelByIdx reads it)
    public TSkin getDefaultSkin(int actionType, int level = 1)
    {
        List<TSkin> list = getAllSkinByType(actionType).FindAll(t => t.buyType == 1);
        string[] levels = Singleton<TCommonConstantHorizManager>.Instance.GetItem(115).value.Split('|');
        int stage = 0;
        while (stage < list.Count - 1 && stage + 1 < levels.Length && level >= int.Parse(levels[stage + 1]))
        {
            stage++;
        }
        return list.Count > 0 ? list[stage] : null;
    }

    public TSkin getGuideDefaultSkin(int actionType)
    {
        return getDefaultSkin(actionType);
    }

    public TSkin getJiGuanDefaultSkin(int actionType)
    {
        return getDefaultSkin(actionType);
    }
}
