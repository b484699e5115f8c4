/*
 * 功能：协议处理脚本
 */

public class CdkCGMessage  : CGMessage
{
    public CdkCGMessage(){
    }
    #region 【14013】客户端请求使用兑换码

    /// <summary>
    /// 客户端请求使用兑换码
    /// </summary>
    public static void CG_Draw_Cdk(string cdk, bool needWait = true)
    {
        // Writes the code string and then a closing short 0. CdkGCMessage registers 14014 for the
        // GC_Draw_Cdk reply.
        msgWriter = ObtainWriter(14013);
        msgWriter.writeUTF(cdk);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
}
