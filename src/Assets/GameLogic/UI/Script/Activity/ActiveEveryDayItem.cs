/*
 * Draws one day of the activity sign-in list from an ActivityItemBean. Its position in
 * ActiveEveryDayView's list gives the day number and background, its first reward gives the icon
 * and amount, and its reward state toggles the done mask. The view must hold the list before items
 * refresh, since the position is looked up there.
 */
using UnityEngine;

public class ActiveEveryDayItem : AItemBase {
    private UILabel Label_dayNum;

    private UILabel Label_add;

    private UISprite item1_icon;

    private UISprite item_bg;

    private GameObject sprite_done;

    private GameObject item1_mask;

    private GameObject CurEffect;

    private ActivityItemBean info;

    private int idx;

    public override void setObj(GameObject obj) {
        base.setObj(obj);
        Label_dayNum = UIUtility.GetComponent<UILabel>(Trans, "Label_dayNum");

        Label_add = UIUtility.GetComponent<UILabel>(Trans, "Label_add");

        item1_icon = UIUtility.GetComponent<UISprite>(Trans, "item1_icon");
        item_bg = UIUtility.GetComponent<UISprite>(Trans, "item1_bg");

        sprite_done = UIUtility.Control("sprite_done", m_gameobj);
        item1_mask = UIUtility.Control("item1_mask", m_gameobj);
        CurEffect = UIUtility.Control("CurEffect", m_gameobj);
    }

    public override void Refresh<T>(T data) {
        base.Refresh(data);
        info = ((object) data) as ActivityItemBean;
        RefreshContent();
    }

    public void RefreshContent() {
        // FindIndex gives -1 when the id is not in the view's list.
        idx = ActiveEveryDayView.Instance.ItemDataList.FindIndex(t => t.activityItemId == info.activityItemId);

        // Runs after idx is set, since the day label is built from it.
        RefreshLabel();

        // The index is zero-based, so indexes 0, 7 and 14 (days 1, 8 and 15) get the big gift
        // background.
        if (idx % 7 == 0)
            UIUtility.Safe_NGUI(ref item_bg, "active_30dayBigGift_icon");
        else
            UIUtility.Safe_NGUI(ref item_bg, "active_30dayGift_icon");

        // Only the first reward is shown, and an empty reward list throws here.
        ShowItemInfo showInfo = info.itemRewardList[0];
        bool isPercent = showInfo.isPercentage == 1;
        string spriteName = GameConst.Currency.getIconNameByType(showInfo.itemType, showInfo.itemId);
        UIUtility.Safe_NGUI(ref item1_icon, spriteName);
        UIUtility.Snap_Sprite(item1_icon, 0.85f, false);
        string addValue = Singleton<ActivityModel>.Instance.getValueByNum((GoodsType) showInfo.itemType, showInfo.itemNum, isPercent);
        UIUtility.Safe_NGUI(ref Label_add, addValue);

        // State 2 is the one treated as claimed.
        sprite_done.SetActive(info.rewardState == 2);
        item1_mask.SetActive(info.rewardState == 2);
        CurEffect.SetActive(ActiveEveryDayView.Instance.CurDayIdx == idx);
    }

    public override void RefreshLabel() {
        base.RefreshLabel();
        // idx is shown one-based and wrapped in NGUI colour markup, so index 0 reads as day 1 in
        // yellow.
        string day = StrUtil.GetText("第{0}天", "[FFFF00FF]" + (idx + 1) + "[-]");
        UIUtility.Safe_NGUI(ref Label_dayNum, day);
    }
}
