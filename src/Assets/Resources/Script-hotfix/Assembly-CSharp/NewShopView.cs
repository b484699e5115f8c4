/*
 * Shows the shop's entry panel, a grid of eight ShopChooseItem tiles built from the integers 1 to
 * 8. Each tile casts its integer to ShopType, which picks a localized name, an icon sprite and an
 * icon offset. Init must run before AddEventListener or Refresh, because it finds the close
 * button, title label and grid and builds the item group that those calls use. When the guide
 * model allows UI clicks, clicking a tile opens the matching sub-shop panel through UIMgr and sets
 * that panel's content in the open callback.
 */
using System.Collections.Generic;
using UnityEngine;
public class NewShopView : APanelBase
{
    #region View
    private GameObject Button_Close;
    private UIGrid grid;
    private GameObject shopItem;
    private UILabel Label_TitleName;

    #endregion
    #region Data

    /// <summary>
    /// Integer values that each tile casts to ShopType; rebuilt on every Refresh.
    /// </summary>
    List<int> itemDataList;
    #endregion

    #region Controller

    /// <summary>
    /// Holds the tile instances created under shop_grid; it is only valid after Init.
    /// </summary>
    UIGridGroup<ShopChooseItem> itemGroup;
    #endregion


    #region 生命周期
    public NewShopView() { isFilm = true; }
    public static NewShopView Instance { get { return Singleton<NewShopView>.Instance; } }
    #region 初始化
    public override void Init()
    {
        base.Init();

        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Label_TitleName = UIUtility.GetComponent<UILabel>(Trans, "Label_TitleName");
        grid = UIUtility.GetComponent<UIGrid>(Trans, "shop_grid");
        // The template is loaded only while the field is null, so a later Init reuses the template
        // already placed under the grid.
        if (shopItem == null)
        {
            shopItem = MonoSingleton<PreLoadMgr>.Instance.GetPreLoadUIByName(grid.transform, "Shop_Item");
        }
        itemGroup = new UIGridGroup<ShopChooseItem>();
        // The group is bound to the shop_grid object and orders its items with SortByNameUp.
        itemGroup.setObj(UIUtility.Control("shop_grid", m_gameobj), SortUtility.SortByNameUp);
    }

    /// <summary>
    /// 添加开启监听
    /// </summary>
    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, onCloseClick);
        itemGroup.AddEventListener();
    }

    /// <summary>
    /// 界面关闭时移除监听
    /// </summary>
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        itemGroup.RemoveEventListener();
    }

    #endregion

    /// <summary>
    /// 总界面刷新
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        // One value for each tile; which ShopType each integer becomes depends on that enum's
        // values.
        itemDataList = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8 };
        itemGroup.DefaultRefresh(itemDataList);
        // The panel is moved again on each Refresh, after the tiles are rebuilt.
        setPanelPos();
        RefreshLabel();
    }
    #region 设置监测使UI显示在地图内

    public void setPanelPos()
    {
        // This keeps x and y at the parent's origin and always sets z to -800.
        Trans.localPosition = new Vector3(0, 0, -800);
    }

    #endregion

    #endregion

    /// <summary>
    /// 设置红点
    /// </summary>
    public void RefreshRedPt()
    {
        // CurList is empty until the group has been refreshed. Only the first tile is updated, and
        // a tile lights its dot only when its type is shouwei.
        if (itemGroup.CurList.Count > 0)
        {
            itemGroup.CurList[0].RefreshRedPoint();
        }
    }
    #region 按钮点击
    private void onCloseClick(GameObject go)
    {
        //开启了新手引导
        if (!Singleton<GuideModel>.Instance.CanClickUI)
            return;

        // This is reached only when GuideModel allows UI clicks; otherwise the click is ignored.
        CloseUI();
    }



    #endregion


    #region 语言

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        // The title is looked up again through StrUtil.GetText on each RefreshLabel call, so the
        // current language text is used.
        UIUtility.Safe_NGUI(ref Label_TitleName, StrUtil.GetText("商店"));

    }

    #endregion
}

