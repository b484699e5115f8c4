/*
 * Estimates the current server time in milliseconds from the last server time stored in UserModel
 * plus the local time elapsed since GameStartTime, and builds countdowns, elapsed-time labels and
 * calendar dates on it. The DHMS formatters split a span into day, hour, minute and second parts
 * with StrUtil unit texts and stop once two non-zero parts are written. GetTimeSpan and GetTime
 * convert between DateTime and milliseconds from the same locally converted epoch, so the month
 * helpers read calendar fields of the server estimate in the device's time zone.
 */
using UnityEngine;
using System;

public class TimeUtility
{
    #region 减少GC的时间操作

    /// <summary>
    /// 当前服务器时间
    /// </summary>
    /// <returns></returns>
    public static long LastSrvTimeNow()
    {
        // For example SrvNowTime of 1,000,000 ms and 2.5 s elapsed locally give 1,002,500;
        // fractional milliseconds are truncated by the long cast.
        TimeSpan tempTime = System.DateTime.Now.Subtract(Singleton<UserModel>.Instance.GameStartTime);

        return Singleton<UserModel>.Instance.SrvNowTime + (long)(tempTime.TotalMilliseconds);
    }

    /// <summary>
    /// 截至时间剩余转Long
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static long SrvTimeLastToLong(long endtime)
    {
        // Positive while endtime is still ahead of the estimated server time, zero or negative
        // once it is reached.
        return endtime - LastSrvTimeNow();
    }

    /// <summary>
    /// 计算到当前服务器时间
    /// </summary>
    /// <param name="startTime"></param>
    /// <returns></returns>
    public static string LastTimeToDHMS(long startTime)
    {
        return TimeUtility.TimeToDHMS(LastSrvTimeNow() - startTime);
    }

    /// <summary>
    /// 截止到服务器时间
    /// </summary>
    /// <param name="endTime"></param>
    /// <returns></returns>
    public static string EndTimeToDHMS(long endTime)
    {
        return TimeUtility.TimeToDHMS(endTime - LastSrvTimeNow());
    }

    /// <summary>
    /// 转化为时间字符串（X天X小时/X天X分/X小时X分/X分） 通用优化型
    /// </summary>
    /// <param name="timsSpan">时间</param>
    /// <returns></returns>
    public static string TimeToDHMS(long timsSpan, int type)
    {
        // Unlike the bool overload this one never writes seconds, so a span under one minute
        // returns an empty string.
        int count = 0;
        string returnValue = string.Empty;
        // Input is in milliseconds; integer division drops the sub-second part before any unit is
        // computed.
        long time = timsSpan / 1000;
        //计算得出天
        if (time / 86400 != 0)
        {
            count++;
            returnValue += (time / 86400).ToString() + StrUtil.GetText("天");
        }
        time = time % 86400;
        //计算得出小时
        if (time / 3600 != 0)
        {
            count++;
            returnValue += (time / 3600).ToString() + StrUtil.GetText("小时");
        }
        time = time % 3600;

        // A zero part does not raise count, so 1 day and 5 minutes shows both, while 1 day 2 hours
        // 5 minutes stops here as days plus hours.
        if (count >= 2)
        {
            return returnValue;
        }
        //计算得出分钟
        if (time / 60 != 0)
        {
            count++;
            returnValue += (time / 60).ToString() + StrUtil.GetText("分");
        }

        return returnValue;
    }


    /// <summary>
    /// 转化为时间字符串（X天X小时/X天X分/X小时X分/X时X秒/X分/X秒）
    /// </summary>
    /// <param name="time">时间</param>
    /// <returns></returns>
    public static string TimeToDHMS(long timsSpan, bool all = false)
    {

        int count = 0;
        string returnValue = string.Empty;
        // For example 3,725,000 ms gives 3725 s: no days, 3725/3600 = 1 hour, the remaining 125 s
        // give 2 minutes, count reaches 2 and seconds are dropped.
        long time = timsSpan / 1000;
        //计算得出天
        if (time / 86400 != 0)
        {
            count++;
            returnValue += (time / 86400).ToString() + StrUtil.GetText("天");
        }
        time = time % 86400;
        //计算得出小时
        if (time / 3600 != 0)
        {
            count++;
            returnValue += (time / 3600).ToString() + StrUtil.GetText("小时");
        }
        time = time % 3600;

        if (count >= 2)
        {
            return returnValue;
        }
        //计算得出分钟
        if (time / 60 != 0)
        {
            count++;
            // all only switches the minute unit to the longer text.
            returnValue += (time / 60).ToString() + (all ? StrUtil.GetText("分钟") : StrUtil.GetText("分"));
        }
        time = time % 60;

        // Seconds are added only when fewer than two parts exist and the remainder is non-zero; a
        // span under one second yields an empty string.
        if (count >= 2)
        {
            return returnValue;
        }
        //得出剩余秒数
        returnValue += time != 0 ? time.ToString() + StrUtil.GetText("秒") : string.Empty;

        return returnValue;
    }
    #endregion

