/// <summary>
/// Request ids start with CG_ and carry "receive" in their summaries, while reply and push ids
/// start with GC_ and carry "push". Most pairs share a suffix, and the GC_ value is usually the CG_
/// value plus one. Examples are CG_Guild_Info 16006 with GC_Guild_Info 16007, and CG_Heartbeat
/// 13090 with GC_Heartbeat 13091.
/// </summary>
public class NetMessageType
{
	/// <summary>
	/// 成就任务列表
	/// </summary>
	public const short CG_AchieveTask_List = 18000;
	/// <summary>
	/// 成就任务领取
	/// </summary>
	public const short CG_AchieveTask_Reward = 18002;
	/// <summary>
	/// 成就任务列表
	/// </summary>
	public const short GC_AchieveTask_List = 18001;
	/// <summary>
	/// 成就任务领取
	/// </summary>
	public const short GC_AchieveTask_Reward = 18003;
	/// <summary>
	/// 完成成就任务推送
	/// </summary>
	public const short GC_AchieveTask_FinishPush = 18004;
	/// <summary>
	/// 显示运营活动receive
	/// </summary>
	public const short CG_Show_Activity = 10017;
	/// <summary>
	/// 领取评价分享活动奖励receive
	/// </summary>
	public const short CG_Get_EvaluationSharing_ActivityReward = 10005;
	/// <summary>
	/// 查看评价活动信息receive
	/// </summary>
	public const short CG_Get_EvaluationSharing_ActivityInfo = 10007;
	/// <summary>
	/// 保存评价活动状态receive
	/// </summary>
	public const short CG_Get_EvaluationSharing_ActivitySaveState = 10009;
	/// <summary>
	/// 每日充值活动领取receive
	/// </summary>
	public const short CG_DayRechargeActivity = 10011;
	/// <summary>
	/// 领取每日充值活动每日奖励receive
	/// </summary>
	public const short CG_Show_DayRechargeActivityReward = 10013;
	/// <summary>
	/// 每日充值活动领取总奖励receive
	/// </summary>
	public const short CG_GetBoxReward = 10015;
	/// <summary>
	/// 七天活动总界面receive
	/// </summary>
	public const short CG_Show_SevenDaysActivity = 10018;
	/// <summary>
	/// 领取7天签到奖励receive
	/// </summary>
	public const short CG_Reward_SevenDaysActivity = 10020;
	/// <summary>
	/// 每日签到显示奖励内容receive
	/// </summary>
	public const short CG_Show_DaySignInActivity = 10022;
	/// <summary>
	/// 领取每日签到奖励receive
	/// </summary>
	public const short CG_Reward_DaySignInActivity = 10025;
	/// <summary>
	/// 打开神秘商店receive
	/// </summary>
	public const short CG_Show_LuckShopInfo = 10026;
	/// <summary>
	/// 神秘商店购买receive
	/// </summary>
	public const short CG_Buy_LuckShop = 10028;
	/// <summary>
	/// 显示每日抽奖信息receive
	/// </summary>
	public const short CG_Show_LuckDrawInfo = 10030;
	/// <summary>
	/// 每日抽奖使用次数receive
	/// </summary>
	public const short CG_Use_LuckDraw = 10032;
	/// <summary>
	/// 领取每日抽奖的转盘奖励receive
	/// </summary>
	public const short CG_Reward_LuckDraw = 10034;
	/// <summary>
	/// 每日抽奖领取使用次数相关奖励receive
	/// </summary>
	public const short CG_Reward_LuckDrawCount = 10036;
	/// <summary>
	/// 月卡显示receive
	/// </summary>
	public const short CG_Show_Card = 10038;
	/// <summary>
	/// 领取月卡receive
	/// </summary>
	public const short CG_Reward_Card = 10040;
	/// <summary>
	/// 显示运营活动push
	/// </summary>
	public const short GC_Show_Activity = 10000;
	/// <summary>
	/// 领取评价分享活动奖励push
	/// </summary>
	public const short GC_Get_EvaluationSharing_ActivityReward = 10006;
	/// <summary>
	/// 查看评价活动信息push
	/// </summary>
	public const short GC_Get_EvaluationSharing_ActivityInfo = 10008;
	/// <summary>
	/// 保存评价活动状态push
	/// </summary>
	public const short GC_Get_EvaluationSharing_ActivitySaveState = 10010;
	/// <summary>
	/// 每日充值活动领取push
	/// </summary>
	public const short GC_DayRechargeActivity = 10012;
	/// <summary>
	/// 领取每日充值活动每日奖励push
	/// </summary>
	public const short GC_Show_DayRechargeActivityReward = 10014;
	/// <summary>
	/// 每日充值活动领取总奖励push
	/// </summary>
	public const short GC_GetBoxReward = 10016;
	/// <summary>
	/// 七天活动总界面push
	/// </summary>
	public const short GC_Show_SevenDaysActivity = 10019;
	/// <summary>
	/// 领取7天签到奖励push
	/// </summary>
	public const short GC_Reward_SevenDaysActivity = 10021;
	/// <summary>
	/// 每日签到显示奖励内容push
	/// </summary>
	public const short GC_Show_DaySignInActivity = 10023;
	/// <summary>
	/// 领取每日签到奖励push
	/// </summary>
	public const short GC_Reward_DaySignInActivity = 10024;
	/// <summary>
	/// 打开神秘商店push
	/// </summary>
	public const short GC_Show_LuckShopInfo = 10027;
	/// <summary>
	/// 神秘商店购买push
	/// </summary>
	public const short GC_Buy_LuckShop = 10029;
	/// <summary>
	/// 显示每日抽奖信息push
	/// </summary>
	public const short GC_Show_LuckDrawInfo = 10031;
	/// <summary>
	/// 每日抽奖使用次数push
	/// </summary>
	public const short GC_Use_LuckDraw = 10033;
	/// <summary>
	/// 领取每日抽奖的转盘奖励push
	/// </summary>
	public const short GC_Reward_LuckDraw = 10035;
	/// <summary>
	/// 每日抽奖领取使用次数相关奖励push
	/// </summary>
	public const short GC_Reward_LuckDrawCount = 10037;
	/// <summary>
	/// 月卡显示push
	/// </summary>
	public const short GC_Show_Card = 10039;
	/// <summary>
	/// 领取月卡push
	/// </summary>
	public const short GC_Reward_Card = 10041;
	/// <summary>
	/// CDK领取receive
	/// </summary>
	public const short CG_Draw_Cdk = 14013;
	/// <summary>
	/// CDK领取push
	/// </summary>
	public const short GC_Draw_Cdk = 14014;
	/// <summary>
	/// 首冲奖励领取receive
	/// </summary>
	public const short CG_Reward_FirstCharge = 14017;
	/// <summary>
	/// 充值推送提示push
	/// </summary>
	public const short GC_Push_Recharge = 14015;
	/// <summary>
	/// 首冲推送提示push
	/// </summary>
	public const short GC_FirstCharge = 14016;
	/// <summary>
	/// 首冲奖励领取push
	/// </summary>
	public const short GC_Reward_FirstCharge = 14018;
	/// <summary>
	/// 聊天发送receive
	/// </summary>
	public const short CG_Chat_Send = 14019;
	/// <summary>
	/// 聊天拉取刷新receive
	/// </summary>
	public const short CG_Chat_Refresh = 14021;
	/// <summary>
	/// 聊天发送push
	/// </summary>
	public const short GC_Chat_Send = 14020;
	/// <summary>
	/// 聊天拉取刷新push
	/// </summary>
	public const short GC_Chat_Refresh = 14022;
	/// <summary>
	/// 心跳receive
	/// </summary>
	public const short CG_Heartbeat = 13090;
	/// <summary>
	/// 异步请求push
	/// </summary>
	public const short GC_Aync_Request = 13000;
	/// <summary>
	/// 服务器时间push
	/// </summary>
	public const short GC_System_Time = 13001;
	/// <summary>
	/// 检测账号异常push
	/// </summary>
	public const short GC_User_Unusual = 13002;
	/// <summary>
	/// 道具更新推送push
	/// </summary>
	public const short GC_UpdateItemInfoList = 13003;
	/// <summary>
	/// 心跳push
	/// </summary>
	public const short GC_Heartbeat = 13091;
	/// <summary>
	/// 每日任务显示数据请求receive
	/// </summary>
	public const short CG_DailyTaskShowInfo = 13004;
	/// <summary>
	/// 领取活跃度宝箱receive
	/// </summary>
	public const short CG_DailyTaskLivenessBox = 13006;
	/// <summary>
	/// 领取每日任务奖励receive
	/// </summary>
	public const short CG_DailyTaskReceiveReward = 13008;
	/// <summary>
	/// 分享摇树receive
	/// </summary>
	public const short CG_ShareTask = 13095;
	/// <summary>
	/// 每日任务显示数据请求push
	/// </summary>
	public const short GC_DailyTaskShowInfo = 13005;
	/// <summary>
	/// 领取活跃度宝箱push
	/// </summary>
	public const short GC_DailyTaskLivenessBox = 13007;
	/// <summary>
	/// 领取每日任务奖励push
	/// </summary>
	public const short GC_DailyTaskReceiveReward = 13009;
	/// <summary>
	/// 完成每日任务推送push
	/// </summary>
	public const short GC_DailyTaskFinishPush = 13010;
	/// <summary>
	/// 分享摇树push
	/// </summary>
	public const short GC_ShareTask = 13096;
	/// <summary>
	/// 拉取邮件列表Receive
	/// </summary>
	public const short CG_Get_EmailList = 14000;
	/// <summary>
	/// 阅读邮件Receive
	/// </summary>
	public const short CG_Read_Email = 14002;
	/// <summary>
	/// 领取附件Receive
	/// </summary>
	public const short CG_Receive_Annex = 14004;
	/// <summary>
	/// 一键阅读Receive
	/// </summary>
	public const short CG_Onekey_Read_Email = 14006;
	/// <summary>
	/// 删除所有receive
	/// </summary>
	public const short CG_Delete_EmailAll = 14011;
	/// <summary>
	/// 删除指定receive
	/// </summary>
	public const short CG_Delete_Email = 14009;
	/// <summary>
	/// 拉取邮件列表Push
	/// </summary>
	public const short GC_Get_Email_List = 14001;
	/// <summary>
	/// 阅读邮件Push
	/// </summary>
	public const short GC_Read_Email = 14003;
	/// <summary>
	/// 领取附件Push
	/// </summary>
	public const short GC_Receive_Annex = 14005;
	/// <summary>
	/// 一键阅读Push
	/// </summary>
	public const short GC_Onekey_Read_Email = 14007;
	/// <summary>
	/// 新邮件推送push
	/// </summary>
	public const short GC_EmailInfoPush = 14008;
	/// <summary>
	/// 删除所有push
	/// </summary>
	public const short GC_Delete_EmailAll = 14012;
	/// <summary>
	/// 删除指定push
	/// </summary>
	public const short GC_Delete_Email = 14010;
	/// <summary>
	/// 好友列表receive
	/// </summary>
	public const short CG_Gayfriend_List = 17000;
	/// <summary>
	/// 申请添加好友receive
	/// </summary>
	public const short CG_Gayfriend_Apply = 17002;
	/// <summary>
	/// 删除好友receive
	/// </summary>
	public const short CG_Gayfriend_Delete = 17004;
	/// <summary>
	/// 查看好友申请receive
	/// </summary>
	public const short CG_Gayfriend_CheckList = 17006;
	/// <summary>
	/// 审查添加好友receive
	/// </summary>
	public const short CG_Gayfriend_Check = 17008;
	/// <summary>
	/// 推荐好友receive
	/// </summary>
	public const short CG_Gayfriend_Recommend = 17010;
	/// <summary>
	/// 查找好友receive
	/// </summary>
	public const short CG_Gayfriend_Search = 17012;
	/// <summary>
	/// 赠送钣金锤子receive
	/// </summary>
	public const short CG_Gayfriend_Give = 17014;
	/// <summary>
	/// 好友列表push
	/// </summary>
	public const short GC_Gayfriend_List = 17001;
	/// <summary>
	/// 申请添加好友push
	/// </summary>
	public const short GC_Gayfriend_Apply = 17003;
	/// <summary>
	/// 删除好友push
	/// </summary>
	public const short GC_Gayfriend_Delete = 17005;
	/// <summary>
	/// 查看好友申请push
	/// </summary>
	public const short GC_Gayfriend_CheckList = 17007;
	/// <summary>
	/// 审查添加好友push
	/// </summary>
	public const short GC_Gayfriend_Check = 17009;
	/// <summary>
	/// 推荐好友push
	/// </summary>
	public const short GC_Gayfriend_Recommend = 17011;
	/// <summary>
	/// 查找好友push
	/// </summary>
	public const short GC_Gayfriend_Search = 17013;
	/// <summary>
	/// 赠送钣金锤子push
	/// </summary>
	public const short GC_Gayfriend_Give = 17015;
	/// <summary>
	/// 公会推荐receive
	/// </summary>
	public const short CG_Guild_Recommend = 16000;
	/// <summary>
	/// 公会搜索receive
	/// </summary>
	public const short CG_Guild_Search = 16002;
	/// <summary>
	/// 公会创建receive
	/// </summary>
	public const short CG_Guild_Create = 16004;
	/// <summary>
	/// 公会信息receive
	/// </summary>
	public const short CG_Guild_Info = 16006;
	/// <summary>
	/// 公会权限任命receive
	/// </summary>
	public const short CG_Guild_Appoint = 16008;
	/// <summary>
	/// 公会申请加入receive
	/// </summary>
	public const short CG_Guild_Apply = 16010;
	/// <summary>
	/// 公会请求列表receive
	/// </summary>
	public const short CG_Guild_CheckList = 16011;
	/// <summary>
	/// 公会审查receive
	/// </summary>
	public const short CG_Guild_Check = 16013;
	/// <summary>
	/// 公会退出receive
	/// </summary>
	public const short CG_Guild_Out = 16016;
	/// <summary>
	/// 公会重命名receive
	/// </summary>
	public const short CG_Guild_Rename = 16018;
	/// <summary>
	/// 公会图标修改receive
	/// </summary>
	public const short CG_Guild_UpdatePic = 16020;
	/// <summary>
	/// 公会修改简介receive
	/// </summary>
	public const short CG_Guild_UpdateInfo = 16022;
	/// <summary>
	/// 公会宝箱信息receive
	/// </summary>
	public const short CG_Guild_BoxInfo = 16024;
	/// <summary>
	/// 公会宝箱领取receive
	/// </summary>
	public const short CG_Guild_BoxReward = 16026;
	/// <summary>
	/// 公会设置页receive
	/// </summary>
	public const short CG_Guild_Setting = 16027;
	/// <summary>
	/// 一键少装receive
	/// </summary>
	public const short CG_Guild_RoleChange = 16029;
	/// <summary>
	/// 图片管理receive
	/// </summary>
	public const short CG_Guild_PicList = 16032;
	/// <summary>
	/// 公会推荐push
	/// </summary>
	public const short GC_Guild_Recommend = 16001;
	/// <summary>
	/// 公会搜索push
	/// </summary>
	public const short GC_Guild_Search = 16003;
	/// <summary>
	/// 公会创建push
	/// </summary>
	public const short GC_Guild_Create = 16005;
	/// <summary>
	/// 公会信息push
	/// </summary>
	public const short GC_Guild_Info = 16007;
	/// <summary>
	/// 公会权限任命push
	/// </summary>
	public const short GC_Guild_Appoint = 16009;
	/// <summary>
	/// 公会申请加入push
	/// </summary>
	public const short GC_Guild_Apply = 16015;
	/// <summary>
	/// 公会请求列表push
	/// </summary>
	public const short GC_Guild_CheckList = 16012;
	/// <summary>
	/// 公会审查push
	/// </summary>
	public const short GC_Guild_Check = 16014;
	/// <summary>
	/// 公会退出push
	/// </summary>
	public const short GC_Guild_Out = 16017;
	/// <summary>
	/// 公会重命名push
	/// </summary>
	public const short GC_Guild_Rename = 16019;
	/// <summary>
	/// 公会图标修改push
	/// </summary>
	public const short GC_Guild_UpdatePic = 16021;
	/// <summary>
	/// 公会修改简介push
	/// </summary>
	public const short GC_Guild_UpdateInfo = 16023;
	/// <summary>
	/// 公会宝箱信息push
	/// </summary>
	public const short GC_Guild_BoxInfo = 16025;
	/// <summary>
	/// 公会宝箱领取push
	/// </summary>
	public const short GC_Guild_BoxReward = 16031;
	/// <summary>
	/// 公会设置页push
	/// </summary>
	public const short GC_Guild_Setting = 16028;
	/// <summary>
	/// 一键少装push
	/// </summary>
	public const short GC_Guild_RoleChange = 16030;
	/// <summary>
	/// 图片管理push
	/// </summary>
	public const short GC_Guild_PicList = 16033;

