/// <summary>
/// Static handlers for the newbie-guide load reply and three open-function messages, and none of
/// their bodies act on the message.
/// </summary>
public class NewguideGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 读取是否完成新手引导
	/// </summary>
    public static void GC_Load_Newguide(GC_Load_Newguide_Msg msg)
	{
	}

    public static void GC_Load_OpenFunction(GC_Load_OpenFunction_Msg msg)
	{
	}

    public static void GC_Update_OpenFunction(GC_Update_OpenFunction_Msg msg)
	{
	}

    public static void GC_Check_OpenFunction(GC_Check_OpenFunction_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
