/*
 * Holds one map level row from LitJson data and registers it in two static tables, one by id and
 * one grouping rows by type. Parse reads four required columns, then five optional ones that it
 * reads only when their cell is non-empty. It folds every conversion into one result flag with &=,
 * so a single failed field makes the whole row report false while the remaining fields are still
 * parsed.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图关卡配置
/// </summary>
public class ConfigDataMap : ConfigDataBase
{
	private int m_mapLevel;                                    // 地图等级
	private List<int> m_spotList = null;                       // 吃金币的点列表
	private List<UnitsData> m_defaultUnits = null;             // 默认起始位置
	private List<int> m_waitSpotList = null;				   // 目标点列表
	/// <summary>
	/// Stays null when the defaultSolution cell is blank, so readers must check before iterating.
	/// </summary>
	private List<int> m_defaultSolution = null;                // 开局执行的指令
	private int m_guideEditPoint;                              // 引导层级
	/// <summary>
	/// Keeps this all-zero Color when the cameraBgColor cell is blank.
	/// </summary>
	private Color m_cameraBgColor = new Color ();              // 引导时摄像机背景修改色
	private float m_cameraY;                                   // 引导时摄像机的Y轴位置
	private float m_cameraFv;                                  // 引导时摄像机的视角

	public int mapLevel { get { return m_mapLevel; } }
	public List<int> spotList { get { return m_spotList; } }
	public List<UnitsData> defaultUnits { get { return m_defaultUnits; } }
	public List<int> waitSpotList { get { return m_waitSpotList; } }
	public List<int> defaultSolution { get { return m_defaultSolution; } }
	public int guideEditPoint { get { return m_guideEditPoint; } }
	public Color cameraBgColor { get { return m_cameraBgColor; } }
	public float cameraY { get { return m_cameraY; } }
	public float cameraFv { get { return m_cameraFv; } }

	/// <summary>
	/// Shared by all instances and filled only by Parse, and a duplicate id keeps the first row.
	/// </summary>
	static Dictionary<int, ConfigDataMap> m_id_mapDic = new Dictionary<int, ConfigDataMap> ();
	static Dictionary<int, List<ConfigDataMap>> m_type_mapDic = new Dictionary<int, List<ConfigDataMap>> ();
	public static Dictionary<int, ConfigDataMap> id_mapDic { get { return m_id_mapDic; } }
	public static Dictionary<int, List<ConfigDataMap>> type_mapDic { get { return m_type_mapDic; } }

	public override bool Parse (JsonData data)
	{
		bool result = base.Parse (data);

		result &= int.TryParse (data ["mapLevel"].ToString (), out m_mapLevel);                                          // 地图等级
		result &= TryParseIntList (data ["spotList"].ToString (), out m_spotList);                                       // 吃金币的点列表
		result &= TryUnitsDataList (data ["defaultUnits"].ToString (), out m_defaultUnits);                              // 默认起始位置
		result &= TryParseIntList (data ["waitSpotList"].ToString (), out m_waitSpotList);                            	 // 目标点列表

		// Blank optional cells are skipped, so the field keeps its default (null list, 0, or zero
		// color) instead of failing a TryParse on empty text and marking the row bad.
		if (data ["defaultSolution"].ToString () != string.Empty) {			                                             // 开局执行的指令
			result &= TryParseIntList (data ["defaultSolution"].ToString (), out m_defaultSolution);
		}
		if (data ["guideEditPoint"].ToString () != string.Empty) {
			result &= int.TryParse (data ["guideEditPoint"].ToString (), out m_guideEditPoint);
		}
		if (data ["cameraBgColor"].ToString () != string.Empty) {
			result &= TryParseIntListToColor (data ["cameraBgColor"].ToString (), out m_cameraBgColor);
		}
		if (data ["cameraY"].ToString () != string.Empty) {                                                            	 // y
			result &= float.TryParse (data ["cameraY"].ToString (), out m_cameraY);
		}
		if (data ["cameraFv"].ToString () != string.Empty) {															 // fv
			result &= float.TryParse (data ["cameraFv"].ToString (), out m_cameraFv);
		}

		// 单项检测结果
		CheckParseResult (result);

		// A row whose id is already present is still added to its type list below.
		if (!id_mapDic.ContainsKey (id)) {
			id_mapDic.Add (id, this);
		} else {
			LogMultipleIdInConfigErr ();
		}

		// type dic
		if (!m_type_mapDic.ContainsKey (type)) {
			m_type_mapDic.Add (type, new List<ConfigDataMap> () { this });
		} else {
			m_type_mapDic [type].Add (this);
		}

		return result;
	}
}
