public class ChargeGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 激活充值商城
	/// </summary>
    public static void GC_Push_Recharge(GC_Push_Recharge_Msg msg)
	{
	}

	/// <summary>
	/// 激活首冲活动
	/// </summary>
    public static void GC_FirstCharge(GC_FirstCharge_Msg msg)
	{
	}

	/// <summary>
	/// 领取奖励
	/// </summary>
    public static void GC_Reward_FirstCharge(GC_Reward_FirstCharge_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
