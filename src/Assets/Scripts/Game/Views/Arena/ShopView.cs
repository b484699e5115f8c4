/*
 * Shop screen that keeps a static handle to the most recently awakened instance, fits the goods
 * panel's clip region to the screen aspect when shown as a child view, and routes every category
 * button under one container to a single click handler. That handler reads each button's integer
 * parameter and opens the matching sub-shop, either as a ViewManager child view or as a UIMgr
 * panel. Binding and unbinding walk the same children, so buttons added between the two calls keep
 * their handlers.
 */
using System;
using UnityEngine;

public class ShopView : ViewBase
{
    public GameObject CloseBtn;
    public Transform ShopTypeChooseBtnsParent;
    public UIPanel GoodsPanel;

    public Animation MainAnimation;

    private static ShopView m_instance;

    public override ViewType viewType
    {
        get { return ViewType.ShopView; }
    }

    public static ShopView instance
    {
        get { return m_instance; }
    }

    protected override void Awake()
    {
        base.Awake();
        // Each Awake overwrites the static handle, so the last instance awakened is the one
        // returned by instance.
        m_instance = this;
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {
        base.BeginShowViewAsChildView(parentView, isAddDepth);
        GetAllUiData();
        Notification.Push(NotificationType.Sounds, 1, "scene music01");

        // The 1f makes the division floating point; for example, RootHeight 1200 on a 2400x1080
        // screen gives a realWidth of about 2666.7.
        float realWidth = GameManager.RootHeight * 1f * Screen.width / Screen.height;        
        // The x offset centres a 2560-wide layout: 2666.7 gives about 53.3, and screens narrower
        // than 2560 give a negative offset.
        GoodsPanel.baseClipRegion = new Vector4((realWidth - 2560) / 2, 0, realWidth, 1200);
    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
            return false;
        // Assigning onClick replaces any earlier delegate rather than adding to it.
        UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;
        for (int i = 0; i < ShopTypeChooseBtnsParent.childCount; i++)
        {
            UIEventListener.Get(ShopTypeChooseBtnsParent.GetChild(i).gameObject).onClick = OnClickBuyBtn;
        }
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(CloseBtn).onClick = null;
        for (int i = 0; i < ShopTypeChooseBtnsParent.childCount; i++)
        {
            UIEventListener.Get(ShopTypeChooseBtnsParent.GetChild(i).gameObject).onClick = null;
        }
    }

    private void OnClickCloseBtn(GameObject go)
    {
        PlayBtnClickSound();
        HomeMode.instant.canControl = true;
        ViewManager.instance.ShowLastView(new object[0]);
    }

    public override void GetAllUiData()
    {
    }

    private void OnClickBuyBtn(GameObject go)
    {
        PlayBtnClickSound();
        // A button without a UIClickParam component throws here instead of reaching the switch.
        var index = go.GetComponent<UIClickParam>().param;
        switch (index)
        {
            case 1:
                ViewManager.instance.ShowChildView(ViewType.Shop_GardView);
                break;
            case 2: // 礼包
                // Only this case refreshes inside the ShowUI callback; cases 3, 4 and 6 call
                // RefreshContent as soon as ShowUI returns.
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopGiftsView, p => { ShopGiftsView.Instance.RefreshContent(); });
                break;
            case 3:
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopMiaoElfView);
                ShopMiaoElfView.Instance.RefreshContent();
                break;
            case 4: // 换装
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopSkinView);
                ShopSkinView.Instance.RefreshContent();
                break;
            case 5: // 护盾
                ViewManager.instance.ShowChildView(ViewType.Shop_ShieldView);
                break;
            case 6: // 宝藏
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopTreasureView);
                ShopTreasureView.Instance.RefreshContent();
                break;
            case -1: // 错误
                DebugManager.Log("错误", DebugManager.DEBUG_TYPE.ERROR);
                break;
            default:
                DebugManager.Log("敬请期待！", DebugManager.DEBUG_TYPE.WARNING);
                break;
        }
    }

    protected override void OnPlayHideAnimEnd(ViewBase newView, object[] args)
    {
        // Each finished hide tween calls this, and the view acts only once the count reaches
        // tweenList.Count; resetting it to zero lets the next hide start fresh.
        tweenFinishCount++;
        print("隐藏动画完成数:" + tweenFinishCount);
        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;
            // With null or empty args the view is always deactivated and marked hidden.
            if (args == null || args.Length == 0 || args[0] != "0")
            {
                gameObject.SetActive(false);
                mIsHided = true;
            }

            // ViewManager is told the old view finished hiding only after the attached view is
            // hidden.
            HideAttachView();
            ViewManager.instance.OldViewHideFinish(newView, args);
        }
    }
}
