public enum UITagType
{
	ChooseTag,	//选择标记
	FullTag,	//满仓标记
	GetGoldTag,	//可领取金币标记
	GetKeyTag,	//可领取宝石标记
	LevelTag,	//满级标记
	UpgradeTag,	//可升级标记
	TurnTag,	//旋转之前的瞄准标记
	GuideEditPointTag,//编辑小手标记
	CanGetGoldTag,	//聊天可以到的金币显示
	CanGetCupTag,	//聊天可以到的宝石数量
	AddGoldTag,		//加金币
	AddStoneTag,	//加宝石
	IceAttackTag,	//冰冻减攻
	LifeAttackTag,	//生命复制攻击增加
	LifeHealTag,	//生命复制回血
	LifeReduceTag,	//生命复制减伤
	ArrowTag,		//向别人发送邮件标记
}
