/*
 * Translates text keys into the current UserModel language, using ConfigLanguageInfo.id_taskDic.
 * Both GetText overloads go through GetDataByKey, and the second also fills in format arguments.
 */
using System;
using UnityEngine;

public class StrUtil
{
    public StrUtil()
    {
    }
    /// <summary>
    /// 获取语言转换
    /// </summary>
    public static string GetText(string text)
    {
        var type = Singleton<UserModel>.Instance.CurLanguage;
        text = GetDataByKey(text, type);
        return text;
    }

    public static string GetText(string text, params object[] args)
    {
        var type = Singleton<UserModel>.Instance.CurLanguage;
        text = GetDataByKey(text, type);
        string str = string.Empty;
        // If the translated pattern doesn't match the arguments, the error is logged and an empty
        // string is returned instead of the pattern.
        try
        {
            str = string.Format(text, args);
        }
        catch (Exception)
        {
            Debug.Log("语言转换错误,错误内容 ==> ：" + text);
        }
        return str;
    }

    private static string GetDataByKey(string key, LanguageType type)
    {
        // The key itself is the fallback when the table isn't loaded, when it lacks the key, or
        // when the language is china.
        if (ConfigLanguageInfo.id_taskDic == null || !ConfigLanguageInfo.id_taskDic.ContainsKey(key) ||
            type == LanguageType.china)
        {
            return key;
        }
        var text = key;
        // A language with no case here also leaves the key unchanged.
        switch (type)
        {
            case LanguageType.english:
                text = ConfigLanguageInfo.id_taskDic[key].English;
                break;
            case LanguageType.zhtw:
                text = ConfigLanguageInfo.id_taskDic[key].TwChina;
                break;
            case LanguageType.japan:
                text = ConfigLanguageInfo.id_taskDic[key].Japan;
                break;
        }
        return text;
    }
}
