/*
 * Runs the mail tab: a grid of MailItemUI rows, a MailRightItem detail pane, and bulk receive and
 * bulk delete buttons. Refresh clears the selection, rebuilds the grid from MailModel and sets the
 * pane's state from whether any mail exists. Clicking a row first marks it read on the server if
 * needed, then selects it and shows it in the pane. Bulk actions check MailModel's lists, ask the
 * server, and on success call LogView.RefrehLog, which reloads mail and calls Refresh here again.
 * Update passes frames to the pane while it is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 邮件item
/// </summary>
public class MailListItem : AItemBase
{
    private UIActionGridGroup<MailItemUI> Grid_Mail;
    private GameObject Button_MulDelete;
    private GameObject Button_MulReceive;
    private GameObject Button_Receive;
    private GameObject Button_Delete;
    private UIScrollView ScrollView_Mail;
    private UIActiveObj ActObj_IsNull;

    /// <summary>
    /// Its State_Self is set to 1 by Refresh when there is no mail, to 2 when there is mail, and to
    /// 0 by ShowMailInfo once a mail is shown.
    /// </summary>
    private MailRightItem _rightItem;
    /// <summary>
    /// 当前选中邮件
    /// </summary>
    private MailItemUI CurSelectMail;

    private bool isClickEmail;

    /// <summary>
    /// Welcome body text, passed through StrUtil.GetText in RefreshLabel like the other captions.
    /// </summary>
    private string text = "　　喵喵大人您好：\r\n　　为了展现一个更好的自己，我们经过一段时间的沉寂，克服了种种难题，终于和您再次相遇！祝您游戏愉快。";

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Grid_Mail = new UIActionGridGroup<MailItemUI>();
        Grid_Mail.setObj(UIUtility.Control("Grid_Mail", m_gameobj));
        Button_MulDelete = UIUtility.Control("Button_MulDelete", m_gameobj);
        Button_MulReceive = UIUtility.Control("Button_MulReceive", m_gameobj);
        ScrollView_Mail = UIUtility.GetComponent<UIScrollView>(Trans, "ScrollView_Mail");
        _rightItem = new MailRightItem();
        _rightItem.setObj(UIUtility.Control("Right", m_gameobj));
        ActObj_IsNull = UIUtility.GetComponent<UIActiveObj>(Trans, "ActObj_IsNull");

        lb_delete = UIUtility.GetComponent<UILabel>(Button_MulDelete.transform, "Label");
        lb_get = UIUtility.GetComponent<UILabel>(Button_MulReceive.transform, "Label");

        // These paths need children named 0, 1 and 2 under Right; Transform.Find returns null for
        // a missing child and the GetComponent call then throws.
        lb_0title = Trans.Find("Right/0/Label_Title").GetComponent<UILabel>();
        lb_0desc= Trans.Find("Right/0/Label_Content").GetComponent<UILabel>();
        lb_1desc= Trans.Find("Right/1/Label").GetComponent<UILabel>();
        lb_2desc= Trans.Find("Right/2/Label").GetComponent<UILabel>();

        lb_leftTip = UIUtility.GetComponent<UILabel>(ActObj_IsNull.transform,"Label");

    }
    private UILabel lb_delete;
    private UILabel lb_get;
    private UILabel lb_0title;
    private UILabel lb_0desc;
    private UILabel lb_1desc;
    private UILabel lb_2desc;

    private UILabel lb_leftTip;

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_MulDelete, OnClick);
        UIUtility.BindClickEvent(Button_MulReceive, OnClick);
        Grid_Mail.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        

    }

    public override void Refresh()
    {
        base.Refresh();
        // The old selection is cleared before rebuilding so no row keeps its highlight and
        // disabled collider.
        if (CurSelectMail != null)
        {
            CurSelectMail.IsSelect = false;
        }
        CurSelectMail = null;
        List<MailItemInfo> infoList = Singleton<MailModel>.Instance.GetMailInfoList();
        // With no mail the empty tip is shown; otherwise it is hidden and the pane waits for a
        // selection.
        if (infoList.Count == 0)
        {
            _rightItem.State_Self.Value = 1;
            ActObj_IsNull.value = true;

        }
        else
        {
            _rightItem.State_Self.Value = 2;
            ActObj_IsNull.value = false;
        }
        if (Grid_Mail != null && Grid_Mail != null)
        {
            // Each row's click callback is assigned during the grid refresh so every row routes to
            // OnClickMail.
            Grid_Mail.Refresh(infoList, (item, info) =>
            {
                item.OnClickCall = OnClickMail;
            }, null);
        }

        // The scroll view is reset after every rebuild.
        ScrollView_Mail.ResetPosition();
        RefreshLabel();
    }

    private void OnClickMail(MailItemUI item, MailItemInfo info)
    {
        if (!CanClick())
        {
            Debugger.LogWarnning("Can't click Email");
            return;
        }
        // Unread mail is shown only after the server confirms the read; the callback refreshes the
        // row from info, shows the detail, removes its red point and updates the red points on
        // LogView and the home view.
        if (!info.IsRead)
        {

			Singleton<NetMsgControl>.Instance.RequestReadMail(info.OnlyId, () =>
			{
				item.Refresh(info);
				ShowMailInfo(item, info);

				Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Email, (int)info.OnlyId);
				item.RefreshRedPt();
				LogView.Instance.RefreshRedPt();
				NewHomeView.Instance.RefreshRedPoint();
			}, null, true);
        }
        else
        {
            // Already-read mail is shown at once; its red point is removed in the model and hidden
            // on the row through ForceRef.
            item.Refresh(info);
            ShowMailInfo(item, info);
			Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Email, (int)info.OnlyId);
			item.ForceRef();
        }
    }

    private void ShowMailInfo(MailItemUI item, MailItemInfo info)
    {
        if (CurSelectMail != null)
        {
            CurSelectMail.IsSelect = false;
        }
        item.IsSelect = true;
        CurSelectMail = item;

        // Switches the pane to the state used for a shown mail before filling it.
        _rightItem.State_Self.Value = 0;

        _rightItem.Refresh(info);
    }

    public override void Update()
    {
        base.Update();
        if (_rightItem != null && _rightItem.IsActive)
        {
            _rightItem.Update();
        }
    }

    public override void OnClick(GameObject obj)
    {
        if (!CanClick())
        {
            return;
        }

        base.OnClick(obj);
        if (obj.Equals(Button_MulReceive))
        {
            // Bulk receive stops with an alert when MailModel has no mail with attachments.
            if (Singleton<MailModel>.Instance.GetAccessoryMailList().Count == 0)
            {
                DebugManager.AlertMsg("没有附件邮件可以领取", true);
                return;
            }
            Singleton<NetMsgControl>.Instance.RequestReceiveAllMailItems(() =>
            {
                LogView.Instance.RefrehLog();
            }, null, true);
        }
        else if (obj.Equals(Button_MulDelete))
        {
            // Bulk delete needs at least one read mail; if any read mail still holds attachments
            // the prompt warns about them, but both prompts confirm into the same
            // OnDeleteAllMails.
            if (Singleton<MailModel>.Instance.GetReadMailList().Count == 0)
            {
                DebugManager.AlertMsg("没有已读邮件可以删除", true);
                return;
            }

            if (Singleton<MailModel>.Instance.GetReadAndAccessoryMailList().Count > 0)
            {
                NewTipView.Instance.ShowTip(TipType.OkAndCancle,StrUtil.GetText("领取附件"),StrUtil.GetText("您有附件未领取，是否领取后删除"),OnDeleteAllMails);
            }
            else
            {
                NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("一键删除"),StrUtil.GetText("是否删除已读邮件"),OnDeleteAllMails);
            }
            
        }
    }

    /// <summary>
    /// Runs only from the confirmation's OK; on success LogView reloads mail, which refreshes this
    /// list again.
    /// </summary>
    private void OnDeleteAllMails()
    {
        Singleton<NetMsgControl>.Instance.RequestDeleteAllMail(() =>
        {
            LogView.Instance.RefrehLog();
        }, null, true);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref lb_delete,StrUtil.GetText("一键删除"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_get, StrUtil.GetText("一键领取"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_0title, StrUtil.GetText("欢迎回到艾克西德"));


        UIUtility.Safe_NGUI<UILabel>(ref lb_0desc, StrUtil.GetText(text));
        UIUtility.Safe_NGUI<UILabel>(ref lb_1desc, StrUtil.GetText("您还没有收到邮件"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_2desc, StrUtil.GetText("请选择一封邮件"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_leftTip, StrUtil.GetText("空空如也~"));

    }
}
