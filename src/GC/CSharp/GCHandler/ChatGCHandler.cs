public class ChatGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 发送聊天
	/// </summary>
    public static void GC_Chat_Send(GC_Chat_Send_Msg msg)
	{
	}

	/// <summary>
	/// 获取最新聊天
	/// </summary>
    public static void GC_Chat_Refresh(GC_Chat_Refresh_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
