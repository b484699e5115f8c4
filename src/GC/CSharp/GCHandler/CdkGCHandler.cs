/// <summary>
/// One static handler receives the CD-key draw reply, and its body does nothing with it.
/// </summary>
public class CdkGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 获取兑换码（CD-KEY）
	/// </summary>
    public static void GC_Draw_Cdk(GC_Draw_Cdk_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
