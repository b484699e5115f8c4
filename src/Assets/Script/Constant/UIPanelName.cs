/// <summary>
/// Holds the names of UI panels as string fields, which code elsewhere reads when it opens or
/// preloads a panel. PreLoadMgr puts many of these values in its preload list and loads each one as
/// "UI/" plus the value, so a value has to match a prefab name under that Resources folder. Most
/// fields are static and not readonly, so a value assigned at runtime is what later readers get.
/// The few const fields are fixed when the code is compiled and can be used where C# needs a
/// constant, such as a switch case.
/// </summary>
public class UIPanelName
{
    // 登陆
    public static string WXLoginView = "uiview_WXLogin";

    /// <summary>
    /// The login group has three entries, and only WXLoginView sits directly under the heading.
    /// </summary>
    public static string LoginTipsView = "uiview_LoginTips";

    public static string PhoneLoginView = "uiview_PhoneLogin";

    // 日志
    public static string LogView = "uiview_log";

    // 等级调整
    public static string TestLevelUpView = "uiview_testLevelUp";

    // 提示
    public static string NewTipView = "uiview_tip";

    // 升级
    public static string NewUpgradeView = "uiview_upgrade";

    // 里维坦手册
    public static string HandbookView = "uiview_Handbook";

    // 里维坦首页
    public static string NewHomeView = "uiview_home";

    // 培养舱
    public static string CultivateChooseView = "uiview_CultivateChoose";
    /// <summary>
    /// The rest of the 培养舱 group follows. The CultivateEditView value keeps the "View" suffix,
    /// unlike its siblings, so a lookup must use the value exactly as written.
    /// </summary>
    public static string CultivateSkinView = "uiview_CultivateSkin";
    public static string CultivateChangeView = "uiview_CultivateChange";
    public static string CultivateEditView = "uiview_CultivateEditView";

    // 编辑器
    public static string EditView = "uiview_edit";

    // 回放
    public const string NewReplayView = "uiview_replay";

    // 切换服务器
    public static string ServerListView = "uiview_ServerList";

    // 搜索页
    public const string NewSearchView = "uiview_search";

    // 英雄页
    public static string TipsGoodView = "uiview_tipsGood";

    // 尚点商店
    public static string ShopMiaoElfView = "uiview_ShopMiaoElfView";
    /// <summary>
    /// ShopSkinView is in PreLoadMgr's preload list, and PreLoadMgr.PreShowUI also passes it to
    /// UIMgr.PreLoadUI.
    /// </summary>
    public static string ShopSkinView = "uiview_ShopSkin";

    // 天梯排行
    public static string NewLadderView = "uiview_Ladder";

    // 进攻界面
    public static string NewAttackView = "uiview_attack";

    // 解锁界面
    public static string NewUnlockView = "uiview_unlock";

    // 进攻中界面
    public static string NewAttackingView = "uiview_attacking";

    // 结果界面
    public static string NewResultView = "uiview_result";

    // 死亡界面
    public static string NewCatDieView = "uiview_catdie";

    // 升级后等级宝箱界面
    public static string NewLevelUpTipsView = "uiview_leveluptips";

    // 放弃
    public static string NewGiveUpView = "uiview_giveup";

    // 宝箱商品列表
    public static string ShopTreasureView = "uiview_ShopTreasureView";

    // 礼包商品列表
    public static string ShopGiftsView = "uiview_ShopGiftsView";

    // 商店
    public static string NewShopView = "uiview_Shop";
    /// <summary>
    /// ShopGuardView, ShopShieldView and ShopResourceView are all in PreLoadMgr's preload list, so
    /// their prefabs are cached at startup.
    /// </summary>
    public static string ShopGuardView = "uiview_ShopGuardView";
    public static string ShopShieldView = "uiview_ShopShieldView";
    public static string ShopResourceView = "uiview_ShopResourceView";

    // 方案
    public static string NewSolutonView = "uiview_solution";

    // 查看
    public static string NewCheckView = "uiview_check";

    // 等待
    public static string NewWait = "uiview_wait";

    // 被进攻界面（进度）
    public static string NewBeAttack = "uiview_Samplebeattack";
    // 排行榜
    public static string RankListCenterView = "uiview_RankeListCenterView";