    /// <summary>
    /// 根据DateTime转换为timeStamp
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static long GetTimeSpan(System.DateTime time)
    {
        // Same base as GetTime, so GetTime(GetTimeSpan(t)) returns t up to millisecond truncation.
        System.DateTime startTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long t = (long)(time - startTime).TotalMilliseconds;
        return t;
    }

    /// <summary>
    /// 时间戳是否过期
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static bool IsArrival(long timeStamp)
    {
        // Compares with seconds since the epoch from the device's UTC clock, so timeStamp here is
        // in seconds rather than milliseconds, and the server-time estimate is not involved.
        return (timeStamp - (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds) <= 0;
    }

    /// <summary>
    /// 时间戳转换为DateTime
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public static System.DateTime GetTime(long timeStamp)
    {
        DateTime time = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

        DateTime dtime = time.AddMilliseconds(timeStamp);

        return dtime;
    }

    /// <summary>
    /// 制定时间（小时级）距今时间 单位（ms）
    /// </summary>
    /// <param name="hours"></param>
    /// <returns></returns>
    public static long TodayLeftTime(int hours)
    {
        DateTime now = GetTime(LastSrvTimeNow());
        // The target is the given hour on the estimated server day; hours 20 at 18:30 gives
        // 5,400,000 ms, and at 21:00 gives -3,600,000.
        DateTime endTime = now.Date.AddHours(hours);
        return GetTimeSpan(endTime) - LastSrvTimeNow();
    }

    /// <summary>
    /// 今天是某月份第几天
    /// </summary>
    /// <returns></returns>
    public static int GetTodayTimeDay()
    {
      return  GetTime(LastSrvTimeNow()).Day;
    }

    /// <summary>
    /// 服务器当前时间
    /// </summary>
    /// <returns></returns>
    public static DateTime GetTodayDateTime()
    {
      return  GetTime(LastSrvTimeNow());
    }

    /// <summary>
    /// 秒数换成时间格式标注
    /// </summary>
    /// <returns></returns>
    public static string SecondIntToDateStr(int second, bool showSecond = true)
    {
        // Takes seconds rather than milliseconds and follows the same two-part rule as TimeToDHMS.
        int count = 0;
        string retStr = string.Empty;
        if (second / 86400 != 0)
        {
            count++;
            retStr += (second / 86400).ToString() + StrUtil.GetText("天");
        }
        second = second % 86400;
        //计算得出小时
        if (second / 3600 != 0)
        {
            count++;
            retStr += (second / 3600).ToString() + StrUtil.GetText("小时");
        }
        second = second % 3600;
        if (count >= 2)
        {
            return retStr;
        }
        //计算得出分钟
        if (second / 60 != 0)
        {
            count++;
            retStr += (second / 60).ToString() + StrUtil.GetText("分");
        }
        second = second % 60;
        // With showSecond false the seconds remainder is discarded even when fewer than two parts
        // were written, so 45 seconds yields an empty string.
        if (showSecond)
        {
            if (count >= 2)
            {
                return retStr;
            }
            //得出剩余秒数
            retStr += second != 0 ? second.ToString() + StrUtil.GetText("秒") : string.Empty;
        }
        return retStr;
    }
    /// <summary>
    /// 计算到当前时间
    /// </summary>
    /// <param name="starttime"></param>
    /// <returns></returns>
    public static string GetChatTime(long startTime)
    {
        return TimeUtility.ChatTimeToDHMS(LastSrvTimeNow() - startTime);
    }

    /// <summary>
    /// 转化为聊天时间字符串（X天X小时前/X天X分前/X小时X分前/X分前）
    /// </summary>
    /// <param name="time">时间</param>
    /// <returns></returns>
    public static string ChatTimeToDHMS(long timsSpan)
    {
        long time = timsSpan / 1000;
        // Any span of 60 seconds or less, including a negative span when startTime is ahead of the
        // server estimate, returns the fixed one-minute text.
        if (time <= 60)
        {
            return StrUtil.GetText("1分钟前");
        }
        int count = 0;
        string returnValue = string.Empty;
        //计算得出天
        if (time / 86400 != 0)
        {
            count++;
            returnValue += (time / 86400).ToString() + StrUtil.GetText("天");
        }
        time = time % 86400;
        //计算得出小时
        if (time / 3600 != 0)
        {
            count++;
            returnValue += (time / 3600).ToString() + StrUtil.GetText("小时");
        }
        time = time % 3600;

        // When both days and hours are present the result is returned here without the suffix text
        // appended at the end of the other path.
        if (count >= 2)
        {
            return returnValue;
        }
        //计算得出分钟
        if (time / 60 != 0)
        {
            count++;
            returnValue += (time / 60).ToString() + StrUtil.GetText("分");
        }
        time = time % 60;

        return returnValue + StrUtil.GetText("前");
    }

    /// <summary>
    /// 获取每月指定周的第一天
    /// </summary>
    /// <param name="year"></param>
    /// <param name="month"></param>
    /// <returns></returns>
    public static DateTime GetEachMonthFirstWeek(int year, int month,DayOfWeek calcWeek)
    {
        DateTime d0 = new DateTime(year, month, 1);
        return GetEachMonthFirstWeek(d0, calcWeek);
    }

    /// <summary>
    /// 获取每月指定周的第一天
    /// </summary>
    /// <param name="monthStratTime"></param>
    /// <param name="calcWeek"></param>
    /// <returns></returns>
    public static DateTime GetEachMonthFirstWeek(DateTime monthStratTime, DayOfWeek calcWeek)
    {
        // Only the year and month of the argument are used.
        DateTime d0 = new DateTime(monthStratTime.Year, monthStratTime.Month, 1);
        DayOfWeek d1 = d0.DayOfWeek;
        //每月指定周的第一天
        int m = 0;
        // Sunday is 0 in DayOfWeek, so it is counted as 7, giving weekdays numbered Monday 1 to
        // Sunday 7.
        if (calcWeek == DayOfWeek.Sunday)
        {
            // (8 - d1) % 7 is an offset that, added to that weekday number, gives a candidate day
            // of month up to 13; a month starting on Tuesday gives 6, so Sunday gives 13, reduced
            // to 6.
            m = (8 - (int)d1) % 7 + 7;
        }
        else
        {
            // For that Tuesday-start month, Monday (1) gives 7 and Wednesday (3) gives 9, reduced
            // to 2.
            m = (8 - (int)d1) % 7 + (int)calcWeek;
        }
        // The candidate never exceeds 13, so a single subtraction of 7 brings it into 1..7.
        if (m > 7)
        {
            m -= 7;
        }
        // m is a 1-based day of month, hence minus one when stepping from the first.
        d0 = d0.AddDays(m - 1);

        return d0;
    }

    /// <summary>
    /// 本月第一天
    /// </summary>
    /// <returns></returns>
    public static DateTime GetMonthFirstDay()
    {
        // Month boundaries follow the server estimate converted through GetTime, so they track the
        // device's time zone.
        DateTime dt = GetTime(LastSrvTimeNow());
        DateTime d0 = new DateTime(dt.Year, dt.Month, 1);
        return d0;
    }
    /// <summary>
    /// 本月最后一天
    /// </summary>
    /// <returns></returns>
    public static DateTime GetMonthLastDay()
    {
        DateTime d0 = GetMonthFirstDay();
        // Adding a month to the first and stepping back a day lands on the last day for any month
        // length, including leap-year February.
        DateTime d1 = d0.AddMonths(1).AddDays(-1);

        return d1;
    }

    /// <summary>
    /// 上月第一天
    /// </summary>
    /// <returns></returns>
    public static DateTime GetLastMonthFirstDay()
    {
        // Working from the first day means AddMonths never has to clamp a day number.
        DateTime dt = GetMonthFirstDay().AddMonths(-1);
        DateTime d0 = new DateTime(dt.Year, dt.Month, 1);
        return d0;
    }
    /// <summary>
    /// 上月最后一天
    /// </summary>
    /// <returns></returns>
    public static DateTime GetLastMonthLastDay()
    {
        DateTime d0 = GetLastMonthFirstDay();

        DateTime d1 = d0.AddMonths(1).AddDays(-1);

        return d1;
    }
    /// <summary>
    /// 下月第一天
    /// </summary>
    /// <returns></returns>
    public static DateTime GetNextMonthFirstDay()
    {
        DateTime dt = GetMonthFirstDay().AddMonths(1);
        DateTime d0 = new DateTime(dt.Year, dt.Month, 1);
        return d0;
    }
    /// <summary>
    /// 下月最后一天
    /// </summary>
    /// <returns></returns>
    public static DateTime GetNextMonthLastDay()
    {
        DateTime d0 = GetNextMonthFirstDay();

        DateTime d1 = d0.AddMonths(1).AddDays(-1);

        return d1;
    }
}
