public class RoleGCHandler
{
	#region 消息包处理

	/// <summary>
	/// 登录(创建)角色
	/// </summary>
    public static void GC_Loading_Role(GC_Loading_Role_Msg msg)
	{
	}

	/// <summary>
	/// 角色改名
	/// </summary>
    public static void GC_Rename(GC_Rename_Msg msg)
	{
	}

	/// <summary>
	/// 采集资源
	/// </summary>
    public static void GC_CollectResources(GC_CollectResources_Msg msg)
	{
	}

	/// <summary>
	/// 建筑加速升级
	/// </summary>
    public static void GC_AccelerateUpgradeElement(GC_AccelerateUpgradeElement_Msg msg)
	{
	}

	/// <summary>
	/// 建筑升级
	/// </summary>
    public static void GC_UpgradeElement(GC_UpgradeElement_Msg msg)
	{
	}

	/// <summary>
	/// 采集守护
	/// </summary>
    public static void GC_BuyGuard(GC_BuyGuard_Msg msg)
	{
	}

	/// <summary>
	/// 购买护盾
	/// </summary>
    public static void GC_BuyShield(GC_BuyShield_Msg msg)
	{
	}

	/// <summary>
	/// 购买资源
	/// </summary>
    public static void GC_BuyResource(GC_BuyResource_Msg msg)
	{
	}

	/// <summary>
	/// 获取防守玩家战报列表
	/// </summary>
    public static void GC_GetDefenseRecordList(GC_GetDefenseRecordList_Msg msg)
	{
	}

	/// <summary>
	/// 查看回放战报具体日志
	/// </summary>
    public static void GC_GetDefenseRecordPlayBack(GC_GetDefenseRecordPlayBack_Msg msg)
	{
	}

	/// <summary>
	/// 获取排行榜数据
	/// </summary>
    public static void GC_GetRanking(GC_GetRanking_Msg msg)
	{
	}

	/// <summary>
	/// 保存布局
	/// </summary>
    public static void GC_SaveLayout(GC_SaveLayout_Msg msg)
	{
	}

	/// <summary>
	/// 启用布局
	/// </summary>
    public static void GC_EnableLayout(GC_EnableLayout_Msg msg)
	{
	}

	/// <summary>
	/// 一键布局
	/// </summary>
    public static void GC_OnekeyLayout(GC_OnekeyLayout_Msg msg)
	{
	}

	/// <summary>
	/// 一键布局返回
	/// </summary>
    public static void GC_GetOnekeyLayoutRet(GC_GetOnekeyLayoutRet_Msg msg)
	{
	}

	/// <summary>
	/// 搜索对手
	/// </summary>
    public static void GC_SearchOpponent(GC_SearchOpponent_Msg msg)
	{
	}

	/// <summary>
	/// 开始战斗
	/// </summary>
    public static void GC_BeginBattle(GC_BeginBattle_Msg msg)
	{
	}

	/// <summary>
	/// 再来一局
	/// </summary>
    public static void GC_AgainBeginBattle(GC_AgainBeginBattle_Msg msg)
	{
	}

	/// <summary>
	/// 保存进攻记录
	/// </summary>
    public static void GC_SaveArchives(GC_SaveArchives_Msg msg)
	{
	}

	/// <summary>
	/// 战斗投降
	/// </summary>
    public static void GC_GiveUpBattle(GC_GiveUpBattle_Msg msg)
	{
	}

	/// <summary>
	/// 获胜
	/// </summary>
    public static void GC_WinBattle(GC_WinBattle_Msg msg)
	{
	}

	/// <summary>
	/// 双倍点数
	/// </summary>
    public static void GC_UserDoubleCard(GC_UserDoubleCard_Msg msg)
	{
	}

	/// <summary>
	/// 查看战斗解决方案
	/// </summary>
    public static void GC_SeeSolution(GC_SeeSolution_Msg msg)
	{
	}

	/// <summary>
	/// 高级技能开启
	/// </summary>
    public static void GC_OpenAdvanced(GC_OpenAdvanced_Msg msg)
	{
	}

	/// <summary>
	/// 高级技能开启
	/// </summary>
    public static void GC_FinishAdvanced(GC_FinishAdvanced_Msg msg)
	{
	}

	/// <summary>
	/// 切换地图元素
	/// </summary>
    public static void GC_ModifyMapId(GC_ModifyMapId_Msg msg)
	{
	}

	/// <summary>
	/// 切换地图元素保存
	/// </summary>
    public static void GC_SaveModifyMapId(GC_SaveModifyMapId_Msg msg)
	{
	}

	/// <summary>
	/// 购买皮肤
	/// </summary>
    public static void GC_BuySkin(GC_BuySkin_Msg msg)
	{
	}