	//******************************* 新手引导相关消息 ***************************************
	/// <summary>
	/// 同步新手引导
	/// </summary>
	public const short CG_Sync_Newguide = 13011;
	/// <summary>
	/// 加载新手引导数据
	/// </summary>
	public const short GC_Load_Newguide = 13012;
	/// <summary>
	/// 加载功能开启数据
	/// </summary>
	public const short GC_Load_OpenFunction = 13013;
	/// <summary>
	/// 更新功能开启数据
	/// </summary>
	public const short GC_Update_OpenFunction = 13014;
	/// <summary>
	/// 检测功能开启数据
	/// </summary>
	public const short GC_Check_OpenFunction = 13015;
	/// <summary>
	/// 当前节点功能开启情况
	/// </summary>
	public const short GC_Offon = 13016;
	/// <summary>
	/// 更新本节点功能开启情况
	/// </summary>
	public const short GC_Update_Offon = 13017;

	#region 建造系统

	/// <summary>
	/// 加载角色数据信息receive
	/// </summary>
	public const short CG_Loading_Role = 13018;
    /// <summary>
    /// 改名
    /// </summary>
    public const short CG_Rename = 13097;

	/// <summary>
	/// 收集资源receive
	/// </summary>
	public const short CG_CollectResources = 13020;

