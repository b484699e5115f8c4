/*
 * Renders one day cell of the monthly sign-in grid from a TActivityDaySignIn record. setObj caches
 * the child widgets once. Refresh then picks the background, shows the first reward parsed from
 * the record's prop string and marks the cell against the model's current day. The day state comes
 * from ActivityModel, so cells must be refreshed again after a claim to update their marks.
 */
using UnityEngine;

/// <summary>
///   <para>每日签到 item</para>
/// </summary>
public class EveryDayItem : AItemBase {
    private UILabel Label_dayNum;

    private UISprite item1_icon;

    private UISprite item1_bg;

    private GameObject sprite_done;

    private GameObject item1_mask;

    private UITable table;

    private UILabel Label_Num;

    private GameObject CurEffect;

    /// <summary>
    /// Record and first parsed reward from the last Refresh; RefreshLabel reads item.
    /// </summary>
    private TActivityDaySignIn info;
    private TypeAndValue item;
    public override void setObj(GameObject obj) {
        base.setObj(obj);

        Label_dayNum = UIUtility.GetComponent<UILabel>(Trans, "Label_dayNum");

        item1_icon = UIUtility.GetComponent<UISprite>(Trans, "item1_icon");
        item1_bg = UIUtility.GetComponent<UISprite>(Trans, "item1_bg");
        table = UIUtility.GetComponent<UITable>(Trans, "table");

        Label_Num = UIUtility.GetComponent<UILabel>(Trans, "Label_desc");

        sprite_done = UIUtility.Control("sprite_done", m_gameobj);
        item1_mask = UIUtility.Control("item1_mask", m_gameobj);
        CurEffect = UIUtility.Control("effect", m_gameobj);
    }

    public override void Refresh<T>(T data) {
		base.Refresh(data);
        info = ((object)data) as TActivityDaySignIn;

        int day = info.day;
        // Every seventh day starting at day 1 (1, 8, 15, 22, 29) gets the big gift background.
        if (day % 7 == 1) {
            UIUtility.Safe_NGUI(ref item1_bg, "active_30dayBigGift_icon");
        } else {
            UIUtility.Safe_NGUI(ref item1_bg, "active_30dayGift_icon");
        }
        
        var tvs = GameConst.getTypeAndValueByStr(info.prop);
        // Only the first parsed entry is shown; with none, the icon and label keep their previous
        // content.
        if (tvs.Count > 0) {
            item = tvs[0];
            bool isRate = item.isRate;

            string icon = GameConst.Currency.getIconNameByType(item.type,0);
            UIUtility.Safe_NGUI(ref item1_icon, icon);
            UIUtility.Snap_Sprite(item1_icon, 0.8f, false);
            RefreshLabel();
        }

        

        int curDay = Singleton<ActivityModel>.Instance.EveryCurDay;
        // Days before the current one count as done, and the current day counts only once the
        // model reports today's reward claimed. For example, with curDay 5 unclaimed, days 1 to 4
        // are masked and day 5 only gets the effect.
        bool isdone = (Singleton<ActivityModel>.Instance.IsGetCurEveryDayReward && info.day == curDay);
        sprite_done.SetActive(info.day < curDay || isdone);
        item1_mask.SetActive(info.day < curDay || isdone);
        
        CurEffect.SetActive(curDay == day);
    }

    public override void RefreshLabel() {
        base.RefreshLabel();
        if (item == null) return;
        string desc = GameConst.getValueByNum((GoodsType) item.type, item.value, item.isRate);

        // The description is split into its non-CJK characters and its CJK ideographs, then
        // rejoined with the non-CJK part first, so a text mixing digits and characters shows the
        // digits and then the characters.
        string resPic = System.Text.RegularExpressions.Regex.Replace(desc, @"[\u4e00-\u9fa5]", string.Empty);
        string shortString = System.Text.RegularExpressions.Regex.Replace(desc, @"[^\u4e00-\u9fa5]", string.Empty);

        string allDesc = StrUtil.GetText("{0}"+shortString,resPic);
        UIUtility.Safe_NGUI(ref Label_Num, allDesc);


    }
}
