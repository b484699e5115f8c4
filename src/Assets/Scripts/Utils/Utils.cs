/*
 * Formats numbers for display, turning values of one million or more into the translated "{0}万"
 * pattern, filled with the value divided by 10000.
 */
using UnityEngine;

public class Utils : Singleton<Utils>
{
    public Utils()
    {
    }

    public static string GetNumToStr(int num)
    {
        return GetNumToStr((long) num);
    }

    public static string GetNumToStr(long num)
    {
        string str = string.Empty;
        if(num >= 1000000)
        {
            // Integer division truncates, so 2,345,678 becomes 234.
            str = StrUtil.GetText("{0}万", num/10000);
        }
        else
        {
            str = num.ToString();
        }
        return str;
    }

    public static string GetNumToStr(string num)
    {
        int _num = 0;
        int.TryParse(num, out _num);
        // A string that fails to parse, including one too large for an int, or that parses to 0,
        // is returned unchanged.
        if(_num == 0)
        {
            return num;
        }
        string str = string.Empty;
        if (_num >= 1000000)
        {
            str = StrUtil.GetText("{0}万", _num / 10000);
        }
        else
        {
            str = _num.ToString();
        }
        return str;
    }
}
