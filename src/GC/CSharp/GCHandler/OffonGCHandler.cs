public class OffonGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 开关总表
	/// </summary>
    public static void GC_Offon(GC_Offon_Msg msg)
	{
	}

	/// <summary>
	/// 开关修改
	/// </summary>
    public static void GC_Update_Offon(GC_Update_Offon_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
