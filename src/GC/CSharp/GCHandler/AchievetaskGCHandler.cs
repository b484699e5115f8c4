public class AchievetaskGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 成就任务列表
	/// </summary>
    public static void GC_AchieveTask_List(GC_AchieveTask_List_Msg msg)
	{
	}

	/// <summary>
	/// 领取成就任务奖励
	/// </summary>
    public static void GC_AchieveTask_Reward(GC_AchieveTask_Reward_Msg msg)
	{
	}

	/// <summary>
	/// 请求成就任务上线推送
	/// </summary>
    public static void GC_AchieveTask_FinishPush(GC_AchieveTask_FinishPush_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
