public enum ViewType
{
	None,
	BlankView,		//过场动画
	TitleView,		//开始界面
	HomeView,		//进入场景
	SearchView,		//开始匹配
	AttackView,		//游戏戏
	UnLockView,		//解锁地图界面
	EditView,		//布局界面（初级和普通）

	CheckView,		//回放界面
	AttackingView,	//进攻战斗界面
	UpgradeView,	//升级界面
	ShopView,		//商店小界面
	Shop_GardView,//守卫入口
	Shop_TreasureView,//宝物商店入口
	Shop_ShieldView,//护盾入口
	Shop_GiftsView,//回礼方式
	TaskView,
	ResultView,		//结算界面
	SolutionView,
	DefendLogView,//防守战报
	LadderView,//天梯界面
	ReplayView,//回放界面
	TipView,		//提示界面，通用
	NewLogView,		//自己最佳成绩界面
	GiveUpTipView,	//放弃界面
	LevelUpTipView,	//升级提示界面
	LevelUpRewardView,//升级奖励界面
	GetAwardTipView,//领取战斗奖励提示界面
	GuideAttackView,//教学进攻
	GuideView,		//教学
	GuideReplayView,//教学回放
	GuideEditView,	//教学编辑
	GuideStoryView,	//剧情动画
	EnterNameView,//输入名称
	CatDiedView,//猫死
	DisconnectionView,//与服务器连接断开，一直尝试重连

	RegisterView,	//注册界面
	AdminEditMapView,   //进阶阶段的编辑界面
	TestView,		//测试界面	
}