/// <summary>
/// One shop tile; the data the group passes to Refresh is treated as a ShopType.
/// </summary>
public class ShopChooseItem : ASelectItemBase
{
    /// <summary>
    /// The tile GameObject's name before renaming; it stays empty until setItemName first runs.
    /// </summary>
    private string name = string.Empty;
    #region Controller

    private GameObject ShopNewTip;//显示“新功能”
    private UILabel Label_name;
    private UILabel Label_tip;
    private UISprite Sprite_icon;
    /// <summary>
    /// Set in Refresh and read by the red dot, the name and icon, the icon position and the click
    /// routing.
    /// </summary>
    ShopType shopType;


    #endregion



    public ShopChooseItem() : base() { }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_name = UIUtility.GetComponent<UILabel>(Trans, "Label");
        Label_tip = UIUtility.GetComponent<UILabel>(Trans, "ShopNewLabel");
        Sprite_icon = UIUtility.GetComponent<UISprite>(Trans, "Icon");
        // The "RedPt" child is the object that shows or hides the tile's dot.
        ShopNewTip = UIUtility.Control("RedPt", m_gameobj);
    }
    #region 初始化
    /// <summary>
    /// 注册界面监听
    /// </summary>
    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }
    /// <summary>
    /// 移除界面监听
    /// </summary>
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(m_gameobj);
    }
    #endregion

    /// <summary>
    /// setItemName runs before the cast, and shopType is assigned before setNameAndIcon and
    /// RefreshRedPoint, both of which read it.
    /// </summary>
    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        setItemName();
        // The unboxing cast works when data is a boxed ShopType or a boxed value of its underlying
        // type, such as an int; any other boxed type throws InvalidCastException.
        shopType = (ShopType)((object)data);
        setNameAndIcon();
        RefreshRedPoint();
        RefreshLabel();
    }
    /// <summary>
    /// 刷新红点信息
    /// </summary>
    public void RefreshRedPoint()
    {
        if (ShopNewTip != null)//防止此物体被销毁
        {
            // The dot needs both the global Shop red point and a tile of type shouwei.
            ShopNewTip.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.Shop) && shopType == ShopType.shouwei);
        }
    }
    #region 显示
    /// <summary>
    /// 设置名称和Icon
    /// </summary>
    private void setNameAndIcon()
    {
        // This local name hides the field of the same name, so the field used by setItemName is
        // left unchanged here.
        string name = string.Empty;
        string icon = string.Empty;
        // A type that matches no case leaves name and icon empty, and those empty values are still
        // written to the label and sprite.
        switch (shopType)
        {
            case ShopType.shouwei:
                name = StrUtil.GetText("基础守卫");
                icon = "shop_guard_icon";
                break;
            case ShopType.libao:
                name = StrUtil.GetText("礼包");
                icon = "shop_package_icon";
                break;
            case ShopType.jingling:
                name = StrUtil.GetText("道具");
                icon = "shop_buleSpirit_icon";
                break;
            case ShopType.pifu:
                name = StrUtil.GetText("皮肤");
                icon = "shop_skin_icon";
                break;
            case ShopType.hudun:
                name = StrUtil.GetText("护盾");
                icon = "shop_shield_icon";
                break;
            case ShopType.baozan:
                name = StrUtil.GetText("宝藏");
                icon = "shop_treasure_icon";
                break;
            case ShopType.ziyuan:
                name = StrUtil.GetText("资源");
                icon = "shop_resources_icon";
                break;
            case ShopType.special:
                name = StrUtil.GetText("高级守卫");
                icon = "shop_seniorGuard_icon";
                break;
        }
        UIUtility.Safe_NGUI(ref Label_name, name);
        UIUtility.Safe_NGUI(ref Sprite_icon, icon);
        UIUtility.Snap_Sprite(Sprite_icon, 1f);
        // The icon is placed after its sprite has been set and snapped.
        setItemPosition();
    }

    /// <summary>
    /// 为子类设置位置
    /// </summary>
    private void setItemPosition()
    {
        // Each type has a fixed offset; baozan and ziyuan share (-3, 5). An unmatched type keeps
        // the icon's previous position.
        switch (shopType)
        {
            case ShopType.shouwei:
                Sprite_icon.transform.localPosition = new Vector3(43, 75);
                break;
            case ShopType.libao:
                Sprite_icon.transform.localPosition = new Vector3(12, 27);
                break;
            case ShopType.jingling:
                Sprite_icon.transform.localPosition = new Vector3(4, 21);
                break;
            case ShopType.pifu:
                Sprite_icon.transform.localPosition = new Vector3(2, 30);
                break;
            case ShopType.hudun:
                Sprite_icon.transform.localPosition = new Vector3(-12, 12);
                break;
            case ShopType.baozan:
                Sprite_icon.transform.localPosition = new Vector3(-3, 5);
                break;
            case ShopType.ziyuan:
                Sprite_icon.transform.localPosition = new Vector3(-3, 5);
                break;
            case ShopType.special:
                Sprite_icon.transform.localPosition = new Vector3(15, 21);
                break;

        }

    }

    #endregion

    #region 按钮点击
    public override void OnClick(GameObject obj)
    {
        // The base click handling runs before the guide check, so it still runs while the guide is
        // blocking clicks.
        base.OnClick(obj);

        //开启了新手引导
        if (!Singleton<GuideModel>.Instance.CanClickUI)
            return;

        switch (shopType)
        {
            case ShopType.shouwei:
                // shouwei and special both open ShopGuardView and differ only in the GuardType
                // passed to RefreshContent.
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopGuardView, (panel) =>
                {
                    ShopGuardView.Instance.RefreshContent(GuardType.BasisGuard);
                }, null, true, false);
                break;
            case ShopType.libao:
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopGiftsView, (panel) =>
                {
                    ShopGiftsView.Instance.RefreshContent(0);
                }, null, true, false);
                break;
            case ShopType.jingling:
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopMiaoElfView, (panel) =>
                {

                    ShopMiaoElfView.Instance.RefreshContent();
                }, null, true, false);
                break;
            case ShopType.pifu:
                // Only the skin shop is skipped when already open; every other case calls ShowUI
                // regardless.
                if (!ShopSkinView.Instance.IsOpen)
                {
                    Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopSkinView, (panel) =>
                    {
                        ShopSkinView.Instance.RefreshContent();
                    }, null, true, false);
                }

                break;
            case ShopType.hudun:
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopShieldView, (panel) =>
                {
                    ShopShieldView.Instance.RefreshContent();
                }, null, true, false);
                break;
            case ShopType.baozan:
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopTreasureView, (panel) =>
                {
                    ShopTreasureView.Instance.RefreshContent();
                }, null, true, false);
                break;
            case ShopType.ziyuan:
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopResourceView, (panel) =>
                {
                    // Normal makes ShopResourceView list every resource, with no filter by type.
                    ShopResourceView.Instance.RefreshContent(ResourceOpen.Normal);
                }, null, true, false);
                break;
            case ShopType.special:
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopGuardView, (panel) =>
                {
                    ShopGuardView.Instance.RefreshContent(GuardType.AdvanceGuard);
                }, null, true, false);
                break;
        }

    }

    #endregion

    public void setItemName()
    {
        // Renames only once: the first call stores the original name, for example "1", and renames
        // the object to "shop1". Later Refresh calls find the field non-empty and skip the rename.
        if (string.IsNullOrEmpty(name))
        {
            name = m_gameobj.name;
            m_gameobj.name = "shop" + name;
        }
    }

}
