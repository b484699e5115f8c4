public enum TipType
{ 
	LackRes =1,			//资源不足警告
	OkAndCancle = 2,	//确认或取消
	OnlyOk = 3,			//只有确定
	UpgradeBusy,
	SkipUpgrade,
	Common,
	UnLock,
	HasShieldInfo,
}
