/*
 * Keeps four battle-report lists: defend and attack reports and their teaching-base counterparts,
 * each chosen by a type of 1 or 2. Network results replace the lists by reference. Clear empties
 * and nulls the two main lists, and the Safe_Refresh methods recreate a nulled list before
 * requesting reports of the matching type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 战报用户数据单例对象
/// </summary>
public class LogModel : Singleton<LogModel>
{

    public LogModel()
    {
        DefendLogInfoList = new List<DefenseRecordInfo>();
        AttackLogInfoList = new List<DefenseRecordInfo>();
        DefendTestLogInfoList = new List<DefenseRecordInfo>();
        AttacTestkLogInfoList = new List<DefenseRecordInfo>();

    }

    public List<DefenseRecordInfo> DefendLogInfoList { get; private set; }

    public List<DefenseRecordInfo> AttackLogInfoList { get; private set; }

    /// <summary>
    /// 教学基地战报
    /// </summary>
    public List<DefenseRecordInfo> DefendTestLogInfoList { get; private set; }

    public List<DefenseRecordInfo> AttacTestkLogInfoList { get; private set; }


    public void OnRetDefendLogList(int logType, List<DefenseRecordInfo> msgList)
    {
        if (logType == 1)
        {
            // Stores the caller's list itself; any type other than 1 or 2 is ignored.
            DefendLogInfoList = msgList;
        }
        else if (logType == 2)
        {
            AttackLogInfoList = msgList;
        }
    }

    public void UpdateTestLog(int type, List<DefenseRecordInfo> msgList)
    {
        if (type == 1)
        {
            DefendTestLogInfoList = msgList;
        }
        else if (type == 2)
        {
            AttacTestkLogInfoList = msgList;
        }
    }

    //清除战报
    public void Clear()
    {
        if(DefendLogInfoList != null)
        {
            DefendLogInfoList.Clear();
        }
        if(AttackLogInfoList != null)
        {
            AttackLogInfoList.Clear();
        }
        // The two test lists are left unchanged here.
        DefendLogInfoList = null;
        AttackLogInfoList = null;
    }

    /** 安全刷新防守战报。 */
    public void  Safe_RefreshDefendLog(Action callback)
    {
        if(DefendLogInfoList == null)
        {
            // Recreated so the list is non-null until the request's response replaces it.
            DefendLogInfoList = new List<DefenseRecordInfo>();
        }

        Singleton<NetMsgControl>.Instance.RequestGetDefenseRecordList(1, callback);
    }

    /** 安全刷新进攻战报。 */
    public void Safe_RefreshAttackLog(Action callback)
    {
        if(AttackLogInfoList == null)
        {
            AttackLogInfoList = new List<DefenseRecordInfo>();
        }

        Singleton<NetMsgControl>.Instance.RequestGetDefenseRecordList(2, callback);
    }
}
