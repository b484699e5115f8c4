/*
 * 功能：协议处理脚本
 */

public class ChatCGMessage : CGMessage
{
    public ChatCGMessage() { }
    #region 【14019】客户端请求聊天
   
    /// <summary>
    /// 客户端请求聊天
    /// </summary>
    public static void CG_Chat_Send(int type, long id, string msg, bool needWait = true)
    {
        // msgWriter is a static field that every sender reassigns, so each request is built and
        // sent within one call.
        msgWriter = ObtainWriter(14019);
        
        // The fields are written as type, id and msg, followed by a short 0. The reading side
        // expects this order, and the reply comes back as 14020.
        msgWriter.writeInt(type);
        
        msgWriter.writeLong(id);
        
        msgWriter.writeUTF(msg);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【14021】客户端请求拉取聊天记录
    

    /// <summary>
    /// 客户端请求拉取聊天记录
    /// </summary>
    public static void CG_Chat_Refresh(int type, bool needWait = true)
    {
        msgWriter = ObtainWriter(14021);
        
        msgWriter.writeInt(type);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
}
