/*
 * 功能：协议处理脚本
 */

public class EmailCGMessage : CGMessage
{
    public EmailCGMessage() { }
    #region 【14000】客户端请求获取邮箱列表
    /// <summary>
    /// 客户端请求获取邮箱列表
    /// </summary>
    public static void CG_Get_EmailList(bool needWait = true)
    {
        // Sends an empty request: only the closing short 0 follows the id. The list comes back as
        // 14001.
        msgWriter = ObtainWriter(14000);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【14002】客户端请求读取邮箱信息
   

    /// <summary>
    /// 客户端请求读取邮箱信息
    /// </summary>
    public static void CG_Read_Email(long key, bool needWait = true)
    {
        msgWriter = ObtainWriter(14002);
        
        // key is a long. CG_Receive_Annex and CG_Delete_Email write the same single long field,
        // then the closing short 0.
        msgWriter.writeLong(key);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【14004】客户端请求领取附件
    

    /// <summary>
    /// 客户端请求领取附件
    /// </summary>
    public static void CG_Receive_Annex(long key, bool needWait = true)
    {
        msgWriter = ObtainWriter(14004);
        
        // The reply to this 14004 request is registered as 14005.
        msgWriter.writeLong(key);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【14006】客户端请求一键读取邮箱
    

    /// <summary>
    /// 客户端请求一键读取邮箱
    /// </summary>
    public static void CG_Onekey_Read_Email(bool needWait = true)
    {
        // The bulk read carries no key, and its reply id is 14007.
        msgWriter = ObtainWriter(14006);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【14011】客户端请求一键删除邮箱
    
    /// <summary>
    /// 客户端请求一键删除邮箱
    /// </summary>
    public static void CG_Delete_EmailAll(bool needWait = true)
    {
        // The bulk delete carries no key either, and its reply id is 14012.
        msgWriter = ObtainWriter(14011);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【14009】客户端请求删除一封邮件
    

    /// <summary>
    /// 客户端请求删除一封邮件
    /// </summary>
    public static void CG_Delete_Email(long key, bool needWait = true)
    {
        // Deletes by key. The reply id is 14010, which sits between this id and 14011.
        msgWriter = ObtainWriter(14009);
        
        msgWriter.writeLong(key);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
}
