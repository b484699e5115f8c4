/*
 * Defines the shared base for table-driven configuration records and the loader that builds them
 * from JSON text assets. LoadAll walks ConfigFileList, loads Resources Config/<enum member name>
 * as a JSON array, creates one instance of the mapped subclass per element and calls its Parse.
 * The loader does not keep the instance, so a subclass that needs its data afterwards registers
 * itself in its own static tables inside Parse. The base Parse reads id, name and type. The Try
 * helpers turn cell strings such as "1|2|3" or "x,y" into lists and structs, returning false on
 * any bad part while still producing output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 文件所在类型枚举
/// </summary>
public enum ConfigTypeEnum
{
    /// <summary>
    /// Member names become resource file names through string concatenation in LoadAll, so renaming
    /// a member changes which asset is loaded. Only members listed in ConfigFileList are loaded.
    /// </summary>
    Map,
    LevelUpInfo,
    GameValue,
    TaskInfo,
    GuideContext,
    GuideInfo,
    TMoreLanguage,
    TServer,
    TLevelMapInfo,
    /// <summary>
    /// Has no entry in ConfigFileList, so LoadAll never loads a file for it.
    /// </summary>
    IN_NOTSET = 255
}

/// <summary>
/// Every subclass needs a public parameterless constructor, because LoadAll creates instances
/// through Activator.CreateInstance and casts them to this type.
/// </summary>
public class ConfigDataBase
{
    /// <summary>
    /// 根据ConfigType获得文件对应类型的Dictionary
    /// </summary>
    public static readonly Dictionary<ConfigTypeEnum, Type> ConfigFileList = new Dictionary<ConfigTypeEnum, Type>() {
        { ConfigTypeEnum.Map, typeof(ConfigDataMap)   },
        { ConfigTypeEnum.GameValue,typeof(ConfigDataGameValue) },
        { ConfigTypeEnum.TaskInfo, typeof(ConfigDataTask)},
        { ConfigTypeEnum.GuideContext,typeof(ConfigDataGuideContext) },
        { ConfigTypeEnum.GuideInfo,typeof(ConfigDataGuideInfo) },
        { ConfigTypeEnum.LevelUpInfo,typeof(ConfigLevelUpInfo) },
        { ConfigTypeEnum.TMoreLanguage,typeof(ConfigLanguageInfo) },
        { ConfigTypeEnum.TServer,typeof(ConfigServerInfo) },
    };

    /// <summary>
    /// Set before loading starts, so any later call returns at once, including a call after a first
    /// one that threw partway through.
    /// </summary>
    private static bool s_loaded;

    //读取全部配置: Config/<类型名>.json, 每个元素交给对应类Parse
    public static void LoadAll()
    {
        if (s_loaded)
        {
            return;
        }
        s_loaded = true;
        foreach (KeyValuePair<ConfigTypeEnum, Type> pair in ConfigFileList)
        {
            // Resources.Load returns null for a missing asset, and .text then throws. The JSON
            // must be an array, since its elements are read by index.
            LitJson.JsonData list = LitJson.JsonMapper.ToObject(Resources.Load<TextAsset>("Config/" + pair.Key).text);
            // Parse's return value is ignored here; subclasses report their own failures through
            // CheckParseResult.
            for (int i = 0; i < list.Count; i++)
            {
                ((ConfigDataBase)Activator.CreateInstance(pair.Value)).Parse(list[i]);
            }
        }
    }

    private int m_id;
    private string m_name;
    private int m_type;

    public int id { get { return m_id; } }
    public string name { get { return m_name; } }
    public int type { get { return m_type; } }

    /// <summary>
    /// Subclasses call this first so that id and type are set before they register under them. A
    /// non-numeric id or type leaves that field 0 and returns false, but name is still read.
    /// </summary>
    public virtual bool Parse(LitJson.JsonData data)
    {
        bool parseResult = true;//解析结果
        parseResult &= int.TryParse(data["id"].ToString(), out m_id);
        parseResult &= int.TryParse(data["type"].ToString(), out m_type);

        m_name = data["name"].ToString();//在策划临时用的文字列可以不用转换，或者数据库有格式转换功能也不用

        return parseResult;
    }

    /// <summary>
    /// 从用|高速的文字列解析为整数列表
    /// </summary>
    /// <param name="text">输入文字列</param>
    /// <param name="list">输出整数列表</param>
    /// <returns></returns>
    public bool TryParseIntList(string text, out List<int> list)
    {
        bool parseResult = true;

        list = new List<int>();

        // Empty parts are skipped, so "1||2|" gives [1, 2], and empty text gives an empty list and
        // true. Once one part fails, parseResult stays false and no later part is added even if it
        // is valid: "1|x|3" gives [1] and false.
        string[] strArray = text.Split('|');
        for (int i = 0, max = strArray.Length; i < max; i++)
        {
            if (String.IsNullOrEmpty(strArray[i]))
            {
                continue;
            }
            int val = 0;
            parseResult &= int.TryParse(strArray[i], out val);
            if (parseResult)
            {
                list.Add(val);
            }
        }
        return parseResult;
    }

    //"r|g|b|a"(0-255)解析为颜色
    public bool TryParseIntListToColor(string text, out Color color)
    {
        List<int> list;
        // Because of &&, Count is checked only after a successful parse; fewer than three values
        // fails.
        bool parseResult = TryParseIntList(text, out list) && list.Count >= 3;
        // Each component is divided by 255f: "255|128|0" gives (1, about 0.502, 0, 1). Alpha
        // defaults to 1 without a fourth value, and values past the fourth are ignored. On failure
        // color is new Color(), with every component 0.
        color = parseResult ? new Color(list[0] / 255f, list[1] / 255f, list[2] / 255f, list.Count > 3 ? list[3] / 255f : 1f) : new Color();
        return parseResult;
    }

    /// <summary>
    /// 从列表整数jsonData数组解析为整数列表
    /// </summary>
    /// <param name="text">输入的数据列表</param>
    /// <param name="list">输出整数列表</param>
    /// <returns></returns>
    public bool TryParseJsonToIntList(string text, out List<int> list)
    {
        bool parseResult = true;

        list = new List<int>();

        // text must be JSON array text such as "[1,2,3]". Each element is converted through its
        // string form, and as in TryParseIntList a failed element stops all later ones from being
        // added.
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(text);
        for (int i = 0; i < jsonData.Count; i++)
        {
            int val = 0;

            parseResult &= int.TryParse(jsonData[i].ToString(), out val);
            if (parseResult)
            {
                list.Add(val);
            }
        }
        return parseResult;
    }

    /// <summary>
    /// 从用|高速的文字列解析为单位列表
    /// </summary>
    /// <param name="text">输入文字列</param>
    /// <param name="list">输出单位列表</param>
    public bool TryUnitsDataList(string text, out List<UnitsData> list)
    {
        bool parseResult = true;
        list = new List<UnitsData>();

        // Records are '|'-separated and each is handed to TryUnitsData. The same sticky failure
        // applies, so every record after the first bad one is dropped.
        string[] strArray = text.Split('|');
        for (int i = 0, max = strArray.Length; i < max; i++)
        {
            if (String.IsNullOrEmpty(strArray[i])) continue;

            UnitsData unitsData = null;
            parseResult &= TryUnitsData(strArray[i], out unitsData);
            if (parseResult == true)
            {
                list.Add(unitsData);
            }
        }
        return parseResult;
    }

    /// <summary>
    /// 从文字列解析为单位数据
    /// </summary>
    /// <param name="text">单位数据文字列</param>
    /// <param name="unitsData">单位数据</param>
    public bool TryUnitsData(string text, out UnitsData unitsData)
    {
        bool parseResult = true;

        // Only exactly seven comma-separated fields are parsed, in the order x, y, direction,
        // type, level, isUpdate, isRest; "3,4,1,2,5,0,1" fills all seven. Fewer fields log an
        // error and return false. More than seven match neither branch and return true with
        // unitsData as newly constructed.
        string[] strArry = text.Split(',');
        unitsData = new UnitsData();

        if (strArry != null && strArry.Length == 7)
        {
            parseResult &= int.TryParse(strArry[0], out unitsData.x);
            parseResult &= int.TryParse(strArry[1], out unitsData.y);
            parseResult &= int.TryParse(strArry[2], out unitsData.direction);
            parseResult &= int.TryParse(strArry[3], out unitsData.type);
            parseResult &= int.TryParse(strArry[4], out unitsData.level);
            parseResult &= int.TryParse(strArry[5], out unitsData.isUpdate);
            parseResult &= int.TryParse(strArry[6], out unitsData.isRest);
        }
        else if (strArry.Length < 7)
        {
            Debug.LogError(string.Format("(strArry.Length < 7) {0}", text));
            parseResult = false;
        }

        return parseResult;
    }

    /// <summary>
    /// 从文字列解析为两个整数组
    /// </summary>
    /// <param name="text">整数组文字列</param>
    /// <param name="list">整数组列表</param>
    public bool TryParseIntIntPairList(string text, out List<IntIntPair> list)
    {
        bool parseResult = true;
        list = new List<IntIntPair>();

        // Same '|' splitting and sticky failure as TryUnitsDataList, with each part parsed as a
        // pair.
        string[] strArray = text.Split('|');
        for (int i = 0, max = strArray.Length; i < max; i++)
        {
            if (String.IsNullOrEmpty(strArray[i])) continue;

            IntIntPair intIntPair = null;
            parseResult &= TryParseIntIntPair(strArray[i], out intIntPair);
            if (parseResult == true)
            {
                list.Add(intIntPair);
            }
        }
        return parseResult;
    }

    /// <summary>
    /// 从文字列解析为两个整数组
    /// </summary>
    /// <param name="text">整数组文字列</param>
    /// <param name="intIntPair">整数组</param>
    public bool TryParseIntIntPair(string text, out IntIntPair intIntPair)
    {
        bool parseResult = true;

        string[] strArry = text.Split(',');
        intIntPair = new IntIntPair();

        // Two or more fields are accepted and only the first two are read, so "5,10,7" gives (5,
        // 10). A single field such as "5" logs an error and returns false.
        if (strArry != null && strArry.Length >= 2)
        {
            parseResult &= int.TryParse(strArry[0], out intIntPair.num0);
            parseResult &= int.TryParse(strArry[1], out intIntPair.num1);
        }
        else if (strArry.Length < 2)
        {
            Debug.LogError(string.Format("(strArry.Length < 2) {0}", text));
            parseResult = false;
        }

        return parseResult;
    }

    /// <summary>
    /// 确认解析结果
    /// </summary>
    /// <param name="parseResult">解析结果</param>
    protected void CheckParseResult(bool parseResult)
    {
        // The error line reports the concrete type and the current id, so call this after
        // base.Parse has set the id.
        if (parseResult == false)
        {
            LogParseErr();
        }
    }

    /// <summary>
    /// 显示解析错误
    /// </summary>
    protected void LogParseErr()
    {
        Debug.LogError(string.Format("{0}解析出错 id = {1}", GetType(), m_id));
    }

    /// <summary>
    /// Both keys are checked even when the first is missing, because &amp;= on bool does not
    /// short-circuit, so each missing key gets its own log line. Overrides can combine their own
    /// required keys with this base result.
    /// </summary>
    protected virtual bool CheckKeys(LitJson.JsonData data)
    {
        bool parseResult = CheckKey(data, "id");
        parseResult &= CheckKey(data, "type");
        return parseResult;
    }

    /// <summary>
    /// 确认Key是否存在
    /// </summary>
    /// <param name="data">Json数据</param>
    /// <param name="key">确认用key</param>
    /// <returns>key是否存在</returns>
    protected bool CheckKey(LitJson.JsonData data, string key)
    {
        // GetType reports the concrete subclass, so the log names the config table that lacks the
        // key.
        if (data.Keys.Contains(key) == false)
        {
            Debug.LogError(string.Format("{0} dont has key : {1}", GetType(), key));
            return false;
        }
        return true;
    }

    /// <summary>
    /// 显示该配置文件中混入了相同的id
    /// </summary>
    protected void LogMultipleIdInConfigErr()
    {
        // m_id here is the id of the row being parsed, which is the duplicate, not the entry
        // already registered.
        Debug.LogError(string.Format("{0}含有多个相同id={1}", GetType(), m_id));
    }

}