	/// <summary>
	/// 使用钣金锤子加速建造元素升级receive
	/// </summary>
	public const short CG_AccelerateUpgradeElement = 13022;

	/// <summary>
	/// 升级建造元素receive
	/// </summary>
	public const short CG_UpgradeElement = 13024;

	/// <summary>
	/// 购买护卫receive
	/// </summary>
	public const short CG_BuyGuard = 13026;

	/// <summary>
	/// 购买护盾receive
	/// </summary>
	public const short CG_BuyShield = 13028;

	/// <summary>
	/// 购买资源receive
	/// </summary>
	public const short CG_BuyResource = 13030;

	/// <summary>
	/// 获取防守记录receive
	/// </summary>
	public const short CG_GetDefenseRecordList = 13032;

	/// <summary>
	/// 获取防守记录详情回放receive
	/// </summary>
	public const short CG_GetDefenseRecordPlayBack = 13034;

	/// <summary>
	/// 获取排行榜receive
	/// </summary>
	public const short CG_GetRanking = 13038;

	/// <summary>
	/// 保存布局receive
	/// </summary>
	public const short CG_SaveLayout = 13040;

	/// <summary>
	/// 启用布局receive
	/// </summary>
	public const short CG_EnableLayout = 13042;

	/// <summary>
	/// 一键布局receive
	/// </summary>
	public const short CG_OnekeyLayout = 13044;
	/// <summary>
	/// 获取一键布局返回receive
	/// </summary>
	public const short CG_GetOnekeyLayout = 13080;

