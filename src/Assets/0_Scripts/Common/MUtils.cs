/*
 * Static helper methods for a Unity client, grouped by task: an in-place quicksort, piecewise
 * interpolation and XZ-plane rotations, parsing vectors and integer lists from text, formatting
 * durations and millisecond epoch times, width-aware string truncation, Base64 and MD5 strings,
 * network checks and hiding transforms by moving them. Most helpers are independent. SetActive and
 * IsActive must be used together because both rely on the same position offset. The static fields
 * keep state between calls: the lazily created random generator, the last timestamp used by
 * PrintTimeSpend, and the reconnect settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;
using System.Text.RegularExpressions;


public static class MUtils
{
    public static bool isReconnect = false;
    public static EReconnectType reconnectType = EReconnectType.ReconnectWithLoginUI;

    /// <summary>
    /// Holds the realtimeSinceStartup value from the previous PrintTimeSpend call; zero means no
    /// call has been made yet.
    /// </summary>
    static float lastTime = 0f;
    static float deltaTime = 0f;
    /// <summary>
    /// The first call only records a start time. Later calls log the seconds since the previous
    /// call, but only when more than 10 ms have passed, and then restart the timer.
    /// </summary>
    public static void PrintTimeSpend(string msg)
    {
        if (lastTime != 0)
        {
            deltaTime = Time.realtimeSinceStartup - lastTime;
            if (deltaTime > 0.01)
            {
                Debug.Log(msg + " TimeSpend:" + deltaTime);
            }
        }
        lastTime = Time.realtimeSinceStartup;
    }



    public static Camera _uiCamera = null;
    /// <summary>
    /// Created on the first GetRandomInt call and reused after that.
    /// </summary>
    static System.Random rand = null;


    ///快速排序
    public static void QuickSort<T>(List<T> array, int left, int right) where T : IComparable
    {
        // Bounds are inclusive, so a whole list is sorted with QuickSort(list, 0, list.Count - 1).
        // Ranges with one element or none are left unchanged.
        if (left < right)
        {
            int middle = GetMiddleFroQuickSort<T>(array, left, right);
            QuickSort<T>(array, left, middle - 1);
            QuickSort<T>(array, middle + 1, right);
        }
    }

    /// <summary>
    /// Partitions array[left..right] around its first element. The pivot value is held in temp
    /// while the two scans move smaller items to its left and larger items to its right. The index
    /// returned is the pivot's final slot. An item equal to the pivot stops both scans.
    /// </summary>
    public static int GetMiddleFroQuickSort<T>(List<T> array, int left, int right) where T : IComparable
    {
        T temp = array[left];
        while (left < right)
        {
            while (left < right && temp.CompareTo(array[right]) < 0)
            {
                right--;
            }
            if (left < right)
            {
                array[left] = array[right];
                left++;
            }
            while (left < right && temp.CompareTo(array[left]) > 0)
            {
                left++;
            }
            if (left < right)
            {
                array[right] = array[left];
                right--;
            }
            // The pivot is written back into the current hole on every pass, so the slot at left
            // holds temp whenever the loop ends.
            array[left] = temp;
        }
        return left;
    }

    /// <summary>
    /// SetActive hides an object by adding this amount to its local x. IsActive treats any x at or
    /// above the baseline as hidden, so shown objects must stay below it.
    /// </summary>
    public const float ACTIVE_DISTANCE = 20000.0f;
    public const float ACTIVE_BASELINE = 10000.0f;

    public static Camera GetUICamera()
    {
        if (_uiCamera == null)
        {
        }

        return _uiCamera;
    }

    public static int GetRandomInt(int min, int max)
    {
        if (rand == null)
        {
            // The seed is the current second (0 to 59), and it is set only once. Next excludes
            // max, so GetRandomInt(0, 3) returns 0, 1 or 2.
            rand = new System.Random(DateTime.Now.Second);
        }
        return rand.Next(min, max);
    }

    /// <summary>
    /// Piecewise-linear lookup that assumes xArray is in ascending order and both arrays have the
    /// same length. Values outside the range are clamped to the end y values. For example, xArray
    /// {0,10}, yArray {0,100} and x=2.5 give 25.
    /// </summary>
    public static float Lerp(float x, float[] xArray, float[] yArray)
    {
        if (x <= xArray[0])
            return yArray[0];
        if (x >= xArray[xArray.Length - 1])
            return yArray[yArray.Length - 1];

        for (int i = 0; i < xArray.Length - 1; i++)
        {
            if (xArray[i] <= x && x <= xArray[i + 1])
            {
                float deltaX = xArray[i + 1] - xArray[i];
                // Two equal x points would make the division by zero, so a zero-width segment
                // returns its left y value instead.
                float deltaL = deltaX <= Mathf.Epsilon ? 0.0f : (x - xArray[i]) / deltaX;
                return Mathf.Lerp(yArray[i], yArray[i + 1], deltaL);
            }
        }
        return yArray[0];
    }

    /// <summary>
    /// Returns the turn from `from` to `to` in the XZ plane as a value in [0,360). Vector3.Angle
    /// gives at most 180, so the sign of the dot product with the perpendicular chooses the side.
    /// For example, from (0,0,1) to (1,0,0): angle 90, crossV (-1,0,0), dot -1, result 270.
    /// </summary>
    public static float RotationAngleByAxisY(Vector3 from, Vector3 to)
    {
        float angle = Vector3.Angle(from, to);

        Vector3 crossV = new Vector3(-(from.z), 0, (from.x));

        if (Vector3.Dot(to, crossV) < 0)
        {
            angle = 360f - angle;
        }

        return angle;
    }

    /// <summary>
    /// 对空间坐标进行逆时针旋转
    /// </summary>
    /// <param name="origin"></param>
    /// <param name="rotationAngle"></param>
    /// <returns></returns>
    public static Vector3 RotateCounterClockwise(Vector3 origin, float rotationAngle)
    {
        float rotateAngleR = rotationAngle * Mathf.PI / 180f;
        float sin = Mathf.Sin(rotateAngleR);
        float cos = Mathf.Cos(rotateAngleR);

        // This is the standard 2D rotation applied to (x,z), and y is not changed. For example,
        // (1,0,0) rotated by 90 becomes (0,0,1).
        float x1 = origin.x * cos - origin.z * sin;
        float z1 = origin.z * cos + origin.x * sin;

        origin.x = x1;
        origin.z = z1;

        return origin;
    }

    public static Vector3 GetVector3FromCombStr(string combStr)
    {
        Vector3 pos = Vector3.zero;
        // Removes spaces and parentheses and turns full-width commas into commas, so "(1, 2，3)"
        // becomes "1,2,3". Fewer than three parts throws.
        string data = combStr.Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace("，", ",");
        char[] separator = { ',' };
        string[] tempStrArray = data.Split(separator);
        pos.x = float.Parse(tempStrArray[0]);
        pos.y = float.Parse(tempStrArray[1]);
        pos.z = float.Parse(tempStrArray[2]);
        return pos;
    }
    public static Vector2 GetVector2FromCombStr(string combStr)
    {
        Vector2 pos = Vector2.zero;
        // A null or empty string returns Vector2.zero. Full-width parentheses are also removed
        // here.
        if (combStr != null && combStr != string.Empty)
        {
            string data = combStr.Replace("）", string.Empty).Replace("（", string.Empty).Replace(" ", string.Empty).Replace("(", string.Empty)
                .Replace(")", string.Empty).Replace("，", ",").Replace(" ", string.Empty);
            char[] separator = { ',' };
            string[] tempStrArray = data.Split(separator);
            pos.x = float.Parse(tempStrArray[0]);
            pos.y = float.Parse(tempStrArray[1]);
        }
        return pos;
    }

    public static string GetTimeString(float t)
    {
        // The fraction is dropped before splitting. For example, 3725.9 becomes 3725, which is 1
        // h, 2 min and 5 s, giving "01:02:05". Hours are not wrapped, so 100 or more print with
        // extra digits.
        int seconds = (int)t;
        int hours = seconds / (3600);
        int minutes = (seconds - hours * 3600) / 60;

        string timeStr = hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + (seconds % 60).ToString("D2");
        return timeStr;
    }

    public static string GetMinuteSecondString(float t)
    {
        int seconds = (int)t;
        int minutes = seconds / 60;
        int minSeconds = seconds % 60;
        string timeStr = minutes.ToString("D2") + ":" + minSeconds.ToString("D2");
        return timeStr;
    }

    /// <summary>
    /// javaTime is milliseconds since 1970-01-01, and one millisecond is 10000 ticks. Epoch
    /// midnight has Unspecified kind, so ToLocalTime treats it as UTC and shifts it to local time.
    /// The result is therefore local wall-clock time, for example 0 becomes 08:00 at UTC+8.
    /// </summary>
    public static DateTime GetDateTimeByJAVALong(long javaTime)
    {
        var start = new DateTime(1970, 1, 1);
        var utTimeZone = start.ToLocalTime();
        var ticks = utTimeZone.Ticks;
        var time = (10000L * javaTime) + ticks; // 客户端需要加 默认时区 
        var date = new DateTime(time);
        return date;
    }
    public static string GetPercentString(int up, float under)
    {
        // The quotient is not multiplied by 100: 1 and 4f give "0.25%".
        return string.Format("{0:N2}", up / under) + "%";
    }
    public static string GetPercentString(float up, float under)
    {
        return string.Format("{0:N2}", up / under) + "%";
    }
    public static string GetPercentString(float up)
    {
        // up is divided by 100 and shown with one decimal, so 5000 gives "50.0%". The N format
        // adds group separators for large values.
        return string.Format("{0:N1}", up / 100f) + "%";
    }
    public static void SetAllChildLayer(Transform parent, int layer)
    {
        parent.gameObject.layer = layer;
        // Recursion covers every descendant, not only direct children.
        foreach (Transform child in parent)
        {
            SetAllChildLayer(child, layer);
        }
    }
    public static void TraverseGameObjectTree(GameObject root, Action<GameObject> visitFunc)
    {
        // A null visitor does nothing at any level, but the tree is still walked.
        if (visitFunc != null)
        {
            visitFunc(root);
        }
        foreach (Transform child in root.transform)
        {
            TraverseGameObjectTree(child.gameObject, visitFunc);
        }
    }

    public static void Shuffle<T>(List<T> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Each position swaps with any index in the whole list, including itself.
            // UnityEngine.Random is used here, not the rand field.
            int rdIndex = UnityEngine.Random.Range(0, list.Count);
            T temp = list[i];
            list[i] = list[rdIndex];
            list[rdIndex] = temp;
        }

    }

    public static T GetComponentInChildren<T>(GameObject parent) where T : UnityEngine.Component
    {
        // Only direct children are checked, in index order, and the parent itself is skipped. The
        // first match wins.
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            Transform child = parent.transform.GetChild(i);
            T component = child.gameObject.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }

    //base64编码
    public static string EncodeBase64(Encoding encode, string source)
    {
        byte[] bytes = encode.GetBytes(source);
        try
        {
            // On conversion failure the original text is returned unchanged.
            return Convert.ToBase64String(bytes);
        }
        catch
        {
            return source;
        }
    }

    public static string EncodeBase64(string source)
    {
        return EncodeBase64(Encoding.UTF8, source);
    }

    /// 编码 解码
    //base64解码
    public static string DecodeBase64(Encoding encode, string result)
    {
        string decode = string.Empty;
        // Decoding runs before the try, so only a failure in GetString falls back to returning the
        // input.
        byte[] bytes = Convert.FromBase64String(result);
        try
        {
            decode = encode.GetString(bytes);
        }
        catch
        {
            decode = result;
        }
        return decode;
    }

    public static string DecodeBase64(string result)
    {
        return DecodeBase64(Encoding.UTF8, result);
    }

    /// <summary>
    /// wifi连接
    /// </summary>
    /// <returns></returns>
    public static bool HaveWifi()
    {
        // ReachableViaLocalAreaNetwork covers any local link, not just Wi-Fi.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 网络可用
    /// </summary>
    /// <returns></returns>
    public static bool HaveNetwork()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 显示/隐藏物体
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="bActive"></param>
    public static void SetActive(Transform trans, bool bActive)
    {
        if (bActive)
        {
            // Each branch checks the current state first, so repeated calls do not move the object
            // further. The message is sent only when the state really changes. For example, x=0
            // hidden becomes 20000, which is at least 10000 and so hidden, and showing it returns
            // it to 0.
            if (!IsActive(trans))
            {
                Vector3 tempVec3 = trans.localPosition;
                tempVec3.x -= ACTIVE_DISTANCE;
                trans.localPosition = tempVec3;
                trans.SendMessage("OnFastShow", SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            if (IsActive(trans))
            {
                Vector3 tempVec3 = trans.localPosition;
                tempVec3.x += ACTIVE_DISTANCE;
                trans.localPosition = tempVec3;
                trans.SendMessage("OnFastHide", SendMessageOptions.DontRequireReceiver);
            }
        }

    }

    public static bool IsActive(Transform trans)
    {
        return trans.localPosition.x < ACTIVE_BASELINE;
    }

    public static string GetTimeStringByJAVALong(long javaTime, string format = "yyyy/MM/dd HH:mm:ss")
    {
        var start = new DateTime(1970, 1, 1);
        // Uses the same local-time conversion as GetDateTimeByJAVALong, then formats with the
        // given pattern.
        var utTimeZone = start.ToLocalTime();
        var ticks = utTimeZone.Ticks;
        var time = 10000L * javaTime + ticks;// 客户端需要加 默认时区 
        var date = new DateTime(time);

        string timeStr = string.Empty;
        timeStr = string.Format("{0:" + format + "}", date);
        return timeStr;
    }

    public static string GetTimeStringByCSHARP(DateTime time)
    {
        string timeStr = time.ToString("yyyy/MM/dd HH:mm:ss");
        return timeStr;
    }

    public static string GetHourMinSecond(int seconds)
    {
        // Wraps at one day first, so 90061 becomes 3661, giving "01:01:01".
        seconds %= 60 * 60 * 24;
        int hours = seconds / (3600);
        seconds %= 3600;
        int minutes = seconds / 60;
        int minSeconds = seconds % 60;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, minSeconds);
    }

    /// <summary>
    /// t is milliseconds here. For example, 3723000 gives "01:02:03". Hours do not wrap.
    /// </summary>
    public static string GetHourMinuteSecondString(long t)
    {
        long hours = t / 3600000;
        long minutes = (t % 3600000) / 60000;
        long seconds = (t % 60000) / 1000;
        return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
    }

    public static string GetMinuteSecondString(long t)
    {

        long minutes = t / 60000;
        long seconds = (t % 60000) / 1000;
        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    /// <summary>
    /// cdTime is milliseconds and lastUpdateTime is Unity Time.time seconds. The caller keeps both
    /// between frames. lastUpdateTime is updated even when the cooldown is already zero, so a later
    /// cooldown starts counting from this call.
    /// </summary>
    public static void UpdateCDTime(ref long cdTime, ref float lastUpdateTime)
    {
        float curTime = UnityEngine.Time.time;
        if (cdTime > 0)
        {
            cdTime -= (long)((curTime - lastUpdateTime) * 1000);
            if (cdTime < 0)
            {
                cdTime = 0;
            }
        }
        lastUpdateTime = curTime;
    }

    public static long GetTimeStamp()
    {
        // Seconds since the Unix epoch in UTC. Convert.ToInt64 rounds the fractional seconds to
        // the nearest value rather than cutting them off.
        return Convert.ToInt64(System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
    }

    public static string GetMd5Str(string ConvertString)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // Only hash bytes 4 to 11 are kept. After the dashes are removed this gives 16 uppercase
        // hex characters. The text is encoded with Encoding.Default, not UTF-8.
        string t2 = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(ConvertString)), 4, 8);
        t2 = t2.Replace("-", string.Empty);
        return t2;
    }

    public static string Get16Md5Str(string ConvertString)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // The same 16 characters as GetMd5Str, but in lowercase.
        string t2 = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(ConvertString)), 4, 8);
        t2 = t2.Replace("-", string.Empty);
        t2 = t2.ToLower();
        return t2;
    }

    private static string Get32Md5Str(string str)
    {
        string instr = str;
        string outstr = string.Empty;

        MD5 md5 = MD5.Create();

        byte[] bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(instr));
        for (int i = 0; i < bytes.Length; i++)
        {
            // Each byte is written with "X", which adds no leading zero.
            outstr += bytes[i].ToString("X");
        }

        return outstr;
    }

    /// <summary>
    /// 电话
    /// </summary>
    /// <param name="str_handset"></param>
    /// <returns></returns>
    public static bool IsTelePhone(string str_handset)
    {
        // Requires exactly 11 characters: a leading 1 followed by ten digits.
        return !string.IsNullOrEmpty(str_handset) && str_handset.Length == 11 && Regex.IsMatch(str_handset, @"^[1]+\d{10}");
    }

    /// <summary>
    /// 数字
    /// </summary>
    /// <param name="str_number"></param>
    /// <returns></returns>
    public static bool IsNumber(string str_number)
    {
        // The * allows zero digits, so an empty string matches.
        return Regex.IsMatch(str_number, @"^[0-9]*$");
    }

    public static bool IsChinese(string str)
    {
        // There is no ^ anchor, so this only checks that the string ends with one or more
        // characters in the U+4E00 to U+9FA5 range.
        return Regex.IsMatch(str, @"[\u4e00-\u9fa5]+$");
    }

    public static int PraseInt(string str, int defValue)
    {
        try
        {
            // Convert.ToInt32 returns 0 for null, so defValue is used only for bad format or
            // overflow, and those are logged.
            return Convert.ToInt32(str);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
            return defValue;
        }
    }

    public static int GetCharactorCount(string str)
    {
        int result = 0;
        for (int i = 0; i < str.Length; i++)
        {
            // Characters below 255 count as width 1 and all others as width 2. For example, "a中"
            // gives 3.
            if (str[i] < 255)
            {
                result += 1;
            }
            else
            {
                result += 2;
            }
        }
        return result;
    }


    /// <summary>
    /// Cuts before the first character that pushes the width past the limit. The suffix is not
    /// counted. For example, "ab中d" with max 3 gives "ab" plus the suffix.
    /// </summary>
    public static string TruncateString(string orgText, int maxCharactorCount, string suffix)
    {
        int theCount = 0;

        for (int i = 0; i < orgText.Length; i++)
        {
            if (orgText[i] < 255)
            {
                theCount += 1;
            }
            else
            {
                theCount += 2;
            }
            if (theCount > maxCharactorCount)
            {
                return orgText.Substring(0, i) + suffix;
            }
        }

        return orgText;
    }

    public static string AddStringIfCharLess(string orgText, int maxCharactorCount, string suffix)
    {
        int theCount = 0;

        for (int i = 0; i < orgText.Length; i++)
        {
            if (orgText[i] < 255)
            {
                theCount += 1;
            }
            else
            {
                theCount += 2;
            }
            if (theCount > maxCharactorCount)
            {
                return orgText.Substring(0, i) + suffix;
            }
        }
        string text = orgText;
        // Appends the suffix once for each missing width unit. For example, "ab" with max 4 gets
        // the suffix twice.
        for (int j = theCount; j < maxCharactorCount; j++)
        {
            text += suffix;
        }
        return text;
    }

    /// <summary>
    /// 从字符串中解析int数组
    /// </summary>
    public static List<int> GetIntArrayInString(string str, char separator)
    {
        List<int> array = new List<int>();
        if (string.IsNullOrEmpty(str))
            return array;
        string[] strArr = str.Split(separator);
        for (int i = 0; i < strArr.Length; i++)
        {
            // An entry that does not parse is logged and skipped, so the list can be shorter than
            // the number of parts. SplitToIntList keeps those positions and stores 0 instead.
            try
            {
                array.Add(Convert.ToInt32(strArr[i]));
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }
        return array;
    }

    public static string UrlEncode(string str)
    {
        // Percent-encodes reserved characters. A space becomes %20.
        string strResult = System.Uri.EscapeDataString(str);
        return strResult;
    }

    /// <summary>
    /// 拼接时间函数，保证时间的格式为'XX'
    /// </summary>
    /// <param name="dateTime"></param>
    /// <returns></returns>
    public static DateTime ChangeTime(this DateTime dateTime, int hours, int minutes, int seconds, int milliseconds)
    {
        // Keeps the date and Kind and replaces the time. Values out of range throw.
        return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, hours, minutes, seconds, milliseconds, dateTime.Kind);
    }

    /// <summary>
    /// 拆分
    /// </summary>
    public static List<int> SplitToIntList(this string strTemp, params char[] separator)
    {
        List<int> listTemp = new List<int>();
        if (string.IsNullOrEmpty(strTemp))
        {
            return listTemp;
        }
        string[] strList = strTemp.Split(separator);
        for (int i = 0; i < strList.Length; i++)
        {
            int value = 0;
            // A failed parse leaves value at 0, so every part adds one entry. For example, "3,x,5"
            // gives {3,0,5}.
            int.TryParse(strList[i], out value);
            listTemp.Add(value);
        }
        return listTemp;
    }

    public static string GetPetAdvanceSpriteName(int order)
    {
        string str = string.Empty;
        // Pads single digits: 5 gives "grade_05" and 12 gives "grade_12".
        if (order < 10)
            str = "grade_0" + order;
        else
            str = "grade_" + order;
        return str;
    }

    public static bool ShowGCMessageError(int feedback)
    {
        return false;
    }
}
