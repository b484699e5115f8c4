/*
 * Holds one player level setup row, made up of a map id plus starting unit data, parsed from
 * LitJson data and registered in static tables by id and by type.
 */
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 玩家的关卡设置
/// </summary>
public class ConfigDataUser : ConfigDataBase
{
	private int m_mapId;                                                       // 关联的地图id
	private List<UnitsData> m_units;                                           // 角色的起始数据

	public int mapId { get { return m_mapId; } }
	public List<UnitsData> units { get { return m_units; } }

	static Dictionary<int, ConfigDataUser> m_id_userDic = new Dictionary<int, ConfigDataUser> ();
	static Dictionary<int, List<ConfigDataUser>> m_type_userDic = new Dictionary<int, List<ConfigDataUser>> ();
	public static Dictionary<int, ConfigDataUser> id_userDic { get { return m_id_userDic; } }
	public static Dictionary<int, List<ConfigDataUser>> type_userDic { get { return m_type_userDic; } }

	public override bool Parse (JsonData data)
	{
		bool result = base.Parse (data);

		// Both columns are required: an empty or non-numeric mapId makes TryParse return false and
		// the row report failure, though the units column is still parsed.
		result &= int.TryParse (data ["mapId"].ToString (), out m_mapId);     // 关联的地图id
		result &= TryUnitsDataList (data ["units"].ToString (), out m_units); // 角色的起始数据

		CheckParseResult (result);

		// A duplicate id keeps the first row, while the later row still joins its type list.
		if (!id_userDic.ContainsKey (id)) {
			id_userDic.Add (id, this);
		} else {
			LogMultipleIdInConfigErr ();
		}

		// type dic
		if (!m_type_userDic.ContainsKey (type)) {
			m_type_userDic.Add (type, new List<ConfigDataUser> () { this });
		} else {
			m_type_userDic [type].Add (this);
		}

		return result;
	}
}
