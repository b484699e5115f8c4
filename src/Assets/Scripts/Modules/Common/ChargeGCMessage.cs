/*
 * 功能：协议处理脚本
 */
using UnityEngine;
/// <summary>
/// Decodes three charge messages, 14015, 14016 and 14018. Each goes through the same sequence:
/// read, feedback check, then forward to NetMsgControl.
/// </summary>
public class ChargeGCMessage : GCMessage
{

    public ChargeGCMessage(){
    }
    protected override void CollectObservers()
    {
        // 14018 is the id after 14017, which ChargeCGMessage.CG_Reward_FirstCharge sends.
        Register(14015, GC_Push_Recharge);
        Register(14016, GC_FirstCharge);
        Register(14018, GC_Reward_FirstCharge);
    }
    #region 【14015】服务器推送定额充值获得钻石总数
    /// <summary>
    /// 服务器推送定额充值获得钻石总数
    /// </summary>
    public void GC_Push_Recharge(MsgReader reader)
    {
        GC_Push_Recharge_Msg s2cMsg = new GC_Push_Recharge_Msg();
        s2cMsg.Read(reader);

        // A true result from ShowGCMessageError keeps the pushed total from reaching listeners.
        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【14016】服务器返回领取首充状态、原价
    /// <summary>
    /// 服务器返回领取首充状态、原价
    /// </summary>
    public void GC_FirstCharge(MsgReader reader)
    {
        // Decodes id 14016 into a fresh GC_FirstCharge_Msg, so no values carry over from an
        // earlier message.
        GC_FirstCharge_Msg s2cMsg = new GC_FirstCharge_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion
    #region 【14018】服务器返回领取首充
    /// <summary>
    /// Handler for 14018, with the same feedback gate as the two above.
    /// </summary>
    public void GC_Reward_FirstCharge(MsgReader reader)
    {
        GC_Reward_FirstCharge_Msg s2cMsg = new GC_Reward_FirstCharge_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }

    #endregion

}
