/*
 * Warns a guest-mode player about possible data loss and lets them continue or cancel, through a
 * shared singleton panel. Init fetches the buttons and labels and binds clicks, RefrshContent
 * stores optional callbacks and fills the text via RefreshLabel, and OnClick sends each press to
 * the sure or cancel handler. Each handler runs its callback at most once and then closes the
 * panel.
 */
using UnityEngine;
using System;

public class LoginTipsView : APanelBase
{
    public static LoginTipsView Instance
    {
        get { return Singleton<LoginTipsView>.Instance; }
    }

    public LoginTipsView()
    {
        isFilm = true;
    }

    GameObject Button_sure;
    GameObject Button_cancel;

    Action sureCall;
    Action cancelCall;

    /// <summary>
    /// Body text handed to StrUtil.GetText in RefreshLabel and shown in the label_tips label.
    /// </summary>
    string desc = "亲爱的玩家，你好：\n       " +
        "您正在使用【游客模式】进行游戏,【游客模式】模式下的所有玩家数据存在丢失的风险。因此造成的损失，我们将不承担任何责任。\n       " +
      "为了保障您的虚拟财产安全,以及让您获得更完善的游戏体验,我们建议您使用其他登录方式！";

    UILabel label_title;
    UILabel label_desc;

    UILabel label_login;
    UILabel label_ccancel;
    public override void Init()
    {
        base.Init();

        Button_sure = Control("Button_sure");
        Button_cancel = Control("Button_cancel");

        label_title = UIUtility.GetComponent<UILabel>(Trans, "label_title");
        // label_desc is bound to the label_tips child, the one that shows desc.
        label_desc = UIUtility.GetComponent<UILabel>(Trans, "label_tips");

      
        label_login= UIUtility.GetComponent<UILabel>(Button_sure.transform, "Label_sure");
        
        label_ccancel = UIUtility.GetComponent<UILabel>(Button_cancel.transform, "Label_cancel");

        UIUtility.BindClickEvent(Button_sure, OnClick, true);
        UIUtility.BindClickEvent(Button_cancel, OnClick, true);
    }

    public void RefrshContent(Action sure = null,Action cancel = null)
    {
        sureCall = sure;
        cancelCall = cancel;
        RefreshLabel();
    }

    public void OnSureClick()
    {
        if (sureCall != null)
        {
            sureCall();
            // Clearing the callback means a second press before a new RefrshContent only closes
            // the panel.
            sureCall = null;
        }
        // CloseUI runs whether or not a callback was set.
        CloseUI();
    }

    public void OnCancelClick()
    {
        if (cancelCall != null)
        {
            cancelCall();
            cancelCall = null;
        }
        CloseUI();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // base.OnClick sees every press; only presses passing CanClick reach the sure and cancel
        // handlers.
        if (!CanClick()) return;

        if (obj.Equals(Button_sure))
        {
            OnSureClick();
        }
        else if(obj.Equals(Button_cancel))
        {
            OnCancelClick();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref label_title, StrUtil.GetText("游客登录提醒"));
        UIUtility.Safe_NGUI(ref label_desc, StrUtil.GetText(desc));
        UIUtility.Safe_NGUI(ref label_login, StrUtil.GetText("继续登录"));
        UIUtility.Safe_NGUI(ref label_ccancel, StrUtil.GetText("取消"));
    }
}
