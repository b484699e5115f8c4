/*
 * 功能：协议处理脚本
 */
using UnityEngine;
public class ChatGCMessage : GCMessage
{

    public ChatGCMessage(){
    }
    /// <summary>
    /// 14020 and 14022 are the ids after 14019 and 14021, which ChatCGMessage sends.
    /// </summary>
    protected override void CollectObservers()
    {
        Register(14020, GC_Chat_Send);
        Register(14022, GC_Chat_Refresh);
    }
    #region 【14020】服务器聊天信息
    /// <summary>
    /// 服务器聊天信息
    /// </summary>
    public void GC_Chat_Send(MsgReader reader)
    {
        // Decodes id 14020 and drops it when ShowGCMessageError returns true for its feedback.
        GC_Chat_Send_Msg s2cMsg = new GC_Chat_Send_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【14022】服务器返回拉取聊天记录
    /// <summary>
    /// 服务器返回拉取聊天记录
    /// </summary>
    public void GC_Chat_Refresh(MsgReader reader)
    {
        // Decodes the 14022 chat history reply through the same gate before NetMsgControl sees it.
        GC_Chat_Refresh_Msg s2cMsg = new GC_Chat_Refresh_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion

}
