/*
 * Parses one JSON row of localized text into strings for Chinese, English, Traditional Chinese and
 * Japanese, plus a type, and indexes the row in a static dictionary keyed by its Chinese text.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// <see cref="ConfigLanguageData"/>数据类
/// </summary>
public class ConfigLanguageInfo : ConfigDataBase
{

	public override bool Parse(JsonData data)
	{
		bool isOK = base.Parse(data);
		m_type = data["type"].ToString();
        m_china = data["china"].ToString();
        m_english = data["english"].ToString();
        m_twchina = data["traditionalChinese"].ToString();
        m_japan = data["japan"].ToString();
        // When several rows share the same Chinese text, the first parsed row stays in the
        // dictionary and later ones are dropped without any log.
        if (!id_taskDic.ContainsKey(m_china))
        {
            id_taskDic.Add(m_china, this);
        }
        
		// Returns true whatever base.Parse reported.
		return true;
	}

    #region Field

    private int m_id;			//id
	private string m_type;			//类型
	private string m_china;			//中文
	private string m_english;			//英文
	private string m_twchina;			//繁体中文
	private string m_japan;			//日文
    #endregion

    #region Properties
    public int id{ get { return m_id; } }
    public string Type { get { return m_type; } }
    public string China { get { return m_china; } }
    public string English { get { return m_english; } }
    public string TwChina { get { return m_twchina; } }
    public string Japan { get { return m_japan; } }
    #endregion

    /// <summary>
    /// Shared by all instances and filled by Parse.
    /// </summary>
    private static Dictionary<string, ConfigLanguageInfo> m_id_taskDic = new Dictionary<string, ConfigLanguageInfo>();

	public static Dictionary<string, ConfigLanguageInfo> id_taskDic { get { return m_id_taskDic; } }
}
