/*
 * Panel that lists every shield from the shop model in a selectable table. Init looks up the
 * widgets and wraps BigTable in a selection group. AddEventListener and RemoveEventListener pair
 * up the close button with the group's handlers. RefreshContent fills the group, routes each
 * item's click to ItemOnClick, then places the scroll view. Disabling the panel clears the
 * selection and closes the group.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopShieldView : APanelBase {

    private GameObject Button_Close;
    private UILabel Label_TitleName;

    private GameObject ShopSkinBigItem;
    UISelectTableGroup<ShopShieldItem> itemGroup;
    UIScrollView scrollView;
    UITable Table;
    List<TShield> itemDataList;

    public ShopShieldView() {
        isFilm = true;
    }

    public static ShopShieldView Instance {
        get {
            return Singleton<ShopShieldView>.Instance;
        }
    }

    public override void Init () {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Label_TitleName = UIUtility.GetComponent<UILabel>(Trans, "Label_TitleName");
        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");
        Table= UIUtility.GetComponent<UITable>(Trans, "BigTable");

        // The preloaded Skin_BigItem template is fetched under the table only while the field is
        // still null.
        if (this.ShopSkinBigItem == null)
            this.ShopSkinBigItem = MonoSingleton<PreLoadMgr>.Instance.GetPreLoadUIByName(Table.transform, "Skin_BigItem");

        itemGroup = new UISelectTableGroup<ShopShieldItem>();
        itemGroup.setObj(UIUtility.Control("BigTable", m_gameobj));

    }



    public override void AddEventListener () {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick);
        itemGroup.AddEventListener();
    }

    public override void RemoveEventListener () {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        itemGroup.RemoveEventListener();
    }

    #region RefreshView

    public void RefreshContent(){

		//1.所有护盾列表
        itemDataList = Singleton<ShopModel>.Instance.GetAllShield();
        // Each built item gets ItemOnClick as its callback, so a click selects that item through
        // the group.
        itemGroup.DefaultRefresh<TShield>(itemDataList, delegate(ShopShieldItem item, TShield value) {
            item.callBack = ItemOnClick;
            }, null);
        OnResetPositon();
        RefreshLabel();
    }


    public bool isreset = false;
    /// <summary>
    /// The first call anchors the scroll view's left edge at minus half the screen width, converted
    /// to UI units; later calls only reset the scroll. Example: activeHeight 1080 on a 1280x720
    /// screen gives a scale of 1.5, a width of 1920 and x = -960.
    /// </summary>
    public void OnResetPositon() {
        if (!isreset) {
            float heightScale = Trans.GetComponentInParent<UIRoot>().activeHeight / (float)Screen.height;
            int width = Mathf.CeilToInt(Screen.width* heightScale);
            scrollView.transform.localPosition = new Vector3(- width / 2f, 270, 0);
            isreset = true;
        }
        else {
            scrollView.ResetPosition();
        }
    }

    #endregion

    #region ShopShieldBigItemIsClick

    public void ItemOnClick( ShopShieldItem item) {
        itemGroup.setSelectItem(item);
    }

    void setItemSelect( int id){

    }

    #endregion

    public override void OnClick(GameObject obj) {
        base.OnClick(obj);
        // A click on alb closes the panel in the same way as the close button.
        if (obj.Equals(Button_Close) || obj.Equals(alb)) {
            CloseUI();
        }
    }

    #region OnHide

    public override void OnDisable() {
        base.OnDisable();
        // The selection is cleared before the group's CloseUI runs.
        itemGroup.setSelectItem(null);
        itemGroup.CloseUI();
    }

    #endregion

    public override void RefreshLabel () {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_TitleName, StrUtil.GetText("护盾"));
    }

}
