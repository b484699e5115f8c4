/*
 * The gift package shop view. Refresh rebuilds one BuyGiftsBtn per package from ShopModel and
 * resets the scroll position. Clicking an entry reveals only its confirm button, and confirming
 * dispatches on the package ID: 1 opens the treasure child view, and 2 shows an alert and hides
 * the entry's info object. The details button alerts with the package name. Awake publishes the
 * view through the static instance.
 */
using UnityEngine;

public class Shop_GiftsView : ViewBase
{
    public string BuyGiftsBtnPath = "Prefabs/UI/Shop_GiftsView/BuyGiftsBtn";

    public UIPanel GoodsPanel;

    public GameObject CloseBtn;
    
    public UITable goodsParent;

    public UIScrollView scrollview;

    private static Shop_GiftsView m_instance;

    public static Shop_GiftsView instance
    {
        get { return m_instance; }
    }

    public override ViewType viewType
    {
        get { return ViewType.Shop_GiftsView; }
    }

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 作为子界面展示（必须重载）
    /// 内部是你显示这个界面时想要做的事情（礼物界面切换保存记录）
    /// </summary>
    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {
        base.BeginShowViewAsChildView(parentView, isAddDepth);

        GetAllUiData();

        Notification.Push(NotificationType.Sounds, 1, "scene music01");

        float realWidth = GameManager.RootHeight * 1.0f * Screen.width / Screen.height;
        // Uses the same clip region formula as the guard shop, centering a panel 2560 units wide
        // on the screen's width in UI units.
        GoodsPanel.baseClipRegion = new Vector4((realWidth - 2560f) / 2, 0, realWidth, 1200f);
    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
            return false;
       
        UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;
         

        // Every entry gets handlers here, since gift entries have no locked state.
        for (int i = 0; i < goodsParent.transform.childCount; i++)
        {
            BuyGiftsBtn loopItem = goodsParent.transform.GetChild(i).gameObject.GetComponent<BuyGiftsBtn>();
             
            UIEventListener.Get(loopItem.gameObject).onClick = OnClickGoodsBtn;
            UIEventListener.Get(loopItem.ConfirmBuyBtn).onClick = OnClickBuyBtn;
            UIEventListener.Get(loopItem.Button_Details).onClick = OnClickDetailsBtn;
        }

        return true;
    }

    public void OnClickGoodsBtn(GameObject go)
    {
        for (int i = 0; i < goodsParent.transform.childCount; i++)
        {
            goodsParent.transform.GetChild(i).GetComponent<BuyGiftsBtn>().ConfirmBuyBtn.SetActive(false);
        }
        go.transform.GetComponent<BuyGiftsBtn>().ConfirmBuyBtn.SetActive(true);
    }

    public void OnClickDetailsBtn(GameObject obj)
    {
        // The button sits two levels below its entry, so parent.parent reaches the BuyGiftsBtn.
        BuyGiftsBtn btn = obj.transform.parent.parent.GetComponent<BuyGiftsBtn>();
        DebugManager.AlertMsg("显示图鉴" + btn._info.name + "(功能暂未开放)");
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();

        UIEventListener.Get(CloseBtn).onClick = null;
        

        for(int i = 0;i<goodsParent.transform.childCount;i++)
        {
            BuyGiftsBtn loopGo = goodsParent.transform.GetChild(i).gameObject.GetComponent<BuyGiftsBtn>();
            UIEventListener.Get(loopGo.gameObject).onClick = null;
            UIEventListener.Get(loopGo.ConfirmBuyBtn).onClick = null;
        }
    }

    public void OnClickBuyBtn(GameObject go)
    {
        BuyGiftsBtn btn = go.transform.parent.parent.GetComponent<BuyGiftsBtn>();

        // Any other ID does nothing, including 0, which ID returns when the entry has no package.
        switch (btn.ID)
        {
            case 1:
                ViewManager.instance.ShowChildView(ViewType.Shop_TreasureView);
                break;
            case 2:
                DebugManager.AlertMsg("需要支付(功能暂未开放)");
                btn.info.SetActive(false);
                break;
            default:
                break;
        }
    }

    private void OnClickCloseBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowLastView();
    }

    public override void GetAllUiData()
    {
        Refresh();
    }

    public void Refresh()
    {
        // Entries are rebuilt from scratch on each call, one per package, in the order returned by
        // GetPackageList.
        NGUITools.DestroyChildren(goodsParent.transform);

        TPackage[] packageList = Singleton<ShopModel>.Instance.GetPackageList();

        for(int i = 0;i< packageList.Length;i++)
        {
            BuyGiftsBtn loop = (GameObject.Instantiate(Resources.Load(BuyGiftsBtnPath), goodsParent.transform) as GameObject).GetComponent<BuyGiftsBtn>();
            loop.Refresh(packageList[i]);
        }

        goodsParent.Reposition();
        scrollview.ResetPosition();
    }
}
