/*
 * Keeps one cached mode object per ModeType and switches between them. ChangeMode pauses, clears
 * and hides the current mode. It then reuses or creates the target mode, activates it, gives it
 * control, and resets its state machine and parameters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 模式管理
/// </summary>
public class ModeManager
{
    public static readonly ModeManager instant = new ModeManager();

    public ModeBase currentMode;
    public ModeType ToMode;
    public bool CatCanMove;

    private readonly Dictionary<ModeType, ModeBase> modes = new Dictionary<ModeType, ModeBase>();

    public void ChangeMode(ModeType type)
    {
        ToMode = type;
        if (currentMode != null)
        {
            //离开的模式立即停止(切换可能发生在它的Update中)
            currentMode.pause = true;
            currentMode.DeleteAllEntity();
            currentMode.gameObject.SetActive(false);
        }
        ModeBase mode;
        // A cached mode whose Unity object was destroyed compares equal to null and is recreated.
        if (!modes.TryGetValue(type, out mode) || mode == null)
        {
            string name = ModeTypeDefine.modeTypeDefineDic[type];
            // The name from ModeTypeDefine names both the new GameObject and the component type
            // found by Type.GetType.
            mode = (ModeBase)new GameObject(name).AddComponent(Type.GetType(name));
            modes[type] = mode;
        }
        // The mode is active and current before FSMinit, so its initialization already sees it as
        // the current mode.
        mode.gameObject.SetActive(true);
        currentMode = mode;
        mode.canControl = true;
        mode.FSMinit();
        mode.ResetParam();
    }
}
