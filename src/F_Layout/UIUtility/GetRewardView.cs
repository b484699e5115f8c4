// The reward pop-up for up to five rewards (UIMgr.ShowRewardPanel): GetRewardTwoView's panel on its own prefab.
public class GetRewardView : GetRewardTwoView
{
	public static new GetRewardView Instance => Singleton<GetRewardView>.Instance;
}