	/// <summary>
	/// 搜索对手receive
	/// </summary>
	public const short CG_SearchOpponent = 13046;

	/// <summary>
	/// 开始战斗receive
	/// </summary>
	public const short CG_BeginBattle = 13048;

	/// <summary>
	/// 重新开打receive
	/// </summary>
	public const short CG_AgainBeginBattle = 13050;

	/// <summary>
	/// 保存战斗存档receive
	/// </summary>
	public const short CG_SaveArchives = 13052;

	/// <summary>
	/// 战斗胜利receive
	/// </summary>
	public const short CG_WinBattle = 13056;

	/// <summary>
	/// 用户翻牌receive
	/// </summary>
	public const short CG_UserDoubleCard = 13076;

	/// <summary>
	/// 查看解决方案receive
	/// </summary>
	public const short CG_SeeSolution = 13078;

	/// <summary>
	/// 开启进阶receive
	/// </summary>
	public const short CG_OpenAdvanced = 13060;

	/// <summary>
	/// 进阶成功receive
	/// </summary>
	public const short CG_FinishAdvanced = 13062;

	/// <summary>
	/// 修改地图idreceive
	/// </summary>
	public const short CG_ModifyMapId = 13064;

	/// <summary>
	/// 保存修改地图idreceive
	/// </summary>
	public const short CG_SaveModifyMapId = 13066;

