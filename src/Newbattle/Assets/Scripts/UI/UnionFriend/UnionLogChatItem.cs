/********************************************************************
	created:	2015/7/25 17:09:39
	filename: 	UnionLogChatItem.cs
	purpose:	公会log中的聊天数据item
*********************************************************************/
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Loop-list row for one guild chat message. It has two layouts, one for the local user and one for
/// everyone else, chosen by comparing the sender id with the logged-in user.
/// </summary>
[FullSave]
public class UnionLogChatItem : LoopItemBase
{
    private GameObject other;
    private GameObject my;
    private UIWidget itemWid;

    private UITexture other_icon;
    private GameObject other_bg;
    private UILabel other_name;
    private UILabel other_time;
    private UILabel other_desc;
    private UITable other_table;

    private UITexture my_icon;
    private GameObject my_bg;
    private UILabel my_name;
    private UILabel my_time;
    private UILabel my_desc;
    private UITable my_table;

    /// <summary>
    /// Message shown by this row; Update reads its time to refresh the relative time label.
    /// </summary>
    ChatInfo itemInfo;
    bool isMyChat;

    /// <summary>
    /// Widest a message label may grow, read once in setObj from constant table entry 91.
    /// </summary>
    int Width;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        itemWid = Trans.GetComponent<UIWidget>();
        other = UIUtility.Control("other", m_gameobj);
        my = UIUtility.Control("my", m_gameobj);

        other_bg = UIUtility.Control("other_bg", m_gameobj);
        other_icon = UIUtility.GetComponent<UITexture>(Trans, "other_icon");
        other_name = UIUtility.GetComponent<UILabel>(Trans, "other_name");
        other_time = UIUtility.GetComponent<UILabel>(Trans, "other_time");
        other_desc = UIUtility.GetComponent<UILabel>(Trans, "other_state");
        other_table = UIUtility.GetComponent<UITable>(Trans, "other_table");

        my_bg = UIUtility.Control("my_bg", m_gameobj);
        my_icon = UIUtility.GetComponent<UITexture>(Trans, "my_icon");
        my_name = UIUtility.GetComponent<UILabel>(Trans, "my_name");
        my_time = UIUtility.GetComponent<UILabel>(Trans, "my_time");
        my_desc = UIUtility.GetComponent<UILabel>(Trans, "my_state");
        my_table = UIUtility.GetComponent<UITable>(Trans, "my_table");

        Width = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(91, true).value);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);

        itemInfo = data as ChatInfo;

        // Sender id 0 marks a system message. The name is overwritten on the ChatInfo object
        // itself, so the coloured system name stays in the shared data.
        if (itemInfo.id == 0)
        {
            itemInfo.name = "[00D5FFFF]" + StrUtil.GetText("系统消息") + "[-]";
        }

        isMyChat = itemInfo.id == Singleton<UserModel>.Instance.UserId;

        if (isMyChat)
        {
            setMyChat();
        }
        else
        {
            setOtherChat();
        }

        // The avatar is loaded into whichever layout's texture will be visible.
        UITexture icon = isMyChat ? my_icon : other_icon;
        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref icon, itemInfo.pic, itemInfo.id);

        other.SetActive(!isMyChat);
        my.SetActive(isMyChat);
    }

    void setMyChat()
    {
        UIUtility.Safe_NGUI<UILabel>(ref my_name, itemInfo.name);
        UIUtility.Safe_NGUI<UILabel>(ref my_time, TimeUtility.GetChatTime(itemInfo.time));
        UIUtility.Safe_NGUI<UILabel>(ref my_desc, itemInfo.msg);

        // A label wider than Width gets its overflowWidth capped at Width. For example, with Width
        // 400, a 520-wide label is limited to 400.
        if (my_desc.width > Width)
        {
            my_desc.overflowWidth = Width;
        }

        // Anchoring the row's bottom 54 units below the message label makes the row height follow
        // the text; the collider is resized to match so the whole row stays clickable.
        widget.bottomAnchor.Set(my_desc.transform, 0, -54);
        widget.ResetAndUpdateAnchors();
        widget.ResizeCollider();

        // The tables are repositioned 0.2 seconds later through the Reposition coroutine rather
        // than immediately.
        DataManager.instant.DelayFuncHandle(Reposition, 0.2f, DoReposition);

    }

    void setOtherChat()
    {
        UIUtility.Safe_NGUI<UILabel>(ref other_name, itemInfo.name);
        UIUtility.Safe_NGUI<UILabel>(ref other_time, TimeUtility.GetChatTime(itemInfo.time));
        UIUtility.Safe_NGUI<UILabel>(ref other_desc, itemInfo.msg);

        if (other_desc.width > Width)
        {
            other_desc.overflowWidth = Width;
        }

        widget.bottomAnchor.Set(other_desc.transform, 0, -54);
        widget.ResetAndUpdateAnchors();
        widget.ResizeCollider();

        DataManager.instant.DelayFuncHandle(Reposition, 0.2f, DoReposition);

    }

    /// <summary>
    /// Waits the given time, then runs callBack; callBack must not be null.
    /// </summary>
    IEnumerator Reposition(float time, Action callBack)
    {
        yield return new WaitForSeconds(time);
        callBack();
    }

    void DoReposition()
    {
        my_table.Reposition();
        other_table.Reposition();
    }

    /// <summary>
    /// Clears a row before it is reused: both layouts hidden, texts emptied and the bottom anchor
    /// detached so the row no longer follows the old label.
    /// </summary>
    public override void CloseUI()
    {
        base.CloseUI();
        other.SetActive(false);
        my.SetActive(false);

        other_desc.text = string.Empty;
        my_desc.text = string.Empty;

        widget.bottomAnchor.target = null;
        widget.ResetAndUpdateAnchors();
        my_table.Reposition();
        other_table.Reposition();

    }

    /// <summary>
    /// Counts Update calls, which UnionLogPage drives once per frame while the page is active;
    /// every 3600th call refreshes the time label, roughly once a minute at 60 calls per second.
    /// </summary>
    int timeflag;
    public override void Update()
    {
        base.Update();

        timeflag++;

        if (timeflag % 3600 != 0)
            return;

        if (isMyChat)
        {
            UIUtility.Safe_NGUI<UILabel>(ref my_time, TimeUtility.GetChatTime(itemInfo.time));
        }
        else
        {
            UIUtility.Safe_NGUI<UILabel>(ref other_time, TimeUtility.GetChatTime(itemInfo.time));
        }
    }
}
