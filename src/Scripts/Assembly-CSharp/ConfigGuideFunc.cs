/*
 * Runs the step-by-step tutorial: each public method carries out one tutorial action, such as
 * opening a panel, buying or upgrading, searching, or locking attack control. Most of them then
 * move the tutorial on through NextGuide, either at once or from a callback that fires when the
 * action completes. NextGuide steps GameManager's guideIndex through the entry list for the
 * current step and either loads the next entry or handles the end of the step. Many actions come
 * in pairs, where the GameObject overload ignores its argument and forwards to the parameterless
 * one. The private flags block repeated triggers while an action is in flight, GardC_1 carries one
 * unit from UnlockCtrl to the handbook methods, and GuideToDone finishes the tutorial and resets
 * this state through ClearData.
 */
using System;
using UnityEngine;

public class ConfigGuideFunc : MonoBehaviour
{
    /// <summary>
    /// Set by ReSearchEnemy and cleared only from the search view's OnCloseEvent or by ClearData;
    /// while it is true, further ReSearchEnemy calls return at once.
    /// </summary>
    bool isSearch;
    /// <summary>
    /// Set after Unlock hands the unlock to the view, and cleared when GoUnlock's panel has shown
    /// or by ClearData; while it is true, Unlock does nothing.
    /// </summary>
    bool isOpen;
    /// <summary>
    /// The first unit of type 203 that UnlockCtrl finds. UnlockCtrl enables its BoxCollider,
    /// OpenHandBook disables it, and CloseHandBook clears its long-click handler and drops the
    /// reference.
    /// </summary>
    private GameObject GardC_1;
    
    /// <summary>
    /// Makes GoResult send its message only once; only ClearData resets it.
    /// </summary>
    bool isSave;
    /// <summary>
    /// Blocks re-entry into ConfirmFinishUpgrade until GuideAct runs or the 0.5 second timer fires.
    /// </summary>
    bool isClick;
    public void NextGuide()
    {

        Singleton<GuideModel>.Instance.RefreshCanClickUIState();
        GameManager.instance.guideChangingFlag = true;
        GameManager.instance.guideIndex++;
        // The entry list for the step comes from type_guideDic, keyed by curStep. Example: a step
        // with 3 entries and guideIndex going from 2 to 3 gives 3 >= 3, so the step is finished;
        // going from 1 to 2 loads entry 2 instead.
        if (GameManager.instance.guideIndex >= ConfigDataGuideInfo.type_guideDic[Singleton<GuideModel>.Instance.curStep].Count)
        {

            // At the end of a step, step 14 always moves straight to step 15, whatever CanSendMsg
            // is. Any other step either reports to the server, when sending is allowed, or has its
            // index set back to 0 without loading anything.
            if (Singleton<GuideModel>.Instance.CanSendMsg)
            {
                // 攻击引导后
                if (Singleton<GuideModel>.Instance.curStep == 14)
                {
                    // guideIndex is not reset here before LoadGuide runs for step 15.
                    Singleton<GuideModel>.Instance.curStep = 15;
                    GameManager.instance.LoadGuide();
                }
                else
                {
                    Singleton<GuideModel>.Instance.sendMessageToServer();
                   
                }
            }
            else
            {
                if(Singleton<GuideModel>.Instance.curStep == 14)
                {
                    Singleton<GuideModel>.Instance.curStep = 15;
                    GameManager.instance.LoadGuide();
                }
                else
                {
                    // Nothing is loaded in this branch, so the next NextGuide call increments from
                    // 0 to 1.
                    GameManager.instance.guideIndex = 0;
                }
             
            }
        }
        else
        {
            // The step still has entries left, so the entry at the new index is loaded.
            GameManager.instance.LoadGuide();
        }
    }

    public void NextGuide(GameObject go)
    {
        NextGuide();
    }

