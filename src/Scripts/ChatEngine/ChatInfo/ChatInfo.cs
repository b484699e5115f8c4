/*
 * Keeps three chat histories (world, Guid, private), each capped at 50 entries, and hands them to
 * subscribers through one event per channel. Resfresh stores the channel in ChatMode and asks the
 * network layer for records. Update then writes the incoming batch into the list chosen by
 * ChatMode, expands system messages and raises that channel's event. SendChat posts a message and,
 * in its callback, appends a local copy to the world or private list. LimitList drops its oldest
 * entry when an Add would pass Capacity, so the newest entries remain.
 */
using System.Collections.Generic;

/// <summary>
/// Limit list.
/// </summary>
public class LimitList<T> : List<T> {

    /// <summary>
    /// Initializes a new instance of the <see cref="LimitList`1"/> class.
    /// capacity to limit the list count, and the lisk add new item no limit,
    /// </summary>
    /// <param name="capacity">Capacity.</param>
    public LimitList(int capacity)
        : base(capacity)
    {
        // Zero becomes 1. A negative value never gets here, because the List constructor rejects
        // it.
        base.Capacity = capacity > 0 ? capacity : 1;
    }

    public LimitList(IEnumerable<T> collection, int capacity)
        : base(collection)
    {
        int limit = capacity > 0 ? capacity : 1;
        // Trims from the front so the newest items survive. For example, 60 items with a capacity
        // of 50 removes the first 10.
        if (base.Count > limit)
        {
            base.RemoveRange(0, base.Count - limit);
        }
        // The trim must come first, because setting Capacity below Count throws.
        base.Capacity = limit;
    }

    /// <summary>
    /// This hides List.Add rather than overriding it. Calls made through a List&lt;T&gt; or IList
    /// reference, and calls to AddRange or Insert, skip the limit.
    /// </summary>
    public new void Add(T item)
    {
        // With Capacity 50 and Count 50, index 0 is removed before the append, so Count stays 50.
        // RemoveAt(0) shifts every remaining item.
        if (base.Count + 1 > base.Capacity)
        {
            base.RemoveAt(0);
        }
        base.Add(item);
    }
}

public class HandleChatInfo
{
    public bool Handled;
    public long uuid;
    public string timeStr;
    public ChatInfo chatInfo;
}

public class ChatModel : Singleton<ChatModel>
{

    /// <summary>
    /// The limit capacity.
    /// </summary>
    const int LimitCap = 50;

    /// <summary>
    /// The line limit. for line wordwrap.
    /// </summary>
    const int LineLimit = 20;

    /// <summary>
    /// The guid last time to limit repeat message
    /// </summary>
    static long guidLastTime;

    /// <summary>
    /// Subscribers receive the live list, not a copy. Later Adds and Clears change what they hold.
    /// </summary>
    public event System.Action<LimitList<ChatInfo>> OnGuidEvents;

    public event System.Action<LimitList<ChatInfo>> OnWorldEvents;

    public event System.Action<LimitList<ChatInfo>> OnPrivateEvents;

    /// <summary>
    /// Set only by Resfresh. It decides which list Update and HandleMsg work on.
    /// </summary>
    public ChatType ChatMode { get; private set; }
    private LimitList<ChatInfo> guid;
    private LimitList<ChatInfo> world;
    private LimitList<ChatInfo> oneByOne;

    public ChatModel()
    {
        guid = new LimitList<ChatInfo>(LimitCap);
        world = new LimitList<ChatInfo>(LimitCap);
        oneByOne = new LimitList<ChatInfo>(LimitCap);
    }

    /// <summary>
    /// Update chat Info.
    /// </summary>
    /// <param name="chats">Chats.</param>
    public void Update(List<ChatInfo> chats)
    {
        if (null == chats || chats.Count <= 0)
        {
            return;
        }

        // Incoming entries overwrite slots from index 0 up, and older slots past the batch length
        // stay. For example, a stored list of 5 and a batch of 3 replaces slots 0 to 2 and keeps 3
        // and 4. A batch longer than 50 makes the extra Adds drop the front, leaving its last 50.
        switch (ChatMode)
        {
            case ChatType.World:
                for (int i = 0; i < chats.Count; i++)
                {
                    // The expanded text is written back into the caller's ChatInfo objects.
                    chats[i].msg = HandleSystemMsg(chats[i]);
                    if (i + 1 > world.Count)
                    {
                        world.Add(chats[i]);
                    }
                    else
                    {
                        world[i] = chats[i];
                    }
                }
                HandleMsg();
                if (null != OnWorldEvents)
                {
                    OnWorldEvents(world);
                }
                break;
            case ChatType.Guid:
                // The batch's last time is compared, as text, with the last Guid batch seen. If
                // they match, nothing is stored and no event fires.
                bool isSameMsg = guidLastTime.ToString() == chats[chats.Count - 1].time.ToString();
                if (isSameMsg)
                {
                    return;
                }
                for (int i = 0; i < chats.Count; i++)
                {
                    chats[i].msg = HandleSystemMsg(chats[i]);

                    if (i + 1 > guid.Count)
                    {
                        guid.Add(chats[i]);
                    }
                    else
                    { 
                        guid[i] = chats[i];
                    }
                }
                HandleMsg();
                if (null != OnGuidEvents)
                {
                    OnGuidEvents(guid);
                    // Recorded only when a subscriber exists. Without one, the same batch will be
                    // accepted again.
                    guidLastTime = chats[chats.Count - 1].time;
                }
                break;
            case ChatType.Private:
                for (int i = 0; i < chats.Count; i++)
                {

                    chats[i].msg = HandleSystemMsg(chats[i]);

                    if (i + 1 > oneByOne.Count)
                    {
                        oneByOne.Add(chats[i]);
                    }
                    else
                    {
                        oneByOne[i] = chats[i];
                    }
                }
                HandleMsg();
                if (null != OnPrivateEvents)
                {
                    OnPrivateEvents(oneByOne);
                }
                break;
            default:
                Debugger.LogWarnning("Chat Type Error!");
                break;
        }
    }

