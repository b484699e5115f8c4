/*
 * Shows the skin panel for one guard. RefreshContent fills the item group with the guard's current
 * skin, passes the guard data to the items and selects the matching entry. RefreshByServer does
 * the same from a server ElementInfo and then positions the scroll view. The close button and the
 * mask both close the panel, and disabling it clears the selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CultivateSkinView : APanelBase
{
    private GameObject Button_Close;                                //关闭按钮
    private GameObject Mask;                                        //maks按钮
    private UISelectTableGroup<CultivateSkinItem> itemGroup;        //表格
    private UIScrollView scrollView;
    private UITable Table;
    private UILabel title;                                          //标题

    private List<TSkin> itemDataList;                               //皮肤列表
    /// <summary>
    /// OnlyId of the guard whose skins are listed, set in RefreshContent.
    /// </summary>
    private long olnyID;                                          //选择的守卫

    /// <summary>
    /// False until OnResetPositon first places the scroll view; after that, calls only reset the
    /// scroll.
    /// </summary>
    public bool isreset = false;                                    //是否更改位置

    public static CultivateSkinView Instance
    {
        get { return Singleton<CultivateSkinView>.Instance; }
    }


    public CultivateSkinView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Mask = UIUtility.Control("Mask", m_gameobj);
        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");
        Table = UIUtility.GetComponent<UITable>(Trans, "BigTable");
        itemGroup = new UISelectTableGroup<CultivateSkinItem>();
        // The group is bound to the BigTable object, and setPanelPos then puts the panel at its
        // default z of -3000.
        itemGroup.setObj(UIUtility.Control("BigTable", m_gameobj));                 //Grid组
        title = UIUtility.GetComponent<UILabel>(Trans, "Label");
        setPanelPos();
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick);
        UIUtility.BindClickEvent(Mask, OnClick);
        itemGroup.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        UIUtility.RemoveClickEvent(Mask);
        itemGroup.RemoveEventListener();
    }

    public void RefreshByServer(ElementInfo msg)
    {
        var info = Singleton<ElementModel>.Instance.GetElementInfoById(msg.id);
        RefreshContent(info);
        OnResetPositon();
    }

    /// <summary>
    /// 根据传入的info对象刷新皮肤内容
    /// </summary>
    /// <param name="info"></param>
    public void RefreshContent(ElementDataInfo info)
    {
        olnyID = info.OnlyId;
        itemDataList = new List<TSkin>();

        // The list holds a single entry, the skin the guard currently uses.
        TSkin t = Singleton<CultivateModel>.Instance.getTSkinByID(info.useSkin);
        itemDataList.Add(t);
        itemGroup.DefaultRefresh(itemDataList, (item, value) =>
        {
            // Each item's selection callback routes back to ItemOnClick.
            item.callBack = ItemOnClick;
        });
        // sendPara hands the guard info to the items after their skin data is set.
        itemGroup.sendPara(info);

        //判断是否需要滚动
        setItemSelect(info.useSkin);
        RefreshLabel();
    }

    public void OnResetPositon()
    {
        if (isreset == false)
        {
            // Example: activeHeight 720 on a 1920x1080 screen gives scale 0.667 and newWidth 1280,
            // so the view sits at x -640, y 270.
            var scale = (float) Trans.GetComponentInParent<UIRoot>().activeHeight/(float) Screen.height;
            var newWidth = Mathf.CeilToInt(Screen.width*scale);
            scrollView.transform.localPosition = new Vector3(-newWidth/2.0f, 270, 0);
            isreset = true;
        }
        else
        {
            scrollView.ResetPosition();
        }

    }

    /// <summary>
    /// 选择皮肤回调
    /// </summary>
    /// <param name="item"></param>
    public void ItemOnClick(CultivateSkinItem item)
    {
        setItemSelect(item.tSkin.ID);
    }

    private void setItemSelect(int id)
    {
        int index = itemDataList.FindIndex(t => t.ID == id);
        // Selection changes only for an ID found in the list whose index is within the group's
        // item count; Table.Reposition runs either way.
        if (index != -1 && itemGroup.CurList.Count > index)
        {
            itemGroup.SelectItemIndex = index;
        }
        Table.Reposition();
    }

    /// <summary>
    /// 设置界面位置
    /// </summary>
    public void setPanelPos(bool isLow = false)
    {
        // isLow true gives z -500; the default gives z -3000.
        Trans.localPosition = new Vector3(0f, 0f, isLow? -500 : -3000);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(Button_Close) || obj.Equals(Mask))
        {
            CloseUI();
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // Clears the selection and closes the items whenever the panel is disabled.
        itemGroup.setSelectItem(null);
        itemGroup.CloseUI();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref title, StrUtil.GetText("皮肤"));
    }
}
