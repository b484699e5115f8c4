/*
 * Displays one mail row in the mail grid: title, creation date, read flag, a state index and a
 * per-mail red point. setObj must run before Refresh, which stores the MailItemInfo and redraws
 * the row from it. A click on the row passes the row and its info to OnClickCall, which the owning
 * list assigns; the list then marks the row selected through IsSelect.
 */
using System;
using UnityEngine;

/// <summary>
/// 邮件控件
/// </summary>
public class MailItemUI : AItemBase
{
    public UILabel Label_Title;
    public UILabel Label_Time;
    private UIState UIState_Self;
    private UIActiveObj ActObj_IsRead;
    private UIActiveObj ActObj_Self;
    private UIActiveObj ActObj_Bk;
    private BoxCollider m_collider;

    public Action<MailItemUI, MailItemInfo> OnClickCall;

    private MailItemInfo _info;
    /// <summary>
    /// 选中状态
    /// </summary>
    public bool IsSelect
    {
        set
        {
            ActObj_Bk.value = value;
            m_collider.enabled = !value;
        }
    }

    public UnityEngine.GameObject itemRedPt;

    public override void setObj(UnityEngine.GameObject obj)
    {
        base.setObj(obj);
        Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        Label_Time = UIUtility.GetComponent<UILabel>(Trans, "Label_Time");

        ActObj_IsRead = UIUtility.GetComponent<UIActiveObj>(Trans, "ActObj_IsRead");
        ActObj_Self = obj.GetComponent<UIActiveObj>();
        UIState_Self = UIUtility.GetComponent<UIState>(Trans, "UIState_Self");
        ActObj_Bk = UIUtility.GetComponent<UIActiveObj>(Trans, "ActObj_Bk");
        itemRedPt = UIUtility.Control("RedPt", ActObj_IsRead.gameObject);
        m_collider = obj.GetComponent<BoxCollider>();
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(m_gameobj);
    }
    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        _info = data as MailItemInfo;
        // Null or non-mail data leaves the row unchanged and keeps any earlier _info.
        if (_info == null)
        {
            return;
        }
        UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText(_info.Title));
        // createtime is converted by TimeUtility and shown as year-month-day only, without the
        // time of day.
        UIUtility.Safe_NGUI(ref Label_Time, string.Format("{0:yyyy-MM-dd}", TimeUtility.GetTime(_info.DataMsg.createtime)));
        ActObj_IsRead.value = _info.IsRead;
        RefreshRedPt();
        RefreshMailStatus();
    }

    /// <summary>
    /// UIState_Self gets one of four values: type 1 uses 1 when read and 0 when unread, any other
    /// type uses 3 when read and 2 when unread.
    /// </summary>
    private void RefreshMailStatus()
    {
        if (_info.Type == 1)
        {
            UIState_Self.Value = _info.IsRead ? 1 : 0;
        }
        else
        {
            UIState_Self.Value = _info.IsRead ? 3 : 2;
        }
    }

    public override void OnClick(UnityEngine.GameObject obj)
    {
        base.OnClick(obj);
        // Clicks are forwarded only when they hit the row root and a callback has been assigned.
        if (obj.Equals(m_gameobj) && OnClickCall != null)
        {
            OnClickCall(this, _info);
        }
    }
    public void RefreshRedPt()
    {
        if (itemRedPt != null)
        {
            // The red point is looked up with the mail's OnlyId cast to int as the index.
            itemRedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.Email, (int)_info.OnlyId));
        }
    }
    /// <summary>
    /// Hides the red point without asking RedPointModel; MailListItem calls it after an
    /// already-read mail is clicked.
    /// </summary>
    public void ForceRef()
    {
        if (itemRedPt != null)
        {
            itemRedPt.SetActive(false);
        }
    }

}
