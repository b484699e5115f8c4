public class GuildGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 推荐联盟
	/// </summary>
    public static void GC_Guild_Recommend(GC_Guild_Recommend_Msg msg)
	{
	}

	/// <summary>
	/// 联盟搜索
	/// </summary>
    public static void GC_Guild_Search(GC_Guild_Search_Msg msg)
	{
	}

	/// <summary>
	/// 创建联盟
	/// </summary>
    public static void GC_Guild_Create(GC_Guild_Create_Msg msg)
	{
	}

	/// <summary>
	/// 联盟详情
	/// </summary>
    public static void GC_Guild_Info(GC_Guild_Info_Msg msg)
	{
	}

	/// <summary>
	/// 联盟任免(role不为当前职位即为任免)
	/// </summary>
    public static void GC_Guild_Appoint(GC_Guild_Appoint_Msg msg)
	{
	}

	/// <summary>
	/// 联盟申请
	/// </summary>
    public static void GC_Guild_Apply(GC_Guild_Apply_Msg msg)
	{
	}

	/// <summary>
	/// 获取联盟申请列表
	/// </summary>
    public static void GC_Guild_CheckList(GC_Guild_CheckList_Msg msg)
	{
	}

	/// <summary>
	/// 联盟申请审核（人数达到上限，不同意为不审核）
	/// </summary>
    public static void GC_Guild_Check(GC_Guild_Check_Msg msg)
	{
	}

	/// <summary>
	/// 联盟成员踢出
	/// </summary>
    public static void GC_Guild_Out(GC_Guild_Out_Msg msg)
	{
	}

	/// <summary>
	/// 联盟重命名
	/// </summary>
    public static void GC_Guild_Rename(GC_Guild_Rename_Msg msg)
	{
	}

	/// <summary>
	/// 联盟修改头像
	/// </summary>
    public static void GC_Guild_UpdatePic(GC_Guild_UpdatePic_Msg msg)
	{
	}

	/// <summary>
	/// 联盟信息更新（desc为更新申请人数 0-不需要审核，大于0-需要审核）
	/// </summary>
    public static void GC_Guild_UpdateInfo(GC_Guild_UpdateInfo_Msg msg)
	{
	}

	/// <summary>
	/// 联盟宝箱信息获取
	/// </summary>
    public static void GC_Guild_BoxInfo(GC_Guild_BoxInfo_Msg msg)
	{
	}

	/// <summary>
	/// 联盟宝箱领取
	/// </summary>
    public static void GC_Guild_BoxReward(GC_Guild_BoxReward_Msg msg)
	{
	}

	/// <summary>
	/// 是否屏蔽群聊信息接口
	/// </summary>
    public static void GC_Guild_Setting(GC_Guild_Setting_Msg msg)
	{
	}

	/// <summary>
	/// 联盟权限变更弹窗
	/// </summary>
    public static void GC_Guild_RoleChange(GC_Guild_RoleChange_Msg msg)
	{
	}

	/// <summary>
	/// 联盟图标列表
	/// </summary>
    public static void GC_Guild_PicList(GC_Guild_PicList_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
