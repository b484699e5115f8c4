using System;
using UnityEngine;

/// <summary>
/// 排序工具
/// </summary>
public class SortUtility : Singleton<SortUtility>
{
    /// <summary>
    /// 邮箱排序 按状态 已读=> (发布时间up&gp>UI上传时间up &ro>发布时间up &dr<发布时间up &role>onwerid) 未读=> (发布时间up&gp>UI上传时间up &ro>发布时间up &dr<发布时间up &role>onwerid )
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static int SortMailDown(MailItemInfo b, MailItemInfo a)
    {
        int sub = Convert.ToInt32(b.IsRead) - Convert.ToInt32(a.IsRead);
        if (sub != 0)
        {
            return sub > 0 ? 1 : -1;
        }
        else
        {
            //发布时间up
            long sss = a.DataMsg.createtime - b.DataMsg.createtime;
            if (sss != 0)
                return sss > 0 ? 1 : -1;
        }
        return 0;
    }

    /// <summary>
    /// 按名字从小到大排 升序
    /// 与 常量_靠右 为true 升 false 降
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static int SortByNameUp(Transform a, Transform b)
    {
        int aSibling, bSibling;
        if (!int.TryParse(a.name, out aSibling))/* 如果不能转入相当有name为非数字*/
            return -1;
        if (!int.TryParse(b.name, out bSibling))
            return 1;

        if (aSibling.Equals(bSibling))
            return 0;

        return aSibling > bSibling ? 1 : -1;
    }
}
