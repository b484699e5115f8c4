/// <summary>
/// Numbering starts at 1: Login is 1, LadderMaxLv ends at 13.
/// </summary>
public enum TaskType
{
	Login=1,
	Attack,
	Defend,
	Layout,
	Watch,
	build,
	PerfectWin,
	Share,
	TotemLv,//神殿等级达到
	GetGold,
	MaxCup,
	MaxGuard,
	LadderMaxLv
}
