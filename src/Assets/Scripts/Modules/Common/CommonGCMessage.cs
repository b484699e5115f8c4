/*
 * 功能：协议处理脚本
 */
using UnityEngine;
/// <summary>
/// Handles the shared session messages: async replies, server time, user state, item list changes
/// and the heartbeat. Every one is read, checked and forwarded the same way.
/// </summary>
public class CommonGCMessage : GCMessage
{

    public CommonGCMessage(){
    }
    protected override void CollectObservers()
    {
        // 13091 is the id after 13090, which CommonCGMessage.CG_Heartbeat sends.
        Register(13000, GC_Aync_Request);
        Register(13001, GC_System_Time);
        Register(13002, GC_User_Unusual);
        Register(13003, GC_UpdateItemInfoList);
        Register(13091, GC_Heartbeat);
    }
    #region 【13000】服务器返回客户端异步请求（有反馈）
    /// <summary>
    /// 服务器返回客户端异步请求（有反馈）
    /// </summary>
    public void GC_Aync_Request(MsgReader reader)
    {
        // Id 13000. The feedback carried by this message decides alone whether it is forwarded.
        GC_Aync_Request_Msg s2cMsg = new GC_Aync_Request_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【13001】服务器返回给客户端系统时间
    /// <summary>
    /// 服务器返回给客户端系统时间
    /// </summary>
    public void GC_System_Time(MsgReader reader)
    {
        // Id 13001. The decoded time reaches listeners only if ShowGCMessageError returns false.
        GC_System_Time_Msg s2cMsg = new GC_System_Time_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【13002】服务器返回客户端异常状态
    /// <summary>
    /// 服务器返回客户端异常状态
    /// </summary>
    public void GC_User_Unusual(MsgReader reader)
    {
        // Id 13002, using the same read, check and forward path.
        GC_User_Unusual_Msg s2cMsg = new GC_User_Unusual_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【13003】通知客户端物品列表的变化
    /// <summary>
    /// 通知客户端物品列表的变化
    /// </summary>
    public void GC_UpdateItemInfoList(MsgReader reader)
    {
        // Id 13003. Listeners receive the item list change exactly as Read decoded it.
        GC_UpdateItemInfoList_Msg s2cMsg = new GC_UpdateItemInfoList_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【13091】服务器返回给客户端心跳check
    /// <summary>
    /// 服务器返回给客户端心跳check
    /// </summary>
    public void GC_Heartbeat(MsgReader reader)
    {
        // Id 13091. The heartbeat also passes through the feedback check, so a true result there
        // hides it from NetMsgControl.
        GC_Heartbeat_Msg s2cMsg = new GC_Heartbeat_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    
}
