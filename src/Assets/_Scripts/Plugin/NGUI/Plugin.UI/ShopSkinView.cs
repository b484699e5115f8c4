/*
 * Runs the skin shop panel: a horizontally scrolled table of big skin items built from the default
 * skin list, ordered by sort. Clicking an item scrolls the table with a spring until that item
 * sits at a fixed offset, and selects it only when the spring finishes. isCanClose and
 * ChildItemIsOpen gate OnDisable, so the panel is torn down only when no item was selected at
 * close and no child view is open. OnResetPositon must run once before any scrolling, because it
 * computes the screen size that MoveToItemIdxPos uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 皮肤大格子
/// </summary>
public class ShopSkinView : APanelBase
{
    GameObject Button_Close;

    GameObject ShopSkinBigItem;

    UISelectTableGroup<ShopSkinBigItem> itemGroup;
    UIScrollView scrollView;
    UITable Table;
    UILabel Label_TitleName;

    List<TSkin> itemDataList;

    SpringPanel spring;
    UIWidget widget;
    Vector2 scenSize;

    #region 新加
    public bool isCanClose = false; //是否可用关闭子界面
    public bool ChildItemIsOpen = false;//是否打开子界面
    #endregion

    long olnyID;


    public ShopSkinView()
    {
        isFilm = true;
        isAutoClose = false;
    }

    public static ShopSkinView Instance
    {
        get
        {
            return Singleton<ShopSkinView>.Instance;
        }
    }

    public bool panelIsShow
    {
        get
        {
            return m_gameobj != null && m_gameobj.activeSelf == true;
        }
    }

    public override void Init()
    {
        base.Init();

        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Label_TitleName = UIUtility.GetComponent<UILabel>(Trans, "Label_TitleName");
        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");

        Table = UIUtility.GetComponent<UITable>(Trans, "BigTable");
        // The preloaded template is fetched only once. Its UIWidget width is the per-item step
        // used when scrolling.
        if (ShopSkinBigItem == null)
            ShopSkinBigItem = MonoSingleton<PreLoadMgr>.Instance.GetPreLoadUIByName(Table.transform, "Skin_BigItem");

        itemGroup = new UISelectTableGroup<ShopSkinBigItem>();
        itemGroup.setObj(UIUtility.Control("BigTable", m_gameobj), SortUtility.SortByNameUp);
        widget = ShopSkinBigItem.transform.GetComponent<UIWidget>();
    }



    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(this.Button_Close, OnClick);
        this.itemGroup.AddEventListener();
    }


    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(this.Button_Close);
        this.itemGroup.RemoveEventListener();
    }

    public bool isreset = false;
    public void RefreshContent(bool ResetPosition = true)
    {
        // Each refresh lifts the panel back to the front depth and clears isCanClose before
        // rebuilding. Every item's callBack is routed to ItemOnClick.
        setPanelPos();
        isCanClose = false;
        itemDataList = ShopSkinDataMgr.Instance.getAllDefaultSkin();
        // Orders items ascending by sort.
        itemDataList.Sort((t1, t2) => { return sortList(t1, t2); });

        itemGroup.DefaultRefresh(itemDataList, (ShopSkinBigItem item, TSkin value) =>
        {
            item.callBack = ItemOnClick;
        });

        this.OnCloseDoneCallBack = (panel) => { onClose(); };

        if (ResetPosition)
        {
            OnResetPositon();
        }

        RefreshLabel();
    }

    public int sortList(TSkin t1, TSkin t2)
    {
        if (t1.sort > t2.sort) return 1;
        if (t1.sort < t2.sort) return -1;

        return 1;
    }



    /// <summary>
    /// 重设界面坐标 首次
    /// </summary>
    public void OnResetPositon()
    {
        if (!isreset)
        {
            // Converts the screen size to UI units. With activeHeight 720 on a 1920x1080 screen,
            // the scale is 0.667 and scenSize is 1280x720, so the list starts at x -640. Later
            // calls only reset the scroll view.
            float scale = (float)Trans.GetComponentInParent<UIRoot>().activeHeight / Screen.height;
            scenSize = new Vector2(Mathf.CeilToInt(Screen.width * scale), Mathf.CeilToInt(Screen.height * scale));
            scrollView.transform.localPosition = new Vector3(-scenSize.x / 2, 270, 0);
            isreset = true;
        }
        else
        {
            scrollView.ResetPosition();
        }
    }
    public void ItemOnClick(ShopSkinBigItem item)
    {
        // A closed item resets _idx to -1, which forces setItemSelect to clear the selection and
        // MoveToItemIdxPos to scroll again.
        if (!item.isOpen)
            _idx = -1;

        setItemSelect(item.tSkin.ID);
    }


    void setItemSelect(int id)
    {
        int idx = itemDataList.FindIndex((t) => { return t.ID == id; });

        if (_idx != idx)
        {
            itemGroup.setSelectItem(null);
        }

        MoveToItemIdxPos(idx);
    }

    int _idx = 0;
    void setSelect()
    {
        // Ignores -1 and any index beyond the current item list.
        if (_idx != -1 && itemGroup.CurList.Count > _idx)
        {
            itemGroup.SelectItemIndex = _idx;
        }
    }

    public void MoveToItemIdxPos(int idx)
    {
        // Example: scenSize.x 1280, item width 300, padding.x 10 and idx 2 give dis 40 and desX
        // 640 + 600 + 40 = 1280, so the list moves to x -1280.
        float dis = idx * Table.padding.x * 2;

        float desX = scenSize.x / 2 + idx * widget.width + dis;

        bool isMore = idx == itemGroup.CurList.Count - 1;

        Vector3 pos = new Vector3(-desX, 270, 0);

        // Scrolls when the list is off target, when switching items, or for the last item, but
        // only while nothing is selected. Control is blocked until the spring finishes, then the
        // item at _idx is selected; otherwise selection happens at once.
        if (scrollView.transform.localPosition.x != -desX || _idx != idx || isMore)
        {
            if (itemGroup.getSelectIdx < 0)
            {
                _idx = idx;

                canControl = false;
                SpringPanel.Begin(scrollView.panel.cachedGameObject, pos, 20);
                if (spring == null)
                    spring = scrollView.transform.transform.GetComponent<SpringPanel>();
                spring.onFinished = () => { canControl = true; setSelect(); };
                return;
            }
        }
        setSelect();
    }



    /// <summary>
    /// 设置界面层级
    /// </summary>
    /// <param name="isLow"></param>
    public void setPanelPos(bool isLow = false)
    {
        // At both levels the scroll view's panel stays one depth above the root panel. GoToGet
        // uses the low level when the gift view opens.
        Trans.GetComponent<UIPanel>().depth = isLow ? 15 : 20;
        scrollView.GetComponent<UIPanel>().depth = isLow ? 16 : 21;

        Trans.localPosition = new Vector3(0, 0, isLow ? -800 : -3000);
    }


    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(this.Button_Close))
        {
            // The panel may close fully only when no item is selected at that moment.
            isCanClose = (itemGroup.getSelectIdx < 0);
            CloseUI();
        }
    }

    void onClose()
    {
        this.alb.SetActive(false);
        this.itemGroup.setSelectItem(null);
        this.itemGroup.CloseUI();

        isCanClose = true;

        // While a child view is open, the base OnDisable is skipped.
        if (!ChildItemIsOpen)
            OnDisable();
    }

    public override void OnDisable()
    {
        if (isCanClose == true && !ChildItemIsOpen)
            base.OnDisable();

    }


    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI(ref Label_TitleName, StrUtil.GetText("皮肤"));
    }

}
