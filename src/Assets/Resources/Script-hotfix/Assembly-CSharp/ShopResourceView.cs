/*
 * Lists buyable resources in a scrollable table of ShopResourceItem rows. RefreshContent takes all
 * TResources from TResourcesManager, filters them by the requested ResourceOpen, sorts them by
 * ascending ID and binds them to rows whose click callback selects that row. Init must run first,
 * because it finds the scroll view, the table and the preloaded row template whose UIWidget width
 * MoveToIdx uses. Closing, disabling or destroying the panel clears the group's selected item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class ShopResourceView : APanelBase
{
    #region View
    private GameObject Button_Close;
    private GameObject childItem;
    private UILabel Label_TitleName;
    private UISelectTableGroup<ShopResourceItem> itemGroup;
    private UIScrollView scrollView;
    private UITable Table;
    #endregion

    #region Data
    private List<TResources> itemDataList;
    private UIWidget widget;
    long olnyID;
    #endregion
    public ShopResourceView() { isFilm = true; }
    public static ShopResourceView Instance { get { return Singleton<ShopResourceView>.Instance; } }
    /// <summary>
    /// False until the first OnResetPositon places the scroll view from the screen width; after
    /// that, only ResetPosition is used.
    /// </summary>
    public bool isreset = false;
    public override void Init()
    {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Label_TitleName = UIUtility.GetComponent<UILabel>(Trans, "Label_TitleName");
        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");
        Table = UIUtility.GetComponent<UITable>(Trans, "BigTable");
        if (childItem == null)
        {
            childItem = MonoSingleton<PreLoadMgr>.Instance.GetPreLoadUIByName(Table.transform, "Skin_BigItem");
        }
        // The template's width is the per-item step that MoveToIdx scrolls by.
        widget = childItem.transform.GetComponent<UIWidget>();
        itemGroup = new UISelectTableGroup<ShopResourceItem>();
        itemGroup.setObj(UIUtility.Control("BigTable", m_gameobj), SortUtility.SortByNameUp);
        // Created once here and reused; CheckData clears it before each fill.
        itemDataList = new List<TResources>();
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick);
        itemGroup.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        itemGroup.RemoveEventListener();
    }

    /// <summary>
    /// Passing needResetPos as false keeps the current scroll offset. The selection is cleared
    /// after the rows are rebuilt.
    /// </summary>
    public void RefreshContent(ResourceOpen open, bool needResetPos = true)
    {
        TResources[] itemAry = Singleton<TResourcesManager>.Instance.GetAllItem();
        CheckData(open, itemAry);
        itemDataList.Sort(sortList);
        itemGroup.DefaultRefresh(itemDataList, (item, vo) =>
        {
            // Every bound row reports clicks to ItemOnClick, which selects it by its index.
            item.callBack = ItemOnClick;
        });

        if (needResetPos)
            OnResetPositon();

        itemGroup.SelectItemIndex = -1;
        RefreshLabel();
    }

    public void CheckData(ResourceOpen open, TResources[] arr)
    {
        itemDataList.Clear();
        for (int i = 0; i < arr.Length; i++)
        {
            // Normal acts as a match-all value; any other value keeps only the entries whose type,
            // cast to ResourceOpen, equals it.
            if (open == (ResourceOpen)arr[i].type || open == ResourceOpen.Normal)
            {
                itemDataList.Add(arr[i]);
            }
        }
    }

    public void closeOtherShopView()
    {
        if (ShopGiftsView.Instance.IsOpen)
            ShopGiftsView.Instance.CloseUINow();
        if (ShopSkinView.Instance.IsOpen)
            ShopSkinView.Instance.CloseUINow();
        if (ShopGuardView.Instance.IsOpen)
            ShopGuardView.Instance.CloseUINow();
        if (ShopMiaoElfView.Instance.IsOpen)
            ShopMiaoElfView.Instance.CloseUINow();
        if (ShopShieldView.Instance.IsOpen)
            ShopShieldView.Instance.CloseUINow();
    }

    /// <summary>
    /// 资源购买界面的排序
    /// </summary>
    int sortList(TResources t1, TResources t2)
    {

        // Ascending by ID; equal IDs compare as 0, so their relative order is not defined by
        // List.Sort.
        if (t1.ID > t2.ID)
        {
            return 1;
        }
        else if (t1.ID < t2.ID)
        {
            return -1;
        }

        return 0;
    }
    public void OnResetPositon()
    {
        if(!isreset)
        {
            // Converts screen pixels to UI units. For example, activeHeight 720 and Screen.height
            // 1440 give 0.5; a 2560-wide screen then gives width2 1280, and x becomes -640.
            float orientationScale = (float)(Trans.GetComponentInParent<UIRoot>().activeHeight) / Screen.height;
            int width2 = Mathf.CeilToInt((Screen.width) * orientationScale);
            scrollView.transform.localPosition = new Vector3( -width2/2f, 270, 0);
            isreset = true;
        }
        else
        {
            // Later calls only snap the content back to the scroll view's start.
            scrollView.ResetPosition();            
        }
    }

    public void ItemOnClick(ShopResourceItem item)
    {
        itemGroup.SelectItemIndex = item.Itemidx;
    }
    private void setItemSelect(int id)
    {
    }
    public void MoveToIdx(int id)
    {
        scrollView.ResetPosition();
        float orientationScale = (float)(Trans.GetComponentInParent<UIRoot>().activeHeight) / Screen.height;
        int width2 = Mathf.CeilToInt((Screen.width) * orientationScale);
        // idx is the item's position in the sorted list. For example, idx 3 with a widget width of
        // 200 moves the content 600 units to the left from the reset start.
        int idx = itemDataList.FindIndex(t => t.ID == id);

        float x = idx * widget.width;
        Vector3 pos = new Vector3(-x, 0, 0);
        scrollView.MoveRelative(pos);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Clicking either the close button or alb closes the panel.
        if (obj.Equals(Button_Close) || obj.Equals(alb))
        {
            CloseUI();
        }
    }

    public override void CloseUI()
    {
        base.CloseUI();
        itemGroup.CloseUI();
    }
    public override void OnDisable()
    {
        base.OnDisable();
        // itemGroup is null until Init has run, hence the check.
        if (itemGroup != null) itemGroup.setSelectItem(null);
    }

    public override void Destroy()
    {
        base.Destroy();
        if (itemGroup != null) itemGroup.setSelectItem(null);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_TitleName, StrUtil.GetText("资源"));
    }

}
