/// <summary>
/// 奖励数据
/// </summary>
public class RewardData
{
    public int itemType;    //物品类型
    public int itemId;      //物品id
    public int itemNum;     //物品数量
    public int isPercentage;//是否显示百分号
    public bool IsValuable; //是否有价值

    public RewardData()
    {
    }
    /// <summary>
    /// Overwrites all five fields, so one instance can be refilled; isValuable is false when
    /// omitted.
    /// </summary>
    public void SetRewardData(int itemType, int itemId, int itemNum, int isPercentage, bool isValuable = false)
    {
        this.itemType = itemType;
        this.itemId = itemId;
        this.itemNum = itemNum;
        this.isPercentage = isPercentage;
        this.IsValuable = isValuable;
    }
    /// <summary>
    /// Copies the four matching fields from item, which must not be null; the valuable flag comes
    /// from the argument, not from item.
    /// </summary>
    public void SetRewardData(ShowItemInfo item, bool isValuable = false)
    {
        this.itemType = item.itemType;
        this.itemId = item.itemId;
        this.itemNum = item.itemNum;
        this.isPercentage = item.isPercentage;
        this.IsValuable = isValuable;
    }
}
