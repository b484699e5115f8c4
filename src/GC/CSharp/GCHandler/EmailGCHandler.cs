public class EmailGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 请求邮件列表
	/// </summary>
    public static void GC_Get_Email_List(GC_Get_Email_List_Msg msg)
	{
	}

	/// <summary>
	/// 请求读取邮件
	/// </summary>
    public static void GC_Read_Email(GC_Read_Email_Msg msg)
	{
	}

	/// <summary>
	/// 请求领取附件
	/// </summary>
    public static void GC_Receive_Annex(GC_Receive_Annex_Msg msg)
	{
	}

	/// <summary>
	/// 请求一键已阅（邮件中有附件且未领取不会变成已阅状态）
	/// </summary>
    public static void GC_Onekey_Read_Email(GC_Onekey_Read_Email_Msg msg)
	{
	}

	/// <summary>
	/// 推送邮件变化
	/// </summary>
    public static void GC_EmailInfoPush(GC_EmailInfoPush_Msg msg)
	{
	}

	/// <summary>
	/// 一键清空已阅邮件(邮件中有附件且未领取不会被清除)
	/// </summary>
    public static void GC_Delete_EmailAll(GC_Delete_EmailAll_Msg msg)
	{
	}

	/// <summary>
	/// 删除邮件
	/// </summary>
    public static void GC_Delete_Email(GC_Delete_Email_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
