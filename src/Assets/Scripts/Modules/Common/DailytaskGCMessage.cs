/*
 * 功能：协议处理脚本
 */
using UnityEngine;
/// <summary>
/// Decodes the daily task messages. Four ids (13005, 13007, 13009 and 13096) are the ids after ones
/// sent by DailytaskCGMessage, and 13010 is decoded and gated the same way.
/// </summary>
public class DailytaskGCMessage : GCMessage
{

    public DailytaskGCMessage(){
    }
    protected override void CollectObservers()
    {
        // Each id maps to one handler; for example, a message under 13096 is decoded as
        // GC_ShareTask_Msg.
        Register(13005, GC_DailyTaskShowInfo);
        Register(13007, GC_DailyTaskLivenessBox);
        Register(13009, GC_DailyTaskReceiveReward);
        Register(13010, GC_DailyTaskFinishPush);
        Register(13096, GC_ShareTask);
    }
    #region 【13005】服务器返回每日任务界面信息
    /// <summary>
    /// 服务器返回每日任务界面信息
    /// </summary>
    public void GC_DailyTaskShowInfo(MsgReader reader)
    {
        GC_DailyTaskShowInfo_Msg s2cMsg = new GC_DailyTaskShowInfo_Msg();
        s2cMsg.Read(reader);

        // ShowGCMessageError sees the feedback of the freshly read message, and only a false
        // result lets the data through.
        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【13007】服务器活动度宝箱领取返回
    /// <summary>
    /// 服务器活动度宝箱领取返回
    /// </summary>
    public void GC_DailyTaskLivenessBox(MsgReader reader)
    {
        // Id 13007, the id after the 13006 box request.
        GC_DailyTaskLivenessBox_Msg s2cMsg = new GC_DailyTaskLivenessBox_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【13009】服务器领取每日任务奖励返回
    /// <summary>
    /// 服务器领取每日任务奖励返回
    /// </summary>
    public void GC_DailyTaskReceiveReward(MsgReader reader)
    {
        // Id 13009, the id after the 13008 task reward request.
        GC_DailyTaskReceiveReward_Msg s2cMsg = new GC_DailyTaskReceiveReward_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【13010】服务器任务状态变化推送
    /// <summary>
    /// Handler for 13010. It is decoded and gated exactly like the replies.
    /// </summary>
    public void GC_DailyTaskFinishPush(MsgReader reader)
    {
        GC_DailyTaskFinishPush_Msg s2cMsg = new GC_DailyTaskFinishPush_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【13096】服务器返回分享
    /// <summary>
    /// Handler for 13096, the id after the 13095 share request.
    /// </summary>
    public void GC_ShareTask(MsgReader reader)
    {
        GC_ShareTask_Msg s2cMsg = new GC_ShareTask_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion

}
