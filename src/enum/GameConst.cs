/*
 * Turns pipe-and-underscore config strings into TypeAndValue and ShowItemInfo lists. It also maps
 * game codes to display strings, icon sprite names, account types and default skin ids. All
 * language-dependent lookups go through GetCurLanguage, which reads saved language data on each
 * call and falls back to the build's default. InstantElement builds a preview by instantiating an
 * entity prefab, placing a skin model under its "Models" child, and optionally tinting it.
 * Diamond.GetDiamondByType reads integer values from the common constant table, and GlobalDefine's
 * per-diamond rates depend on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// 通用常量
public static class GameConst
{
    /// <summary>
    /// Parses entries like "type_id_min_max" separated by '|'. Empty entries between pipes are
    /// dropped, but empty pieces between underscores are kept, so "1_2_" throws from int.Parse.
    /// Missing trailing fields stay 0. Example: "1_5_10_20|2_3" gives {type 1, id 5, min 10, max
    /// 20} and {type 2, id 3, min 0, max 0}. Null data throws on Split.
    /// </summary>
    public static List<TypeAndValue> getTypeAndMaxValueByData(string data)
    {

        List<TypeAndValue> dataList = new List<TypeAndValue>();

        string[] strList = data.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < strList.Length; i++)
        {
            string[] datas = strList[i].Split('_');
            TypeAndValue typeAndValue = new TypeAndValue();

            if (datas.Length > 0) typeAndValue.type = int.Parse(datas[0]);
            if (datas.Length > 1) typeAndValue.id = int.Parse(datas[1]);
            if (datas.Length > 2) typeAndValue.minValue = int.Parse(datas[2]);
            if (datas.Length > 3) typeAndValue.maxValue = int.Parse(datas[3]);

            dataList.Add(typeAndValue);
        }
        return dataList;
    }

    /// <summary>
    /// Same layout as the parser above, but the third field fills value and the fourth sets isRate
    /// only when it equals 1. Example: "4_0_50_1" gives value 50 with isRate true, while "4_0_50_2"
    /// leaves isRate false. minValue and maxValue stay 0.
    /// </summary>
    public static List<TypeAndValue> getTypeAndValueByStr(string data)
    {

        List<TypeAndValue> dataList = new List<TypeAndValue>();

        string[] strList = data.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < strList.Length; i++)
        {
            string[] datas = strList[i].Split('_');
            TypeAndValue typeAndValue = new TypeAndValue();

            if (datas.Length > 0) typeAndValue.type = int.Parse(datas[0]);
            if (datas.Length > 1) typeAndValue.id = int.Parse(datas[1]);
            if (datas.Length > 2) typeAndValue.value = int.Parse(datas[2]);

            if (datas.Length > 3) typeAndValue.isRate = int.Parse(datas[3]) == 1;

            dataList.Add(typeAndValue);
        }

        return dataList;
    }

    /// <summary>
    /// Copies type, id and value of each parsed entry into a ShowItemInfo; isRate is not carried
    /// over. An empty string yields an empty list.
    /// </summary>
    public static List<ShowItemInfo> getShowItemInfoByStr(string data)
    {
        List<ShowItemInfo> list = new List<ShowItemInfo>();

        List<TypeAndValue> typeAndValues = getTypeAndValueByStr(data);

        if (typeAndValues == null || typeAndValues.Count <= 0)
        {
            return list;
        }

        for (int i = 0; i < typeAndValues.Count; i++)
        {
            TypeAndValue typeAndValue = typeAndValues[i];
            ShowItemInfo showItemInfo = new ShowItemInfo();
            showItemInfo.itemType = typeAndValue.type;
            showItemInfo.itemId = typeAndValue.id;
            showItemInfo.itemNum = typeAndValue.value;
            list.Add(showItemInfo);
        }
        return list;
    }


    /// <summary>
    /// Formats the result as "+" plus the number, plus "%" when isRate is set. For SHIELD,
    /// PURPLESPIRIT and YELLOWSPIRIT, num is multiplied by 60 before being formatted as a duration,
    /// so num 5 becomes 300 seconds. Example for other types: num 20 with isRate true gives "+20%".
    /// </summary>
    public static string getValueByNum(GoodsType type, int num, bool isRate)
    {
        string IsRateStr = isRate ? "%" : string.Empty;
        string str = num.ToString();

        if (type == GoodsType.SHIELD || type == GoodsType.PURPLESPIRIT || type == GoodsType.YELLOWSPIRIT)
        {
            str = TimeUtility.SecondIntToDateStr(num * 60, true);
        }
        return "+" + str + IsRateStr;
    }
    //根据名次获取对应的icon图标
    public static string GetRankIconByIdx(int idx)
    {
        // An index below 3 becomes the number followed by "st", so idx 1 gives "rank_1st_icon".
        // Every index of 3 or more gives "rank_3rd_icon".
        string suf = idx < 3 ? idx + "st" : "3rd";
        return string.Format("rank_{0}_icon", suf);
    }
    /// <summary>
    /// Unlisted language values return an empty string.
    /// </summary>
    public static string GetLanguageName(LanguageType type)
    {
        switch (type)
        {
            case LanguageType.china:
                return "中文";
            case LanguageType.english:
                return "English";
            case LanguageType.zhtw:
                return "繁体中文";
            case LanguageType.japan:
                return "日本語";
            default:
                return string.Empty;
        }
    }
    //当前地区的图片路径
    public static string GetTextureDirByLanguage()
    {
        // Calls GetCurLanguage every time, so the folder changes as soon as the saved language
        // changes. Unlisted languages return an empty string.
        switch (GetCurLanguage())
        {
            case LanguageType.china:
                return "China";
            case LanguageType.english:
                return "English";
            case LanguageType.zhtw:
                return "Twzh";
            case LanguageType.japan:
                return "Japan";
            default:
                return string.Empty;
        }
    }
    //登陆按钮背景的尾缀
    public static string GetLoginBtnSuffix()
    {
        // Follows the current language like the texture folder does; unlisted languages return an
        // empty string.
        switch (GetCurLanguage())
        {
            case LanguageType.china:
                return "zh";
            case LanguageType.english:
                return "en";
            case LanguageType.zhtw:
                return "tw";
            case LanguageType.japan:
                return "jp";
            default:
                return string.Empty;
        }
    }
    public static LanguageType GetCurLanguage()
    {
        // Reads the saved language data on each call. When that returns null, the build's default
        // language from BuildMgr is used instead.
        LanguageData _data = Singleton<UtilsTools>.Instance.ReadLanguageData();
        LanguageType type = _data != null ? _data.type : DefaultLanguage;
        return type;
    }
    /// <summary>
    /// Recomputed on every access.
    /// </summary>
    public static bool IsChinaLanguage { get { return GetCurLanguage() == LanguageType.china; } }
    //默认平台判断
    public static LanguageType DefaultLanguage { get { return MonoSingleton<BuildMgr>.Instance.GetDefaultLanguage(); } }
    public static class Element
    {
        /// <summary>
        /// Maps an action type code (the values in Element.ITEM) to its default skin id; unknown
        /// codes return 0. The mapping follows no formula: 207 gives 1401, 208 gives 1801 and 209
        /// gives 1501. Any new type therefore needs its own case.
        /// </summary>
        public static int getSkinDefaultIDByActionType(int type)
        {
            switch (type)
            {
                case 101:
                    return 601;
                case 201:
                    return 801;
                case 202:
                    return 901;
                case 203:
                    return 1001;
                case 204:
                    return 1101;
                case 205:
                    return 1201;
                case 206:
                    return 1301;
                case 207:
                    return 1401;
                case 208:
                    return 1801;
                case 209:
                    return 1501;
                case 210:
                    return 1601;
                case 211:
                    return 1701;
                case 301:
                    return 701;
                case 302:
                    return 201;
                case 303:
                    return 501;
                case 304:
                    return 101;
                case 305:
                    return 301;
                case 306:
                    return 401;
                default:
                    return 0;

            }
        }
        //实例化资源
        public static void InstantElement(TSkin tSkin, Transform parent, bool isVision, out GameObject gardModel, out GameObject Model)
        {
            // Both outputs start as null, so callers receive nulls when the skin's action type has
            // no entry in EntityDefine.entityDefineDic.
            gardModel = null;
            Model = null;
            if (EntityDefine.entityDefineDic.ContainsKey((EntityType)tSkin.actionType))
            {
                // With worldPositionStays false, the instance keeps its prefab-local transform
                // relative to parent.
                gardModel = GameObject.Instantiate(MonoSingleton<PreLoadMgr>.Instance.GetEntityObj((EntityType)tSkin.actionType), parent, false) as GameObject;
                // The entity prefab needs a direct child named "Models". Without it, Find returns
                // null and reading its transform throws.
                Transform parentPoint = gardModel.transform.Find("Models").transform;
                int rarity = tSkin.rarity > parentPoint.childCount ? parentPoint.childCount - 1 : tSkin.rarity - 1;

                // The skin model comes from tSkin.modelPreset and becomes a child of "Models".
                Model = GameObject.Instantiate(MonoSingleton<PreLoadMgr>.Instance.GetSkinEntityObj(tSkin.modelPreset), parentPoint.transform, false) as GameObject;
                if (isVision)
                {
                    // Renderer.material returns this renderer's own material instance, so the
                    // shader and colour change affects only this model, not the shared asset. The
                    // model needs a SkinnedMeshRenderer somewhere among its children.
                    Material InvisibilityMat = Model.GetComponentInChildren<SkinnedMeshRenderer>().material;
                    if (InvisibilityMat != null)
                    {
                        InvisibilityMat.shader = Shader.Find("Unlit/ColorUnlit");
                        InvisibilityMat.color = NGUIMath.HexToColor(0x1A00DDFF);
                    }
                }
                // Applies the UI layer to the entity and its children, including the skin model
                // attached above, so this must run after the model is created.
                NGUITools.SetLayer(gardModel, LayerMask.NameToLayer("UI"));
                // Hides the model's idle effect child when one exists.
                GameObject Eff = UIUtility.Control("IdleEffect", Model);
                if (Eff != null)
                    Eff.SetActive(false);
            }
        }
        //elf type definition.
        public static class CATELF
        {
            public const int blueElf = 0;
            public const int yellowElf = 3;
            public const int violetElf = 4;
            public const int doubleCard = 5;
            public const int buyBlueElf = 6;//shop basic rescource buy blue elf.
            public const int doubleCardBag = 7;
            public const int oneTicket = 8;
            public const int tenTicket = 9;
            public const int hundredTicket = 10;
        }
        public static class ITEM
        {
            /// <summary>
            /// The same codes appear as case labels in getSkinDefaultIDByActionType.
            /// </summary>
            public const int MM = 101;
            public const int STR = 201;
            public const int BZL = 202;
            public const int GBL = 203;
            public const int JJP = 204;
            public const int HJL = 205;
            public const int XQQ = 206;
            public const int BXJL = 207;
            public const int JQR = 208;
            public const int PJP = 209;
            public const int STS = 210;
            public const int STHS = 211;
            public const int DM = 301;
            public const int BX = 302;
            public const int TT = 303;
            public const int LJJ = 304;
            public const int MSSCQ = 305;
            public const int MSCCQ = 306;

        }
    }

    public static class QUALITY
    {
        /// <summary>
        /// Rarity runs from 1 to 4. Every lookup below returns a fallback for any other value: an
        /// empty string, or gray for colours.
        /// </summary>
        public const int classic = 1;
        public const int rare = 2;
        public const int history = 3;
        public const int legend = 4;
        public static string getIconPathByRarity(int rarity)
        {
            switch (rarity)
            {
                case classic:
                    return "common_roseType_bg";
                case rare:
                    return "common_blueType_bg";
                case history:
                    return "common_purpleType_bg";
                case legend:
                    return "common_yellowType_bg";
                default:
                    return string.Empty;
            }
        }
        public static string getTitleSpritePathByRarity(int rarity)
        {
            switch (rarity)
            {
                case classic:
                    return "common_redTopBar_bg";
                case rare:
                    return "common_blueTopBar_bg";
                case history:
                    return "common_purpleTopBar_bg";
                case legend:
                    return "common_yellowTopBar_bg";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Unknown rarity returns an empty string without calling StrUtil.GetText.
        /// </summary>
        public static string getQualityNameByRarity(int rarity)
        {
            switch (rarity)
            {
                case classic:
                    return StrUtil.GetText("经典");
                case rare:
                    return StrUtil.GetText("稀有");
                case history:
                    return StrUtil.GetText("史诗");
                case legend:
                    return StrUtil.GetText("传奇");
                default:
                    return string.Empty;
            }
        }
        public static Color getLabelEffectColor(int rarity)
        {
            switch (rarity)
            {
                case classic:
                    return NGUIMath.HexToColor(0x8E1A1CFF);
                case rare:
                    return NGUIMath.HexToColor(0x01266AFF);
                case history:
                    return NGUIMath.HexToColor(0x6E0D81FF);
                case legend:
                    return NGUIMath.HexToColor(0x8F1111FF);
                default:
                    return Color.gray;
            }
        }
    }

    public static class Currency
    {
        /// <summary>
        /// Passes 0 as the extra argument, so SKIN and GUARD look up id 0.
        /// </summary>
        public static string getIconNameByType(GoodsType type)
        {
            return getIconNameByType((int)type, 0);
        }
        /// <summary>
        /// agrs matters only for SKIN, where it is a skin id, and GUARD, where it is an element id.
        /// Both build "upgrade_{actionType}_{skinId}": a skin with actionType 201 and ID 805 gives
        /// "upgrade_201_805", the same literal VISIONSPRIT uses. Types without a case return an
        /// empty string, and the looked-up records are dereferenced directly.
        /// </summary>
        public static string getIconNameByType(int type, int agrs = 0)
        {
            string value = string.Empty;
            switch (((GoodsType)type))
            {
                case GoodsType.GROWUPGOLD:
                    value = "common_gold_icon";
                    break;
                case GoodsType.SYSTEMGOLD:
                    value = "common_protectGold_icon";
                    break;
                case GoodsType.DIAMOND:
                    value = "common_diamond_icon";
                    break;
                case GoodsType.STONE:
                    value = "common_stone_icon";
                    break;
                case GoodsType.CUP:
                    value = "common_cup_icon";
                    break;
                case GoodsType.SKIN:
                    TSkin mtSkin = Singleton<TSkinManager>.Instance.GetItem(agrs, true);
                    value = string.Format("upgrade_{0}_{1}", mtSkin.actionType, mtSkin.ID);
                    break;
                case GoodsType.BLUESPIRIT:
                    value = "common_blueSpirit_icon";
                    break;
                case GoodsType.VISIONSPRIT:
                    value = "upgrade_201_805";
                    break;
                case GoodsType.YELLOWSPIRIT:
                    value = "common_littleYellowSpirit_icon";
                    break;
                case GoodsType.PURPLESPIRIT:
                    value = "common_littlePurpleSpirit_icon";
                    break;
                case GoodsType.SHIELD:
                    value = "common_shield_icon";
                    break;
                case GoodsType.DOUBLECAD:
                    value = "common_double_icon";
                    break;
                case GoodsType.SMALLFISH:
                    value = "common_fishGold_icon";
                    break;
                case GoodsType.BIGFISH:
                    value = "common_buleFishGold_icon";
                    break;
                case GoodsType.LOTTERY:
                    value = "active_luckDrawRoll_icon";
                    break;
                case GoodsType.GUARD:
                    // For GUARD, the icon comes from the default skin that TSelfSkinMgr reports
                    // for the element's action type.
                    TElement element = Singleton<TElementManager>.Instance.GetItem(agrs, true);
                    TSkin defaultSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(element.actionType);
                    value = string.Format("upgrade_{0}_{1}", element.actionType, defaultSkin.ID);
                    break;
            }
            return value;
        }

        /// <summary>
        /// Only the five currencies and DOUBLECAD map to an account. Item-like goods and unlisted
        /// types all return AccountType.None.
        /// </summary>
        public static AccountType GetAccountType(GoodsType goodsType)
        {
            switch (goodsType)
            {
                case GoodsType.GROWUPGOLD:
                    return AccountType.GrowGold;
                case GoodsType.SYSTEMGOLD:
                    return AccountType.SystemGold;
                case GoodsType.DIAMOND:
                    return AccountType.Diamond;
                case GoodsType.STONE:
                    return AccountType.Stone;
                case GoodsType.CUP:
                    return AccountType.Cup;
                case GoodsType.SKIN:
                    return AccountType.None;
                case GoodsType.BLUESPIRIT:
                    return AccountType.None;
                case GoodsType.VISIONSPRIT:
                    return AccountType.None;
                case GoodsType.YELLOWSPIRIT:
                    return AccountType.None;
                case GoodsType.PURPLESPIRIT:
                    return AccountType.None;
                case GoodsType.SHIELD:
                    return AccountType.None;
                case GoodsType.DOUBLECAD:
                    return AccountType.GoldCard;
                default:
                    return AccountType.None;
            }
        }

        //成就活跃图标
        public static string Liveness = "common_active_icon";
    }

    public static class Diamond
    {
        /// <summary>
        /// Looks up a row of the common constant table by id, parses its string value as an integer
        /// and returns it as a float. A value such as "1.5" makes int.Parse throw.
        /// </summary>
        public static float GetDiamondByType(int diamond)
        {
            TCommonConstantHoriz item = Singleton<TCommonConstantHorizManager>.Instance.GetItem(diamond, true);
            int num = int.Parse(item.value);
            return num * 1f;
        }

        //钻石加速时间
        public static int diamondSight = 45;
        //钻石生成金币
        public static int diamondGold = 46;
        //钻石冰冻时间
        public static int diamondTime = 47;
        //10点HP每多少钻石
        public static int medicalPackageRecovery = 48;
    }
    public static class AttrType
    {
        public const int HP = 1;
        public const int Attack = 2;
        public const int StepDamage = 3;
    }
    /// <summary>
    /// BuySysGold starts at 1, so the remaining values run from 2 to 5.
    /// </summary>
    public enum BuyShopResType
    {
        BuySysGold = 1,
        BuyStone,
        BuyYellowMiao,
        BuyVioletMiao,
        BuyDoubleCard,
    }

    public static class NumberSetting
    {
        /// <summary>
        /// The ids run from 1 to 22 with no gaps.
        /// </summary>
        public const int TASK_BOX_ID = 1;
        public const int ARENA_LV_BOX_REWARD = 2;
        public const int DOOR_LV = 3;
        public const int BOX_LV = 4;
        public const int GOLD_LV_CAPACITY = 5;
        public const int GOLD_LV_OUTPUT = 6;
        public const int PRODUCE_LV_CAPACITY = 7;
        public const int PRODUCE_LV_OUTPUT = 8;
        public const int STORGE_LV_CAPACITY = 9;
        public const int GUARD_NUM_BUILD_TIME = 10;
        public const int GUARD_NUM_BUILD_MONEY = 11;
        public const int GUARD_LV_STEP_CAT_HURT = 12;
        public const int GUARD_LV_DAMAGE = 13;
        public const int CAT_LV_MAX_HP = 14;
        public const int ARENA_LV_NEED_GOLD = 15;
        public const int ARENA_LV_ADVANCE = 16;
        public const int TOTEM_LV_GOLD_CAPACITY = 17;
        public const int TOTEM_LV_OTHER_MAX_LV = 18;
        public const int DOOR_LV_NEED_ITEM_NUM = 19;
        public const int ARENA_LVUP_NEED_num = 20;
        public const int ARENA_LOOK_NEED_NUM = 21;
        public const int BOX_PROTECTED_GOLD_NUM = 22;
    }

    public static class SKIN
    {
        public static class BUYTYPE
        {
            public const int Default = 1;//免费
            public const int Buy = 2;//花费钱购买
            public const int AngelPacks = 3;//天使礼包
        }
    }
}

/// <summary>
/// getTypeAndMaxValueByData fills type, id, minValue and maxValue, while getTypeAndValueByStr fills
/// type, id, value and isRate. Any field a parser does not set keeps its default of 0 or false.
/// </summary>
public class TypeAndValue
{
    public int type;
    public int id;
    public int minValue;
    public int maxValue;
    public int value;
    public bool isRate;
}
