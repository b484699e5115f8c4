/*
 * Shows one reward entry as an icon plus amount text, both taken from a ShowItemInfo.
 */
using UnityEngine;

public class TaskRewardItem : AItemBase
{
	private UISprite icon;

	private UILabel label;

	public TaskRewardItem()
	{
	}

	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		this.icon = UIUtility.GetComponent<UISprite>(this.Trans, "item_icon");
		this.label = UIUtility.GetComponent<UILabel>(this.Trans, "item_label");
	}

	public override void Refresh<T>(T data)
	{
		base.Refresh<T>(data);
		ShowItemInfo info = data as ShowItemInfo;
		this.showItem(info);
	}

	public void showItem(ShowItemInfo info)
	{
		// isPercentage equal to 1 is passed as the isPer flag to ActivityModel when formatting the
		// amount text.
		bool isPer = (int)info.isPercentage == 1;
		string valueByNum = Singleton<ActivityModel>.Instance.getValueByNum((GoodsType)info.itemType, info.itemNum, isPer);
		UIUtility.Safe_NGUI<UILabel>(ref this.label, valueByNum);
		UIUtility.Safe_NGUI<UISprite>(ref this.icon, GameConst.Currency.getIconNameByType((int)info.itemType, (int)info.itemId));
		float scale = 0.8f;
		// Icons of item type 6 are snapped at full scale; all other types use 0.8.
		if (info.itemType == 6u)
		{
			scale = 1f;
		}
		UIUtility.Snap_Sprite(this.icon, scale, false);
	}
}
