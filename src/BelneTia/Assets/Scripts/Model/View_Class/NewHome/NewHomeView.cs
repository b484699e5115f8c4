/*
 * Drives the home screen panel. Init finds the buttons, red-point markers, translated labels and
 * account effect objects under the panel and registers seven account items in accountGroup.
 * AddEventListener routes every button to OnClick, which dispatches by comparing the clicked
 * object. Refresh, ShowUI and Update return early unless the current mode is HomeMode. Update
 * dismisses the tip label on a touch outside it, keeps HomeMode.canControl in step with
 * IsCanControl, refreshes accounts about once a minute and shows the invade button while
 * NetMsgControl.beAttacklist has entries. Init must run before the other methods, which use the
 * fields it fills.
 */
using UnityEngine;
using System;
using System.Linq;
public partial class NewHomeView : APanelBase
{
    /// <summary>
    /// Returns Singleton&lt;NewHomeView&gt;.Instance, so both access paths reach the same object.
    /// </summary>
    public static NewHomeView Instance
    {
        get
        {
            return Singleton<NewHomeView>.Instance;
        }
    }
    #region 组件
    GameObject Button_Attack;
    GameObject Button_OpenLog;
    GameObject DefenseLogTip;

    GameObject Button_InvadeTips;//被入侵提示

    GameObject Button_OpenRanking;
    GameObject Button_OpenChat;//聊天
    GameObject Button_LevelUp;
    GameObject Button_OpenShop;
    GameObject Button_OpenTask;
    GameObject Button_OpenActive;
    GameObject Button_FirstBuy;
    GameObject Button_Edit;
    GameObject Button_Test;
    GameObject Button_OhterLog;
    GameObject Button_AdmiEdit;
    GameObject Friend;
    GameObject Union;



    UILabel HomeTitle;
    /// <summary>
    /// Every TweenScale on the title label. PlayHomeName plays them forward, and CloseUI resets
    /// them to the start.
    /// </summary>
    TweenScale[] scales;
    #region RedPoint
    GameObject LogRedPt;
    GameObject ShopRedPt;
    GameObject TaskRedPt;
    GameObject ActiveRedPt;
    GameObject RechargeRedPt;
    GameObject attackRedPt;
    GameObject unionRedPt;
    GameObject CupRedPt;
    #endregion

    #region 文本翻译
    UILabel lb_attack;
    UILabel lb_edit;
    UILabel lb_task;
    UILabel lb_shop;
    UILabel lb_attackTips;
    UILabel lb_firstBuy;
    UILabel lb_active;

    #endregion

    #region 账户特效
    GameObject DoubleCardEffect;
    GameObject BuleElfEffect;
    GameObject ShieldEffect;
    GameObject DiamondEffect;
    #endregion

    UIAnchor leftAnchor;
    #endregion



    #region
    /// <summary>
    /// Whoever shows a tip label stores it here with its UI-space bounds. Update hides it on a
    /// touch outside those bounds, and ShowUI hides and clears it.
    /// </summary>
    public GameObject CurTipsLabel;
    public Bounds CurTipsBound;
    #endregion

