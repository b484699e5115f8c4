/// <summary>
/// A reward cell that turns RewardData into ShowItemInfo before the base refresh; other data passes
/// through unchanged.
/// </summary>
public class GetRewardItem : TaskRewardItem
{
	public override void Refresh<T>(T data)
	{
		RewardData reward = data as RewardData;
		if (reward == null)
		{
			base.Refresh(data);
			return;
		}
		base.Refresh(new ShowItemInfo { itemType = reward.itemType, itemId = reward.itemId, itemNum = reward.itemNum, isPercentage = reward.isPercentage });
	}
}
