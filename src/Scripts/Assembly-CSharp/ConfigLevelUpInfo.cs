/*
 * Parses one level-up config row into a list of card types and gold, stone and diamond amounts. It
 * then registers the row in two static indexes: one keyed by id, and one that groups rows by their
 * type.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// <see cref="ConfigLevelUpData"/>数据类
/// </summary>
public class ConfigLevelUpInfo : ConfigDataBase
{

	public override bool Parse(JsonData data)
	{
		bool isOK = base.Parse(data);
		// gardList goes through TryParseIntList, while gold, stone and diamond are read as strings
		// and parsed as ints.
		isOK = TryParseIntList(data["gardList"].ToString(), out m_gardList);
		isOK = int.TryParse(data["gold"].ToString(), out m_gold);
		isOK = int.TryParse(data["stone"].ToString(), out m_stone);
		isOK = int.TryParse(data["diamond"].ToString(), out m_diamond);

		CheckParseResult(isOK);

		// On a duplicate id, the first row stays in id_taskDic and the later row is only reported
		// through LogMultipleIdInConfigErr.
		if (!id_taskDic.ContainsKey(id))
		{
			id_taskDic.Add(id, this);
		}
		else
		{
			LogMultipleIdInConfigErr();
		}

		// Grouping by type runs even for a duplicate id, so that row still lands in its type's
		// list. The first row of a type creates the list, and later rows append to it in parse
		// order.
		if (!m_type_tsakDic.ContainsKey(type))
		{
			m_type_tsakDic.Add(type, new List<ConfigLevelUpInfo>() { this });
		}
		else
		{
			m_type_tsakDic[type].Add(this);
		}

		return isOK;
	}

    #region Field

    private List<int> m_gardList;			//卡片类型列表
	private int m_gold;			//金币
	private int m_stone;			//喵石
	private int m_diamond;			//钻石
    #endregion

    #region Properties

    public List<int> GardList { get { return m_gardList; } }
    public int Gold { get { return m_gold; } }
    public int Stone { get { return m_stone; } }
    public int Diamond { get { return m_diamond; } }
    #endregion

    private static Dictionary<int, ConfigLevelUpInfo> m_id_taskDic = new Dictionary<int, ConfigLevelUpInfo>();

	public static Dictionary<int, ConfigLevelUpInfo> id_taskDic { get { return m_id_taskDic; } }
	
	// 卡片大类型索引
	private static Dictionary<int,List<ConfigLevelUpInfo>> m_type_tsakDic = new Dictionary<int, List<ConfigLevelUpInfo>>();

	public static Dictionary<int, List<ConfigLevelUpInfo>> type_taskDic { get { return m_type_tsakDic; } }
}
