/*
 * Holds one row of GameValue.json: thirteen integer settings covering costs, storage caps,
 * production speeds, life and damage. Parse runs the base parse for id, name and type, then reads
 * each setting, and finally registers the row in two static tables shared by all instances. One
 * table is keyed by id and the other groups rows by type. The tables are filled only as rows are
 * parsed, so they stay empty until ConfigDataBase.LoadAll, or another caller of Parse, has run.
 */
using System.Collections.Generic;

public class ConfigDataGameValue : ConfigDataBase
{
    // GameValue.json 用解析
    private int m_ugradeCostGold;
    private int m_ugradeCostTime;
    private int m_maxSaveGold;
    private int m_goldSpeed;
    private int m_maxSaveStone;
    private int m_stoneSpeed;
    private int m_openCostStone;
    private int m_creatCostGold;
    private int m_creatCostTime;
    /// <summary>
    /// Exposed as matchCostGold and read from the JSON key matchCostGold; only the field name
    /// differs.
    /// </summary>
    private int m_matchCostGolde;
    private int m_costLifePerStep;
    private int m_attackDamage;
    private int m_maxLife;

    /// <summary>
    /// Static and never cleared in this class, so parsing the same rows again logs duplicate-id
    /// errors and makes the type lists grow.
    /// </summary>
    private static Dictionary<int, ConfigDataGameValue> m_id_gameValueDic = new Dictionary<int, ConfigDataGameValue>();
    /// <summary>
    /// Keyed by the base type value; within each list, rows keep the order in which they were
    /// parsed.
    /// </summary>
    private static Dictionary<int, List<ConfigDataGameValue>> m_type_gameValueDic = new Dictionary<int, List<ConfigDataGameValue>>();

    public int ugradeCostGold { get { return m_ugradeCostGold; } }
    public int ugradeCostTime { get { return m_ugradeCostTime; } }
    public int maxSaveGold { get { return m_maxSaveGold; } }
    public int goldSpeed { get { return m_goldSpeed; } }
    public int maxSaveStone { get { return m_maxSaveStone; } }
    public int stoneSpeed { get { return m_stoneSpeed; } }
    public int openCostStone { get { return m_openCostStone; } }
    public int creatCostGold { get { return m_creatCostGold; } }
    public int creatCostTime { get { return m_creatCostTime; } }
    public int matchCostGold { get { return m_matchCostGolde; } }
    public int costLifePerStep { get { return m_costLifePerStep; } }
    public int attackDamage { get { return m_attackDamage; } }
    public int maxLife { get { return m_maxLife; } }

    public static Dictionary<int, ConfigDataGameValue> id_gameValueDic { get { return m_id_gameValueDic; } }
    public static Dictionary<int, List<ConfigDataGameValue>> type_gameValueDic { get { return m_type_gameValueDic; } }

    public override bool Parse(LitJson.JsonData data)
    {
        bool parseResult = base.Parse(data);

        // A value whose text is empty is skipped without counting as a failure, leaving the
        // setting 0 on this fresh instance. For example, "goldSpeed": "" gives 0 and true, while
        // "abc" gives 0 and false.
        if (data["ugradeCostGold"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["ugradeCostGold"].ToString(), out m_ugradeCostGold);
        if (data["ugradeCostTime"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["ugradeCostTime"].ToString(), out m_ugradeCostTime);
        if (data["maxSaveGold"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["maxSaveGold"].ToString(), out m_maxSaveGold);
        if (data["goldSpeed"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["goldSpeed"].ToString(), out m_goldSpeed);
        if (data["maxSaveStone"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["maxSaveStone"].ToString(), out m_maxSaveStone);
        if (data["stoneSpeed"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["stoneSpeed"].ToString(), out m_stoneSpeed);
        if (data["openCostStone"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["openCostStone"].ToString(), out m_openCostStone);
        if (data["creatCostGold"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["creatCostGold"].ToString(), out m_creatCostGold);
        if (data["creatCostTime"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["creatCostTime"].ToString(), out m_creatCostTime);
        if (data["matchCostGold"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["matchCostGold"].ToString(), out m_matchCostGolde);
        if (data["costLifePerStep"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["costLifePerStep"].ToString(), out m_costLifePerStep);
        if (data["attackDamage"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["attackDamage"].ToString(), out m_attackDamage);
        if (data["maxLife"].ToString() != string.Empty)
            parseResult &= int.TryParse(data["maxLife"].ToString(), out m_maxLife);

        // A row that failed to parse is logged here but is still registered below.
        CheckParseResult(parseResult);

        // On a duplicate id, the first row stays in the id table, yet the duplicate is still
        // appended to its type list below.
        if (id_gameValueDic.ContainsKey(id) == false)
        {
            id_gameValueDic.Add(id, this);
        }
        else
        {
            LogMultipleIdInConfigErr();
        }

        if (m_type_gameValueDic.ContainsKey(type) == false)
        {
            m_type_gameValueDic.Add(type, new List<ConfigDataGameValue>() { this });
        }
        else
        {
            m_type_gameValueDic[type].Add(this);
        }

        return parseResult;
    }
}