    /// <summary>
    /// Dispatches on the type of the current mode to press that view's disable button. NextGuide
    /// runs afterwards in every case, including the unsupported case that only logs.
    /// </summary>
    public void ConfirmAttack()
    {
        if (ModeManager.instant.currentMode is AttackMode)
        {
            var view = ViewManager.instance.curView as AttackView;
           view.OnClickDisableBtn(view.DisableBtn);
        }
        else if (ModeManager.instant.currentMode is GuideAttackMode)
        {
            var view = ViewManager.instance.curView as GuideAttackView;
            view.OnClickDisableBtn(view.DisableBtn);
        }
        else if (ModeManager.instant.currentMode is CheckMode)
        {
            NewCheckView.Instance.OnClickDisableBtn();
            // Check mode also clears GuideControl after the button is pressed.
            NewCheckView.Instance.GuideControl = false;
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: ConfirmAttack");
        }
       
        this.NextGuide();
    }

    public void ConfirmAttack(GameObject go)
    {
        ConfirmAttack();
    }

    public void GetGold()
    {
        // The target is found by object name in the scene. If it is missing, the error is logged
        // and the guide still advances; otherwise the advance waits for the collect callback.
        GameObject goldobj = GameObject.Find("GetGoldTag");
        if (goldobj == null)
        {
            Debug.LogError("[引导][Err] 没有找到领取金币的Tag");
            NextGuide();
        }
        else
        {
            GetGoldTag goldTag = goldobj.GetComponent<GetGoldTag>();
            goldTag.GetGold(true, () =>
            {
                NextGuide();
            });
        }
    }

    public void GetGold(GameObject go)
    { 
        GetGold();
    }

    public void GetStone() { 
        // Same pattern as GetGold, using the GetKeyTag object and its GetStone callback.
        GameObject goldobj = GameObject.Find("GetKeyTag");
        if (goldobj == null)
        {
            Debug.LogError("[引导][Err] 没有找到领取喵石的Tag");
            NextGuide();
        }
        else
        {
            GetKeyTag goldTag = goldobj.GetComponent<GetKeyTag>();
            goldTag.GetStone(true,()=> { 
                NextGuide();
            });
        } 
    }

    public void GetStone(GameObject go)
    {
        GetStone();
    }