	/// <summary>
	/// 购买皮肤receive
	/// </summary>
	public const short CG_BuySkin = 13068;

	/// <summary>
	/// 使用皮肤receive
	/// </summary>
	public const short CG_UseSkin = 13070;

	/// <summary>
	/// 元素品阶替换receive
	/// </summary>
    public const short CG_ReplaceElement = 13072;

	/// <summary>
	/// 获取别人防守记录详情回放receive
	/// </summary>
	public const short CG_GetDefenseRecordSolution = 13074;

	/// <summary>
	/// 属性更新receive
	/// </summary>
	public const short CG_UpdateAtt = 13083;

	/// <summary>
	/// 更新向导状态Receive
	/// </summary>
	public const short CG_UpdateGuideState = 13085;

    /// <summary>
    /// 查看被攻击事件Receive
    /// </summary>
    public const short CG_SeeAttackedRecord = 13087;

    /// <summary>
    /// 获取被攻击记录Receive
    /// </summary>
    public const short CG_GetAttackedRemindList = 13111;

    /// <summary>
    /// 查看其他玩家的AI信息receive
    /// </summary>
    public const short CG_AIInfo = 13093;

    /// <summary>
    /// 查看其他玩家非AI信息receive
    /// </summary>
    public const short CG_RoleInfo = 13099;

