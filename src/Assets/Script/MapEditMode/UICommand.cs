using UnityEngine;
using System;

/// <summary>
/// UI执行指令
/// </summary>
public struct UICommand
{
    /// <summary>
    /// This is a struct, so each copy keeps its own command. Changes made through a copy do not
    /// reach the stored value.
    /// </summary>
    System.Action command;
    uint protity;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="cmd">命令委托</param>
    /// <param name="pro">优先等级，列表从0开始，依次增大</param>
    public UICommand(System.Action cmd, uint pro)
    {
        command = cmd;
        protity = pro;
    }
    /// <summary>
    /// 手动清空命令
    /// </summary>
    public void ClearCommand()
    {
        command = null;
    }
    /// <summary>
    /// 添加命令
    /// </summary>
    /// <param name="_cmd"></param>
    /// <param name="_protity"></param>
    public void AddCommand(System.Action _cmd, uint _protity)
    {
        // A lower number means a higher priority, and equal priority replaces. For example, with 2
        // stored, 1 replaces and 3 is rejected.
        if (_protity <= protity)
        {
            command = _cmd;
        }
        else
        {
            Debugger.LogError.Invoke("Add Cmd Fail!");
        }
    }
    /// <summary>
    /// 执行指令
    /// </summary>
    public void ExcuteCommand(bool condition)
    {
        if (condition == true && command != null)
        {
            Debugger.LogWarnning.Invoke("cmd!");
            command();
            // Cleared after running so it runs once. The stored priority is kept.
            ClearCommand();
        }
    }
}