	/// <summary>
	/// 获取聊天
	/// </summary>
	/// <param name="chatType">Chat type.</param>
	public void Resfresh(ChatType chatType)
	{
		// ChatMode must be set before the request, so that the resulting Update fills this
		// channel's list.
		ChatMode = chatType;

		NetMsgControl.Instance.RefreshChatRecord((int)chatType, null);
	}

    /// <summary>
    /// 清除所有缓存
    /// </summary>
    public void Clear()
    {
        // The default None argument clears all three lists.
        ClearData();
        // Drops every subscriber, so views must subscribe again after a Clear.
        OnGuidEvents = null;
        OnWorldEvents = null;
        OnPrivateEvents = null;
        guidLastTime = 0L;
    }

    /// <summary>
    /// 清除指定缓存
    /// </summary>
    public void ClearData(ChatType type = ChatType.None)
    {
        if (type == ChatType.Guid)
        {
            guid.Clear();
            // Resetting the timestamp lets the next Guid batch through even if it repeats the last
            // one.
            guidLastTime = 0L;
        }

        if (type == ChatType.World)
        {
            world.Clear();
        }

        if (type == ChatType.Private)
        {
            oneByOne.Clear();
        }

        if (ChatType.None == type)
        {
            guid.Clear();
            world.Clear();
            oneByOne.Clear();
            guidLastTime = 0L;
        }
    }

    /// <summary>
    /// Recover the specified msg.
    /// </summary>
    /// <param name="msg">Message.</param>
    string Recover(string msg)
    {
        // Strips newline characters from the text.
        return msg.Replace("\n", string.Empty);
    }

    /// <summary>
    /// 消息换行富文本化
    /// </summary>
    /// <returns></returns>
    /// <param name="msg">Message.</param>
    string MsgChangeLineAndRichText(string msg)
    {
        // Returns its input unchanged, so HandleMsg leaves messages as they are.
        return msg;
    }

    /// <summary>
    /// Handles the chat info's msg.
    /// </summary>
    void HandleMsg()
    {
        switch (ChatMode)
        {
            case ChatType.World:
                // Only messages longer than LineLimit (20 characters) are passed through.
                world.ForEach(x => { if (x.msg.Length > LineLimit) { x.msg = MsgChangeLineAndRichText(x.msg); } });
                break;
            case ChatType.Guid:
                guid.ForEach(x => { if (x.msg.Length > LineLimit) { x.msg = MsgChangeLineAndRichText(x.msg); } });
                break;
            case ChatType.Private:
                oneByOne.ForEach(x => { if (x.msg.Length > LineLimit) { x.msg = MsgChangeLineAndRichText(x.msg); } });
                break;
            default:
                Debugger.LogWarnning("Chat Type Error!");
                break;
        }
    }

    string HandleSystemMsg(ChatInfo info)
    {
        // An id of 0 marks a system message. Its msg holds an integer key into
        // TSystemMessageManager, and int.Parse throws if msg is not numeric.
        if (info.id == 0)
        {
            var sysMsg = TSystemMessageManager.Instance.GetItem(int.Parse(info.msg));
            // Copies the parameters into an object array that serves as StrUtil.GetText's format
            // arguments.
            object[] objs = new object[info.paramsList.Count];
            for(int i = 0; i < info.paramsList.Count; i++)
            {
                objs[i] = info.paramsList[i];
            }
            return StrUtil.GetText(sysMsg.content, objs);
        }
        else
        {
            return info.msg;
        }
    }

    /// <summary>
    /// Sends the chat.
    /// </summary>
    /// <param name="chatType">Chat type.</param>
    /// <param name="msg">Message.</param>
    /// <param name="uuid">Uuid.</param>
    public void SendChat(ChatType chatType, string msg, long uuid)
    {
        // World messages carry no target, so uuid is forced to 0.
        if (chatType == ChatType.World)
        {
            uuid = 0;
        }
        // The local copy is built only inside the callback passed to RequestSendChat.
        NetMsgControl.Instance.RequestSendChat((int)chatType, uuid, msg, () =>
        {
            var tempInfo = new ChatInfo();

            tempInfo.id = Singleton<UserModel>.Instance.UserId;
            tempInfo.msg = msg;
            tempInfo.name = Singleton<UserModel>.Instance.Name;
            // The stamp uses server time, so local entries are on the same time base as entries
            // from Update.
            tempInfo.time = TimeUtility.LastSrvTimeNow();
            tempInfo.pic = Singleton<UserModel>.Instance.Image;

            switch (chatType)
            {
                case ChatType.World:
                    world.Add(tempInfo);
                    if (null != OnWorldEvents)
                    {
                        OnWorldEvents(world);
                    }
                    break;
                // Guid sends add no local entry. That list is filled only by Update.
                case ChatType.Guid:
                    break;
                case ChatType.Private:
                    oneByOne.Add(tempInfo);
                    if (null != OnPrivateEvents)
                    {
                        OnPrivateEvents(oneByOne);
                    }
                    break;
                default:
                    Debugger.LogWarnning("Chat Type Error!");
                    break;
            }
        });
    }
}
