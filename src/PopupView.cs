/*
 * Shows a floating NGUI menu of PopupType entries beside the clicked point and routes the chosen
 * entry either to a caller's callback or to PopupMgr. Init caches the child transforms, the grid's
 * cell height and the screen size in UIRoot units. RefreshContent must come after Init; it fills
 * the grid, then places the menu and its arrow. A click on the background or on an entry closes
 * the panel, and OnDisable drops the callback and args so a later opening does not reuse them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupView : APanelBase
{
    #region 引用类
    private Transform view;
    private Transform anchor_up;
    private Transform anchor_down;
    private Transform arrow;
    private Transform scrollView;
    private UIGrid grid;
    private UIWidget BgColor;

    private UIActionGridGroup<PopupItem> itemGroup;
    #endregion

    private List<PopupType> itemData;
    private OnPopupBtnClick OnPopupCallBack = null;
    private Hashtable args;
    private UILabel targetName;

    private Vector2 rootView;
    private Vector3 upPos;
    private float itemHeight;

    public static PopupView Instance
    {
        get
        {
            return Singleton<PopupView>.Instance;
        }
    }

    public PopupView()
        : base()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();

        view = Control("CenterPosHolder").transform;
        anchor_up = Control("anchor_up").transform;
        anchor_down = Control("anchor_di").transform;
        arrow = Control("Arrow").transform;
        scrollView = Control("sv").transform;
        grid = UIUtility.GetComponent<UIGrid>(Trans, "grid");
        targetName = UIUtility.GetComponent<UILabel>(Trans, "Label_name");
        BgColor = UIUtility.GetComponent<UIWidget>(Trans, "BgColor");

        itemGroup = new UIActionGridGroup<PopupItem>();
        itemGroup.setObj(grid.gameObject, SortUtility.SortByNameUp);


        view.localPosition = Vector3.zero;
        upPos = anchor_up.localPosition;
        itemHeight = grid.cellHeight;

        // Converts the screen size to UIRoot units. With activeHeight 720 on a 1920x1080 screen,
        // scale is 0.667 and rootView becomes 1280x720, the space that the overflow check in
        // RefreshPosition measures against.
        float scale = (float)Trans.GetComponentInParent<UIRoot>().activeHeight / Screen.height;
        int width = Mathf.CeilToInt(Screen.width * scale);
        int height = Mathf.CeilToInt(Screen.height * scale);
        rootView = new Vector2(width, height);

        UIUtility.BindClickEvent(alb, OnClick);

    }

    #region Event
    public void RefreshContent(Vector3 pos, List<PopupType> data, string name, Hashtable args, OnPopupBtnClick callBack)
    {
        this.args = args;
        this.OnPopupCallBack = callBack;

        itemData = data;
        itemGroup.Refresh(itemData, (item, info) =>
        {
            item.callBack = this.OnItemButtonClick;
        }); 
        // The height from the first row to the last. Five entries with a cell height of 60 give
        // 240, which puts anchor_up at 250 and anchor_down at -120.
        float totleHeight = (itemData.Count - 1) * itemHeight;
        RefreshPosition(pos, totleHeight);

        UIUtility.Safe_NGUI(ref targetName, name);

    }

    /// <summary>
    /// 改变箭头位置
    /// </summary>
    private void RefreshPosition(Vector3 pos, float totleHeight)
    {
        //判断角色位置
        //右下角
        view.position = pos;
        anchor_up.localPosition = new Vector3(0, totleHeight / 2 + 130, 0);
        scrollView.localPosition = new Vector3(0f, totleHeight / 2 + 130, 0);
        anchor_down.localPosition = new Vector3(0, -totleHeight / 2, 0);
        // Shifts the menu 160 right and 100 down from the clicked point. The arrow is then moved
        // to the mouse position and given a fixed local x.
        view.localPosition = new Vector3(view.localPosition.x + 160, view.localPosition.y - 100, 0);

        //箭头位置
        arrow.position = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
        arrow.localPosition = new Vector3(-166, arrow.localPosition.y - 30, 0);


        //如果打开的菜单栏超出屏幕
        if (view.localPosition.y - totleHeight / 2 < -rootView.y / 2)
        {
            // Runs when the menu's bottom edge falls below the lower screen edge. With rootView.y
            // 720 and view y -300 the edge is at -420, so value is 60. The menu then moves up by
            // 110, and the arrow's local y moves down by 110.
            float value = Mathf.Abs(view.localPosition.y - totleHeight / 2) - rootView.y / 2;
            view.localPosition = new Vector3(view.localPosition.x, view.localPosition.y + 50 + value, 0);
            arrow.localPosition = new Vector3(-166, arrow.localPosition.y - 50 - value, 0);
        }
    }

    #endregion


    #region event
    /// <summary>
    /// 背景点击关闭弹出栏
    /// </summary>
    /// <param name="obj">Object.</param>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (obj.Equals(alb))
        {
            CloseUI();
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        this.OnPopupCallBack = null;
        this.args = null;
    }

    /// <summary>
    /// The entry's Index is cast to PopupType. A caller's callback takes priority over PopupMgr.
    /// With neither a callback nor args, the click does nothing and the menu stays open.
    /// </summary>
    public void OnItemButtonClick(PopupItem item)
    {
        if (item.Index < 0)
            return;
        if (OnPopupCallBack != null)
        {
            OnPopupCallBack((PopupType)item.Index);

            CloseUI();
        }
        else
        {
            if (args != null)
            {
                PopupMgr.Instance.OnPopupHandleEvent((PopupType)item.Index, args);
                CloseUI();
            }

        }
    }

    #endregion
}