    #region builder
    public NewHomeView()
        : base()
    {
      IsFirstOrder = true;
    }
    #endregion
    /// <summary>
    /// Uses activeSelf, so this is true when the panel object itself is active, even if a parent is
    /// inactive.
    /// </summary>
    public bool panelIsShow
    {
        get
        {
            return m_gameobj != null && m_gameobj.activeSelf;
        }
    }
    #region 继承方法
    public override void Init()
    {
        base.Init();
        Button_Attack = UIUtility.Control("Button_Attack", m_gameobj);
        Button_OpenLog = UIUtility.Control("Button_OpenLog", m_gameobj);
        Button_InvadeTips = UIUtility.Control("Button_InvadeTips", m_gameobj);
        Button_OpenRanking = UIUtility.Control("Button_OpenRanking", m_gameobj);
        Button_OpenChat = UIUtility.Control("Button_OpenChat", m_gameobj);
        Button_LevelUp = UIUtility.Control("Button_LevelUp", m_gameobj);
        Button_OpenShop = UIUtility.Control("Button_OpenShop", m_gameobj);
        Button_OpenTask = UIUtility.Control("Button_OpenTask", m_gameobj);
        Button_OpenActive = UIUtility.Control("Button_OpenAcrive", m_gameobj);
        Button_FirstBuy = UIUtility.Control("Button_FirstBuy", m_gameobj);
        Button_Edit = UIUtility.Control("Button_Edit", m_gameobj);
        Button_Test = UIUtility.Control("Button_Test", m_gameobj);
        Button_OhterLog = Control("Button_OtherLog");
        Button_AdmiEdit = UIUtility.Control("Button_AdmiEdit", m_gameobj);
        DefenseLogTip = UIUtility.Control("DefenseNewTip",m_gameobj);
        HomeTitle = UIUtility.GetComponent<UILabel>(Trans, "TitleLabel");
        // Reads the tweens from HomeTitle, so the TitleLabel lookup above must succeed or this
        // throws.
        scales = HomeTitle.GetComponents<TweenScale>();
        LogRedPt = UIUtility.Control("RedPt", Button_OpenLog);
        ShopRedPt = UIUtility.Control("RedPt", Button_OpenShop);
        TaskRedPt = UIUtility.Control("RedPt", Button_OpenTask);
        ActiveRedPt = UIUtility.Control("RedPt", Button_OpenActive);
        RechargeRedPt = UIUtility.Control("RedPt", Button_FirstBuy);
        attackRedPt = UIUtility.Control("RedPt", Button_Attack);
        unionRedPt = UIUtility.Control("RedPt", Button_OpenChat);
        // Found by name under Account_Cup before InitHomeAccountItems runs below.
        CupRedPt = UIUtility.Control("RedPt", Control("Account_Cup"));


        DoubleCardEffect = Control("DoubleCardAddEffect");
        BuleElfEffect = Control("BuleAddEffect");
        ShieldEffect = Control("ShieldAddEffect");
        DiamondEffect = Control("DiamondAddEffect");
        InitHomeAccountItems();



        #region 翻译组件
        // Each label is found under a button's transform, so these lines rely on the buttons found
        // above.
        lb_attack = UIUtility.GetComponent<UILabel>(Button_Attack.transform, "Label");
        lb_edit = UIUtility.GetComponent<UILabel>(Button_Edit.transform, "Label");
        lb_task = UIUtility.GetComponent<UILabel>(Button_OpenTask.transform, "Label");
        lb_shop = UIUtility.GetComponent<UILabel>(Button_OpenShop.transform, "Label");
        lb_attackTips = UIUtility.GetComponent<UILabel>(Button_InvadeTips.transform, "Label_Nums");
        lb_firstBuy = UIUtility.GetComponent<UILabel>(Button_FirstBuy.transform, "Label");
        lb_active = UIUtility.GetComponent<UILabel>(Button_OpenActive.transform, "Label");
        #endregion
        leftAnchor = UIUtility.GetComponent<UIAnchor>(Trans, "Left");
        // On devices flagged IsIPX, left-anchored content is offset 75 pixels on x; on other
        // devices the offset is reset to zero.
        if (GameManager.IsIPX)
        {
            leftAnchor.pixelOffset.Set(75, 0);
        }
        else
        {
            leftAnchor.pixelOffset.Set(0, 0);

        }

    }
    /// <summary>
    /// Every button shares the single OnClick handler, and the account items get their own
    /// listeners through accountGroup.
    /// </summary>
    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Attack, OnClick);
        UIUtility.BindClickEvent(Button_OpenLog, OnClick);
        UIUtility.BindClickEvent(Button_InvadeTips, OnClick);
        UIUtility.BindClickEvent(Button_OpenRanking, OnClick);
        UIUtility.BindClickEvent(Button_OpenChat, OnClick);
        UIUtility.BindClickEvent(Button_LevelUp, OnClick);
        UIUtility.BindClickEvent(Button_OpenShop, OnClick);
        UIUtility.BindClickEvent(Button_OpenTask, OnClick);
        UIUtility.BindClickEvent(Button_OpenActive, OnClick);
        UIUtility.BindClickEvent(Button_FirstBuy, OnClick);
        UIUtility.BindClickEvent(Button_Edit, OnClick);
        UIUtility.BindClickEvent(Button_Test, OnClick);
        UIUtility.BindClickEvent(Button_OhterLog, OnClick);
        UIUtility.BindClickEvent(Button_AdmiEdit, OnClick);
        accountGroup.AddEventListener();
    }
    /// <summary>
    /// Unbinds the same set of buttons AddEventListener bound, then the account listeners.
    /// </summary>
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Attack);
        UIUtility.RemoveClickEvent(Button_OpenLog);
        UIUtility.RemoveClickEvent(Button_InvadeTips);
        UIUtility.RemoveClickEvent(Button_OpenRanking);
        UIUtility.RemoveClickEvent(Button_OpenChat);
        UIUtility.RemoveClickEvent(Button_LevelUp);
        UIUtility.RemoveClickEvent(Button_OpenShop);
        UIUtility.RemoveClickEvent(Button_OpenTask);
        UIUtility.RemoveClickEvent(Button_OpenActive);
        UIUtility.RemoveClickEvent(Button_FirstBuy);
        UIUtility.RemoveClickEvent(Button_Edit);
        UIUtility.RemoveClickEvent(Button_Test);
        UIUtility.RemoveClickEvent(Button_AdmiEdit);
        UIUtility.RemoveClickEvent(Button_OhterLog);
        accountGroup.RemoveEventListener();
    }
    /// <summary>
    /// Creates one account item per type under the panel object and registers it in accountGroup
    /// under that type. Refresh, RefreshLabel and Update refresh these items through the group.
    /// </summary>
    public void InitHomeAccountItems()
    {
        accountGroup.AddAccounts(AccountType.GrowGold, AccountBaseGroup.CreateAccountItem(AccountType.GrowGold, m_gameobj));
        accountGroup.AddAccounts(AccountType.Cup, AccountBaseGroup.CreateAccountItem(AccountType.Cup, m_gameobj));
        accountGroup.AddAccounts(AccountType.DamagePerStep, AccountBaseGroup.CreateAccountItem(AccountType.DamagePerStep, m_gameobj));
        accountGroup.AddAccounts(AccountType.Diamond, AccountBaseGroup.CreateAccountItem(AccountType.Diamond, m_gameobj));
        accountGroup.AddAccounts(AccountType.Shield, AccountBaseGroup.CreateAccountItem(AccountType.Shield, m_gameobj));
        accountGroup.AddAccounts(AccountType.GoldCard, AccountBaseGroup.CreateAccountItem(AccountType.GoldCard, m_gameobj));
        accountGroup.AddAccounts(AccountType.Worker, AccountBaseGroup.CreateAccountItem(AccountType.Worker, m_gameobj));
    }

    public override void Refresh()
    {
        base.Refresh();
        // Outside HomeMode nothing below runs, so red points, accounts and labels keep their last
        // values.
        if (ModeManager.instant.currentMode == null || !(ModeManager.instant.currentMode is HomeMode))
        {
            return;
        }
        HomeMode.instant.canControl = true;
        RefreshRedPoint();
        accountGroup.Refresh();
        // Sets the title here only during the guide; otherwise PlayHomeName sets it.
        if (Singleton<GuideModel>.Instance.showGuide)
            UIUtility.Safe_NGUI(ref HomeTitle, StrUtil.GetText("{0}的家园", Singleton<UserModel>.Instance.UserInfo.name + " "));

        Notification.Push<string>(NotificationType.Sounds, 1, "scene music01");

        // The test, other-log and admin-edit buttons all follow the same IsShowTestUI flag.
        Button_Test.SetActive(BuildMgr.Instance.IsShowTestUI);
        Button_OhterLog.SetActive(BuildMgr.Instance.IsShowTestUI);
        Button_AdmiEdit.SetActive(BuildMgr.Instance.IsShowTestUI);
        RefreshRechargeBtn();
        RefreshLabel();
    }

    public void RefreshRechargeBtn()
    {
        // Shown while FirstRecharge is below 2: values 0 and 1 show the button, 2 or more hide it.
        Button_FirstBuy.SetActive(Singleton<RechargeModel>.Instance.FirstRecharge < 2);
    }

    /// <summary>
    /// Each marker is null-checked because it is found by name. Some markers combine flags: the log
    /// marker shows for Log or Email, the task marker for Task or AchieveTask, and the chat
    /// button's marker for Friend, UnionBox or UnionCheck.
    /// </summary>
    public void RefreshRedPoint()
    {
        if (LogRedPt != null)
            LogRedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.Log)
                || Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.Email));
        if (ShopRedPt != null)
            ShopRedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.Shop));
        if (TaskRedPt != null)
            TaskRedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.Task)
                || Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.AchieveTask));
        if (ActiveRedPt != null)
            ActiveRedPt.SetActive(Singleton<RedPointModel>.Instance.IsCanShowHomeActiveRedPt());
        if (RechargeRedPt != null)
            RechargeRedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.Recharge));
        if (attackRedPt != null)
            attackRedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.PveBox));
        if (unionRedPt != null)
            unionRedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.Friend)
                || Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.UnionBox)
                || Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.UnionCheck));
        if (CupRedPt != null)
            CupRedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.LevelUp));
    }

    /// <summary>
    /// Plays the title tweens forward and writes the player name into the title. CloseUI rewinds
    /// the tweens so the next call replays them.
    /// </summary>
    public void PlayHomeName()
    {
        for (int i = 0; i < scales.Length; i++)
        {
            scales[i].PlayForward();
        }
        UIUtility.Safe_NGUI(ref HomeTitle, StrUtil.GetText("{0}的家园", Singleton<UserModel>.Instance.UserInfo.name + " "));
    }

    /// <summary>
    /// Works out the highest arena tier the cup count reaches and decides whether to offer the
    /// level-up button.
    /// </summary>
    void RefreshArena()
    {
        // The list of key 20 entries is reversed, and the loop takes the first one whose consume
        // value, parsed as an int, the cup count meets. If the thresholds are stored ascending,
        // that is the highest one reached. For example, thresholds 3000, 1000 and 0 with counts 3,
        // 2 and 1 and a cup count of 1500 give nextArena 2. int.Parse throws on a non-numeric
        // consume.
        var currArenaList = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(20);
        currArenaList.Reverse();
        int nextArena = 0;
        for (int i = 0; i < currArenaList.Count; i++)
        {
            if (Singleton<UserModel>.Instance.Cup >= int.Parse(currArenaList[i].consume))
            {
                nextArena = currArenaList[i].count;
                break;
            }
        }

        // The button shows only if the reached tier is above 1 and above the current MapLevel.
        // With nextArena 2, MapLevel 1 shows it and MapLevel 2 hides it. If no threshold matched,
        // nextArena stays 0 and the button is hidden, though its label is still written.
        Button_LevelUp.SetActive(nextArena > 1 && Singleton<UserModel>.Instance.MapLevel + 1 <= nextArena);
        var label = Button_LevelUp.GetComponentInChildren<UILabel>();
        UIUtility.Safe_NGUI(ref label, StrUtil.GetText("晋级到{0}阶", nextArena));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // The base handler runs first; if CanClick fails, no branch runs.
        if (!CanClick())
        {
            return;
        }
        // Closes the home UI, switches map editing to normal edit and marks the edit as not a
        // level-up edit. The home map is rebuilt before the mode switch, so edit mode starts from
        // the home layout.
        if (obj.Equals(Button_Edit))
        {
            CloseUI();
            Singleton<MapModel>.Instance.EditType = EditType.Edit;
            NewEditView.Instance.returnT = ReturnType.Edit;
            DataManager.instant.isLevelUpEdit = false;
            Singleton<MapModel>.Instance.InitHomeMap();
            DataManager.instant.TransformMode(TransformModeType.ToEditMode);
        }
        else if (obj.Equals(Button_OpenShop))
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewShopView);
        }
        else if (obj.Equals(Button_OpenLog))
        {
            // The log view opens only in the callback of the defense record request. tempCallBack,
            // when invoked, gives HomeMode control back.
            Singleton<NetMsgControl>.Instance.RequestGetDefenseRecordList(1, () =>
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LogView, this.tempCallBack);
            });
        }
        else if (obj.Equals(Button_Attack))
        {
            // Type is set before the request because the request is sent with
            // PVEModel.Instance.Type.
            PVEModel.Instance.Type = 1;

            Singleton<NetMsgControl>.Instance.RequestPVEInfo(PVEModel.Instance.Type, () =>
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewSearchView);
            });
        }
        else if (obj.Equals(Button_AdmiEdit))
        {
            CloseUI();
            DataManager.instant.TransformMode(TransformModeType.ToAdmiEditMode);
        }
        else if (obj.Equals(Button_Test))
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.TestLevelUpView);

        }
        else if (obj.Equals(Button_OhterLog))
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.TestOtherLog);

        }
        else if (obj.Equals(Button_LevelUp))
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewLevelUpTipsView);
        }
        else if (obj.Equals(Button_InvadeTips))
        {
            // The be-attacked panel is queued after the tip request returns.
            Singleton<NetMsgControl>.Instance.RequestBeAttackTip(() =>
            {
                Singleton<UIMgr>.Instance.AddQueuePanel(UIPanelName.NewBeAttack, () =>
                {
                    // Clearing the list makes Update's BeAttackTip call hide the invade button on
                    // the next frame.
                    NetMsgControl.beAttacklist.Clear();
                });
            });
        }
        else if (obj.Equals(Button_OpenRanking))
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.RankListCenterView);
        }
        else if (obj.Equals(Button_OpenTask))
        {
            // After the task view is shown, the callback opens its first page.
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewTaskView, delegate(APanelBase p)
            {
                NewTaskView.Instance.RefreshContent(TaskPageType.page1);
            });
        }
        else if (obj.Equals(Button_OpenActive))
        {
            // Ignored while the loading view is showing or outside HomeMode; otherwise it fetches
            // all activities before opening the activity centre.
            if (LoadingView.instance.IsShowing)
            {
                return;
            }
            if (ModeManager.instant.currentMode != null && ModeManager.instant.currentMode is HomeMode)
            {
                Singleton<NetMsgControl>.Instance.RequestAllActive(() =>
                     {
                         Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView);
                     });
            }
        }
        else if (obj.Equals(Button_FirstBuy))
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.FristRechargeView);
        }
        else if (obj.Equals(Button_OpenChat))
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.UnionCenterView);
        }
        else if (obj.Equals(Union))
        {

        }

    }

    void tempCallBack(APanelBase lastView)
    {
        HomeMode.instant.canControl = true;
    }

    /// <summary>
    /// The base ShowUI always runs, but the panel is activated only in HomeMode. It then shows the
    /// home view type, drops any open tip label and returns control to HomeMode.
    /// </summary>
    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName, isPlayTween);
        if (ModeManager.instant.currentMode == null || !(ModeManager.instant.currentMode is HomeMode))
        {
            return;
        }
        m_gameobj.SetActive(true);
        ViewManager.instance.ShowView(ViewType.HomeView);

        if (CurTipsLabel != null)
        {
            CurTipsLabel.SetActive(false);
        }
        CurTipsLabel = null;
        HomeMode.instant.canControl = true;
    }
    /// <summary>
    /// Checks run in order: mode, then IsOpen, then tip dismissal. A touch inside the tip's bounds
    /// returns early, which skips the control update, the account refresh and the invade check for
    /// that frame.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (ModeManager.instant.currentMode == null || !(ModeManager.instant.currentMode is HomeMode))
        {
            return;
        }
        if (!IsOpen)
        {
            return;
        }
        // Only a new touch while a visible tip exists is tested. The touch point is converted to
        // UI space before it is compared with CurTipsBound.
        if (InputUtility.IsTouchDown && CurTipsLabel != null && CurTipsLabel.activeInHierarchy)
        {
            var point = InputUtility.MousePointToUI(Input.mousePosition);

            if (CurTipsBound.Contains(point))
            {
                return;
            }
            CurTipsLabel.SetActive(false);
            CurTipsLabel = null;
        }

        // Control is recomputed every frame, so opening another panel or showing loading or the
        // connect mask blocks map input at once.
        HomeMode.instant.canControl = IsCanControl;

        // last starts at 0, so the first refresh comes once the app has run more than 59 seconds,
        // then about every 59 seconds. For example, a refresh at 100 s sets last to 100, and the
        // next comes after 159 s.
        if (Time.realtimeSinceStartup - last > 59)
        {
            accountGroup.Refresh();
            last = Time.realtimeSinceStartup;
        }
        // The invade button stays visible while beAttacklist has entries.
        BeAttackTip(NetMsgControl.beAttacklist.Count > 0);
    }

    /// <summary>
    /// True only when the home view is the only open UI, no panel check is pending, loading is not
    /// showing and the connect mask is closed.
    /// </summary>
    public bool IsCanControl
    {
        get
        {
            return Singleton<UIMgr>.Instance.IsOnlyHomeView
            && !Singleton<UIMgr>.Instance.CanCheckPanel && !LoadingView.instance.IsShowing
            && !ConnetMaskView.Instance.IsOpen;
        }
    }
    /// <summary>
    /// Shows the invade button only while the panel object itself is active, whatever the show
    /// argument.
    /// </summary>
    public void BeAttackTip(bool show)
    {
        if (Button_InvadeTips != null)
        {
            Button_InvadeTips.SetActive(m_gameobj.activeSelf && show);
        }
    }

    public void ShowDefenseTip(bool show)
    {
        if(DefenseLogTip!=null)
        {
            DefenseLogTip.SetActive(show);
        }
    }

    /// <summary>
    /// Time (realtimeSinceStartup) of the last periodic account refresh in Update.
    /// </summary>
    float last = 0;

    /// <summary>
    /// Rewinds the title tweens so PlayHomeName replays them from the start.
    /// </summary>
    public override void CloseUI()
    {
        base.CloseUI();
        for (int i = 0; i < scales.Length; i++)
        {
            scales[i].ResetToBeginning();
        }
    }

    public void ShowDoubleCardEffect()
    {
        DoubleCardEffect.SetActive(true);
    }

    public void ShowBuleElfEffect()
    {
        BuleElfEffect.SetActive(true);
    }

    public void ShowShieldEffect()
    {
        ShieldEffect.SetActive(true);
    }

    public void ShowDiamondEffect()
    {
        DiamondEffect.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Recomputes the arena level-up button first, then writes the translated button texts and the
    /// account item labels.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        // Reached through Refresh as well, so each home refresh re-evaluates the level-up button
        // against the current cup count and MapLevel.
        RefreshArena();
        UIUtility.Safe_NGUI(ref lb_attack, StrUtil.GetText("进攻"));
        UIUtility.Safe_NGUI(ref lb_edit, StrUtil.GetText("布局"));
        UIUtility.Safe_NGUI(ref lb_task, StrUtil.GetText("任务"));
        UIUtility.Safe_NGUI(ref lb_shop, StrUtil.GetText("商店"));
        UIUtility.Safe_NGUI(ref lb_attackTips, StrUtil.GetText("被入侵啦"));
        UIUtility.Safe_NGUI(ref lb_firstBuy, StrUtil.GetText("首充"));
        UIUtility.Safe_NGUI(ref lb_active, StrUtil.GetText("活动"));

        if (accountGroup != null)
        {
            accountGroup.RefreshLabel();
        }
    }
}
