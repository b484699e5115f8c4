/*
 * Holds one guide entry with a display text and an integer time, read after the base id, name and
 * type, then registered in two static tables: one by id and one listing entries by type.
 */
using System.Collections.Generic;

public class ConfigDataGuideContext : ConfigDataBase
{
    private string m_text;
    private int m_time;

    private static Dictionary<int, ConfigDataGuideContext> m_id_taskDic = new Dictionary<int, ConfigDataGuideContext>();

    private static Dictionary<int, List<ConfigDataGuideContext>> m_type_tsakDic = new Dictionary<int, List<ConfigDataGuideContext>>();

    public string Text { get { return m_text; } }
    public int Time { get { return m_time; } }

    public static Dictionary<int, ConfigDataGuideContext> id_taskDic { get { return m_id_taskDic; } }
    public static Dictionary<int, List<ConfigDataGuideContext>> type_taskDic { get { return m_type_tsakDic; } }

    public override bool Parse(LitJson.JsonData data)
    {
        bool parseResult = base.Parse(data);

        m_text = data["text"].ToString();
        // Unlike the GameValue settings, time gets no empty-text skip, so an empty value fails the
        // parse and leaves time 0.
        parseResult &= int.TryParse(data["time"].ToString(), out m_time);

        CheckParseResult(parseResult);

        // A duplicate id keeps the first entry in this table, but the duplicate is still added to
        // the type list below.
        if (id_taskDic.ContainsKey(id) == false)
        {
            id_taskDic.Add(id, this);
        }
        else
        {
            LogMultipleIdInConfigErr();
        }

        if (m_type_tsakDic.ContainsKey(type) == false)
        {
            m_type_tsakDic.Add(type, new List<ConfigDataGuideContext>() { this });
        }
        else
        {
            m_type_tsakDic[type].Add(this);
        }

        return parseResult;
    }
}
