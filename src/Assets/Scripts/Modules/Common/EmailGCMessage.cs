/*
 * 功能：协议处理脚本
 */
using UnityEngine;
/// <summary>
/// Decodes the mail replies and the 14008 message. All of them go through one read, feedback check
/// and forward sequence.
/// </summary>
public class EmailGCMessage : GCMessage
{

    public EmailGCMessage(){
    }
    protected override void CollectObservers()
    {
        // Registration does not follow numeric order, since 14012 is registered before 14010. Each
        // id maps to exactly one handler here.
        Register(14001, GC_Get_Email_List);
        Register(14003, GC_Read_Email);
        Register(14005, GC_Receive_Annex);
        Register(14007, GC_Onekey_Read_Email);
        Register(14008, GC_EmailInfoPush);
        Register(14012, GC_Delete_EmailAll);
        Register(14010, GC_Delete_Email);
    }
    #region 【14001】服务器返回邮箱列表
    /// <summary>
    /// Id 14001, the id after 14000, which CG_Get_EmailList sends.
    /// </summary>
    public void GC_Get_Email_List(MsgReader reader)
    {
        GC_Get_Email_List_Msg s2cMsg = new GC_Get_Email_List_Msg();
        s2cMsg.Read(reader);

        // A true result from ShowGCMessageError means listeners never see the list.
        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【14003】服务器读取邮箱信息返回
    /// <summary>
    /// 服务器读取邮箱信息返回
    /// </summary>
    public void GC_Read_Email(MsgReader reader)
    {
        // Id 14003, the id after the 14002 read request.
        GC_Read_Email_Msg s2cMsg = new GC_Read_Email_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【14005】服务器返回领取附件
    /// <summary>
    /// 服务器返回领取附件
    /// </summary>
    public void GC_Receive_Annex(MsgReader reader)
    {
        // Id 14005, the id after the 14004 attachment request.
        GC_Receive_Annex_Msg s2cMsg = new GC_Receive_Annex_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【14007】服务器返回一键读取邮箱
    /// <summary>
    /// 服务器返回一键读取邮箱
    /// </summary>
    public void GC_Onekey_Read_Email(MsgReader reader)
    {
        // Id 14007, the id after the 14006 bulk read.
        GC_Onekey_Read_Email_Msg s2cMsg = new GC_Onekey_Read_Email_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【14008】服务器新邮件推送
    /// <summary>
    /// Id 14008 follows the 14007 bulk-read reply, so EmailCGMessage sends no request of its own
    /// for it.
    /// </summary>
    public void GC_EmailInfoPush(MsgReader reader)
    {
        GC_EmailInfoPush_Msg s2cMsg = new GC_EmailInfoPush_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【14012】服务器返回一键删除邮箱
    /// <summary>
    /// 服务器返回一键删除邮箱
    /// </summary>
    public void GC_Delete_EmailAll(MsgReader reader)
    {
        // Id 14012, the id after the 14011 bulk delete.
        GC_Delete_EmailAll_Msg s2cMsg = new GC_Delete_EmailAll_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【14010】服务器返回删除一封邮件
    /// <summary>
    /// 服务器返回删除一封邮件
    /// </summary>
    public void GC_Delete_Email(MsgReader reader)
    {
        // Id 14010, the id after the 14009 single delete.
        GC_Delete_Email_Msg s2cMsg = new GC_Delete_Email_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion

}
