/*
 * Shows a scrollable table of replacement guard entries for one element and keeps one of them
 * selected. RefreshContent gets the entries from CultivateModel and fills the table. It wires each
 * item's click back to ItemOnClick and passes the element and unit data to every item in a
 * Hashtable. Then it positions the scroll view and sets the texts. The close button and the mask
 * both close the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class CultivateChangeView : APanelBase {

    GameObject Button_Close;    //关闭按钮
    GameObject Mask;

    UISelectTableGroup<CultivateChangeItem> itemGroup;

    UIScrollView scrollView;
    UITable Table;
    UILabel label_title;

    List<TElement> itemDataList;
    long olnyID;

    public CultivateChangeView() {
        isFilm = true;
    }

    public static CultivateChangeView Instance {
        get { return Singleton<CultivateChangeView>.Instance; }
    }

    public override void Init() {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Mask = UIUtility.Control("Mask", m_gameobj);
        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");
        Table = UIUtility.GetComponent<UITable>(Trans, "BigTable");
        itemGroup = new UISelectTableGroup<CultivateChangeItem>();
        // Children are sorted by name in ascending order, and CultivateChangeItem parses its
        // object name as its index, so the names must be integers.
        itemGroup.setObj(UIUtility.Control("BigTable", m_gameobj), SortUtility.SortByNameUp);
        label_title = UIUtility.GetComponent<UILabel>(Trans, "Label");
    }

    public override void AddEventListener() {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick, true);
        UIUtility.BindClickEvent(Mask, OnClick, true);
        itemGroup.AddEventListener();
    }

    public override void RemoveEventListener() {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        UIUtility.RemoveClickEvent(Mask);
        itemGroup.RemoveEventListener();
    }

    public bool isreset = false;
    public void RefreshContent(ElementDataInfo info, UnitsData unitData) {
        itemDataList = Singleton<CultivateModel>.Instance.getAllGuardReMoveUse(info.Table);
        itemGroup.DefaultRefresh(itemDataList, delegate (CultivateChangeItem item, TElement value) {
            // The callback routes an item's click to ItemOnClick, which makes that item the
            // selected one.
            item.callBack = ItemOnClick;
        });

        Hashtable items = new Hashtable();
        // These keys must match the ones CultivateChangeItem.getPara reads.
        items["DataInfo"] = info;
        items["UnitsData"] = unitData;

        itemGroup.sendPara(items);
        OnResetPositon();
        RefreshLabel();
    }

    //手机与pc适配问题
    public void OnResetPositon() {
        // The first call places the scroll view at the left screen edge in UIRoot units. For
        // example, with activeHeight 720 a 2560x1440 screen gives ratio 0.5, width 1280 and x
        // -640. Later calls only reset the scroll offset.
        if (!isreset) {
            float screenWidthRatio = (float)Trans.GetComponentInParent<UIRoot>().activeHeight / (float)Screen.height;
            int width = Mathf.CeilToInt(Screen.width * screenWidthRatio);
            scrollView.transform.localPosition = new Vector3(-width / 2f, 270, 0);
            isreset = true;
        } else {
            scrollView.ResetPosition();
        }
    }

    public void ItemOnClick(CultivateChangeItem item) {
        itemGroup.SelectItemIndex = item.Itemidx;
    }

    void setItemSelect(int id) {
    }

    public override void OnClick(GameObject obj) {
        base.OnClick(obj);

        if (obj.Equals(Button_Close) || obj.Equals(Mask)) {
            CloseUI();
        }
    }

    public override void OnDisable() {
        base.OnDisable();
        // The selection is cleared before the items close, so the next opening starts with nothing
        // selected.
        itemGroup.setSelectItem(null);
        itemGroup.CloseUI();
    }

    /// <summary>
    /// 刷新标签页文字
    /// </summary>
    public override void RefreshLabel() {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref label_title, StrUtil.GetText("更换守卫"));
        itemGroup.RefreshLabel();
    }
}
