/*
 * The guard shop view. Each time it is shown it rebuilds the list of BuyGardBtn entries for basic
 * guards not yet bought and fits the scroll panel's clip region to the screen. Only unlocked
 * entries get click handlers. A purchase passes checks in order: a free rest position, a free
 * worker, gold capacity, then gold on hand. It then goes to a server request, or to a tip that
 * offers paying for the shortfall or finishing the current build with diamonds. The chosen type
 * travels to OnBuyNewGuard through DataManager.tipGoodsType, and the upgrade being sped up travels
 * to OnBuildNow through curChooseData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Shop_GardView : ViewBase {
    public string BuyGardBtnPath = "Prefabs/UI/Shop_GardView/BuyGardBtn";

    public GameObject CloseBtn;

    public UIPanel GoodsPanel;
    public UITable goodsParent;
  
    public Animation MainAnimation;

    private static Shop_GardView m_instance;

    /// <summary>
    /// Set only in the all-workers-busy branch of OnClickBuyBtn, and read later by OnBuildNow and
    /// its callbacks.
    /// </summary>
    private ElementDataInfo curChooseData;

    public static Shop_GardView instance
    {
        get { return m_instance; }
    }

    public override ViewType viewType {
        get { return ViewType.Shop_GardView; }
    }

    protected override void Awake() {
        base.Awake();

        m_instance = this;
    }

    protected override void Start() {
        base.Start();
    }
    
    /// <summary>
    /// 作为子界面展示（必须重载）
    /// 内部是你显示这个界面时想要做的事情（礼物界面切换保存记录）
    /// </summary>
    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true) {
        base.BeginShowViewAsChildView(parentView, isAddDepth);

        GetAllUiData();

        Notification.Push(NotificationType.Sounds, 1, "scene music01");

        // Converts the screen width to UI units at the root height. At 1920x1080 with a RootHeight
        // of 1200, realWidth is about 2133.3, which gives a clip center x of (2133.3 - 2560) / 2 ≈
        // -213.3, a width of 2133.3 and a height of 1200.
        float realWidth = GameManager.RootHeight * 1.0f * Screen.width / Screen.height;
        GoodsPanel.baseClipRegion = new Vector4((realWidth - 2560f) / 2, 0, realWidth, 1200f);
    }

    public override bool BindUIEventListeners() {
        if (!base.BindUIEventListeners())
            return false;

        UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;

        // Entries whose condition label is visible are locked and get no handlers, so they can be
        // neither selected nor bought.
        for (int i = 0; i < goodsParent.transform.childCount; i++) {
            BuyGardBtn loopItem = goodsParent.transform.GetChild(i).gameObject.GetComponent<BuyGardBtn>();
            if(loopItem.contitionLabel.gameObject.activeSelf)
            {
                continue;
            }
            
            UIEventListener.Get(loopItem.gameObject).onClick = OnClickGoodsBtn;
            UIEventListener.Get(loopItem.confirmBuyBtn).onClick = OnClickBuyBtn;
        }

        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get((CloseBtn)).onClick = null;

        for (int i = 0; i < goodsParent.transform.childCount; i++)
        {
            BuyGardBtn loopItem = goodsParent.transform.GetChild(i).gameObject.GetComponent<BuyGardBtn>();

            
            UIEventListener.Get(loopItem.gameObject).onClick = null;
            UIEventListener.Get(loopItem.confirmBuyBtn).onClick = null;
        }
    }

    private void OnClickCloseBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Refreshes the parent shop's data before returning to the previous view.
        if (ShopView.instance != null)
        {
            ShopView.instance.GetAllUiData();
        }
        ViewManager.instance.ShowLastView();
    }

    public void OnClickBuyBtn(GameObject go)
    {
        // The confirm button sits two levels below its entry, so parent.parent reaches the
        // BuyGardBtn. Its Code, the element ID, becomes the type to buy.
        BuyGardBtn btn = go.transform.parent.parent.GetComponent<BuyGardBtn>();
        
        OnClickBuyBtn(btn.Code);
    }

    


    public void OnClickBuyBtn(int type,Action cb=null)
    {
        // Stored before any check so that OnBuyNewGuard reads the same type, whether it is called
        // directly below or later from the tip's confirm.
        DataManager.instant.tipGoodsType = type;
        int index = 0;
        if (!DataManager.instant.IsEmptyRestPos(out index))
        {
            DebugManager.Log("建造数量已经达到最大数量", DebugManager.DEBUG_TYPE.WARNING);
            return;
        }

        // The branch applies only when at least one upgrade is running and running upgrades fill
        // every worker.
        if (Singleton<ElementModel>.Instance.UpgradeThreads > 0 && Singleton<ElementModel>.Instance.UpgradeThreads >= Singleton<UserModel>.Instance.WorkerNums)
        {
            curChooseData = Singleton<ElementModel>.Instance.getUpgradeData();
            int finishTime = ((int)curChooseData.UpgradeLeftTime / 1000);
            // The remaining time is converted from milliseconds to seconds, and the diamond cost
            // is the number of started 300-second blocks. 600 s costs 2 diamonds and 601 s costs
            // 3.
            int diamondCost = finishTime / 300 + (finishTime % 300 == 0 ? 0 : 1);
            NewTipView.Instance.ShowTip(TipType.LackRes,"正在建造", "蓝色喵精灵全部都在忙。是否立刻完成当前建造？", OnBuildNow, null,
                                        3, diamondCost);
            return;
        }

        // If the cost exceeds the maximum gold storage, the guard cannot be bought even by paying
        // the shortfall, so the purchase stops here.
        if (Singleton<ElementModel>.Instance.GoldCapacity < Singleton<ShopModel>.Instance.BuyNewGuardCostGold)
        {
            DebugManager.Log("请先升级宝箱，提升金币最大储量",DebugManager.DEBUG_TYPE.WARNING);
            return;
        }

        if (Singleton<UserModel>.Instance.GrowGold < Singleton<ShopModel>.Instance.BuyNewGuardCostGold)
        {
            // The tip shows the missing amount, cost minus GrowGold, so a cost of 500 with 320 on
            // hand shows 180. Confirming runs OnBuyNewGuard.
            NewTipView.Instance.ShowTip(TipType.LackRes, "建造", "购买所缺少的资源：\n炼金机（喵石生产机）等级越高，购买越便宜！", OnBuyNewGuard, null,
                                        1, Singleton<ShopModel>.Instance.BuyNewGuardCostGold - Singleton<UserModel>.Instance.GrowGold);
            return;
        }
        else
        {
            OnBuyNewGuard();
        }
    }

    /// <summary>
    /// Builds a unit record for the first empty rest position in untisData. The index packs the row
    /// as index / 100 and the column as index % 100, so 1203 gives row 12, column 3. The result is
    /// seven comma-separated fields ending in '|', or null when no position is free.
    /// </summary>
    private string GetNewUnitsData(int type, string untisData)
    {
        int index = 0;
        if (!DataManager.instant.IsEmptyRestPos(out index, untisData))
        {
            DebugManager.Log("无空的待机位置，无法建造",DebugManager.DEBUG_TYPE.LOG);
            return null;
        }
        int row = index / 100;
        int col = index % 100;
        int grade = 2;
        int celler = type;
        int celllv = 0;
        int speed = 1;
        int step = 1;
        return row + "," + col + "," + grade + "," + celler + "," + celllv + "," + speed + "," + step + "|";
    }

    public void OnClickGoodsBtn(GameObject go)
    {
        // Hides every confirm button first so that only the clicked entry's button stays visible.
        for (int i = 0; i < goodsParent.transform.childCount; i++)
        {
            goodsParent.transform.GetChild(i).GetComponent<BuyGardBtn>().confirmBuyBtn.SetActive(false);
        }
        go.transform.GetComponent<BuyGardBtn>().confirmBuyBtn.SetActive(true);
    }
  
    public override void GetAllUiData()
    {
        Refresh();
    }

    public struct BtnBean {
        public EntityType type;
        public int level;
    }

    /// <summary>
    /// Refresh UI by new type 2017-7-26
    /// </summary>
    public void Refresh()
    {
        // Old entries are destroyed before anything else, so when CanBuyNewGuard is false the list
        // is left empty.
        NGUITools.DestroyChildren(goodsParent.transform);
                
        Singleton<ShopModel>.Instance.RefreshBuyGuardCost();
        if (!Singleton<ShopModel>.Instance.CanBuyNewGuard)
        {
            DebugManager.Log("建造数量已经达到最大数量",DebugManager.DEBUG_TYPE.LOG);
            return;
        }

        List<TElement> notibuyGuardList = Singleton<ShopModel>.Instance.GetNotBuyGuardList(GuardType.BasisGuard);

        BuyGardBtn loop = null;

        for (int i = 0;i < notibuyGuardList.Count;i ++)
        {
            loop = (GameObject.Instantiate(Resources.Load(BuyGardBtnPath), goodsParent.transform) as GameObject).GetComponent<BuyGardBtn>();
             
            loop.Refresh(notibuyGuardList[i]);
            loop.gameObject.SetActive(true);
        }

        // Lays out the new entries, then scrolls the view back to its start.
        goodsParent.Reposition();
        GoodsPanel.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

   



    public void OnBuyNewGuard()
    {
        int type = DataManager.instant.tipGoodsType;
        int index = 0;
        // Checks the rest position again because this method can also run from the tip, after the
        // check in OnClickBuyBtn.
        if (!DataManager.instant.IsEmptyRestPos(out index))
        {
            DebugManager.AlertMsg("无空的待机位置，无法建造");
            return;
        }

        // On success the home view is refreshed and then shown.
        Singleton<NetMsgControl>.Instance.RequestBuyGuard(type,()=> {
            NewHomeView.Instance.Refresh();
            ViewManager.instance.ShowView(ViewType.HomeView);
        });
    }

    public void OnBuildNow()
    {
         
        Debug.Log("************立即完成建造****************");
        if (curChooseData != null)
        {
             

            // Compares the diamond balance with the element's FinishUpgradeCostDiamond, not with
            // the diamondCost shown in the tip.
            if (Singleton<UserModel>.Instance.UserInfo.diamond < curChooseData.FinishUpgradeCostDiamond)
            {
                DebugManager.AlertMsg("钻石数量不足");
                return;
            }
            // Returns quietly when the element is already in the upgrade list. The failure
            // callback below removes it from that list again.
            if (Singleton<ElementModel>.Instance.IsInUpgradeList(curChooseData.OnlyId))
            {
                 
                return;
            }
            Singleton<NetMsgControl>.Instance.RequestAccelerateUpgradeElement(curChooseData.OnlyId, curChooseData.Level == 0 ? 1 : 2, 2
                , ()=> {
                    // ShowLastView runs twice, stepping back two views, and then the home entity
                    // is told its upgrade has finished.
                    ViewManager.instance.ShowLastView();
                    ViewManager.instance.ShowLastView();
                    Entity entity = HomeMode.instant.GetEntity(curChooseData.OnlyId);
                    if (entity != null)
                    {
                        entity.OnUpgradeFinished();
                    }
                },()=> {
                    Singleton<ElementModel>.Instance.RemoveUpgradeList(curChooseData.OnlyId);
                },true);
        }
    }
}