    // 任务界面
    public static string NewTaskView = "uiview_Task";
    // 任务奖励
    public static string NewTaskRewardView = "uiview_TaskReward";

    // 七日登陆活动界面
    public static string ActiveSevenDayView = "uiview_Active_SevenDay";

    // 五日登陆活动界面
    public static string ActiveEveryDayView = "uiview_Active_EveryDay";

    // 新手活动中心
    public static string ActiveCenterView = "uiview_ActiveCenter";

    // 新手礼包活动
    public static string FristRechargeView = "uiview_Active_FristRecharge";

    // 领取奖励
    public static string GetRewardView = "uiview_GetReward";
    /// <summary>
    /// This second reward panel shares the 领取奖励 heading with GetRewardView but has its own prefab.
    /// </summary>
    public static string GetRewardTwoView = "uiview_GetRewardTwo";

    // 个人信息
    public static string PersonMsg = "uiview_personmsg";

    // 重命名
    public static string Rename = "uiview_rename";

    // 换背景
    public static string ChangeMap = "uiview_mapedit";

    // 短线重连
    public static string DisConnectView = "uiview_DisConnectView";
    /// <summary>
    /// The mask and common panels are grouped under the reconnect heading.
    /// </summary>
    public static string ConnetMaskView = "uiview_Mask";
    public static string CommonView = "uiview_common";

    /// <summary>
    /// LevelUpReward has no heading of its own, and its value differs from the level-up tips panel
    /// above.
    /// </summary>
    public static string LevelUpReward = "uiview_GetLevelUpReward";
    //分享活动通用提示
    public static string ActiveShare = "uiview_Active_Share";

    // 测试日志
    public static string TestOtherLog = "uiview_testOherLog";
    //分享排行榜
    public static string TestOtherLogs = "uiview_TestLog";

    //退出界面
    public static string QuitView = "uiview_QuitView";
    // 提示界面
    public const string ReminderView = "uiview_ReminderView";
    /// <summary>
    /// NoticeView is static, while ReminderView just above it is const.
    /// </summary>
    public static string NoticeView = "uiview_NoticeView";
    //举报界面
    public static string ReportView = "uiview_commit";


    // 限制步数
    public static string LimitStepView = "uiview_limitstep";
    /// <summary>
    /// The forced-layout notice and reward panels are grouped with the step-limit panel.
    /// </summary>
    public static string ForceLayoutNotifityView = "uiview_forceLayout";
    public static string ForceLayoutRewardView = "uiview_forceReward";

    //充值界面
    public static string PaymentView = "uiview_PaymentView";
    //公会界面
    public static string UnionCenterView = "uiview_UnionCenter";
    /// <summary>
    /// The union group continues here. UnionCheckListView is preloaded through UIMgr in
    /// PreLoadMgr.PreShowUI.
    /// </summary>
    public static string UnionTipsView = "uiview_UnionTips";
    public static string PopupView = "uiview_PopupView";
    public static string UnionMgrView = "uiview_UnionMgrView";
    public static string UnionCheckListView = "uiview_UnionCheckListView";
    public static string UnionHeadIconView = "uiview_UnionHeadIconView";
    /// <summary>
    /// The field name says OtherTeam but the value says OtherInfo. A search by prefab name has to
    /// use the value.
    /// </summary>
    public static string UnionOtherTeamView = "uiview_UnionOtherInfoView";
    /// <summary>
    /// OtherPersonalView is in PreLoadMgr's preload list.
    /// </summary>
    public static string OtherPersonalView = "uiview_OtherPersonal";

    // 确认提示
    public static string RemindView = "uiview_remindView";
    /// <summary>
    /// ChecRemindView is kept as spelled. Its value names a different prefab from RemindView.
    /// </summary>
    public static string ChecRemindView = "uiview_CheckRemind";

    //每周预告界面
    public const string SeasonRuleView = "uiview_SeasonRuleView";
    //上赛季排行
    public static string LastSeasonView = "uiview_LastSeasonView";
    //语言设置界面
    public static string LanguageView = "uiview_LanguageView";

    //选服界面
    public static string ServerSelectView = "uiview_ServerSelect";
    //热更提示
    public static string HotFixTipView = "uiview_HotFixTipsView";
}