	/// <summary>
	/// 使用皮肤
	/// </summary>
    public static void GC_UseSkin(GC_UseSkin_Msg msg)
	{
	}

	/// <summary>
	/// 替换资源掠夺点
	/// </summary>
    public static void GC_ReplaceElement(GC_ReplaceElement_Msg msg)
	{
	}

	/// <summary>
	/// 获取防守玩家具体战报内容
	/// </summary>
    public static void GC_GetDefenseRecordSolution(GC_GetDefenseRecordSolution_Msg msg)
	{
	}

	/// <summary>
	/// 请求更新战力值
	/// </summary>
    public static void GC_UpdateAtt(GC_UpdateAtt_Msg msg)
	{
	}

	/// <summary>
	/// 获取新手引导完成状态
	/// </summary>
    public static void GC_UpdateGuideState(GC_UpdateGuideState_Msg msg)
	{
	}

	/// <summary>
	/// 查看最近被进攻战斗记录
	/// </summary>
    public static void GC_SeeAttackedRecord(GC_SeeAttackedRecord_Msg msg)
	{
	}

	/// <summary>
	/// 被侦查建筑列表
	/// </summary>
    public static void GC_GetAttackedRemindList(GC_GetAttackedRemindList_Msg msg)
	{
	}

	/// <summary>
	/// AI布局信息(伪协议，不需要发送)
	/// </summary>
    public static void GC_AIInfo(GC_AIInfo_Msg msg)
	{
	}

	/// <summary>
	/// 角色基本信息(伪协议，不需要发送
	/// </summary>
    public static void GC_RoleInfo(GC_RoleInfo_Msg msg)
	{
	}

	/// <summary>
	/// 刷新奖杯数
	/// </summary>
    public static void GC_Refresh(GC_Refresh_Msg msg)
	{
	}

	/// <summary>
	/// 获取各种类型防守记录列表
	/// </summary>
    public static void GC_GetOtherDefenseRecordList(GC_GetOtherDefenseRecordList_Msg msg)
	{
	}

	/// <summary>
	/// 获取各种类型防守记录列表
	/// </summary>
    public static void GC_GetOtherDefenseRecordSolution(GC_GetOtherDefenseRecordSolution_Msg msg)
	{
	}

	/// <summary>
	/// 保存布局数据
	/// </summary>
    public static void GC_SaveLongPress(GC_SaveLongPress_Msg msg)
	{
	}

	/// <summary>
	/// 侦察报告
	/// </summary>
    public static void GC_Report(GC_Report_Msg msg)
	{
	}

	/// <summary>
	/// 强制循环保存布局
	/// </summary>
    public static void GC_ForceSaveLayout(GC_ForceSaveLayout_Msg msg)
	{
	}

	/// <summary>
	/// 请求剧情信息
	/// </summary>
    public static void GC_Pve_Info(GC_Pve_Info_Msg msg)
	{
	}

	/// <summary>
	/// 修改剧情布局
	/// </summary>
    public static void GC_Pve_Plan(GC_Pve_Plan_Msg msg)
	{
	}

	/// <summary>
	/// 开始战斗
	/// </summary>
    public static void GC_Pve_Begin(GC_Pve_Begin_Msg msg)
	{
	}

	/// <summary>
	/// 剧情再来一次
	/// </summary>
    public static void GC_Pve_Again(GC_Pve_Again_Msg msg)
	{
	}

	/// <summary>
	/// 剧情模式战斗结果
	/// </summary>
    public static void GC_Pve_Win(GC_Pve_Win_Msg msg)
	{
	}

	/// <summary>
	/// 领取星星数量宝箱
	/// </summary>
    public static void GC_Pve_StarReward(GC_Pve_StarReward_Msg msg)
	{
	}

	/// <summary>
	/// 点击双倍领取卡片
	/// </summary>
    public static void GC_Pve_DoubleCar(GC_Pve_DoubleCar_Msg msg)
	{
	}

	/// <summary>
	/// 获取角色信息公共接口
	/// </summary>
    public static void GC_Get_RoleInfo(GC_Get_RoleInfo_Msg msg)
	{
	}

	/// <summary>
	/// 留言接口
	/// </summary>
    public static void GC_LeaveMessage(GC_LeaveMessage_Msg msg)
	{
	}

	/// <summary>
	/// 剧情模式战斗解决方案
	/// </summary>
    public static void GC_Pve_SeeSolution(GC_Pve_SeeSolution_Msg msg)
	{
	}

	/// <summary>
	/// 赛季结算信息
	/// </summary>
    public static void GC_Season(GC_Season_Msg msg)
	{
	}

	#endregion
    #region 注册回调

    #endregion
}