    public void OpenShop()
    {
        // The shop opens only from HomeView, but NextGuide runs in either case.
        if (ViewManager.instance.curView is HomeView)
        {
            var view = ViewManager.instance.curView as HomeView;
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewShopView);
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: OpenShop");
        }
        NextGuide();
    }

    public void OpenShop(GameObject go)
    {
        OpenShop();
    }
    public void OpenGardShop()
    {
        ViewManager.instance.curView.PlayBtnClickSound();
        // The guard shop is shown and refreshed with BasisGuard, and the guide advances right away
        // without waiting for a panel callback.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopGuardView);
        ShopGuardView.Instance.RefreshContent(GuardType.BasisGuard,true);
        NextGuide();
    }

    public void OpenGardShop(GameObject go)
    {
        OpenGardShop();
    }

    public void ChoseGard(GameObject go)
    {
       
        // Advances only when the shop is open and item 1 is not yet selected; if item 1 is already
        // selected, neither the selection nor NextGuide happens.
        if (ShopGuardView.Instance.IsOpen)
        {
            if (!ShopGuardView.Instance.isSelectItem(1))
            {
                ShopGuardView.Instance.selectItemByGuide(1);
                NextGuide();
            }
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: ChoseGard");
        } 
    }

    public void ConfirmBuyGard(GameObject go)
    {
        if (ShopGuardView.Instance.IsOpen)
        {
            // The guard id is resolved from the value 203. The advance happens only in the success
            // callback, after the home view is refreshed and both shop panels are closed.
            int actionid = Singleton<TSelfElementMgr>.Instance.GetGuardID(203);
            Singleton<NetMsgControl>.Instance.RequestBuyGuard(actionid, () =>
            {
                NewHomeView.Instance.Refresh();
                Singleton<UIMgr>.Instance.CloseUI(UIPanelName.NewShopView);
                Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ShopGuardView);
                NextGuide();
            },null,true);
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: ChoseGard");
        }
    }

    public void OpenUpgrade(GameObject go)
    {
        ElementDataInfo gard = ElementModel.Instance.GetUpgradeElement();
        // The element is read before the panel is shown. Refresh is called straight after ShowUI,
        // and the advance waits for ShowUI's callback.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewUpgradeView, (panel) =>
        {
            NextGuide();
        });
        NewUpgradeView.Instance.Refresh(gard);
    }

    public void FinishUpgrade()
    {
        if (NewUpgradeView.Instance.IsOpen)
        { 
            NewUpgradeView.Instance.GuideUpgrade();
            // GuideAct is assigned before OnRequestFinishUpgrade is called; when it runs, it
            // closes the upgrade view and advances.
            NewUpgradeView.Instance.GuideAct = ()=> {
                NewUpgradeView.Instance.CloseUI();
                NextGuide();
            };
            NewUpgradeView.Instance.OnRequestFinishUpgrade();

           
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: ChoseGard");
        }
    }

    public void FinishUpgrade(GameObject go)
    {
       FinishUpgrade();
    }

    public void ConfirmFinishUpgrade()
    {
       // timeflag is a local captured by both lambdas, so GuideAct and the delay callback remove
       // the same timer id.
       int timeflag = 0;
        if (NewTipView.Instance.IsOpen)
        {
            if (isClick) { 
                return;
            }
            NewUpgradeView.Instance.GuideAct = () =>
            {
                isClick = false; 
                TimeUtil.removeTime(timeflag);
                NextGuide();
            };
          
          
            isClick = true;
            NewUpgradeView.Instance.CloseUI();
            NewUpgradeView.Instance.OnRequestFinishUpgrade();
            TimeUtil.removeTime(timeflag);
            // The 0.5 second delay clears isClick, so taps are accepted again even if GuideAct has
            // not run.
            timeflag = TimeUtil.addDelayTime(0.5f, () => {
                isClick = false;
                TimeUtil.removeTime(timeflag);
            });
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: ChoseGard");
        }
    }

    public void ConfirmFinishUpgrade(GameObject go)
    {
        ConfirmFinishUpgrade();
    }

    public void ToReplayMode(GameObject go)
    {
        ToReplayMode();
    }

    public void ToReplayMode()
    {
        // Closes the home view only when it is open; the guide advances either way.
        if (NewHomeView.Instance.IsOpen)
        {
            NewHomeView.Instance.CloseUI();
        }
        NextGuide();
    }
    public void GotoEdit(GameObject go)
    {
        
        if (CultivateChooseView.Instance.IsOpen)
        {
            // CanClickUI is set to true before the cultivate view is closed.
            Singleton<GuideModel>.Instance.CanClickUI = true;
            CultivateChooseView.Instance.DoCloseUI();
        }

        NextGuide();
    }
    public void GoCheck()
    {
        // Either an open NewEditView or a current GuideEditView is accepted; curView is
        // null-checked only for the click sound.
        if (NewEditView.Instance.IsOpen || ViewManager.instance.curView is GuideEditView)
        {
            if (ViewManager.instance.curView != null)
            {
                ViewManager.instance.curView.PlayBtnClickSound();
            }
            NewEditView.Instance.SaveGuideLayout();
            NextGuide();
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: SaveEdit");
        }
    }
    public void GoCheck(GameObject go)
    {
        GoCheck();
    }
    public void SaveEdit()
    {
        Debug.Log("保存编辑，然后下一条引导");
        // Stores this turn's action record and then sends SavedDefenseInfo to layout slot 0; the
        // guide advances only from the success callback.
        MapModel.Instance.SaveSulution(CheckMode.instant.thisTurnActionRecord);  
        int selectIndex = 0;  
        Singleton<NetMsgControl>.Instance.RequestSaveLayout(selectIndex, MapModel.Instance.SavedDefenseInfo, () =>
        {
              NextGuide();
        }, null,true);
    }

    public void SaveEdit(GameObject go) {
        SaveEdit();
    }

    public void GoSearch()
    {
        ViewManager.instance.curView.PlayBtnClickSound();
        // The calls run in a chain: the PVE info request, then showing the search view, then
        // NextGuide once the view has shown.
        Singleton<NetMsgControl>.Instance.RequestPVEInfo(PVEModel.Instance.Type, () =>
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewSearchView, (panel) =>
            {
                NextGuide();
            });
        }, true);

    }
    public void GoSearch(GameObject go)
    {
        GoSearch();
    }
    public void ReSearchEnemy(GameObject go)
    {
        if (isSearch) {
            return;
        }
        isSearch = true;
        // WaitSearch is cleared and GuideCall is assigned before OnRequestSearch, so GuideCall is
        // in place when the search is requested.
        BattleInterface.WaitSearch = false;
        NewResultView.reslutMode = ResultMode.Search;
        BattleInterface.GuideCall = () =>
        { 
                // isSearch is cleared only when the search view closes. If the view is not open,
                // CloseUI is not called here, and the flag stays true until a later close or
                // ClearData.
                NewSearchView.Instance.OnCloseEvent = (p) => {
                    isSearch = false;
                };
                if (NewSearchView.Instance.IsOpen) {
                    NewSearchView.Instance.CloseUI();
                }
                NextGuide();
                BattleInterface.WaitSearch = false;
        };
        BattleInterface.OnRequestSearch(); 
    }
    // 前往解锁界面 
    public void GoUnlock()
    {
        if (ViewManager.instance.curView != null)
        {
            ViewManager.instance.curView.PlayBtnClickSound();
        }
        // isOpen is reset when the unlock panel has shown, so Unlock can run on it.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewUnlockView,(panel) => {
            isOpen = false;
            NextGuide();
        });

    }

    public void GoUnlock(GameObject go)
    {
        GoUnlock();
    }

    // 直接解锁
    public void Unlock()
    {
        if (isOpen) {
            return;
        }
        if (NewUnlockView.Instance.IsOpen)
        { 
            // isOpen is always false when it is passed here, since a true value returns earlier.
            // Unlock itself never calls NextGuide.
            NewUnlockView.Instance.GuideDoUnlock(isOpen);
            isOpen = true;
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: Unlock");
        }
    }

    public void Unlock(GameObject go)
    {
        Unlock();
    }

    public void LockCtrl()
    {
        // Outside AttackMode this only logs, and the guide does not advance.
        if (ModeManager.instant.currentMode is AttackMode)
        {
            var mode = ModeManager.instant.currentMode as AttackMode;
            mode.canControl = false;
            NextGuide();
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: LockCtrl");
        }
    }

    public void LockCtrl(GameObject go)
    {
        LockCtrl();
    }
    public void UnlockCtrl()
    {
        if (ModeManager.instant.currentMode is AttackMode)
        {

            var mode = ModeManager.instant.currentMode as AttackMode;
            mode.canControl = true;
            // Keeps the first entry whose value has type 203. If none is found, GardC_1 keeps its
            // earlier value, because it is not cleared before the loop.
            foreach (var item in DataManager.instant.currentUnitsData)
            {
                if (item.Value.type == 203)
                {
                    Debug.Log(item.Key.gameObject.name);
                    GardC_1 = item.Key.gameObject;
                    break;
                }
            }

            if (GardC_1!=null)
            {
               GardC_1.GetComponent<BoxCollider>().enabled = true;
            }
            NextGuide();


        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: UnlockCtrl");
        }


    }
    public void UnlockCtrl(GameObject go)
    {
        UnlockCtrl();
    }
    public void AttackTalk(GameObject go)
    {
        // Same effect as LockCtrl: it turns off control in AttackMode and advances.
        if (ModeManager.instant.currentMode is AttackMode)
        {
            var mode = ModeManager.instant.currentMode as AttackMode;
            mode.canControl = false;
            NextGuide();
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: UnlockCtrl");
        }
    }

    // 打开图鉴
    public void OpenHandBook()
    {
        if (ModeManager.instant.currentMode is AttackMode)
        {
            // NextGuide below runs at once. The handbook is opened later, inside ClearArrow's
            // callback, and RefreshPanel and OpenFromUI run straight after ShowUI, without waiting
            // for its callback.
            GameManager.instance.ClearArrow(() => { 
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView, (panel) =>
                {
                    if (GardC_1!=null)
                    {
                        GardC_1.GetComponent<BoxCollider>().enabled = false;
                    }
                });
                var element = Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(203, false);
                var skin = Singleton<TSelfSkinMgr>.Instance.getGuideDefaultSkin(203);
                HandbookView.Instance.RefreshPanel(element, skin, 1, false);
                HandbookView.Instance.OpenFromUI(false);
            });
   
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: UnlockCtrl");
        }
        NextGuide();
    }

    public void CloseHandBook(GameObject go)
    {
        if (ModeManager.instant.currentMode is AttackMode)
        {
            if (HandbookView.Instance.IsOpen)
            {


                // The callback is assigned before CloseUI. It restores control and cat movement,
                // plays the cat's exit animation, clears the unit's long-click handler and then
                // advances. If the handbook is not open, nothing happens.
                HandbookView.Instance.OnCloseDoneCallBack = (panel) =>
                {
                    var mode = ModeManager.instant.currentMode as AttackMode;
                    mode.canControl = true;
                    ModeManager.instant.CatCanMove = true;
                    DataManager.instant.PlayCatOutAnim();
                    if (GardC_1 != null)
                    {
                        var gard = GardC_1.GetComponent<Gard>();
                        gard.OnLongClick = null;
                        GardC_1 = null;
                    }
                    NextGuide();
                };
                HandbookView.Instance.CloseUI();


            }
        }
        else
        {
            Debug.LogError("[引导][Err] 此视图下不支持跳转操作: UnlockCtrl");
        }
    }

    public void GoResult()
    {
        // Runs only once until ClearData. It flags the save on GuideModel and reports to the
        // server, and it does not call NextGuide.
        if (isSave)
        {
            return;
        }
        isSave = true;
        Debug.LogError("新手引导打开结算界面");
        Singleton<GuideModel>.Instance.isSave = true;
        Singleton<GuideModel>.Instance.sendMessageToServer();
    }

    public void OpenLadder(GameObject go)
    {
        // The guide advances when the ladder view has shown.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewLadderView, (panel) =>
        {
            NextGuide();
        });
      
    }
    public void MoveLadder() {
        // The guide advances when the ladder movement reports completion.
        NewLadderView.Instance.MoveLadder(() => {
            NextGuide();
        });
    }
    public void CloseLadder(GameObject go)
    {
        // Closes the ladder view only if it is open; the guide advances either way.
        if (NewLadderView.Instance.IsOpen)
        {
            NewLadderView.Instance.CloseUI();
        }

        NextGuide();
    }

    public void GoResult(GameObject go)
    {
        GoResult();
    }

    public void CloseResult(GameObject go)
    {
        NextGuide();
    }
    public void GuideToDone(GameObject go)
    {
        GuideToDone();
    }

    public void GuideToDone()
    {
        // TheLastGuide and DoResetGuide are set before the final NextGuide. ClearData then resets
        // isSave, isSearch, isOpen and GardC_1; isClick is not among them.
        Singleton<GuideModel>.Instance.TheLastGuide = true;
        GameManager.instance.DoResetGuide();
        NextGuide();
        ClearData();
    }

    private void ClearData()
    {
         isSave = false;
         isSearch = false;
         GardC_1 = null;
         isOpen = false;
    }
}
