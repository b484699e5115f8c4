/*
 * Parses separator-delimited integer strings into lists, nested lists, item records and
 * dictionaries. StringToList splits one string and keeps the numbers only when the piece count
 * equals nums and every piece parses. Each other method splits on an outer separator and passes
 * every piece to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 字符串工具类
/// </summary>
public class StringUtils
{

    /// <summary>
    /// 转换数值字符串 2_3转{2,3}
    /// </summary>
    /// <returns></returns>
    public static List<int> StringToList(string context, int nums = 2, char way = ',')
    {
        // Null or empty input gives an empty list.
        if (string.IsNullOrEmpty(context))
        {
            return new List<int>();
        }
        string[] tStr = context.Split(way);
        List<int> tList = new List<int>();
        bool canPase = true;
        int tData = 0;
        // A wrong piece count gives an empty list: with nums 2, "2,3,4" yields {}, while "2,3"
        // yields {2,3}.
        if (tStr.Length == nums)
        {
            for (int i = 0; i < tStr.Length; i++)
            {
                // After one piece fails to parse, canPase stays false and the list is cleared, so
                // "2,x" gives {} rather than {2}.
                canPase &= Int32.TryParse(tStr[i], out tData);
                if (canPase)
                {
                    tList.Add(tData);
                }
                else
                {
                    tList.Clear();
                    break;
                }
            }
        }
        return tList;
    }



    /// <summary>
    /// 转换数值字符串 2_3|3_2转
    /// </summary>
    /// <returns></returns>
    public static List<List<int>> StringToLis(string context, int nums = 2, char way1 = '|', char way2 = '_')
    {

        List<List<int>> returnInfo = new List<List<int>>();
        // Split is called on context directly, so it must not be null; an empty piece gives an
        // empty inner list, so "2_3|" yields {{2,3},{}}.
        string[] temp = context.Split(way1);
        for (int i = 0; i < temp.Length; i++)
        {
            returnInfo.Add(StringToList(temp[i], nums, way2));
        }
        return returnInfo;
    }

    /// <summary>
    /// 转换数值字符串 2_3|3_2转
    /// </summary>
    /// <returns></returns>
    public static List<ShowItemInfo> StringToItemInfoLis(string context, int nums = 2, char way1 = '|', char way2 = '_', bool show = true)
    {
        List<ShowItemInfo> returnInfo = new List<ShowItemInfo>();
        string[] temp = context.Split(way1);
        for (int i = 0; i < temp.Length; i++)
        {
            List<int> data = StringToList(temp[i], nums, way2);
            // A record needs at least three numbers, so only a nums of 3 or more can produce one:
            // with nums 3, "1_100_5" becomes type 1, id 100, count 5.
            if (data.Count > 2)
            {
                ShowItemInfo sortData = new ShowItemInfo();
                sortData.itemType = data[0];
                sortData.itemId = data[1];
                sortData.itemNum = data[2];
                returnInfo.Add(sortData);

            }

        }
        return returnInfo;
    }

    /// <summary>
    /// 2_3|3_2转字典 相同key只保留第一个
    /// </summary>
    /// <returns></returns>
    public static Dictionary<int, int> StringDicNN(string context)
    {
        return StringDicNN(context, '|', '_');
    }

    /// <summary>
    /// 2_3|3_2转字典
    /// </summary>
    /// <param name="curPara">分割符1</param>
    /// <param name="curSer">分割符2</param>
    /// <returns></returns>

    public static Dictionary<int, int> StringDicNN(string context, char curPara, char curSer)
    {
        if (string.IsNullOrEmpty(context))
        {
            return new Dictionary<int, int>();
        }
        string[] allPara = context.Split(curPara);
        Dictionary<int, int> tList = new Dictionary<int, int>();

        List<int> tKeyValue = null;
        for (int i = 0; i < allPara.Length; i++)
        {
            tKeyValue = StringUtils.StringToList(allPara[i], 2, curSer);
            // Pieces that aren't exactly two integers are skipped.
            if (tKeyValue.Count < 2)
            {
                continue;
            }
            // A repeated key keeps its first value and logs a warning: "1_5|1_7" gives {1:5}.
            if (tList.ContainsKey(tKeyValue[0]))
            {
                Debug.LogWarning("字符中有同样id = " + tKeyValue[0]);
            }
            else
            {
                tList.Add(tKeyValue[0], tKeyValue[1]);
            }
        }
        return tList;
    }

}
