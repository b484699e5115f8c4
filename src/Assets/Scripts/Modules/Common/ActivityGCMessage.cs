/*
 * 功能：协议处理脚本
 */
using UnityEngine;
/// <summary>
/// Each handler decodes one activity message from the reader into a new message object and keeps no
/// state between calls. The object goes to NetMsgControl only when MUtils.ShowGCMessageError
/// returns false for its feedback value.
/// </summary>
public class ActivityGCMessage : GCMessage
{

    public ActivityGCMessage(){
    }
    /// <summary>
    /// Pairs each of the 19 activity ids with one handler, so a frame under 10031 reaches
    /// GC_Show_LuckDrawInfo. A mismatched id here would have its bytes decoded as the wrong message
    /// class.
    /// </summary>
    protected override void CollectObservers()
    {
        Register(10000, GC_Show_Activity);
        Register(10006, GC_Get_EvaluationSharing_ActivityReward);
        Register(10008, GC_Get_EvaluationSharing_ActivityInfo);
        Register(10010, GC_Get_EvaluationSharing_ActivitySaveState);
        Register(10012, GC_DayRechargeActivity);
        Register(10014, GC_Show_DayRechargeActivityReward);
        Register(10016, GC_GetBoxReward);
        Register(10019, GC_Show_SevenDaysActivity);
        Register(10021, GC_Reward_SevenDaysActivity);
        Register(10023, GC_Show_DaySignInActivity);
        Register(10024, GC_Reward_DaySignInActivity);
        Register(10027, GC_Show_LuckShopInfo);
        Register(10029, GC_Buy_LuckShop);
        Register(10031, GC_Show_LuckDrawInfo);
        Register(10033, GC_Use_LuckDraw);
        Register(10035, GC_Reward_LuckDraw);
        Register(10037, GC_Reward_LuckDrawCount);
        Register(10039, GC_Show_Card);
        Register(10041, GC_Reward_Card);
    }
    /// <summary>
    /// Runs for id 10000. Every handler in this class reads, then checks feedback, then forwards,
    /// in that order.
    /// </summary>
    public void GC_Show_Activity(MsgReader reader)
    {
        GC_Show_Activity_Msg s2cMsg = new GC_Show_Activity_Msg();
        s2cMsg.Read(reader);

        // feedback exists only after Read has filled the message, so the check must follow it. A
        // true result stops the message here and nothing is forwarded.
        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            // The same decoded instance is handed on, so listeners see exactly the fields Read
            // filled in.
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10006 and yields GC_Get_EvaluationSharing_ActivityReward_Msg under the same
    /// feedback gate.
    /// </summary>
    public void GC_Get_EvaluationSharing_ActivityReward(MsgReader reader)
    {
        GC_Get_EvaluationSharing_ActivityReward_Msg s2cMsg = new GC_Get_EvaluationSharing_ActivityReward_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10008 and yields GC_Get_EvaluationSharing_ActivityInfo_Msg under the same gate.
    /// </summary>
    public void GC_Get_EvaluationSharing_ActivityInfo(MsgReader reader)
    {
        GC_Get_EvaluationSharing_ActivityInfo_Msg s2cMsg = new GC_Get_EvaluationSharing_ActivityInfo_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10010 and yields GC_Get_EvaluationSharing_ActivitySaveState_Msg under the same
    /// gate.
    /// </summary>
    public void GC_Get_EvaluationSharing_ActivitySaveState(MsgReader reader)
    {
        GC_Get_EvaluationSharing_ActivitySaveState_Msg s2cMsg = new GC_Get_EvaluationSharing_ActivitySaveState_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10012; the decoded GC_DayRechargeActivity_Msg is forwarded only on a false error
    /// check.
    /// </summary>
    public void GC_DayRechargeActivity(MsgReader reader)
    {
        GC_DayRechargeActivity_Msg s2cMsg = new GC_DayRechargeActivity_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10014 and yields GC_Show_DayRechargeActivityReward_Msg.
    /// </summary>
    public void GC_Show_DayRechargeActivityReward(MsgReader reader)
    {
        GC_Show_DayRechargeActivityReward_Msg s2cMsg = new GC_Show_DayRechargeActivityReward_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10016 and yields GC_GetBoxReward_Msg.
    /// </summary>
    public void GC_GetBoxReward(MsgReader reader)
    {
        GC_GetBoxReward_Msg s2cMsg = new GC_GetBoxReward_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10019 and yields GC_Show_SevenDaysActivity_Msg.
    /// </summary>
    public void GC_Show_SevenDaysActivity(MsgReader reader)
    {
        GC_Show_SevenDaysActivity_Msg s2cMsg = new GC_Show_SevenDaysActivity_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10021 and yields GC_Reward_SevenDaysActivity_Msg.
    /// </summary>
    public void GC_Reward_SevenDaysActivity(MsgReader reader)
    {
        GC_Reward_SevenDaysActivity_Msg s2cMsg = new GC_Reward_SevenDaysActivity_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10023 and yields GC_Show_DaySignInActivity_Msg.
    /// </summary>
    public void GC_Show_DaySignInActivity(MsgReader reader)
    {
        GC_Show_DaySignInActivity_Msg s2cMsg = new GC_Show_DaySignInActivity_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10024, the id right after the sign-in display, and yields
    /// GC_Reward_DaySignInActivity_Msg.
    /// </summary>
    public void GC_Reward_DaySignInActivity(MsgReader reader)
    {
        GC_Reward_DaySignInActivity_Msg s2cMsg = new GC_Reward_DaySignInActivity_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10027 and yields GC_Show_LuckShopInfo_Msg.
    /// </summary>
    public void GC_Show_LuckShopInfo(MsgReader reader)
    {
        GC_Show_LuckShopInfo_Msg s2cMsg = new GC_Show_LuckShopInfo_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10029 and yields GC_Buy_LuckShop_Msg.
    /// </summary>
    public void GC_Buy_LuckShop(MsgReader reader)
    {
        GC_Buy_LuckShop_Msg s2cMsg = new GC_Buy_LuckShop_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10031 and yields GC_Show_LuckDrawInfo_Msg.
    /// </summary>
    public void GC_Show_LuckDrawInfo(MsgReader reader)
    {
        GC_Show_LuckDrawInfo_Msg s2cMsg = new GC_Show_LuckDrawInfo_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10033 and yields GC_Use_LuckDraw_Msg.
    /// </summary>
    public void GC_Use_LuckDraw(MsgReader reader)
    {
        GC_Use_LuckDraw_Msg s2cMsg = new GC_Use_LuckDraw_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10035 and yields GC_Reward_LuckDraw_Msg.
    /// </summary>
    public void GC_Reward_LuckDraw(MsgReader reader)
    {
        GC_Reward_LuckDraw_Msg s2cMsg = new GC_Reward_LuckDraw_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10037 and yields GC_Reward_LuckDrawCount_Msg.
    /// </summary>
    public void GC_Reward_LuckDrawCount(MsgReader reader)
    {
        GC_Reward_LuckDrawCount_Msg s2cMsg = new GC_Reward_LuckDrawCount_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10039 and yields GC_Show_Card_Msg.
    /// </summary>
    public void GC_Show_Card(MsgReader reader)
    {
        GC_Show_Card_Msg s2cMsg = new GC_Show_Card_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
    /// <summary>
    /// Runs for id 10041, the last id registered, and yields GC_Reward_Card_Msg.
    /// </summary>
    public void GC_Reward_Card(MsgReader reader)
    {
        GC_Reward_Card_Msg s2cMsg = new GC_Reward_Card_Msg();
        s2cMsg.Read(reader);

        if (!MUtils.ShowGCMessageError(s2cMsg.feedback))
        {
            Singleton<NetMsgControl>.Instance.HandleOnMsg(s2cMsg);
        }
    }
}
