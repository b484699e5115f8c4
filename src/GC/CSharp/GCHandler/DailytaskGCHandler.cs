public class DailytaskGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 请求日常信息
	/// </summary>
    public static void GC_DailyTaskShowInfo(GC_DailyTaskShowInfo_Msg msg)
	{
	}

	/// <summary>
	/// 领取日常活跃度宝箱奖励
	/// </summary>
    public static void GC_DailyTaskLivenessBox(GC_DailyTaskLivenessBox_Msg msg)
	{
	}

	/// <summary>
	/// 领取常规日常奖励
	/// </summary>
    public static void GC_DailyTaskReceiveReward(GC_DailyTaskReceiveReward_Msg msg)
	{
	}

	/// <summary>
	/// 请求每日活动上线推送
	/// </summary>
    public static void GC_DailyTaskFinishPush(GC_DailyTaskFinishPush_Msg msg)
	{
	}

	/// <summary>
	/// 请求分享
	/// </summary>
    public static void GC_ShareTask(GC_ShareTask_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
