/*
 * Filters banned words from text using a keyword list fetched from
 * Singleton<TKeyWordAndroidManager> and compiled into regexes. Each regex joins up to Limit words
 * as alternatives. The keywords load lazily on the first Match or ReplaceBadWord call, and the
 * single instance from Inst shares them. Both methods first treat certain non-letter, non-digit
 * characters as bad. Match returns true at the first hit, while ReplaceBadWord masks every hit
 * with a replacement character and pads the result back to the input length. GetLabelWidth
 * separately sums a label's glyph advances.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;

/// <summary>
/// 屏蔽词过滤
/// </summary>
public class BadWordFitler
{
    /// <summary>
    /// 分组大小
    /// </summary>
    public static int Limit = 60;

    /// <summary>
    /// 当前屏蔽的字
    /// </summary>
    public static char[] specials = new char[] { '*' };

    /// <summary>
    /// 可通过的特殊字
    /// </summary>
    public static string[] specialWords = new string[]{
        "[\\u4e00-\\u9fa5]*",//可以用来过滤坏词，比如只用屏蔽数字。
        "[a-zA-z]*",
         "[0-9]*",
         "[\\u4e00-\\u9fa5]*[a-zA-Z]*[0-9]*",
    };//可以用来过滤坏词，比如只用屏蔽数字。

    /// <summary>
    /// 匹配器集
    /// </summary>
    private List<Regex> matchs = new List<Regex>();

    /// <summary>
    /// 实例化
    /// </summary>
    private static BadWordFitler m_inst = null;


    /// <summary>
    /// Created on first access and reused afterwards, so keyword groups loaded once serve every
    /// caller.
    /// </summary>
    public static BadWordFitler Inst
    {
        get
        {
            if (m_inst == null)
            {
                return m_inst = new BadWordFitler();
            }
            return m_inst;
        }

    }

    /// <summary>
    /// 启动，设置关键字
    /// </summary>
    /// <param name="pattenr"></param>
    public void LaunchBadWord(List<string> pattenr)
    {
        //数据有效性
        if (pattenr.Count < 0 || matchs.Count != 0) return;

        // Ceiling division: 130 words with Limit 60 give 2 + 1 = 3 groups.
        int groupCount = pattenr.Count / Limit + (pattenr.Count % Limit > 0 ? 1 : 0);

        int counter = 0;

        //对关键词进行分组
        for (int i = 0; i < groupCount; i++)
        {
            string tempStr = string.Empty;
            // counter marks where the current group starts; the bounds check lets the last group
            // hold fewer words, 10 of the 130 in that example.
            for (int j = 0; j < Limit; j++)
            {
                //防止越界
                if (pattenr.Count > counter + j)
                {
                    tempStr += FitlerSpecialWord(pattenr[counter + j]) + "|";
                }
            }
            // Dropping the trailing bar keeps the pattern from ending in an empty alternative,
            // which would match any input.
            tempStr = tempStr.TrimEnd('|');

            try
            {
                // A pattern that fails to compile loses its whole group of up to Limit words,
                // while the other groups still load.
                matchs.Add(new Regex(tempStr));
            }
            catch
            {
                //这里需要捕获屏蔽词库可能有个别不合法词的情况，过滤器要保证系统足够健壮
            }

            counter += Limit;
        }
    }

    public void InitBadWord()//PS:初始化
    {
        List<string> pattenr = new List<string>();
        // LaunchBadWord ignores this list if groups are already loaded, so Clear must run first to
        // reload.
        Array.ForEach(Singleton<TKeyWordAndroidManager>.Instance.GetAllItem(), x => pattenr.Add(x.word));
        LaunchBadWord(pattenr);
    }

    /// <summary>
    /// 匹配，判断是否有匹配的屏蔽词
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public bool Match(string input)
    {
        bool match = false;
        // A character that is neither a letter nor a number and lies outside the range tested
        // below, such as a space or '!', makes the input a match without running any pattern.
        foreach (var c in input)
            if (!char.IsLetterOrDigit(c) && !char.IsNumber(c))
                if (c <= 0x4E00 || c >= 0x9FA5)
                {
                    match = true;
                    break;
                }


        // If loading yields no groups, it is retried on every call.
        if (matchs.Count <= 0)
        {
            InitBadWord();//PS:首次使用时初始化脏词
        }

        if (!match)
        {
            //如发现分组中有关键词则替换
            matchs.ForEach(x =>
            {
                try
                {
                    if (x.IsMatch(input))
                    {
                        match = true;
                        // This return leaves only the lambda for the current group; ForEach still
                        // visits the remaining groups.
                        return;
                    }
                }
                catch
                {
                    //这里需要捕获屏蔽词库可能有个别不合法词的情况，过滤器要保证系统足够健壮
                    match = false;
                }
            });
        }

        return match;
    }

    /// <summary>
    /// 特殊字符转义，避免正则匹配时造成意外
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    private string FitlerSpecialWord(string p)
    {
        var result = string.Empty;
        // Only characters in specials, currently '*', are escaped, so the word "a*b" becomes the
        // pattern "a\*b".
        Array.ForEach(specials, x => p = p.Replace(x.ToString(), "\\" + x.ToString()));
        return p;
    }

    /// <summary>
    /// 替换单词
    /// </summary>
    /// <param name="str"></param>
    /// <param name="rep"></param>
    /// <returns></returns>
    public string ReplaceBadWord(string str, char rep)
    {
        #region 如是非文字则替换
        for (int i = 0; i < str.Length; i++)
        {
            char c = str[i];
            if (!char.IsLetterOrDigit(c) && !char.IsNumber(c))
                if (c <= 0x4E00 || c >= 0x9FA5)
                {
                    // Replaces every occurrence of that character across the string, one for one,
                    // so the length is unchanged.
                    str = str.Replace(c, rep);
                }
        }
        #endregion

        if (matchs.Count <= 0)//PS:首次使用时初始化脏词
        {
            InitBadWord();
        }

        string newStr = str;
        //如发现分组中有关键词则替换
        matchs.ForEach(x =>
        {
            try
            {
                if (x.IsMatch(newStr))
                {
                    newStr = x.Replace(newStr, rep.ToString());

                    //填充长度
                    int fix = str.Length - newStr.Length;
                    // Each hit shrinks to one rep character, so "abcXYZ" with word "XYZ" and '*'
                    // becomes "abc*", fix = 6 - 4 = 2, and the result is "abc***", padded at the
                    // end rather than in place.
                    for (int i = 0; i < fix; i++)
                    {
                        //长度不足部分混淆
                        newStr += rep.ToString();
                    }
                }
            }
            catch
            {
                //这里需要捕获屏蔽词库可能有个别不合法词的情况，过滤器要保证系统足够健壮
            }
        });

        return newStr;
    }

    /// <summary>
    /// 清理关键词
    /// </summary>
    public void Clear()
    {
        // Emptying the groups lets the next LaunchBadWord, Match or ReplaceBadWord call load
        // keywords again.
        matchs.Clear();
    }


    /// <summary>
    /// 统计字体像素长度
    /// </summary>
    /// <param name="label">字体</param>
    /// <returns>长度</returns>
    public static float GetLabelWidth(UILabel label)
    {
        Font font = label.trueTypeFont;
        // Glyphs must be in the font texture at this size before GetCharacterInfo can report them.
        font.RequestCharactersInTexture(label.text, label.fontSize, FontStyle.Normal);
        CharacterInfo temp;
        float width = 0.0f;
        for (int i = 0; i < label.text.Length; i++)
        {
            font.GetCharacterInfo(label.text[i], out temp, label.fontSize);
            // advance is the horizontal step to the next glyph, so the sum is the text width in
            // pixels at the label's font size in normal style.
            width += temp.advance;
        }
        return width;
    }
}
