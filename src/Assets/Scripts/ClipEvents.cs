/*
 * Receives animation clip events and forwards each one to the matching view or mode; the door and
 * cheer events change a mode's state only when that mode is the current one.
 */
using UnityEngine;

/// <summary>
/// 动画事件:片段结束时转给界面和模式
/// </summary>
public class ClipEvents : MonoBehaviour
{
    //解锁界面开门动画结束
    public void OnUnlockFinished()
    {
        NewUnlockView.Instance.OnUnlockFinished();
    }

    //结算界面打开动画结束
    public void Show()
    {
        NewResultView.Instance.Show();
    }

    //门打开，猫出门后等待指令
    public void OnDoorOpened()
    {
        // In any other mode the door event does nothing.
        if (ModeManager.instant.currentMode is AttackMode)
        {
            AttackMode.instant.targetState = AttackModeState.waitOrder;
        }
    }

    //猫欢呼结束，开始检测
    public void OnHappyFinished()
    {
        if (ModeManager.instant.currentMode is CheckMode)
        {
            CheckMode.instant.targetState = CheckModeState.waitOrder;
        }
    }
}
