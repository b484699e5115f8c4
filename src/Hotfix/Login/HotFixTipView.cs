/*
 * Shows a two-button update prompt reached through a shared singleton instance. Init looks up the
 * buttons and labels once, RefreshContent stores the confirm and cancel callbacks and fills the
 * localized text, and OnClick routes a press to the matching callback before closing the panel.
 * The stored callbacks are kept after a press until the next RefreshContent replaces them.
 */
using UnityEngine;

/// <summary>
/// 弹窗
/// </summary>
public class HotFixTipView : APanelBase
{

    public static HotFixTipView Instance {
        get { return Singleton<HotFixTipView>.Instance; }
    }

    public HotFixTipView()
    {
        isFilm = true;
    }

    #region 控件

    UILabel title;

    UILabel tips;

    UILabel lb_sure;

    UILabel lb_cancel;

    GameObject btn_sure;

    GameObject btn_cancel;

    System.Action SureAct,CancelAct;
    #endregion

    public override void Init ()
    {
        base.Init ();
        // The returned button objects are kept so OnClick can tell which one was pressed by
        // comparing against them.
        btn_sure = UIUtility.BindClickEvent (Trans, "Button_sure", OnClick, true);
        btn_cancel = UIUtility.BindClickEvent (Trans, "Button_cancel", OnClick, true);
        tips = GetComponent<UILabel>("label_tips");
        title = GetComponent<UILabel>("label_title");
        lb_sure = UIUtility.GetComponent<UILabel> (btn_sure.transform, "Label_sure");
        lb_cancel = UIUtility.GetComponent<UILabel> (btn_cancel.transform, "Label_cancel");
    }

    public void RefreshContent(string size,System.Action sure,System.Action cancel)
    {
        SureAct = sure;
        CancelAct = cancel;
        UIUtility.Safe_NGUI(ref title,StrUtil.GetText("检测更新"));
        // size fills the {0} slot, so a caller passing "5MB" sees that text inside the update
        // question.
        UIUtility.Safe_NGUI (ref tips, StrUtil.GetText("当前检测到{0}内容更新，现在更新吗？",size));
        UIUtility.Safe_NGUI (ref lb_sure, StrUtil.GetText ("下载"));
        UIUtility.Safe_NGUI (ref lb_cancel, StrUtil.GetText ("取消"));
    }

    void OnCancelClick()
    {
        // The panel closes only when a cancel callback was supplied; with a null callback the
        // press does nothing.
        if (CancelAct != null) {
            CancelAct();
            CloseUI ();
        }
    }

    void OnSureClick()
    {
        if (SureAct != null) {
            SureAct ();
            CloseUI ();
        }
    }

    public override void OnClick (GameObject obj)
    {
        base.OnClick (obj);
        // base.OnClick runs before the CanClick gate, so it sees every press, even ones this panel
        // then ignores.
        if (!CanClick ()) {
            return;
        }
        if (obj.Equals (btn_sure)) {
            OnSureClick ();
        } else if (obj.Equals (btn_cancel)) {
            OnCancelClick ();
        }
    }
}
