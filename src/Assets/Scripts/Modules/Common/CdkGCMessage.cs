/*
 * 功能：协议处理脚本
 */
using UnityEngine;
public class CdkGCMessage : GCMessage
{

    public CdkGCMessage(){
    }
    protected override void CollectObservers()
    {
        Register(14014, GC_Draw_Cdk);
    }
    #region 【14014】服务器返回兑换结果
    /// <summary>
    /// Decodes the 14014 message, the id after CG_Draw_Cdk's 14013. When ShowGCMessageError returns
    /// true for its feedback, the result never reaches NetMsgControl.
    /// </summary>
    public void GC_Draw_Cdk(MsgReader reader)
    {
        GC_Draw_Cdk_Msg s2cMsg = new GC_Draw_Cdk_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion

}
