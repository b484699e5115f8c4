/*
 * 功能：协议处理脚本
 */

public class GayfriendCGMessage : CGMessage
{
    public GayfriendCGMessage() { }
    #region 【17000】客户端请求好友列表
    /// <summary>
    /// 客户端请求好友列表
    /// </summary>
    public static void CG_Gayfriend_List(bool needWait = true)
    {
        // Requests without arguments, here and in 17006 and 17010, write only the closing short 0
        // after the id.
        msgWriter = ObtainWriter(17000);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【17002】客户端请求申请添加好友
    

    /// <summary>
    /// 客户端请求申请添加好友
    /// </summary>
    public static void CG_Gayfriend_Apply(long id, bool needWait = true)
    {
        // msgWriter is the static writer that every sender reassigns, so each request is written
        // and sent within this one call.
        msgWriter = ObtainWriter(17002);
        
        // id is written as a long. Delete, Search and Give write the same single long field before
        // the closing short 0.
        msgWriter.writeLong(id);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【17004】客户端请求删除好友
   

    /// <summary>
    /// 客户端请求删除好友
    /// </summary>
    public static void CG_Gayfriend_Delete(long id, bool needWait = true)
    {
        // This request is built the same way as Apply; only the id 17004 differs.
        msgWriter = ObtainWriter(17004);
        
        msgWriter.writeLong(id);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【17006】客户端请求好友审核列表
    

    /// <summary>
    /// 客户端请求好友审核列表
    /// </summary>
    public static void CG_Gayfriend_CheckList(bool needWait = true)
    {
        msgWriter = ObtainWriter(17006);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【17008】客户端请求好友申请审核操作
    

    /// <summary>
    /// 客户端请求好友申请审核操作
    /// </summary>
    public static void CG_Gayfriend_Check(int type, long id, bool needWait = true)
    {
        // type goes first as an int, then id as a long. Swapping the two writes would shift every
        // byte the reader expects.
        msgWriter = ObtainWriter(17008);
        
        msgWriter.writeInt(type);
        
        msgWriter.writeLong(id);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【17010】客户端请求好友推荐列表
    

    /// <summary>
    /// 客户端请求好友推荐列表
    /// </summary>
    public static void CG_Gayfriend_Recommend(bool needWait = true)
    {
        // The recommend list request carries no arguments, just like the list request under 17000.
        msgWriter = ObtainWriter(17010);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【17012】客户端请求查找好友（展示基础
    

    /// <summary>
    /// 客户端请求查找好友
    /// </summary>
    public static void CG_Gayfriend_Search(long id, bool needWait = true)
    {
        msgWriter = ObtainWriter(17012);
        
        // The search sends one long id, the same way Apply does.
        msgWriter.writeLong(id);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【17014】客户端请求赠送好友体力
    

    /// <summary>
    /// 客户端请求赠送好友体力
    /// </summary>
    public static void CG_Gayfriend_Give(long id, bool needWait = true)
    {
        msgWriter = ObtainWriter(17014);
        
        // Give writes one long id, then the closing short 0, matching every other request in this
        // class.
        msgWriter.writeLong(id);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
}
