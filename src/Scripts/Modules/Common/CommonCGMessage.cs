/*
 * 功能：协议处理脚本
 */

public class CommonCGMessage : CGMessage
{
    public CommonCGMessage() { }
    #region 【13090】客户端请求心跳（无反馈）
   
    /// <summary>
    /// 客户端请求心跳（无反馈）
    /// </summary>
    public static void CG_Heartbeat(bool needWait = true)
    {
        // Heartbeat id 13090 carries no fields besides the closing short 0. CommonGCMessage
        // registers 13091 as GC_Heartbeat.
        msgWriter = ObtainWriter(13090);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    
}