    /// <summary>
    /// 刷新数据receive
    /// </summary>
    public const short CG_Refresh = 13101;

    /// <summary>
    /// 获取别人防守记录列表receive
    /// </summary>
    public const short CG_GetOtherDefenseRecordList = 13103;

    /// <summary>
    /// 获取别人防守记录详情回放receive
    /// </summary>
    public const short CG_GetOtherDefenseRecordSolution = 13105;


    /// <summary>
    /// 长按保存receive
    /// </summary>
    public const short CG_SaveLongPress = 13107;

    /// <summary>
    /// 私信举报
    /// </summary>
    public const short CG_Report = 13109;

    /// <summary>
    /// 强制保存布局
    /// </summary>
    public const short CG_ForceSaveLayout = 13112;


	//******************************* PVE相关消息 ***************************************
	/// <summary>
	/// Pve信息
	/// </summary>
	public const short CG_Pve_Info = 13114;

	/// <summary>
	/// Pve计划建筑信息
	/// </summary>
	public const short CG_Pve_Plan = 13124;

	/// <summary>
	/// Pve开打
	/// </summary>
	public const short CG_Pve_Begin = 13116;

	/// <summary>
	/// Pve重新开打
	/// </summary>
	public const short CG_Pve_Again = 13118;

	/// <summary>
	/// Pve胜利
	/// </summary>
	public const short CG_Pve_Win = 13120;

