/*
 * Fills one reward cell of the seven-day activity from an ActivityItemBean. setObj binds the child
 * widgets once, and each Refresh then sets the reward icon or icons, the amount text and the
 * claimed overlay. Refresh uses only what setObj bound, so setObj must run first. A reused cell
 * keeps any widget value that a later Refresh leaves untouched.
 */
using UnityEngine;

public class ActiveSevenDayItem : AItemBase
{
    private UILabel Label_dayNum;
    private UISprite item1_icon;
    private GameObject sprite_done;
    private GameObject item1_mask;

    private UITable table;
    private UISprite item2_icon;
    private UILabel Label_Num;
    private GameObject CurEffect;

    private ActivityItemBean info;

    private string StrValue;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        Label_dayNum = UIUtility.GetComponent<UILabel>(Trans, "Label_dayNum");
        item1_icon = UIUtility.GetComponent<UISprite>(Trans, "item1_icon");
        table = UIUtility.GetComponent<UITable>(Trans, "table");
        // Label_Num is bound to the child named Label_desc, and Refresh writes the reward amount
        // into it.
        Label_Num = UIUtility.GetComponent<UILabel>(Trans, "Label_desc");
        item2_icon = UIUtility.GetComponent<UISprite>(Trans, "item2_icon");
        sprite_done = UIUtility.Control("sprite_done", m_gameobj);
        item1_mask = UIUtility.Control("item1_mask", m_gameobj);
        CurEffect = UIUtility.Control("CurEffect", m_gameobj);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        // data must be an ActivityItemBean; any other type leaves info null, and the Count check
        // below throws. With zero or more than two rewards neither branch runs, so the icons and
        // amount text keep their earlier values.
        info = data as ActivityItemBean;
        bool isPencent;
        if (info.itemRewardList.Count == 1)
        {
            ShowItemInfo item = info.itemRewardList[0];
            isPencent = item.isPercentage == 1;
            string iconStr = GameConst.Currency.getIconNameByType(item.itemType);
            UIUtility.Safe_NGUI(ref item1_icon, iconStr);
            UIUtility.Snap_Sprite(item1_icon, 0.8f, false);
            string value = Singleton<ActivityModel>.Instance.getValueByNum((GoodsType)item.itemType, item.itemNum, isPencent);
            // Plus signs are removed from the formatted amount, so a value such as +100 is shown
            // as 100. StrValue is set only in this single-reward branch.
            value = value.Replace("+", string.Empty);
            StrValue = value;
            UIUtility.Safe_NGUI(ref Label_Num, value);
        }
        else if (info.itemRewardList.Count == 2)
        {
            // Element 1 is applied before element 0. If both rewards take the same sprite branch,
            // that icon ends up with element 0's sprite. The amount text always comes from element
            // 0.
            ShowItemInfo item = info.itemRewardList[1];
            isPencent = item.isPercentage == 1;
            string iconStr = GameConst.Currency.getIconNameByType(item.itemType, item.itemId);
            if (item.itemType == 6)
            {
                UIUtility.Safe_NGUI(ref item1_icon, iconStr);
                UIUtility.Snap_Sprite(item1_icon, 1, false);
            }
            else
            {
                UIUtility.Safe_NGUI(ref item2_icon, iconStr);
                UIUtility.Snap_Sprite(item2_icon, 0.5f, false);
            }

            item = info.itemRewardList[0];
            isPencent = item.isPercentage == 1;
            iconStr = GameConst.Currency.getIconNameByType(item.itemType, item.itemId);
            if (item.itemType == 6)
            {
                UIUtility.Safe_NGUI(ref item1_icon, iconStr);
                UIUtility.Snap_Sprite(item1_icon, 1, false);
            }
            else
            {
                UIUtility.Safe_NGUI(ref item2_icon, iconStr);
                UIUtility.Snap_Sprite(item2_icon, 0.5f, false);
            }
            string value = Singleton<ActivityModel>.Instance.getValueByNum((GoodsType)item.itemType, item.itemNum, isPencent);
            value = value.Replace("+", string.Empty);
            UIUtility.Safe_NGUI(ref Label_Num, value);
        }

        // The second icon is visible only when there is more than one reward.
        item2_icon.gameObject.SetActive(info.itemRewardList.Count > 1);

        // Reward state 2 turns on both the done sprite and the mask over the first icon.
        sprite_done.SetActive(info.rewardState == 2);
        item1_mask.SetActive(info.rewardState == 2);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
    }
}
