/*
 * Holds one task row from LitJson data, made up of a brief text, a completion limit, an active
 * value and min/max integer lists for gold, stone and diamond, and registers the row in static
 * tables keyed by id and by type. Every column except brief is optional. Parse converts a cell
 * only when it is non-empty and ANDs each conversion into the result flag passed to
 * CheckParseResult.
 */
using LitJson;
using System.Collections.Generic;

/// <summary>
/// 任务信息
/// </summary>
public class ConfigDataTask : ConfigDataBase
{
	private string m_brief = null;
	private int m_completion_limit = 0;
	private int m_active = 0;

	/// <summary>
	/// Each min/max list stays null when its cell is blank, so a task can carry a min list without
	/// the matching max list.
	/// </summary>
	private List<int> m_gold_min = null;
	private List<int> m_gold_max = null;
			
	private List<int> m_stone_min = null;
	private List<int> m_stone_max = null;

	private List<int> m_diamond_min = null;
	private List<int> m_diamond_max = null;

	public string Brief { get { return m_brief; } }
	public int Completion_limit { get { return m_completion_limit; } }
	public int Active { get { return m_active; } }

	public List<int> Gold_min { get { return m_gold_min; } }
	public List<int> Gold_max { get { return m_gold_max; } }
					   
	public List<int> Stone_min { get { return m_stone_min; } }
	public List<int> Stone_max { get { return m_stone_max; } }
					   
	public List<int> Diamond_min { get { return m_diamond_min; } }
	public List<int> Diamond_max { get { return m_diamond_max; } }

	static Dictionary<int, ConfigDataTask> m_id_taskDic = new Dictionary<int, ConfigDataTask> ();
	/// <summary>
	/// Groups tasks by type in Parse call order, and rows with a duplicate id are still appended.
	/// </summary>
	static Dictionary<int, List<ConfigDataTask>> m_type_tsakDic = new Dictionary<int, List<ConfigDataTask>> ();
	public static Dictionary<int, ConfigDataTask> id_taskDic { get { return m_id_taskDic; } }
	public static Dictionary<int, List<ConfigDataTask>> type_taskDic { get { return m_type_tsakDic; } }

	public override bool Parse (JsonData data)
	{
		bool result = base.Parse (data);

		m_brief = data ["brief"].ToString ();
		// A blank cell is skipped rather than handed to int.TryParse, which returns false on empty
		// text; a blank completion_limit, for example, leaves 0 and keeps result unchanged.
		if (data ["completion_limit"].ToString () != string.Empty) {
			result &= int.TryParse (data ["completion_limit"].ToString (), out m_completion_limit);
		}
		if (data ["active"].ToString () != string.Empty) {
			result &= int.TryParse (data ["active"].ToString (), out m_active);
		}

		if (data ["gold_min"].ToString () != string.Empty) {
			result &= TryParseIntList (data ["gold_min"].ToString (), out m_gold_min);
		}
		if (data ["gold_max"].ToString () != string.Empty) {
			result &= TryParseIntList (data ["gold_max"].ToString (), out m_gold_max);
		}
		
		if (data ["stone_min"].ToString () != string.Empty) {
			result &= TryParseIntList (data ["stone_min"].ToString (), out m_stone_min);
		}
		if (data ["stone_max"].ToString () != string.Empty) {
			result &= TryParseIntList (data ["stone_max"].ToString (), out m_stone_max);
		}
		
		if (data ["diamond_min"].ToString () != string.Empty) {
			result &= TryParseIntList (data ["diamond_min"].ToString (), out m_diamond_min);
		}
		if (data ["diamond_max"].ToString () != string.Empty) {
			result &= TryParseIntList (data ["diamond_max"].ToString (), out m_diamond_max);
		}
		
		CheckParseResult (result);

		// On a repeated id the earlier task stays registered and the clash is only logged.
		if (!id_taskDic.ContainsKey (id)) {
			id_taskDic.Add (id, this);
		} else {
			LogMultipleIdInConfigErr ();
		}

		// type dic
		if (!m_type_tsakDic.ContainsKey (type)) {
			m_type_tsakDic.Add (type, new List<ConfigDataTask> () { this });
		} else {
			m_type_tsakDic [type].Add (this);
		}

		return result;
	}
}