	/// <summary>
	/// Pve领取通关星级奖励
	/// </summary>
	public const short CG_Pve_StarReward = 13122;

	/// <summary>
	/// Pve关卡双倍奖励
	/// </summary>
	public const short CG_Pve_DoubleCar = 13126;

    /// <summary>
    /// 查看玩家信息
    /// </summary>
    public const short CG_Get_RoleInfo = 13128;

    /// <summary>
    /// 留言框
    /// </summary>
    public const short CG_LeaveMessage = 13130;

	/// <summary>
	/// 查看解决方案receive
	/// </summary>
	public const short CG_Pve_SeeSolution = 13132;

	/// <summary>
	/// 整个赛季页面属性receive
	/// </summary>
	public const short CG_Season = 13134;

	#endregion

	#region 建造系统

	/// <summary>
	/// 加载角色数据信息push
	/// </summary>
	public const short GC_Loading_Role = 13019;
    /// <summary>
    /// 改名
    /// </summary>
    public const short GC_Rename = 13098;
	/// <summary>
	/// 收集资源push
	/// </summary>
	public const short GC_CollectResources = 13021;

	/// <summary>
	/// 使用钣金锤子加速建造元素升级push
	/// </summary>
	public const short GC_AccelerateUpgradeElement = 13023;

	/// <summary>
	/// 升级建造元素push
	/// </summary>
	public const short GC_UpgradeElement = 13025;

	/// <summary>
	/// 购买护卫push
	/// </summary>
	public const short GC_BuyGuard = 13027;

	/// <summary>
	/// 购买护盾push
	/// </summary>
	public const short GC_BuyShield = 13029;

	/// <summary>
	/// 购买资源push
	/// </summary>
	public const short GC_BuyResource = 13031;

	/// <summary>
	/// 获取防守记录push
	/// </summary>
	public const short GC_GetDefenseRecordList = 13033;

	/// <summary>
	/// 获取防守记录详情回放push
	/// </summary>
	public const short GC_GetDefenseRecordPlayBack = 13035;

	/// <summary>
	/// 获取排行榜push
	/// </summary>
	public const short GC_GetRanking = 13039;

	/// <summary>
	/// 保存布局push
	/// </summary>
	public const short GC_SaveLayout = 13041;

	/// <summary>
	/// 启用布局push
	/// </summary>
	public const short GC_EnableLayout = 13043;

	/// <summary>
	/// 一键布局push
	/// </summary>
	public const short GC_OnekeyLayout = 13045;

	/// <summary>
	/// 一键布局返回push
	/// </summary>
	public const short GC_GetOnekeyLayoutRet = 13082;

	/// <summary>
	/// 搜索对手push
	/// </summary>
	public const short GC_SearchOpponent = 13047;

	/// <summary>
	/// 开始战斗push
	/// </summary>
	public const short GC_BeginBattle = 13049;

	/// <summary>
	/// 重新开打push
	/// </summary>
	public const short GC_AgainBeginBattle = 13051;

	/// <summary>
	/// 保存战斗存档push
	/// </summary>
	public const short GC_SaveArchives = 13053;

	/// <summary>
	/// 战斗中放弃push
	/// </summary>
	public const short GC_GiveUpBattle = 13055;

	/// <summary>
	/// 战斗胜利push
	/// </summary>
	public const short GC_WinBattle = 13057;

	/// <summary>
	/// 用户翻牌push
	/// </summary>
	public const short GC_UserDoubleCard = 13077;

	/// <summary>
	/// 查看解决方案push
	/// </summary>
	public const short GC_SeeSolution = 13079;

