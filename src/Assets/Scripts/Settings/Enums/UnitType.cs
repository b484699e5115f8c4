public enum UnitType
{
	Trap,			//陷阱
	GoldCreator,	//金矿
	Box,			//城堡
	StoneCreator,	//圣水
	StoneSaver,		//圣水瓶
	Totem,			//神殿
	Cat,			//猫
	Door,			//炸弹
	Guard,			//守卫
	None = -1,
}
