/*
 * Shows a modal reminder with a title, a body text and a single confirm button, and runs an
 * optional callback at most once per RefreshContent. RefreshContent stores the texts, the content
 * alignment, the callback and the closeNow flag. Pressing the button closes the panel. With
 * closeNow the callback then runs at once; otherwise it runs from OnDisable when the panel goes
 * away. Each Refresh lifts the panel to depth 9999 so it draws over other panels.
 */
using UnityEngine;
using System;

[PanelAttribute(UIPanelName.ReminderView)]
public class ReminderView : APanelBase
{
    private UIPanel panel;

    private UILabel Label_Content;
    private UILabel Label_Title;
    private UILabel Label_btn;
    private GameObject Button_Ok;
    private Action OnSureCall;
    bool CloseNow;


    public ReminderView()
    {
        isFilm = true;
    }

    public static ReminderView Instance
    {
        get { return Singleton<ReminderView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        panel = Trans.GetComponent<UIPanel>();
        Label_Content = GetComponent<UILabel>("Label_Content");
        Label_Title = GetComponent<UILabel>("Label_Title");
        Button_Ok = Control("Button_Ok");
        Label_btn = UIUtility.GetComponent<UILabel>(Button_Ok.transform, "Label");

        UIUtility.BindClickEvent(Button_Ok, OnClick, true);
    }

    public override void Refresh()
    {
        base.Refresh();
        panel.depth = 9999;
        Trans.localPosition = new Vector3(0, 0, -3200);
    }


    public void RefreshContent(string title, string content, int alig = 0, Action sureCall = null, bool closeNow = false)
    {
        UIUtility.Safe_NGUI(ref Label_Title, title);
        UIUtility.Safe_NGUI(ref Label_Content, content);
        // alig -1 gives TopLeft, 0 gives Top and 1 gives TopRight; any other value leaves the
        // pivot from the previous call unchanged.
        setPivot(alig);
        OnSureCall = sureCall;
        CloseNow = closeNow;
        RefreshLabel();
    }

    private void setPivot(int alig)
    {
        if (alig == -1)
        {
            Label_Content.pivot = UIWidget.Pivot.TopLeft;
        }
        else if (alig == 0)
        {
            Label_Content.pivot = UIWidget.Pivot.Top;
        }
        else if (alig == 1)
        {
            Label_Content.pivot = UIWidget.Pivot.TopRight;
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(Button_Ok))
        {
            // Drops the depth back from 9999 before closing, so a hidden reminder no longer
            // outranks other panels.
            panel.depth = 800;
            CloseUI();
            if(CloseNow)
            {
                DoCallBack();
            }
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // When closeNow was false the click did not run the callback, so it runs here once the
        // panel is disabled.
        if (!CloseNow)
        {
            DoCallBack();
        }
    }

    private void DoCallBack()
    {
        if (OnSureCall != null)
        {
            OnSureCall();
            // Cleared after the call, so a later disable or click does not run the same callback a
            // second time.
            OnSureCall = null;
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_btn, StrUtil.GetText("确定"));
    }
}