	/// <summary>
	/// 开启进阶push
	/// </summary>
	public const short GC_OpenAdvanced = 13061;

	/// <summary>
	/// 进阶成功通知push
	/// </summary>
	public const short GC_FinishAdvanced = 13063;

	/// <summary>
	/// 修改地图idpush
	/// </summary>
	public const short GC_ModifyMapId = 13065;

	/// <summary>
	/// 保存修改地图idpush
	/// </summary>
	public const short GC_SaveModifyMapId = 13067;

	/// <summary>
	/// 购买皮肤push
	/// </summary>
	public const short GC_BuySkin = 13069;
	
	/// <summary>
	/// 使用皮肤push
	/// </summary>
	public const short GC_UseSkin = 13071;
	
	/// <summary>
	/// 元素品阶替换push
	/// </summary>
	public const short GC_ReplaceElement = 13073;
	
	/// <summary>
	/// 获取别人防守记录详情回放push
	/// </summary>
	public const short GC_GetDefenseRecordSolution = 13075;

	/// <summary>
	/// 属性更新
	/// </summary>
	public const short GC_UpdateAtt = 13084;

	/// <summary>
	/// 更新向导状态push
	/// </summary>
	public const short GC_UpdateGuideState = 13086;

    /// <summary>
    /// 查看被攻击事件push
    /// </summary>
    public const short GC_SeeAttackedRecord = 13088;

    /// <summary>
    /// 获取被攻击记录push
    /// </summary>
    public const short GC_GetAttackedRemindList = 13092;

    /// <summary>
    /// 查看其他玩家的AI信息
    /// </summary>
    public const short GC_AIInfo = 13094;

    /// <summary>
    /// 查看其他玩家非AI信息
    /// </summary>
    public const short GC_RoleInfo = 13100;

    /// <summary>
    /// 刷新数据push
    /// </summary>
    public const short GC_Refresh = 13102;

    /// <summary>
    /// 获取别人防守记录列表push
    /// </summary>
    public const short GC_GetOtherDefenseRecordList = 13104;

    /// <summary>
    /// 获取别人防守记录详情回放push
    /// </summary>
    public const short GC_GetOtherDefenseRecordSolution = 13106;


    /// <summary>
    /// 长按保存push
    /// </summary>
    public const short GC_SaveLongPress = 13108;

    /// <summary>
    /// 私信举报
    /// </summary>
    public const short GC_Report = 13110;

    /// <summary>
    /// 强制保存布局
    /// </summary>
    public const short GC_ForceSaveLayout = 13113;

	//******************************* PVE相关消息 ***************************************

	/// <summary>
	/// PVe信息
	/// </summary>
	public const short GC_Pve_Info = 13115;

	/// <summary>
	/// Pve计划建筑信息
	/// </summary>
	public const short GC_Pve_Plan = 13125;

	/// <summary>
	/// Pve开始
	/// </summary>
	public const short GC_Pve_Begin = 13117;
	
	/// <summary>
	/// Pve重新开打
	/// </summary>
	public const short GC_Pve_Again = 13119;

	/// <summary>
	/// Pve胜利
	/// </summary>
	public const short GC_Pve_Win = 13121;

	/// <summary>
	/// Pve领取通关星级奖励
	/// </summary>
	public const short GC_Pve_StarReward = 13123;

	/// <summary>
	/// Pve关卡双倍奖励
	/// </summary>
	public const short GC_Pve_DoubleCar = 13127;

    /// <summary>
    /// 查看玩家信息
    /// </summary>
    public const short GC_Get_RoleInfo = 13129;

    /// <summary>
    /// 留言框
    /// </summary>
    public const short GC_LeaveMessage = 13131;

	/// <summary>
	/// 查看解决方案push
	/// </summary>
	public const short GC_Pve_SeeSolution = 13133;

	/// <summary>
	/// 整个赛季页面属性push
	/// </summary>
	public const short GC_Season = 13135;

	#endregion

}
