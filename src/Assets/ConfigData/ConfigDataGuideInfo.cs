/*
 * Holds one row of tutorial guide configuration read from LitJson data, and registers every parsed
 * row in two static tables shared by all instances: one keyed by id, one grouping rows by type.
 * Parse copies each column into a private field. It turns the arrowDirection and trigger text into
 * enum values, and keeps the trigger and function arguments as raw JSON values. It then reports
 * the parse result and registers the row. The static tables hold only rows that have already gone
 * through Parse.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

public class ConfigDataGuideInfo : ConfigDataBase
{
	/// <summary>
	/// Enum.Parse maps the arrowDirection column onto these members by name or by number, so
	/// "TOP_LEFT" and "4" both give TOP_LEFT, and an empty cell gives NONE.
	/// </summary>
	public enum ARROW_DIRECTION
	{
		NONE = 0,
		TOP,
		BOTTOM,
		TOP_RIGHT,
		TOP_LEFT,
		BOTTOM_RIGHT,
		BOTTOM_LEFT
	}

	/// <summary>
	/// Read from the trigger column by the same rule as ARROW_DIRECTION, and an empty cell gives
	/// NONE.
	/// </summary>
	public enum TRIGGER_TYPE
	{
		NONE = 0,
		CLICK,
		CLICK_BTN,
		CLICK_GARD,
		DRAG_GARD,
		TIMER,
		ATTACK_FINISH,
		LONGCLICK
	}

	private string m_modeType = null;
	private bool m_reloadMode = false;
	private string m_modeLoadArg1 = null;
	private string m_viewType = null;
	private bool m_skip = false;
	private string m_arrowTarget = null;
	private ARROW_DIRECTION m_arrowDirection = ARROW_DIRECTION.NONE;
	private string m_arrowOffset = null;
	private string m_topTip = null;
	private string m_topTip_dialog = null;
	private string m_guider = null;
	private string m_guider_dialog = null;
	private string m_dragArrow_from = null;
	private string m_dragArrow_to = null;
	private string m_path = null;
	private TRIGGER_TYPE m_trigger = TRIGGER_TYPE.NONE;
	/// <summary>
	/// Kept as the JsonData node rather than a string, so the reader can take whatever JSON type
	/// the column holds.
	/// </summary>
	private object m_trgArg1 = null;
	private object m_trgArg2 = null;
	private string m_function = null;
	private object m_funArg1 = null;
	private object m_funArg2 = null;
	private object m_funArg3 = null;
	private float m_delay = 0;

	public string modeType { get { return m_modeType; } }
	public bool reloadMode { get { return m_reloadMode; } }
	public string modeLoadArg1 { get { return m_modeLoadArg1; } }
	public string viewType { get { return m_viewType; } }
	public bool skip { get { return m_skip; } }
	public string arrowTarget { get { return m_arrowTarget; } }
	public ARROW_DIRECTION arrowDirection { get { return m_arrowDirection; } }     // 箭头方向
	public string arrowOffset { get { return m_arrowOffset; } }                    // 箭头偏移量
	public string topTip { get { return m_topTip; } }                              // 顶部提示
	public string topTip_dialog { get { return m_topTip_dialog; } }                // 顶部对白
	public string guider { get { return m_guider; } }                              // 向导
	public string guider_dialog { get { return m_guider_dialog; } }                // 向导对白
	public string dragArrow_from { get { return m_dragArrow_from; } }              // 拖动箭头起始
	public string dragArrow_to { get { return m_dragArrow_to; } }                  // 拖动箭头结束
	public string path { get { return m_path; } }                                  // 寻路
	public TRIGGER_TYPE trigger { get { return m_trigger; } }                      // 触发类型
	public object trgArg1 { get { return m_trgArg1; } }                            // 触发参数1 
	public object trgArg2 { get { return m_trgArg2; } }                            // 触发参数2
	public string function { get { return m_function; } }                          // 触发时执行的函数名
	public object funArg1 { get { return m_funArg1; } }                            // 函数参数1
	public object funArg2 { get { return m_funArg2; } }                            // 函数参数2
	public object funArg3 { get { return m_funArg3; } }                            // 函数参数3
	public float delay { get { return m_delay; } }                                 // 延迟时间

	/// <summary>
	/// Shared by every instance and filled only by Parse, so each parsed row is reachable by its id
	/// from anywhere.
	/// </summary>
	static Dictionary<int, ConfigDataGuideInfo> m_id_guideDic = new Dictionary<int, ConfigDataGuideInfo> ();
	/// <summary>
	/// Groups rows by the base class's type value, in the order Parse was called, and a row whose
	/// id is a duplicate is still appended here.
	/// </summary>
	static Dictionary<int, List<ConfigDataGuideInfo>> m_type_guideDic = new Dictionary<int, List<ConfigDataGuideInfo>>();
	public static Dictionary<int, ConfigDataGuideInfo> id_guideDic { get { return m_id_guideDic; } }
	public static Dictionary<int, List<ConfigDataGuideInfo>> type_guideDic { get { return m_type_guideDic; } }

	public override bool Parse(JsonData data)
	{
		bool result = base.Parse (data);

		//modeType
		m_modeType = data ["modeType"].ToString ();

		//reloadMode
		result = bool.TryParse (data ["reloadMode"].ToString (), out m_reloadMode);

		// m_modeLoadArg1
		m_modeLoadArg1 = data ["modeLoadArg1"].ToString ();

		//viewType
		m_viewType = data ["viewType"].ToString ();

		//skip
		result = bool.TryParse (data ["skip"].ToString (), out m_skip);

		//arrow target
		m_arrowTarget = data ["arrowTarget"].ToString ();

		//arrowDirection
		{
			string pText = data ["arrowDirection"].ToString ();
			// An empty cell gives 0, which is NONE, and any other text must match a member name or
			// number, because Enum.Parse throws on unmatched text and the row is then never
			// registered.
			m_arrowDirection = pText.Length == 0 ? 0 : (ARROW_DIRECTION)Enum.Parse (typeof(ARROW_DIRECTION), pText);
		}

		// arrow offset
		m_arrowOffset = data ["arrowOffset"].ToString ();

		//topTip
		m_topTip = data ["topTip"].ToString ();

		//topTip_dialog
		m_topTip_dialog = data ["topTip_dialog"].ToString ();

		//guider
		m_guider = data ["guider"].ToString ();

		//guider_dialog
		m_guider_dialog = data ["guider_dialog"].ToString ();

		//dragArrow_from
		m_dragArrow_from = data ["dragArrow_from"].ToString ();

		//dragArrow_to
		m_dragArrow_to = data ["dragArrow_to"].ToString ();

		//path
		m_path = data ["path"].ToString ();

		// trigger
		{
			string pText = data ["trigger"].ToString ();
			// Same rule as arrowDirection: an empty cell gives NONE, "TIMER" or "5" gives TIMER,
			// and unmatched text throws.
			m_trigger = pText.Length == 0 ? 0 : (TRIGGER_TYPE)Enum.Parse (typeof(TRIGGER_TYPE), pText);
		}

		//trgArg1
		m_trgArg1 = data ["trgArg1"];

		//trgArg2
		m_trgArg2 = data ["trgArg2"];

		//function
		m_function = data ["function"].ToString ();

		//funArg1
		m_funArg1 = data ["funArg1"];

		//funArg2
		m_funArg2 = data ["funArg2"];

		//funArg3
		m_funArg3 = data ["funArg3"];

		//delay
		m_delay = float.TryParse (data ["delay"].ToString (), out m_delay) ? m_delay : 0;

		// 单项检测结果
		CheckParseResult (result);

		// When a second row arrives with an existing id, the first entry stays in place and the
		// clash is only logged.
		if (!id_guideDic.ContainsKey (id)) {
			id_guideDic.Add (id, this);
		} else {
			LogMultipleIdInConfigErr ();
		}

		// type dic
		if (!m_type_guideDic.ContainsKey (type)) {
			// The first row of a type creates that type's list, and later rows of the same type
			// append to it.
			m_type_guideDic.Add (type, new List<ConfigDataGuideInfo> () { this });
		} else {
			m_type_guideDic [type].Add (this);
		}

		return result;
	}
}
