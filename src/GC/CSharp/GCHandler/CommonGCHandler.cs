public class CommonGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 异步请求/通知
	/// </summary>
    public static void GC_Aync_Request(GC_Aync_Request_Msg msg)
	{
	}

	/// <summary>
	/// 同步系统时间
	/// </summary>
    public static void GC_System_Time(GC_System_Time_Msg msg)
	{
	}

	/// <summary>
	/// 账号异常
	/// </summary>
    public static void GC_User_Unusual(GC_User_Unusual_Msg msg)
	{
	}

	/// <summary>
	/// 道具变更推送
	/// </summary>
    public static void GC_UpdateItemInfoList(GC_UpdateItemInfoList_Msg msg)
	{
	}

	/// <summary>
	/// 心跳
	/// </summary>
    public static void GC_Heartbeat(GC_Heartbeat_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
