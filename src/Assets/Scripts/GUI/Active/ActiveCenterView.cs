/*
 * Runs the activity center panel: a scrollable list of activity buttons and a CenterPosHolder area
 * that shows one content page at a time. Refresh rebuilds the buttons from ActivityModel and
 * selects one. A click stores that button in itemBtn, takes the matching page from PreLoadMgr on
 * first use, and requests its data over the network; the response handler passes succeedCall to
 * the page's RefreshContent, and succeedCall activates only that page, marks the button and makes
 * the panel visible. Update, label refreshes and data refreshes are forwarded to pages whose
 * IsActive is set. Disabling closes every page and hides the panel; Destroy also hands the page
 * objects back to PreLoadMgr.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class ActiveCenterView : APanelBase
{

    public static ActiveCenterView Instance
    {
        get
        {
            // Other code reaches this panel through the shared Singleton<ActiveCenterView>
            // instance rather than through a held reference.
            return Singleton<ActiveCenterView>.Instance;
        }
    }

    /// <summary>
    /// Its alpha is the panel's visibility switch. clearData sets it to 0, and succeedCall sets it
    /// back to 1 only once a page has loaded, so the window stays invisible while the first request
    /// is pending.
    /// </summary>
    private UIPanel panel;

    //UI type
    public GameObject Button_Close;

    GameObject parent;
    GameObject effect;
    UITexture tex_title;

    //UISelectGridGroup
    public UISelectGridGroup<ActiveBtnItem> ButtonGroup;
    /// <summary>
    /// The latest list from ActivityModel.getAllActiveList; the button group is rebuilt from it on
    /// every RefreshContent(page, sort) call.
    /// </summary>
    List<TActivityBtnState> ActiveList;

    private UIScrollView btnscrollview;

    //pages
    public LotteryPage lotteryPage;//幸运盘
    public ActiveEveryDayRechargeView rechargePage;//每日充值
    public FishShopView fishShopPage;//鱼币
    public SevenDayPage sevenDayPage;//七天奖励//豪华馈宾
    public EveryDayPage everyDayPage;//每日签到
    public SharePage sharePage;//分享
    public MonthCardPage monthCardPage;//月卡
    /// <summary>
    /// Set by succeedCall to the page that finished loading, and reset to None by clearData.
    /// </summary>
    public ActivePageType CurShowPage;//当前打开的页面


    /// <summary>
    /// The button most recently passed to OnItemButtonClick. CheckActiveCanOpen, succeedCall,
    /// RefreshContent() and ResetPosition all read it. clearData sets it to null, so the last two
    /// need a button to be chosen again before they run.
    /// </summary>
    ActiveBtnItem itemBtn;

    public ActiveCenterView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        panel = Trans.GetComponent<UIPanel>();
        Button_Close = Control("Button_Close");
        parent = Control("CenterPosHolder");
        effect = Control("IdleEffect");
        // The Buttons scroll view holds the activity buttons and is scrolled back to the top on
        // every rebuild.
        btnscrollview = GetComponent<UIScrollView>("Buttons");
        tex_title = GetComponent<UITexture>("Title");
        ButtonGroup = new UISelectGridGroup<ActiveBtnItem>();
        // Buttons are laid out under the child named grid and ordered by name, ascending.
        ButtonGroup.setObj(UIUtility.Control("grid", m_gameobj),SortUtility.SortByNameUp);
        // The idle effect stays hidden until succeedCall shows it together with the first loaded
        // page.
        effect.SetActive(false);
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        // Only the close button is bound here; activity buttons get their click handler when
        // RefreshContent rebuilds them.
        Button_Close.BindClickEvent(OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        Button_Close.RemoveClickEvent();
    }

    public override void Refresh()
    {
        base.Refresh();

        // The title image loads asynchronously; once it arrives, MakePixelPerfect resizes the
        // texture widget to the image.
        TextrueLoadMgr.GetInstance().GetTextureByName("active_activityCenter_word.png", (tex) =>
        {
            tex_title.mainTexture = tex;
            tex_title.MakePixelPerfect();

        });
        // None selects the first button in the list.
        RefreshContent(ActivePageType.None);
      
    }

    // start by left
    public void RefreshContent(ActivePageType page, bool sort = true)
    {
        ActiveList = Singleton<ActivityModel>.Instance.getAllActiveList(sort);
        ButtonGroup.DefaultRefresh(ActiveList, (item, info) =>
        {
            // Each rebuilt button gets OnItemButtonClick as its callback, so user clicks follow
            // the same path as the initial selection below.
            item.callBack = this.OnItemButtonClick;
        }
        , null, 0);
        //Scroll to top;
        btnscrollview.ResetPosition();
        int index = 0;
        if (page != ActivePageType.None)
        {//if not default showPage;
            // If page is not in the list, FindIndex returns -1 and Math.Max turns it into 0, so
            // the first button is opened instead.
            index = Math.Max(0, ButtonGroup.CurList.FindIndex(t => t.Page == page));
        }
        // CurList needs at least one button for index 0 to exist.
        OnItemButtonClick(ButtonGroup.CurList[index]);
    }
    //Update on OpenOverEvent;
    public void RefreshCurOpenPage()
    {
        // Only the first active page in this order is refreshed; CloseOtherUI leaves at most one
        // page active. Red points are refreshed for all buttons either way.
        if (lotteryPage != null && lotteryPage.IsActive)
        {
            lotteryPage.RefreshContent();
        }
        else if (fishShopPage != null && fishShopPage.IsActive)
        {
            fishShopPage.RefreshContent();
        }
        else if (rechargePage != null && rechargePage.IsActive)
        {
            rechargePage.RefreshContent();
        }
        else if (sevenDayPage != null && sevenDayPage.IsActive)
        {
            sevenDayPage.RefreshContent();
        }
        else if (everyDayPage != null && everyDayPage.IsActive)
        {
            everyDayPage.RefreshContent();
        }
        else if (sharePage != null && sharePage.IsActive)
        {
            sharePage.RefreshContent();
        }
        else if (monthCardPage != null && monthCardPage.IsActive)
        {
            monthCardPage.RefreshContent();
        }
        RefreshButtonRedPt();
    }

    public void OnItemButtonClick(ActiveBtnItem item)
    {
        // Stored before dispatch because CheckActiveCanOpen compares the requested page with
        // itemBtn.Page, and succeedCall later reads it to know which page to show.
        itemBtn = item;
        switch (item.Page)
        {
            case ActivePageType.LotteryPage:
                RefreshPage1(succeedCall);
                break;
            case ActivePageType.FishShopPage:
                RefreshPage2(succeedCall);
                break;
            case ActivePageType.RechargePage:
                RefreshPage3(succeedCall);
                break;
            case ActivePageType.SevenDayPage:
                RefreshPage4(succeedCall);
                break;
            case ActivePageType.EveryDayPage:
                RefreshPage5(succeedCall);
                break;
            case ActivePageType.SharePage:
                RefreshPage6(succeedCall);
                break;
            // VipPage is served by monthCardPage.
            case ActivePageType.VipPage:
                RefreshPage7(succeedCall);
                break;
        }
    }
    //For logic
    public void RefreshContent()
    {
        // Reloads only the current page's content, with no new network request and no callback. It
        // needs a selected button, since itemBtn is null after clearData.
        switch (itemBtn.Page)
        {
            case ActivePageType.LotteryPage:
                lotteryPage.RefreshContent();
                break;
            case ActivePageType.FishShopPage:
                fishShopPage.RefreshContent();
                break;
            case ActivePageType.RechargePage:
                rechargePage.RefreshContent();
                break;
            case ActivePageType.SevenDayPage:
                sevenDayPage.RefreshContent();
                break;
            case ActivePageType.EveryDayPage:
                everyDayPage.RefreshContent();
                break;
            case ActivePageType.SharePage:
                sharePage.RefreshContent();
                break;
            case ActivePageType.VipPage:
                monthCardPage.RefreshContent();
                break;
        }
    }

    public void ResetPosition()
    {
        // Only the fish shop page has its position reset here.
        if (itemBtn.Page == ActivePageType.FishShopPage)
            fishShopPage.ResetPosition();
    }


    /// <summary>
    /// Handed to each page's RefreshContent as its callback. It reads itemBtn at the moment it
    /// runs, so it shows and selects whichever button was clicked most recently.
    /// </summary>
    void succeedCall()
    {
        // Deactivating all other pages first keeps the else-if chains in RefreshCurOpenPage and
        // RefreshLabel pointed at this page.
        CloseOtherUI(itemBtn.Page);
        ResetPosition();
        CurShowPage = itemBtn.Page;
        ButtonGroup.setSelectItem(itemBtn);
        RefreshButtonRedPt();

        // Makes the panel visible again after clearData hid it.
        panel.alpha = 1;
        effect.SetActive(true);
    }

    public void RefreshButtonRedPt()
    { //每次打开界面就刷新红点状态
        foreach (ActiveBtnItem item in this.ButtonGroup.CurList)
        {
            item.RefreshRedPt();
        }
    }
    /// <summary>
    /// Sets each created page's IsActive to whether it matches idx; pages not yet created are
    /// skipped. Passing None deactivates them all.
    /// </summary>
    public void CloseOtherUI(ActivePageType idx)
    {
        if (lotteryPage != null) lotteryPage.IsActive = (idx == ActivePageType.LotteryPage);
        if (fishShopPage != null) fishShopPage.IsActive = (idx == ActivePageType.FishShopPage);
        if (rechargePage != null) rechargePage.IsActive = (idx == ActivePageType.RechargePage);
        if (sevenDayPage != null) sevenDayPage.IsActive = (idx == ActivePageType.SevenDayPage);
        if (everyDayPage != null) everyDayPage.IsActive = (idx == ActivePageType.EveryDayPage); ;
        if (sharePage != null) sharePage.IsActive = (idx == ActivePageType.SharePage);
        if (monthCardPage != null) monthCardPage.IsActive = (idx == ActivePageType.VipPage);
    }

    #region PageReqeust

    public bool CheckActiveCanOpen(ActivePageType page)
    {
        // Rejects requests that do not match the selected button's page, and buttons whose
        // tActiveBtns data is null.
        if (itemBtn == null || itemBtn.tActiveBtns == null || itemBtn.Page != page)
            return false;

        // The model is queried with the page enum's integer value; a closed activity shows an
        // alert and stops the load.
        if (!Singleton<ActivityModel>.Instance.CheckActiveIsOpen((int)page))
        {
            DebugManager.AlertMsg("功能正在施工中...", true);
            return false;
        }
        return true;
    }
    #endregion

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // The base class's CanClick can veto the click before the close button is handled.
        if (!CanClick())
            return;
        if (obj.Equals(Button_Close))
        {
            CloseUI();
            return;
        }
    }

    public override void Update()
    {
        base.Update();
        // Unlike RefreshCurOpenPage, this ticks every active page, not just the first one found.
        if (lotteryPage != null && lotteryPage.IsActive)
        {
            lotteryPage.Update();
        }
        if (fishShopPage != null && fishShopPage.IsActive)
        {
            fishShopPage.Update();

        }
        if (rechargePage != null && rechargePage.IsActive)
        {
            rechargePage.Update();
        }
        if (sevenDayPage != null && sevenDayPage.IsActive)
        {
            sevenDayPage.Update();
        }
        if (everyDayPage != null && everyDayPage.IsActive)
        {
            everyDayPage.Update();
        }
        if (sharePage != null && sharePage.IsActive)
        {
            sharePage.Update();
        }
        if (monthCardPage != null && monthCardPage.IsActive)
        {
            monthCardPage.Update();
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // Disabling the panel resets all page state, so the next Refresh starts from a hidden
        // panel and selects a button again.
        clearData();
    }

    public override void Destroy()
    {
        base.Destroy();
        // Pages are closed here before DestroyChild hands their objects back.
        clearData();
        DestroyChild();
    }
    /// <summary>
    /// Closes and deactivates every page created so far but keeps the references, so they are
    /// reused the next time the panel opens; only DestroyChild drops them.
    /// </summary>
    private void clearData()
    {
        CurShowPage = ActivePageType.None;
        itemBtn = null;
        if (lotteryPage != null)
        {
            lotteryPage.CloseUI();
            lotteryPage.IsActive = false;
        }
        if (fishShopPage != null)
        {
            fishShopPage.CloseUI();
            fishShopPage.IsActive = false;
        }
        if (rechargePage != null)
        {
            rechargePage.CloseUI();
            rechargePage.IsActive = false;
        }
        if (sevenDayPage != null)
        {
            sevenDayPage.CloseUI();
            sevenDayPage.IsActive = false;
        }
        if (everyDayPage != null)
        {
            everyDayPage.CloseUI();
            everyDayPage.IsActive = false;
        }
        if (sharePage != null)
        {
            sharePage.CloseUI();
            sharePage.IsActive = false;
        }
        if (monthCardPage != null)
        {
            monthCardPage.CloseUI();
            monthCardPage.IsActive = false;
        }
        // The panel stays hidden until succeedCall runs again.
        panel.alpha = 0;
        effect.SetActive(false);
    }
    /// <summary>
    /// Returns each created page's Transform to PreLoadMgr and clears the fields, so the next
    /// RefreshPageN call fetches a fresh page from PreLoadMgr.
    /// </summary>
    private void DestroyChild()
    {
        if (lotteryPage != null)
        {
            PreLoadMgr.Instance.PutPreInstUI(lotteryPage.Trans);
        }
        if (fishShopPage != null)
        {
            PreLoadMgr.Instance.PutPreInstUI(fishShopPage.Trans);
        }
        if (rechargePage != null)
        {
            PreLoadMgr.Instance.PutPreInstUI(rechargePage.Trans);
        }
        if (sevenDayPage != null)
        {
            PreLoadMgr.Instance.PutPreInstUI(sevenDayPage.Trans);
        }
        if (everyDayPage != null)
        {
            PreLoadMgr.Instance.PutPreInstUI(everyDayPage.Trans);
        }
        if (sharePage != null)
        {
            PreLoadMgr.Instance.PutPreInstUI(sharePage.Trans);
        }
        if (monthCardPage != null)
        {
            PreLoadMgr.Instance.PutPreInstUI(monthCardPage.Trans);
        }
        lotteryPage = null;
        fishShopPage = null;
        rechargePage = null;
        sevenDayPage = null;
        everyDayPage = null;
        sharePage = null;
        monthCardPage = null;
    }
    /// <summary>
    /// RefreshPage1 to RefreshPage6 share one pattern. Each checks CheckActiveCanOpen, then creates
    /// its page under parent on first use with IsActive false, so Update and the refresh chains
    /// skip it until succeedCall. It then requests the activity data and, in the response handler,
    /// calls the page's RefreshContent with the callback.
    /// </summary>
    void RefreshPage1(System.Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.LotteryPage)) return;
        if (lotteryPage == null)
        {
            lotteryPage = PreLoadMgr.Instance.GetPreUIBindClass<LotteryPage>(parent.transform, "Active_LotteryPage");
            lotteryPage.IsActive = false;
        }
        // callBack is handed on only inside the server response handler, so the shown page and
        // selection stay as they were until the data arrives.
        Singleton<NetMsgControl>.Instance.RequestActiveLotteryData(() => { lotteryPage.RefreshContent(callBack); });

    }
    void RefreshPage2(System.Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.FishShopPage)) return;
        if (fishShopPage == null)
        {
            fishShopPage = PreLoadMgr.Instance.GetPreUIBindClass<FishShopView>(parent.transform, "Active_FishShopPage");
            fishShopPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestActiveFishShop(() => { fishShopPage.RefreshContent(callBack); });
    }
    void RefreshPage3(System.Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.RechargePage)) return;
        if (rechargePage == null)
        {
            rechargePage = PreLoadMgr.Instance.GetPreUIBindClass<ActiveEveryDayRechargeView>(parent.transform, "Active_EveryDayRecharge");
            rechargePage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestDayRechargeActivity(() => { rechargePage.RefreshContent(callBack); });
    }
    void RefreshPage4(System.Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.SevenDayPage)) return;
        if (sevenDayPage == null)
        {
            sevenDayPage = PreLoadMgr.Instance.GetPreUIBindClass<SevenDayPage>(parent.transform, "Active_SevenDayPage");
            sevenDayPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestActiveSevenDays(() => { sevenDayPage.RefreshContent(callBack); });
    }

    void RefreshPage5(System.Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.EveryDayPage)) return;
        if (everyDayPage == null)
        {
            everyDayPage = PreLoadMgr.Instance.GetPreUIBindClass<EveryDayPage>(parent.transform, "Active_EveryDayPage");
            everyDayPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestActiveDaySignIn(() => { everyDayPage.RefreshContent(callBack); });
    }

    void RefreshPage6(System.Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.SharePage)) return;
        if (sharePage == null)
        {
            sharePage = PreLoadMgr.Instance.GetPreUIBindClass<SharePage>(parent.transform, "Active_SharePage");
            sharePage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestActivityShareInfo(() => { sharePage.RefreshContent(callBack); });
    }

    /// <summary>
    /// Unlike the other six, this method does not call CheckActiveCanOpen, so the Vip page loads
    /// without the model's open check.
    /// </summary>
    void RefreshPage7(System.Action callBack)
    {
        if (monthCardPage == null)
        {
            monthCardPage = PreLoadMgr.Instance.GetPreUIBindClass<MonthCardPage>(parent.transform, "Active_MonthCardPage");
            monthCardPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestActiveVip(() => { monthCardPage.RefreshContent(callBack); });
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();


        // Uses the same first-active-page order as RefreshCurOpenPage; the button labels are
        // refreshed afterwards whichever page is open.
        if (lotteryPage != null && lotteryPage.IsActive)
        {
            lotteryPage.RefreshLabel();
        }
        else if (fishShopPage != null && fishShopPage.IsActive)
        {
            fishShopPage.RefreshLabel();

        }
        else if (rechargePage != null && rechargePage.IsActive)
        {
            rechargePage.RefreshLabel();
        }
        else if (sevenDayPage != null && sevenDayPage.IsActive)
        {
            sevenDayPage.RefreshLabel();
        }
        else if (everyDayPage != null && everyDayPage.IsActive)
        {
            everyDayPage.RefreshLabel();
        }
        else if (sharePage != null && sharePage.IsActive)
        {
            sharePage.RefreshLabel();
        }
        else if (monthCardPage != null && monthCardPage.IsActive)
        {
            monthCardPage.RefreshLabel();
        }
        ButtonGroup.RefreshLabel();
    }
}
