/// <summary>
/// 奖励弹窗(最多五个)
/// </summary>
public class GetRewardView : GetRewardTwoView
{
	/// <summary>
	/// Reuses GetRewardTwoView, with its own singleton hiding the base Instance.
	/// </summary>
	public static new GetRewardView Instance => Singleton<GetRewardView>.Instance;
}
