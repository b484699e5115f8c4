public class GayfriendGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 获取好友列表
	/// </summary>
    public static void GC_Gayfriend_List(GC_Gayfriend_List_Msg msg)
	{
	}

	/// <summary>
	/// 申请好友
	/// </summary>
    public static void GC_Gayfriend_Apply(GC_Gayfriend_Apply_Msg msg)
	{
	}

	/// <summary>
	/// 删除好友
	/// </summary>
    public static void GC_Gayfriend_Delete(GC_Gayfriend_Delete_Msg msg)
	{
	}

	/// <summary>
	/// 获取好友申请列表
	/// </summary>
    public static void GC_Gayfriend_CheckList(GC_Gayfriend_CheckList_Msg msg)
	{
	}

	/// <summary>
	/// 好友申请审核（人数达到上限，不同意为不审核）
	/// </summary>
    public static void GC_Gayfriend_Check(GC_Gayfriend_Check_Msg msg)
	{
	}

	/// <summary>
	/// 推荐好友
	/// </summary>
    public static void GC_Gayfriend_Recommend(GC_Gayfriend_Recommend_Msg msg)
	{
	}

	/// <summary>
	/// 搜索好友
	/// </summary>
    public static void GC_Gayfriend_Search(GC_Gayfriend_Search_Msg msg)
	{
	}

	/// <summary>
	/// 赠送好友体力
	/// </summary>
    public static void GC_Gayfriend_Give(GC_Gayfriend_Give_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
