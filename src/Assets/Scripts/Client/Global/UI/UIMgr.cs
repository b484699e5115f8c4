/*
 * Keeps a name-keyed registry of panel singletons, opens and closes them by name, tracks which are
 * open, and shows queued popups one at a time. The constructor fills the registry. ShowUI
 * optionally closes other panels, attaches the caller's open and close handlers, calls the panel's
 * own ShowUI, and records the panel in the open list and in allShowDict. RemoveByClose takes a
 * panel out of the open list and releases the popup queue's current entry. Update ticks a fixed
 * set of panels each frame, then advances the queue while CanCheckPanel holds. InitUIMgr must
 * clear before re-registering, because Register uses Dictionary.Add.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using System.Collections;

public class UIMgr : Singleton<UIMgr>
{
    RaycastHit _hitInfo;

    /// <summary>
    /// While true, CanCheckPanel is false, so queued popups wait and the queue countdown does not
    /// advance.
    /// </summary>
    public bool IsInLoad = false;

    /// <summary>
    /// True only while RemoveQueuePanel runs; CanCheckPanel reads it.
    /// </summary>
    bool isReMove = false;

    /// <summary>
    /// Returns the GameObject of the collider held in _hitInfo, or null when no collider is
    /// recorded there.
    /// </summary>
    public GameObject GetColliderObj
    {
        get
        {
            if (_hitInfo.collider != null)
            {
                return _hitInfo.collider.gameObject;
            }
            return null;
        }
    }

    //遮挡view,ui优先级别根据遮挡覆盖
    public APanelBase curView { get; set; }
    //遮挡层view
    public Stack<APanelBase> curOrderList = new Stack<APanelBase>();

    /// <summary>
    /// Registry from key to panel instance, filled by Register. Every lookup by name goes through
    /// it, so a key removed by DestoryUI cannot be opened again until InitUIMgr runs.
    /// </summary>
    public Dictionary<string, APanelBase> m_uIbaseDic = new Dictionary<string, APanelBase>();
    /// <summary>
    /// Panels opened through ShowUI, in opening order, each held once. Entries leave only through
    /// RemoveByClose or DestoryAllUI. Get, CloseAllUI and the refresh methods walk this list.
    /// </summary>
    public List<APanelBase> m_openUIbaseList = new List<APanelBase>();
    /// <summary>
    /// Every panel shown since the last DestoryAllUI, keyed by registry name. DestoryAllUI destroys
    /// the panels it lists.
    /// </summary>
    public Dictionary<string, APanelBase> allShowDict = new Dictionary<string, APanelBase>();

    #region 注册UI层

    /// <summary>
    /// Registers in the constructor so the registry is complete before the first ShowUI or Update
    /// call.
    /// </summary>
    public UIMgr()
    {
        RegisterUI();
    }

    /// <summary>
    /// 注册UI
    /// </summary>
    public void RegisterUI()
    {
        // Each line ties a UIPanelName key to a panel's singleton instance. Keys must be distinct,
        // because a repeated key makes Dictionary.Add throw. Several keys differ from their class
        // names, for example NewEditView is stored under EditView, so always look panels up by
        // key.
        this.Register<WXLoginView>(UIPanelName.WXLoginView, WXLoginView.Instance);
        this.Register<LoginTipsView>(UIPanelName.LoginTipsView, LoginTipsView.Instance);
        this.Register<PhoneLoginView>(UIPanelName.PhoneLoginView, PhoneLoginView.Instance);
        this.Register<LogView>(UIPanelName.LogView, LogView.Instance);
        this.Register<TestLevelUpView>(UIPanelName.TestLevelUpView, TestLevelUpView.Instance);
        this.Register<NewTipView>(UIPanelName.NewTipView, NewTipView.Instance);
        this.Register<NewUpgradeView>(UIPanelName.NewUpgradeView, NewUpgradeView.Instance);
        this.Register<HandbookView>(UIPanelName.HandbookView, HandbookView.Instance);
        this.Register<CultivateChooseView>(UIPanelName.CultivateChooseView, CultivateChooseView.Instance);
        this.Register<CultivateSkinView>(UIPanelName.CultivateSkinView, CultivateSkinView.Instance);
        this.Register<CultivateChangeView>(UIPanelName.CultivateChangeView, CultivateChangeView.Instance);
        this.Register<CultivateEditView>(UIPanelName.CultivateEditView, CultivateEditView.Instance);
        this.Register<NewHomeView>(UIPanelName.NewHomeView, NewHomeView.Instance);
        this.Register<NewEditView>(UIPanelName.EditView, NewEditView.Instance);
        this.Register<NewReplayView>(UIPanelName.NewReplayView, NewReplayView.Instance);
        this.Register<ServerListView>(UIPanelName.ServerListView, ServerListView.Instance);
        this.Register<NewSearchView>(UIPanelName.NewSearchView, NewSearchView.Instance);
        this.Register<TipsGoodView>(UIPanelName.TipsGoodView, TipsGoodView.Instance);
        this.Register<NewAttackView>(UIPanelName.NewAttackView, NewAttackView.Instance);
        this.Register<NewUnlockView>(UIPanelName.NewUnlockView, NewUnlockView.Instance);
        this.Register<ShopMiaoElfView>(UIPanelName.ShopMiaoElfView, ShopMiaoElfView.Instance);
        this.Register<ShopSkinView>(UIPanelName.ShopSkinView, ShopSkinView.Instance);
        this.Register<NewLadderView>(UIPanelName.NewLadderView, NewLadderView.Instance);
        this.Register<NewAttackingView>(UIPanelName.NewAttackingView, NewAttackingView.Instance);
        this.Register<NewResultView>(UIPanelName.NewResultView, NewResultView.Instance);
        this.Register<NewCatDieView>(UIPanelName.NewCatDieView, NewCatDieView.Instance);
        this.Register<NewLevelUpTipsView>(UIPanelName.NewLevelUpTipsView, NewLevelUpTipsView.Instance);
        this.Register<NewGiveUpView>(UIPanelName.NewGiveUpView, NewGiveUpView.Instance);
        this.Register<ShopTreasureView>(UIPanelName.ShopTreasureView, ShopTreasureView.Instance);
        this.Register<ShopGiftsView>(UIPanelName.ShopGiftsView, ShopGiftsView.Instance);
        this.Register<NewShopView>(UIPanelName.NewShopView, NewShopView.Instance);
        this.Register<NewSolutionView>(UIPanelName.NewSolutonView, NewSolutionView.Instance);
        this.Register<NewCheckView>(UIPanelName.NewCheckView, NewCheckView.Instance);
        this.Register<ShopGuardView>(UIPanelName.ShopGuardView, ShopGuardView.Instance);
        this.Register<ShopShieldView>(UIPanelName.ShopShieldView, ShopShieldView.Instance);
        this.Register<ShopResourceView>(UIPanelName.ShopResourceView, ShopResourceView.Instance);
        this.Register<NewWait>(UIPanelName.NewWait, NewWait.Instance);
        this.Register<NewBeAttackView>(UIPanelName.NewBeAttack, NewBeAttackView.Instance);
        this.Register<RankListCenterView>(UIPanelName.RankListCenterView, RankListCenterView.Instance);
        this.Register<NewTaskView>(UIPanelName.NewTaskView, NewTaskView.Instance);
        this.Register<NewTaskRewardView>(UIPanelName.NewTaskRewardView, NewTaskRewardView.Instance);
        this.Register<ActiveSevenDayView>(UIPanelName.ActiveSevenDayView, ActiveSevenDayView.Instance);
        this.Register<ActiveEveryDayView>(UIPanelName.ActiveEveryDayView, ActiveEveryDayView.Instance);
        this.Register<ActiveCenterView>(UIPanelName.ActiveCenterView, ActiveCenterView.Instance);
        this.Register<FristRechargeView>(UIPanelName.FristRechargeView, FristRechargeView.Instance);
        this.Register<GetRewardView>(UIPanelName.GetRewardView, GetRewardView.Instance);
        this.Register<GetRewardTwoView>(UIPanelName.GetRewardTwoView, GetRewardTwoView.Instance);
        this.Register<NewPersonView>(UIPanelName.PersonMsg, NewPersonView.Instance);
        this.Register<NewRenameView>(UIPanelName.Rename, NewRenameView.Instance);
        this.Register<NewMapEdittView>(UIPanelName.ChangeMap, NewMapEdittView.Instance);
        this.Register<DisConnectView>(UIPanelName.DisConnectView, DisConnectView.Instance);
        this.Register<ConnetMaskView>(UIPanelName.ConnetMaskView, ConnetMaskView.Instance);
        this.Register<NewCommonView>(UIPanelName.CommonView, NewCommonView.Instance);
        this.Register<NewGetLevelUpReward>(UIPanelName.LevelUpReward, NewGetLevelUpReward.Instance);
        this.Register<ActiveShareView>(UIPanelName.ActiveShare, ActiveShareView.Instance);
        this.Register<ViewOtherLog>(UIPanelName.TestOtherLog, ViewOtherLog.Instance);
        this.Register<TestOtherLog>(UIPanelName.TestOtherLogs, TestOtherLog.Instance);
        this.Register<QuitView>(UIPanelName.QuitView, QuitView.Instance);
        this.Register<ReminderView>(UIPanelName.ReminderView, ReminderView.Instance);
        this.Register<NoticeView>(UIPanelName.NoticeView, NoticeView.Instance);
        this.Register<Report>(UIPanelName.ReportView, Report.Instance);
        this.Register<LimitStepView>(UIPanelName.LimitStepView, LimitStepView.Instance);

        this.Register<NewForceLayoutNotifityView>(UIPanelName.ForceLayoutNotifityView, NewForceLayoutNotifityView.Instance);
        this.Register<NewForceRewardView>(UIPanelName.ForceLayoutRewardView, NewForceRewardView.Instance);

        this.Register<PaymentView>(UIPanelName.PaymentView, PaymentView.Instance);


        this.Register<UnionCenterView>(UIPanelName.UnionCenterView, UnionCenterView.Instance);
        this.Register<UnionTipsView>(UIPanelName.UnionTipsView, UnionTipsView.Instance);

        this.Register<PopupView>(UIPanelName.PopupView, PopupView.Instance);

        this.Register<UnionMgrView>(UIPanelName.UnionMgrView, UnionMgrView.Instance);
        this.Register<UnionCheckListView>(UIPanelName.UnionCheckListView, UnionCheckListView.Instance);
        this.Register<UnionHeadIconView>(UIPanelName.UnionHeadIconView, UnionHeadIconView.Instance);
        this.Register<UnionOtherTeamView>(UIPanelName.UnionOtherTeamView, UnionOtherTeamView.Instance);

        this.Register<OtherPersonalView>(UIPanelName.OtherPersonalView, OtherPersonalView.Instance);
        this.Register<NewRemindView>(UIPanelName.RemindView, NewRemindView.Instance);
        this.Register<CheckRemind>(UIPanelName.ChecRemindView, CheckRemind.Instance);

        this.Register<SeasonRuleView>(UIPanelName.SeasonRuleView, SeasonRuleView.Instance);
        this.Register<LastSeasonView>(UIPanelName.LastSeasonView, LastSeasonView.Instance);

        this.Register<LanguageView>(UIPanelName.LanguageView, LanguageView.Instance);
        this.Register<ServerSelectView>(UIPanelName.ServerSelectView, ServerSelectView.Instance);
        this.Register<HotFixTipView>(UIPanelName.HotFixTipView, HotFixTipView.Instance);
    }

    /// <summary>
    /// 注册Panel
    /// </summary>
    /// <typeparam name="T">Panel实例</typeparam>
    /// <param name="name">Panel名称</param>
    /// <param name="panel">Panel实例</param>
    void Register<T>(string name, T panel) where T : APanelBase
    {
        // An empty name or a null instance is skipped without error, so that panel simply can't be
        // opened by name.
        if (string.IsNullOrEmpty(name) || panel == null) { return; }
        panel.m_strPanelViewName = name;
        // Add throws ArgumentException on a duplicate key. This is why InitUIMgr clears the
        // dictionary before registering again.
        m_uIbaseDic.Add(name, panel);
    }
    #endregion
    /// <summary>
    /// Clearing first is required, because re-registering into a filled dictionary throws on the
    /// first key. This is also the only shown way to restore keys removed by DestoryUI.
    /// </summary>
    public void InitUIMgr()
    {
        m_uIbaseDic.Clear();
        RegisterUI();
    }

    /// <summary>
    /// 显示一个窗体
    /// </summary>
    /// <param name="uibaseName">窗体名称</param>
    public void ShowUI(string uibaseName, Action<APanelBase> OpenCall = null, Action<APanelBase> closeCall = null, bool isClearAll = true, bool old = false)
    {
        // An unknown name does nothing: curView stays unchanged and the callbacks are not
        // attached.
        if (m_uIbaseDic.ContainsKey(uibaseName))
        {
            APanelBase panel = m_uIbaseDic[uibaseName];

            // A film panel never clears other panels. A non-film panel with isClearAll closes
            // every open non-film panel that isn't keep-open (CloseAllUI(false)) before it opens.
            if (!panel.isFilm && isClearAll)
            {
                CloseAllUI(false);
            }

            curView = panel;

            // Handlers are added with +=, so each call adds to the handlers already attached.
            // CloseAllUI resets only OnCloseEvent; DestoryAllUI resets both events.
            panel.OnOpenEvent += OpenCall;
            panel.OnCloseEvent += closeCall;
            // The second argument is true only when the panel is not already open, unless old
            // forces it true. PreLoadUI passes false.
            if (!old)
                panel.ShowUI(uibaseName, !panel.IsOpen);
            else
                panel.ShowUI(uibaseName, true);
            // These checks keep one entry per panel even when an open panel is shown again.
            if (!m_openUIbaseList.Contains(panel))
            {
                m_openUIbaseList.Add(panel);
            }
            if (!allShowDict.ContainsKey(uibaseName))
            {
                allShowDict.Add(uibaseName, panel);
            }
        }
    }

    /// <summary>
    /// Runs the panel's ShowUI with false, then deactivates its GameObject. The panel is not added
    /// to m_openUIbaseList or allShowDict, so Get and uiIsOpen don't report it as open.
    /// </summary>
    public void PreLoadUI(string uibaseName, Action OpenCall = null)
    {
        if (m_uIbaseDic.ContainsKey(uibaseName))
        {
            APanelBase panel = m_uIbaseDic[uibaseName];
            panel.ShowUI(uibaseName, false);
            panel.m_gameobj.SetActive(false);
        }

        // Runs right away, even when the name isn't registered. Setting it to null clears only the
        // local parameter.
        if (OpenCall != null)
        {
            OpenCall();
            OpenCall = null;
        }
    }

    /// <summary>
    /// 设置显示当前打开的界面
    /// </summary>
    /// <param name="isOpen"></param>
    public void SetShowAllOpenUI(bool isOpen)
    {
        // Film panels are left alone in both directions. Showing calls EndPauseHide on keep-open
        // panels. Hiding calls StartPauseHide on open panels that are not keep-open.
        if (m_openUIbaseList == null || m_openUIbaseList.Count == 0)
        {
            return;
        }

        if (isOpen)
        {
            for (int i = 0; i < m_openUIbaseList.Count; i++)
            {
                if (!m_openUIbaseList[i].isFilm && m_openUIbaseList[i].m_IsKeepOpen)
                {
                    m_openUIbaseList[i].EndPauseHide();
                }
            }
        }
        else
        {
            for (int i = 0; i < m_openUIbaseList.Count; i++)
            {
                if (!m_openUIbaseList[i].isFilm && !m_openUIbaseList[i].m_IsKeepOpen && m_openUIbaseList[i].IsOpen)
                {
                    m_openUIbaseList[i].StartPauseHide();
                }
            }
        }
    }


    /// <summary>
    /// 获取一个ui
    /// </summary>
    /// <param name="uibaseName"></param>
    /// <returns></returns>
    public APanelBase GetUI(string uibaseName)
    {
        // A registered panel whose m_gameobj is null is reported as null, so callers can't tell it
        // apart from an unknown name.
        APanelBase panel = null;
        if (m_uIbaseDic.ContainsKey(uibaseName))
        {
            panel = m_uIbaseDic[uibaseName];
            if (panel.m_gameobj == null)
            {
                panel = null;
            }
        }
        return panel;
    }

    /// <summary>
    /// 删除ui
    /// </summary>
    /// <param name="uibaseName"></param>
    public void DestoryUI(string uibaseName)
    {
        // Goes through GetUI, so a panel without a GameObject is not removed. RemoveByClose must
        // run while the key is still registered, because RemoveQueuePanel finds the panel's name
        // by searching m_uIbaseDic. If the key were removed first, a queued entry for this panel
        // would never be released.
        APanelBase panel = GetUI(uibaseName);
        if (panel != null)
        {
            RemoveByClose(panel);
            // Once the key is removed, ShowUI and Update for this name stop working until
            // InitUIMgr re-registers it.
            m_uIbaseDic.Remove(uibaseName);
            allShowDict.Remove(uibaseName);
            panel.Destroy();
            panel.ResetData();
        }
    }

    /// <summary>
    /// 关闭一个窗体
    /// </summary>
    /// <param name="uibaseName">窗体名称</param>
    public void CloseUI(string uibaseName)
    {
        // Closes the panel only when it is open. curView is cleared in every case, even for an
        // unknown name or a panel that wasn't curView.
        if (m_uIbaseDic.ContainsKey(uibaseName) && m_uIbaseDic[uibaseName].IsOpen)
        {
            m_uIbaseDic[uibaseName].CloseUI();
            Debugger.Log("---->>>CloseUI  uibaseName ***************   " + uibaseName);
        }

        curView = null;
    }
    /// <summary>
    /// 清理备份数据
    /// </summary>
    /// <param name="uibaseName"></param>
    public void Clear(string uibaseName)
    {
        // Passes the call to the panel's own Clear. Unknown names are ignored.
        if (m_uIbaseDic.ContainsKey(uibaseName))
        {
            m_uIbaseDic[uibaseName].Clear();
        }
    }


    /// <summary>
    /// 获取窗体是否在打开
    /// </summary>
    /// <param name="uibaseName"></param>
    /// <returns></returns>
    public bool GetOpenUI(string uibaseName)
    {
        // Matches on the GameObject name, not the registry key; see Get.
        bool isOpen = (Get(uibaseName) == null) ? false : true;
        return isOpen;
    }


    /// <summary>
    /// 查询一个已经打开的ui
    /// </summary>
    /// <param name="uibaseName"></param>
    /// <returns></returns>
    public APanelBase Get(string uibaseName)
    {
        if (m_openUIbaseList == null && m_openUIbaseList.Count == 0)
        {
            return null;
        }
        // Finds a panel only when its GameObject's name equals the given string, and returns the
        // first match in opening order. A panel whose GameObject is null is skipped.
        for (int i = 0; i < m_openUIbaseList.Count; i++)
        {
            if (m_openUIbaseList[i].m_gameobj != null && m_openUIbaseList[i].m_gameobj.name == uibaseName)
            {
                return m_openUIbaseList[i];
            }
        }

        return null;
    }
    /// <summary>
    /// 移出监听事件
    /// </summary>
    /// <param name="addOrRemove"></param>
    public void SetEventListener(bool AddOrRemove)
    {
        // Touches only the panels in the open list. true adds listeners and false removes them.
        foreach (var item in m_openUIbaseList)
        {
            if (AddOrRemove)
            {
                item.AddEventListener();
            }
            else
            {
                item.RemoveEventListener();
            }
        }
    }

    /// <summary>
    /// 关闭所有活着的ui
    /// </summary>
    public void CloseAllUI(bool isFilm)
    {
        // The loop walks backward, so panels that leave the list during CloseUI don't shift the
        // indices still to be visited.
        if (m_openUIbaseList != null && m_openUIbaseList.Count > 0)
        {
            for (int i = m_openUIbaseList.Count - 1; i >= 0; i--)
            {

                if (m_openUIbaseList.Count > 0)
                {
                    APanelBase temp = m_openUIbaseList[i];

                    if (temp != null)
                    {
                        // Only panels whose isFilm equals the argument and that are not keep-open
                        // are closed. For example, CloseAllUI(false) spares film panels.
                        if (temp.isFilm.Equals(isFilm) && !temp.m_IsKeepOpen)
                        {
                            // The close handlers are dropped before closing, so callbacks attached
                            // through ShowUI don't fire on a bulk close.
                            temp.OnCloseEvent = null;
                            temp.CloseUI();
                        }
                    }

                }

            }

            // curView is reset only when the list held something.
            curView = null;
        }
    }

    /// <summary>
    /// 删除所有的ui
    /// </summary>
    public void DestoryAllUI()
    {
        // Unlike DestoryUI, this keeps registry entries, so the panels can be shown again, and it
        // doesn't call ResetData. It leaves PopPanelList alone; DestoryQueue clears that.
        if (allShowDict != null && allShowDict.Count > 0)
        {
            foreach (KeyValuePair<string, APanelBase> t in allShowDict)
            {
                if (t.Value != null)
                {
                    t.Value.OnOpenEvent = null;
                    t.Value.OnCloseEvent = null;
                    // CloseUI closes the panel only when it is open, and it clears curView.
                    CloseUI(t.Key);
                    t.Value.Destroy();
                }
            }
            allShowDict.Clear();
            m_openUIbaseList.Clear();
        }
    }

    /// <summary>
    /// 根据关闭时间 移除打开的界面 
    /// </summary>
    /// <param name="panel"></param>
    public void RemoveByClose(APanelBase panel)
    {
        // Releasing the queue entry lets checkPanelQueue show the next queued popup once the timer
        // delay has passed.
        if (m_openUIbaseList.Contains(panel))
        {
            m_openUIbaseList.Remove(panel);
        }
        RemoveQueuePanel(panel);
    }
    /// <summary>
    /// 当前已经打开的ui个数
    /// </summary>
    public int openListCount
    {
        get
        {

            return m_openUIbaseList.Count;
        }
    }

    /// <summary>
    /// True only in HomeMode and when every open panel has IsFirstOrder. An empty open list in
    /// HomeMode gives true. CanCheckPanel relies on this check.
    /// </summary>
    public bool IsOnlyHomeView
    {
        get
        {
            if (ModeManager.instant.currentMode is HomeMode)
            {
                foreach (var item in m_openUIbaseList)
                {
                    if (!item.IsFirstOrder)
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Same test as IsOnlyHomeView without the mode check; an empty list gives true.
    /// </summary>
    public bool IsOnlyFirstView
    {
        get
        {
            foreach (var item in m_openUIbaseList)
            {
                if (!item.IsFirstOrder)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Only these nine panels receive a per-frame Update. The indexer throws KeyNotFoundException
    /// if any of these keys was removed by DestoryUI.
    /// </summary>
    public void Update()
    {

        m_uIbaseDic[UIPanelName.WXLoginView].Update();

        m_uIbaseDic[UIPanelName.NewUpgradeView].Update();

        m_uIbaseDic[UIPanelName.NewHomeView].Update();

        m_uIbaseDic[UIPanelName.LogView].Update();

        m_uIbaseDic[UIPanelName.NewLadderView].Update();
        m_uIbaseDic[UIPanelName.NewTaskView].Update();
        m_uIbaseDic[UIPanelName.PhoneLoginView].Update();
        m_uIbaseDic[UIPanelName.UnionCenterView].Update();
        m_uIbaseDic[UIPanelName.RankListCenterView].Update();

        // The queue countdown only runs while CanCheckPanel holds, because checkPanelQueue is
        // where timeflag is decreased.
        if (CanCheckPanel)
        { 
            checkPanelQueue();
        }
    }


    public void RefreshAllOpeUI()
    {
        foreach (var item in m_openUIbaseList)
        {
            // Refreshes open panels, except the three identified here by GameObject name.
            if (item.m_gameobj != null && item.IsOpen && item.m_gameobj.name != UIPanelName.ShopGiftsView && item.m_gameobj.name != UIPanelName.ShopTreasureView && item.m_gameobj.name != UIPanelName.ActiveCenterView)
            {
                item.Refresh();
            }
        }
    }
    /// <summary>
    /// 获取当前打开的界面的全部文字显示
    /// </summary>
    public void RefreshCurOpenUILabel()
    {
        // Calls RefreshLabel on every listed panel, whether or not IsOpen is set.
        foreach (var item in m_openUIbaseList)
        {
            item.RefreshLabel();
        }
    }
    /// <summary>
    /// 更新打开界面中的UIAnchor
    /// </summary>
    public void UpdateAnchors()
    {
        foreach (var item in m_openUIbaseList)
        {
            if (item != null && item.IsOpen)
            {
                // The parameterless GetComponentsInChildren returns only components on active
                // objects, so anchors under inactive children stay as they are.
                var anchors = item.Trans.GetComponentsInChildren<UIAnchor>();
                for (int j = 0; j < anchors.Length; j++)
                {
                    anchors[j].enabled = true;
                }
            }
        }
    }
    /// <summary>
    /// 检查 UI界面是否打开
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public bool uiIsOpen(string name)
    {
        // Same test as GetOpenUI: the GameObject name must match the given string.
        var panel = Get(name);
        return panel != null;
    }
    
    public string getPanelName(APanelBase panel)
    {
        string data = string.Empty;
        // Reverse lookup by reference across the whole registry. Returns null for a panel that
        // isn't registered.
        foreach (KeyValuePair<string, APanelBase> t in m_uIbaseDic)
        {
            if (t.Value == panel)
            {
                return t.Key;
            }
        }
        return null;
    }

    //显示调整view
    public void ShowReminderView(string title, string des, int pivot = 0, Action call = null, bool closeNow = false)
    {
        // The content is passed through the open callback, so it is applied when the panel raises
        // its open event. Because isClearAll defaults to true, other non-film panels close unless
        // ReminderView is a film panel.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ReminderView, (panle) =>
        {
            ReminderView.Instance.RefreshContent(title, des, pivot, call, closeNow);
        });
    }

    /// <summary>
    /// 统一显示打开Reward窗口
    /// </summary>
    public void ShowRewardPanel(RewardFrom from, List<ShowItemInfo> list, float z = 0, Action CloseCall = null)
    {
        // Lists of up to five entries use GetRewardView; longer lists use GetRewardTwoView. For
        // example, 5 items go to GetRewardView and 6 go to GetRewardTwoView. A null list throws on
        // Count.
        if (list.Count <= 5)
        {
            ShowUI(UIPanelName.GetRewardView, (panel) =>
            {
                GetRewardView.Instance.RefreshContent(from, list, z, CloseCall);
            });
        }
        else
        {
            ShowUI(UIPanelName.GetRewardTwoView, (panel) => {
                GetRewardTwoView.Instance.RefreshContent(from, list, z, CloseCall);
            });
        }
    }
    /// <summary>
    /// 统一显示打开Reward窗口
    /// </summary>
    public void ShowRewardPanel(RewardFrom from, List<RewardData> list, float z = 0, Action CloseCall = null)
    {
        // Same five-entry threshold as the ShowItemInfo overload.
        if (list.Count <= 5)
        {
            ShowUI(UIPanelName.GetRewardView, (panel) =>
            {
                GetRewardView.Instance.RefreshContent(from, list, z, CloseCall);
            });
        }
        else
        {
            ShowUI(UIPanelName.GetRewardTwoView, (panel) => {
                GetRewardTwoView.Instance.RefreshContent(from, list, z, CloseCall);
            });
        }
    }

    public void ShowRewardPanelByQueue(RewardFrom from, List<RewardData> list, float z = 0, Action CloseCall = null)
    {
        // Queues the panel instead of opening it now. Reward views are exempt from AddQueuePanel's
        // duplicate check, so several reward popups can wait in line. They get priority 8 or 9
        // from GetPopIdx.
        if (list.Count <= 5)
        {
            AddQueuePanel(UIPanelName.GetRewardView,()=> {
                GetRewardView.Instance.RefreshContent(from, list, z, CloseCall);
            });
        }
        else
        {
            AddQueuePanel(UIPanelName.GetRewardTwoView, () => {
                GetRewardTwoView.Instance.RefreshContent(from, list, z, CloseCall);
            });
        }
    }



    /// <summary>
    /// 显示优势提示信息
    /// </summary>
    /// <param name="data"></param>
    public void ShowPopupTips(string name, List<PopupType> data, Hashtable args = null,OnPopupBtnClick callback=null)
    {
        // A null or empty list opens nothing.
        if (data == null || data.Count <= 0)
        {
            return;
        }

        // The mouse position is turned into world space through UICamera.currentCamera now, so the
        // popup is placed at the pointer position from the moment of the call.
        Vector3 pos = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.PopupView, (panle) =>
        {
            PopupView.Instance.RefreshContent(pos, data, name, args,callback);
           
        });
    }

    public void ShowSeasonRuleTips(string title, string desc) {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.SeasonRuleView, (panle) =>
        {
            SeasonRuleView.Instance.RefreshContent(title, desc);

        });
    }

    #region queue
    public void AddQueuePanel(string uiName, Action callback = null, int idx = 0)
    {
        Hashtable row = new Hashtable();
        row["name"] = uiName;
        row["call"] = callback;
        // An idx of 0 means "use GetPopIdx", so 0 itself can't be requested; any other value
        // overrides the default.
        row["idx"] = idx == 0 ? GetPopIdx(uiName) : idx;

        // A name already queued is ignored, so each panel waits at most once. The two reward views
        // are always added again.
        var index = PopPanelList.FindIndex(t => { return (string)t["name"] == uiName && (string)t["name"] != UIPanelName.GetRewardView && (string)t["name"] != UIPanelName.GetRewardTwoView; });
        if (index >= 0)
            return;

        PopPanelList.Add(row);
        // Keeps the list in ascending idx order, so Peek returns the lowest idx. Entries with
        // equal idx have no guaranteed order, since List.Sort is unstable and SortList never
        // returns 0.
        PopPanelList.Sort(SortList);
    }

    public void RemoveQueuePanel(APanelBase panel)
    {
        isReMove = true;
        string name = getPanelName(panel);
        // Acts only when the closed panel is the one checkPanelQueue last showed. Its row is
        // removed only here, and the countdown restarts at timer, so the next popup waits at least
        // 0.4 seconds.
        if (name == CurPanelName)
        {
            PopPanelList.Remove(CurHashtable);
            CurPanelView = null;
            CurPanelName = string.Empty;
            timeflag = timer;
        }
        isReMove = false;
    }

    public void DestoryQueue()
    {
        // CurPanelName and CurPanelView are kept, so a later close of that panel still restarts
        // the countdown.
        PopPanelList.Clear();
    }

    /// <summary>
    /// Rows use the keys "name" (string), "call" (Action or null) and "idx" (int). Lower idx is
    /// shown first, and index 0 is the next row to show.
    /// </summary>
    private List<Hashtable> PopPanelList = new List<Hashtable>();
    /// <summary>
    /// These three fields describe the head row that checkPanelQueue last resolved. The row stays
    /// queued until RemoveQueuePanel sees that panel close.
    /// </summary>
    APanelBase CurPanelView;
    string CurPanelName = string.Empty;
    Hashtable CurHashtable;
    /// <summary>
    /// Countdown in seconds. It starts at 0, so the first eligible frame can show a popup at once.
    /// </summary>
    float timeflag;
    private float timer = 0.4f;

    private void checkPanelQueue()
    {
        // For example, at about 0.016 seconds per frame, the 0.4 second delay lasts about 25
        // frames in which CanCheckPanel holds.
        timeflag -= Time.deltaTime;

        if (timeflag > 0)
            return;

        Hashtable popData = Peek();

        if (popData == null)
            return;

        
        string uiName = (string)popData["name"];

        APanelBase panel = null;
        // The current fields are set as soon as the head row names a registered panel, even when
        // the method then returns because that panel is already open.
        if (m_uIbaseDic.ContainsKey(uiName))
        {
            panel = m_uIbaseDic[uiName];

            CurPanelView = panel;
            CurPanelName = uiName;
            CurHashtable = popData;
        }

        if (panel == null)
            return;
        // An open panel isn't reopened. Its row stays at the head until the panel closes and
        // RemoveQueuePanel removes it.
        if (panel.IsOpen)
            return;

        // ShowUI runs with isClearAll true, so other non-film panels close. The stored callback
        // runs after ShowUI returns, and the reward callbacks fill content there.
        ShowUI(uiName);
        Action action = null;
        if (popData["call"] != null)
            action = (Action)popData["call"];
        if (action != null)
        {
            action();
            action = null;
        }

    }
    public bool CanCheckPanel
    {
        get
        {
            // Popups appear only when all of these hold: something is queued, the mode is HomeMode
            // with no guide or loading screen showing, only first-order panels are open, and the
            // previous queued panel has closed.
            return PopPanelList.Count > 0
            && !isReMove
            && !IsInLoad
            && (CurPanelView == null || !CurPanelView.IsOpen)
            && (ModeManager.instant.currentMode is HomeMode)
            && !ModeManager.instant.currentMode.CurModeInGuide
            && !Singleton<GuideModel>.Instance.showGuide
            && !LoadingView.instance.IsShowing
            && IsOnlyHomeView;
        }
    }


    public Hashtable Peek()
    {
        if (PopPanelList.Count > 0)
        {
            return PopPanelList[0];
        }
        return null;
    }

    public int GetPopIdx(string uiName)
    {

        // Priorities used when AddQueuePanel gets idx 0. For example, ForceLayoutNotifityView (1)
        // shows before NewBeAttack (7), and any name not listed gets 10.
        if (uiName == UIPanelName.ForceLayoutNotifityView)
            return 1;
        if (uiName == UIPanelName.ActiveCenterView)
            return 3;
        if (uiName == UIPanelName.ActiveShare)
            return 6;
        if (uiName == UIPanelName.NewBeAttack)
            return 7;
        if (uiName == UIPanelName.GetRewardView)
            return 8;
        if (uiName == UIPanelName.GetRewardTwoView)
            return 9;
        return 10;
    }
    public int SortList(Hashtable h1, Hashtable h2)
    {
        // The casts need boxed ints, which AddQueuePanel always stores.
        int idx1 = (int)h1["idx"];
        int idx2 = (int)h2["idx"];

        // Ascending by idx. Ties return 1 rather than 0.
        if (idx1 < idx2)
            return -1;
        else if (idx1 > idx2)
            return 1;
        else
            return 1;

    }
    #endregion
}
