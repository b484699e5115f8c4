/*
 * Builds the fish shop panel. setObj looks up its labels, scroll view and item grid.
 * RefreshContent fills the grid from FishShopMgr's shop list, wires each item's click to selection
 * and shows the player's small and big fish resource counts. setObj has to run before the other
 * methods, since they use the fields it sets.
 */
using System.Collections.Generic;

public class FishShopView : AItemBase
{
    private UILabel money1;
    private UILabel money2;
    private UIScrollView scrollview;
    private UISelectGridGroup<FishShopItem> itemGroup;
    private List<TActivityLuckDrawShop> itemDataList;

    private UILabel Label_hint;

    public override void setObj(UnityEngine.GameObject obj)
    {
        base.setObj(obj);

        money1 = UIUtility.GetComponent<UILabel>(Trans, "Label_fish1");
        money2 = UIUtility.GetComponent<UILabel>(Trans, "Label_fish2");
        scrollview = UIUtility.GetComponent<UIScrollView>(Trans, "sv");
        Label_hint = UIUtility.GetComponent<UILabel>(Trans, "Label_hint");

        itemGroup = new UISelectGridGroup<FishShopItem>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj), SortUtility.SortByNameUp);
    }

    public void RefreshContent(System.Action callback = null)
    {
        itemDataList = Singleton<FishShopMgr>.Instance.FishShopList;

        // Each item's click goes to OnItemButtonClick, which marks that item as the grid's
        // selected item.
        itemGroup.DefaultRefresh<TActivityLuckDrawShop>(itemDataList, delegate(FishShopItem item, TActivityLuckDrawShop info)
        {
            item.callBack = OnItemButtonClick;
        });

        itemGroup.sendPara(this);
        RefreshMoney();

        // The optional callback runs after the grid and the currency labels are updated, so it
        // sees the refreshed panel.
        if (callback != null)
        {
            callback();
            callback = null;
        }

        UIUtility.Safe_NGUI(ref Label_hint, StrUtil.GetText("小贴士：每周日24:00刷新"));
    }

    public void ResetPosition()
    {
        scrollview.ResetPosition();
        // Clearing the selection along with the scroll reset leaves no item highlighted when the
        // list returns to its start.
        itemGroup.setSelectItem(null);
    }

    public void OnItemButtonClick(FishShopItem item)
    {
        itemGroup.setSelectItem(item);
    }

    public void RefreshMoney()
    {
        UIUtility.Safe_NGUI(ref money1, Singleton<UserModel>.Instance.GetResourceNum(GoodsType.SMALLFISH));
        UIUtility.Safe_NGUI(ref money2, Singleton<UserModel>.Instance.GetResourceNum(GoodsType.BIGFISH));
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        // itemGroup is null until setObj has run, so returning here lets a label refresh arrive
        // before the view is built.
        if (null == itemGroup) { return; }
        itemGroup.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_hint, StrUtil.GetText("小贴士：每周日24:00刷新"));
    }
}
