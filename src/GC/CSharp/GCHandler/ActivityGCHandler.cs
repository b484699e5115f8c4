public class ActivityGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 激活活动
	/// </summary>
    public static void GC_Show_Activity(GC_Show_Activity_Msg msg)
	{
	}

	/// <summary>
	/// 领取评价分享活动奖励
	/// </summary>
    public static void GC_Get_EvaluationSharing_ActivityReward(GC_Get_EvaluationSharing_ActivityReward_Msg msg)
	{
	}

	/// <summary>
	/// 获取评价分享活动数据
	/// </summary>
    public static void GC_Get_EvaluationSharing_ActivityInfo(GC_Get_EvaluationSharing_ActivityInfo_Msg msg)
	{
	}

	/// <summary>
	/// 修改评价分享活动状态
	/// </summary>
    public static void GC_Get_EvaluationSharing_ActivitySaveState(GC_Get_EvaluationSharing_ActivitySaveState_Msg msg)
	{
	}

	/// <summary>
	/// 激活每日活动
	/// </summary>
    public static void GC_DayRechargeActivity(GC_DayRechargeActivity_Msg msg)
	{
	}

	/// <summary>
	/// 领取每日活动
	/// </summary>
    public static void GC_Show_DayRechargeActivityReward(GC_Show_DayRechargeActivityReward_Msg msg)
	{
	}

	/// <summary>
	/// 领取宝箱
	/// </summary>
    public static void GC_GetBoxReward(GC_GetBoxReward_Msg msg)
	{
	}

	/// <summary>
	/// 激活七日活动
	/// </summary>
    public static void GC_Show_SevenDaysActivity(GC_Show_SevenDaysActivity_Msg msg)
	{
	}

	/// <summary>
	/// 领取七日活动
	/// </summary>
    public static void GC_Reward_SevenDaysActivity(GC_Reward_SevenDaysActivity_Msg msg)
	{
	}

	/// <summary>
	/// 请求每日签到信息
	/// </summary>
    public static void GC_Show_DaySignInActivity(GC_Show_DaySignInActivity_Msg msg)
	{
	}

	/// <summary>
	/// 领取每日签到信息
	/// </summary>
    public static void GC_Reward_DaySignInActivity(GC_Reward_DaySignInActivity_Msg msg)
	{
	}

	/// <summary>
	/// 请求幸运商店信息
	/// </summary>
    public static void GC_Show_LuckShopInfo(GC_Show_LuckShopInfo_Msg msg)
	{
	}

	/// <summary>
	/// 购买幸运商店
	/// </summary>
    public static void GC_Buy_LuckShop(GC_Buy_LuckShop_Msg msg)
	{
	}

	/// <summary>
	/// 请求幸运抽奖信息
	/// </summary>
    public static void GC_Show_LuckDrawInfo(GC_Show_LuckDrawInfo_Msg msg)
	{
	}

	/// <summary>
	/// 抽取幸运奖励
	/// </summary>
    public static void GC_Use_LuckDraw(GC_Use_LuckDraw_Msg msg)
	{
	}

	/// <summary>
	/// 抽取幸运抽奖
	/// </summary>
    public static void GC_Reward_LuckDraw(GC_Reward_LuckDraw_Msg msg)
	{
	}

	/// <summary>
	/// 使用幸运抽奖
	/// </summary>
    public static void GC_Reward_LuckDrawCount(GC_Reward_LuckDrawCount_Msg msg)
	{
	}

	/// <summary>
	/// 请求卡片活动信息
	/// </summary>
    public static void GC_Show_Card(GC_Show_Card_Msg msg)
	{
	}

	/// <summary>
	/// 领取卡片活动
	/// </summary>
    public static void GC_Reward_Card(GC_Reward_Card_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
