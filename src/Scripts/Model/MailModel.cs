/*
 * Keeps a local cache of mail entries keyed by mail id, filled from a full list response or from
 * single pushed mails, and trimmed as read, delete and claim responses arrive. Every add or remove
 * also updates red points of type Email, keyed by the mail id cast to int. Queries copy the cache,
 * drop expired entries and their red points, and sort with SortMailDown before filtering.
 * MailItemInfo wraps one Email message, takes title and content from the message or from a
 * template, and reports read state from its status field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
public class MailModel : Singleton<MailModel>
{
    public MailModel()
    {
        MyMailDic = new Dictionary<long, MailItemInfo>();
    }

    /// <summary>
    /// Keyed by OnlyId. It is null after Clear until Safe_RefreshMail, OnRetMailList or
    /// OnMsgPushMail recreates it.
    /// </summary>
    public Dictionary<long, MailItemInfo> MyMailDic { get; private set; }

    public void Safe_RefreshMail(Action callback)
    {
        if (MyMailDic == null)
        {
            MyMailDic = new Dictionary<long, MailItemInfo>();
        }
        Singleton<NetMsgControl>.Instance.RequestMailList(callback, null, true);
    }

    public List<MailItemInfo> GetMailInfoList()
    {
        // Copies the values so that removing expired entries changes only this list. Those entries
        // stay in the dictionary.
        var list = new List<MailItemInfo>(MyMailDic.Values);
        // Walks backwards so that RemoveAt does not shift entries that have not been checked yet.
        for (var index = list.Count - 1; index >= 0; index--)
        {
            if (!list[index].IsValid)
            {
                Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Email, (int)list[index].OnlyId);
                list.RemoveAt(index);
            }
        }
        list.Sort(SortUtility.SortMailDown);
        return list;
    }

    public List<MailItemInfo> GetReadMailList()
    {
        var list = GetMailInfoList();

        // A mail counts as read when its status is nonzero, so both read (1) and claimed (2) mails
        // match.
        return list.FindAll((a) => { return a.IsRead; });
    }

    public List<MailItemInfo> GetAccessoryMailList()
    {
        var list = GetMailInfoList();

        // Type 2 is the mail kind whose DataMsg.accessory string the receive methods parse into
        // reward items.
        return list.FindAll((a) => { return a.Type == 2; });
    }
    public List<MailItemInfo> GetReadAndAccessoryMailList()
    {
        var list = GetMailInfoList();
        return list.FindAll((a) => { return a.Type == 2 && a.IsRead; });
    }
    /// <summary>
    /// Logs and returns null instead of throwing. OnRetDeleteMail and OnRetReceiveMailItems check
    /// for null.
    /// </summary>
    public MailItemInfo GetMailInfo(long id)
    {
        if (MyMailDic.ContainsKey(id))
        {
            return MyMailDic[id];
        }
        Debugger.LogError("找不到该邮件");
        return null;
    }
    #region 本地数据操作

    public void Clear()
    {
        if (MyMailDic != null)
        {
            MyMailDic.Clear();
        }

        MyMailDic = null;
    }


    public void OnRetMailList(GC_Get_Email_List_Msg msg)
    {
        if (MyMailDic == null)
        {
            MyMailDic = new Dictionary<long, MailItemInfo>();
        }
        MyMailDic.Clear();
        // Clears the cache and all Email red points first, so the response replaces the whole
        // cache. An empty or null message leaves it empty.
        Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Email, -1);
        if (msg == null || msg.getEmailList == null || msg.getEmailList.Count == 0)
        {
            return;
        }
        MailItemInfo mailInfo = null;
        for (int i = 0; i < msg.getEmailList.Count; i++)
        {
            mailInfo = MailItemInfo.Create(msg.getEmailList[i]);
            if (mailInfo != null)
            {
                // On a duplicate id the first entry is kept and later ones are logged and dropped.
                if (!MyMailDic.ContainsKey(mailInfo.OnlyId))
                {
                    MyMailDic.Add(mailInfo.OnlyId, mailInfo);
                }
                else
                {
                    UnityEngine.Debug.LogError("mail onlyid duplicated");
                }
            }
            // A red point is added for each unread mail in the response.
            if (!mailInfo.IsRead)
            {
                Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.Email, (int)mailInfo.OnlyId);
            }
        }
    }

    public void OnRetReadMail(long onlyId)
    {
        if (MyMailDic == null || MyMailDic.Count == 0 || !MyMailDic.ContainsKey(onlyId))
        {
            return;
        }
        // Delegates to SetRead, which changes only unread mails. A claimed mail keeps status 2.
        MyMailDic[onlyId].SetRead();
    }

    public void OnMsgPushMail(Email data)
    {
        // A null push message changes nothing.
        MailItemInfo mailInfo = MailItemInfo.Create(data);
        if (mailInfo == null)
        {
            return;
        }
        if (MyMailDic == null)
        {
            MyMailDic = new Dictionary<long, MailItemInfo>();
        }
        if (!MyMailDic.ContainsKey(mailInfo.OnlyId))
        {
            // The red point is added only when the mail is new, so a duplicate push does not add a
            // second one.
            MyMailDic.Add(mailInfo.OnlyId, mailInfo);
            if (!mailInfo.IsRead)
            {
                Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.Email, (int)mailInfo.OnlyId);
            }
        }
        else
        {
            UnityEngine.Debug.LogError("mail onlyid duplicated");
        }
    }

    /// <summary>
    /// Removes only read mails, including expired-filtered ones as returned by GetReadMailList.
    /// Attachments from the Type 2 mails among them go into one reward panel, which is shown only
    /// when items were found.
    /// </summary>
    public void OnRetDeleteAllMail()
    {
        List<MailItemInfo> readMailList = GetReadMailList();
        List<ShowItemInfo> accessoryItems = new List<ShowItemInfo>();
        for (int i = 0; i < readMailList.Count; i++)
        {
            if (readMailList[i].Type == 2)
            {
                accessoryItems.AddRange(StringUtils.StringToItemInfoLis(readMailList[i].DataMsg.accessory, 3, '|', '_'));
            }
            MyMailDic.Remove(readMailList[i].OnlyId);
        }
        if (accessoryItems.Count > 0)
        {
            Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, accessoryItems);
        }
    }

    public void OnRetDeleteMail(long mailId)
    {
        MailItemInfo info = GetMailInfo(mailId);
        if (info != null)
        {
            MyMailDic.Remove(info.OnlyId);
        }

    }

    public void OnRetReceiveAllMailItems()
    {
        // Takes every unexpired Type 2 mail, read or not. The reward panel is shown even when no
        // items were parsed.
        List<MailItemInfo> accessoryList = GetAccessoryMailList();
        List<ShowItemInfo> items = new List<ShowItemInfo>();
        for (int i = 0; i < accessoryList.Count; i++)
        {
            items.AddRange(StringUtils.StringToItemInfoLis(accessoryList[i].DataMsg.accessory, 3, '|', '_'));
            MyMailDic.Remove(accessoryList[i].OnlyId);
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Email, (int)accessoryList[i].OnlyId);
        }
        Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, items);
    }

    public void OnRetReceiveMailItems(long id)
    {
        MailItemInfo info = GetMailInfo(id);
        if (info != null)
        {
            // Parses with the same arguments as the other two claim paths, then shows the rewards
            // before the mail is dropped.
            List<ShowItemInfo> itemInfo = StringUtils.StringToItemInfoLis(info.DataMsg.accessory, 3, '|', '_');
            Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, itemInfo);
            MyMailDic.Remove(id);
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Email, (int)id);
        }
    }

    #endregion
}

public class MailItemInfo
{
    private Email _dataMsg;
    private TEmail _templetConfig;
    public MailItemInfo()
    {

    }

    /// <summary>
    /// These properties read _dataMsg directly, so status changes made by SetRead or ReceiveItem
    /// show up at once in IsRead.
    /// </summary>
    public long OnlyId
    {
        get
        {
            return _dataMsg.id;
        }
    }
    public int Type
    {
        get
        {
            return _dataMsg.type;
        }
    }

    public string Title { get; private set; }

    public string Content { get; private set; }

    public bool IsRead
    {
        get
        {
            // Status 0 is unread. The comments in ReceiveItem and SetRead use 1 for read and 2 for
            // items claimed.
            return _dataMsg.status != 0;
        }
    }
    public DateTime StartTime { get; private set; }
    public TEmail TEmail
    {
        get
        {
            return _templetConfig;
        }
    }

    public Email DataMsg
    {
        get
        {
            return _dataMsg;
        }
    }

    public string LastValidTime
    {
        get
        {
            return TimeUtility.TimeToDHMS(_dataMsg.expiretime, false);
        }
    }

    public bool IsValid
    {
        get
        {
            // A mail is valid only while the remaining time reported for expiretime is above zero.
            // Zero counts as expired.
            return TimeUtility.SrvTimeLastToLong(_dataMsg.expiretime) > 0;
        }
    }

    /// <summary>
    /// Returns null for a null message. Init runs after _dataMsg is set because it reads from it.
    /// </summary>
    public static MailItemInfo Create(Email msg)
    {
        MailItemInfo item = null;
        if (msg != null)
        {
            item = new MailItemInfo();
            item._dataMsg = msg;
            item.Init();
        }
        return item;
    }

    private void Init()
    {
        Title = string.Empty;
        Content = string.Empty;
        if (_dataMsg != null)
        {
            this.StartTime = TimeUtility.GetTime(_dataMsg.createtime);
            // A modeid of 0 takes the text from the message itself. Any other value looks up a
            // template by that id.
            if (_dataMsg.modeid == 0)
            {
                // 用户邮件
                Title = _dataMsg.title == null ? string.Empty : _dataMsg.title;
                Content = _dataMsg.content == null ? string.Empty : _dataMsg.content;
            }
            else
            {
                // 系统邮件
                TEmail email = Singleton<TEmailManager>.Instance.GetItem(_dataMsg.modeid, true);
                // If no template is found, Title and Content stay empty strings.
                if (email != null)
                {
                    Title = email.Title;
                    // The message's paramsList is passed as an array to GetText along with the
                    // template content.
                    Content = StrUtil.GetText(email.Content, _dataMsg.paramsList.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Unlike SetRead, this overwrites any current status: Type 2 becomes 2 and every other type
    /// becomes 1.
    /// </summary>
    public void ReceiveItem()
    {
        if (this.Type == 2)
        {
            // 领取物品
            _dataMsg.status = 2;
        }
        else
        {
            // 只能是已读,常规检查
            _dataMsg.status = 1;
        }
    }

    public void SetRead()
    {
        if (_dataMsg.status == 0)
        {
            // 状态变已读
            _dataMsg.status = 1;
        }
    }
}
