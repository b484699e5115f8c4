/*
 * A notice panel whose only button, Button_sure, closes it when clicking is allowed.
 */
using UnityEngine;

/// <summary>
/// 强制布阵提示
/// </summary>
public class NewForceLayoutNotifityView : APanelBase
{
    public static NewForceLayoutNotifityView Instance { get { return Singleton<NewForceLayoutNotifityView>.Instance; } }

    public NewForceLayoutNotifityView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        // The button is found by name under the panel transform and bound once in Init.
        UIUtility.BindClickEvent(Trans, "Button_sure", OnClick);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (CanClick()) CloseUI();
    }
}
