/*
 * Quit confirmation dialog. Refresh records whether the current mode allowed control, and input is
 * disabled once the opening animation finishes. Choosing yes quits the application. Choosing no
 * restores the saved control state and closes the panel. When the close tween completes, the panel
 * is destroyed rather than kept.
 */
using System;
using UnityEngine;

public class QuitView : APanelBase
{
    public GameObject Button_Ok;
    public GameObject Button_Cancle;

    private UILabel label_title, label_desc, label_sure, label_cancel;
    public bool ControlState;
    public QuitView()
    {
        isFilm = true;
    }

    public static QuitView Instance
    {
        get
        {
            return Singleton<QuitView>.Instance;
        }
    }


    public override void Init()
    {
        base.Init();
        Button_Ok = Control("Button_Ok");
        Button_Cancle = Control("Button_Cancle");

        label_title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        label_desc = UIUtility.GetComponent<UILabel>(Trans, "Label_Content");
        label_sure = UIUtility.GetComponent<UILabel>(Button_Ok.transform, "Label");
        label_cancel = UIUtility.GetComponent<UILabel>(Button_Cancle.transform, "Label");

        UIUtility.BindClickEvent(Button_Ok, OnClick);
        UIUtility.BindClickEvent(Button_Cancle, OnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        // Saved here, before OnOpenOverEvent sets canControl to false, so that Cancel restores the
        // earlier value instead of forcing true.
        ControlState = ModeManager.instant.currentMode.canControl;
        // Reassigned on every refresh, so each close ends in Destroy.
        OnCloseTweenDone = new Action(OnCloseDone);
        RefreshLabel();


    }

    public override void OnOpenOverEvent()
    {
        base.OnOpenOverEvent();
        ModeManager.instant.currentMode.canControl = false;
    }

    public void OnCloseDone()
    {
        Destroy();
    }


    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(Button_Ok))
        {
            // Application.Quit is ignored inside the Unity editor.
            Application.Quit();
        }
        else if (obj.Equals(Button_Cancle))
        {
            ModeManager.instant.currentMode.canControl = ControlState;
            CloseUI();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref label_title, StrUtil.GetText("确认退出"));
        UIUtility.Safe_NGUI(ref label_desc, StrUtil.GetText("确认退出游戏?"));
        UIUtility.Safe_NGUI(ref label_sure, StrUtil.GetText("是"));
        UIUtility.Safe_NGUI(ref label_cancel, StrUtil.GetText("否"));
    }
}
