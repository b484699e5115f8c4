/*
 * 功能：协议处理脚本
 */

public class ChargeCGMessage : CGMessage
{
    public ChargeCGMessage() { }
    #region 【14017】客户端请求领取首充领取
   

    /// <summary>
    /// 客户端请求领取首充领取
    /// </summary>
    public static void CG_Reward_FirstCharge(bool needWait = true)
    {
        // Writes only the closing short 0 and no arguments. ChargeGCMessage decodes the 14018
        // reply.
        msgWriter = ObtainWriter(14017);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
}
