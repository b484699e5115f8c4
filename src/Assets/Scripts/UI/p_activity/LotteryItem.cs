/*
 * Shows one prize slot of the lottery wheel. SetIndex loads the slot's TActivityLuckDraw row, sets
 * its icon, title and background, and hides the win counter. AddGetTimes counts wins, and a click
 * opens a reward panel listing the drops LotteryMgr gives for that slot. SetIndex must run before
 * RefreshLabel or OnClick, because both read itemData.
 */
using System.Collections.Generic;

public class LotteryItem : AItemBase
{
    private UISprite icon;
    private UISprite item_bg;
    private UILabel Label_title;
    private UnityEngine.GameObject tag;

    private UILabel times;

    private UILabel lb_quality;

    private TActivityLuckDraw itemData;

    public override void setObj(UnityEngine.GameObject obj)
    {
        base.setObj(obj);

        times = UIUtility.GetComponent<UILabel>(Trans, "times");
        icon = UIUtility.GetComponent<UISprite>(Trans, "icon");
        item_bg = UIUtility.GetComponent<UISprite>(Trans, "item_bg");
        Label_title = UIUtility.GetComponent<UILabel>(Trans, "Label_title");
        lb_quality = UIUtility.GetComponent<UILabel>(Trans, "quality");
        tag = UIUtility.Control("tag", m_gameobj);
        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }

    public void SetIndex(int idx)
    {
        {
            this.itemData = Singleton<TActivityLuckDrawManager>.Instance.GetItem(idx);
            UIUtility.Safe_NGUI(ref icon, itemData.icon);

            UIUtility.Snap_Sprite(icon, 1f);
            RefreshLabel();

            // A valuables value of "1" marks a grand prize: it shows the tag, uses the big prize
            // background and places the icon at y 8 instead of 36.
            tag.SetActive(itemData.valuables == "1");

            if (itemData.valuables == "1")
            {
                UIUtility.Safe_NGUI(ref item_bg, "active_bigPrize_bg");
                icon.transform.localPosition = new UnityEngine.Vector3(0, 8, 0);
            }
            else
            {
                UIUtility.Safe_NGUI(ref item_bg, "active_prize_bg");
                icon.transform.localPosition = new UnityEngine.Vector3(0, 36, 0);
            }
        }

        // Each SetIndex also zeroes the win counter and hides it.
        this.InitGetTimes();
    }

    /// <summary>
    /// Wins shown on this slot since the last InitGetTimes.
    /// </summary>
    private int count = 0;
    public void InitGetTimes()
    {
        count = 0;
        times.gameObject.SetActive(false);
    }

    public void AddGetTimes()
    {
        // The counter label stays hidden until the first win; the third call shows 3.
        count++;
        UIUtility.Safe_NGUI(ref times, count);
        times.gameObject.SetActive(true);
    }

    public override void OnClick(UnityEngine.GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) { return; }

        // The row ID is passed as the slot number, so the panel lists every drop row whose slot
        // equals this ID, each with only its first parsed reward.
        List<ShowItemInfo> infoList = Singleton<LotteryMgr>.Instance.GetDrawDropList(itemData.ID);
        Singleton<UIMgr>.Instance.ShowRewardPanel(
            RewardFrom.Show, infoList);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_title, StrUtil.GetText(itemData.name));
        // The quality label shows the same localized text on every slot.
        UIUtility.Safe_NGUI(ref lb_quality, StrUtil.GetText("稀有"));
    }

    /// <summary>
    /// 填充对应图标
    /// </summary>
    private void FillIcon(int type)
    {
        // Types 1 to 8 each set a fixed sprite and snap scale; any other type leaves the icon
        // unchanged.
        switch (type)
        {
            case 1:
                UIUtility.Safe_NGUI(ref icon, "active_mysticalSkin_icon");
                UIUtility.Snap_Sprite(icon, 1f);
                break;
            case 2:
                UIUtility.Safe_NGUI(ref icon, "common_diamond_icon");
                UIUtility.Snap_Sprite(icon, 1.2f);
                break;
            case 3:
                UIUtility.Safe_NGUI(ref icon, "active_yellowSpirit_icon");
                UIUtility.Snap_Sprite(icon, 1.4f);
                break;
            case 4:
                UIUtility.Safe_NGUI(ref icon, "active_purpleSpirit_icon");
                UIUtility.Snap_Sprite(icon, 1.4f);
                break;
            case 5:
                UIUtility.Safe_NGUI(ref icon, "active_doubleCard_icon");
                UIUtility.Snap_Sprite(icon, 1.4f);
                break;
            case 6:
                UIUtility.Safe_NGUI(ref icon, "common_bigFishGold_icon");
                UIUtility.Snap_Sprite(icon, 1f);
                break;
            case 7:
                UIUtility.Safe_NGUI(ref icon, "common_bigBuleFishGold_icon");
                UIUtility.Snap_Sprite(icon, 1f);
                break;
            case 8:
                UIUtility.Safe_NGUI(ref icon, "active_seniorGuard_icon");
                UIUtility.Snap_Sprite(icon, 1f);
                break;
        }

    }
}
