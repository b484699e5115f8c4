/*
 * Parses one server config row, trimming string fields such as Server, DataDir, Batch, Version,
 * Area and CountryCode. It turns the '|'-separated Login value into a list of distinct ReLoginType
 * values and casts Language to LanguageType. The entry is then stored in a static dictionary by
 * id.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// <see cref="ConfigServerData"/>数据类
/// </summary>
public class ConfigServerInfo : ConfigDataBase
{

	 public override bool Parse(JsonData data)
	 {
        bool isOK = base.Parse(data);
        m_server = data["Server"].ToString().Trim();
        m_dataDir = data["DataDir"].ToString().Trim();
        m_batch = data["Batch"].ToString().Trim();
        m_version = data["Version"].ToString().Trim();
        m_area = data["Area"].ToString().Trim();
        // Each Parse call starts a fresh list, so login types from an earlier row never carry
        // over.
        m_login = new List<ReLoginType>();
        string lo = data["Login"].ToString();
        // Example: "2|1|2" splits into "2", "1", "2"; the repeated 2 is skipped, giving [2, 1] in
        // input order.
        string[] los = lo.Split('|');
        for (int i = 0; i < los.Length; i++)
        {
            // int.Parse throws on an empty or non-numeric piece, so an empty Login value or a
            // trailing '|' ends the parse with an exception.
            int mt = int.Parse(los[i]);
            // The cast does not check that the number is a defined ReLoginType member; any integer
            // is kept as is.
            var ml = (ReLoginType)mt;
            if (!m_login.Contains(ml))
            {
                m_login.Add(ml);
            }
        }
        // Same as for Login: the number is cast to LanguageType without a range check.
        m_language = (LanguageType)int.Parse(data["Language"].ToString().Trim());
        m_country = data["CountryCode"].ToString().Trim();

        // A duplicate id keeps the first entry and is skipped silently.
        if (!id_taskDic.ContainsKey(id))
        {
            id_taskDic.Add(id, this);
        }

        // Returns true whatever base.Parse reported.
        return true;
	}

    #region Field
    private string m_server;
    private string m_name;
    private string m_area;
    private string m_dataDir;
    private string m_batch;
    private List<ReLoginType> m_login;
    private LanguageType m_language;
    private string m_version;
    private string m_country;

    #endregion

    #region Properties
    public string Server { get { return m_server; } }

    public string Name { get { return m_name; } }

    public string Area { get { return m_area; } }
    /// <summary>
    /// data路径
    /// </summary>
    public string DataDir { get { return m_dataDir; } }

    public string Batch { get { return m_batch; } }

    public List<ReLoginType> LonginList { get { return m_login; } }

    public LanguageType DefaultLanguage { get { return m_language; } }

    public string Version { get { return m_version; } }

    public string CountryCode { get { return m_country; } }

    #endregion


    private static Dictionary<int, ConfigServerInfo> m_id_taskDic = new Dictionary<int, ConfigServerInfo>();

	public static Dictionary<int, ConfigServerInfo> id_taskDic { get { return m_id_taskDic; } }
}
