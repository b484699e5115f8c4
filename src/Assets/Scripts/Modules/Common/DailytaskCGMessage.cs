/*
 * 功能：协议处理脚本
 */

public class DailytaskCGMessage : CGMessage
{
    public DailytaskCGMessage() { }
    #region 【13004】客户端请求每日任务界面
    

    /// <summary>
    /// 客户端请求每日任务界面
    /// </summary>
    public static void CG_DailyTaskShowInfo(bool needWait = true)
    {
        // Sends 13004 with no fields besides the closing short 0. DailytaskGCMessage handles
        // 13005.
        msgWriter = ObtainWriter(13004);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【13006】客户端领取每日任务活动度宝箱
    

    /// <summary>
    /// 客户端领取每日任务活动度宝箱
    /// </summary>
    public static void CG_DailyTaskLivenessBox(int boxid, bool needWait = true)
    {
        msgWriter = ObtainWriter(13006);
        
        // boxid is the only field, ahead of the closing short 0. The reply arrives under 13007.
        msgWriter.writeInt(boxid);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【13008】客户端领取每日任务奖励
    

    /// <summary>
    /// 客户端领取每日任务奖励
    /// </summary>
    public static void CG_DailyTaskReceiveReward(int taskid, bool needWait = true)
    {
        msgWriter = ObtainWriter(13008);
        
        // taskid is written the same way, and 13009 carries the reply.
        msgWriter.writeInt(taskid);
        
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
    #region 【13095】客户端分享
    
    public static void CG_ShareTask(bool needWait = true)
    {
        // 13095 has the same empty body as 13004. Its reply id is 13096.
        msgWriter = ObtainWriter(13095);
        msgWriter.writeShort(0);
        msgWriter.SendPackage(needWait);
    }
    #endregion
}
