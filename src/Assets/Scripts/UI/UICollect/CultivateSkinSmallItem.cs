// ************************************************
// *
// * 修炼殿里的选择装备
// *
// ************************************************

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one skin entry in the cultivation hall's skin picker and lets the player select it, open
/// its handbook page, or acquire and equip it. Refresh stores the TSkin first. getPara then takes
/// the guard's ElementDataInfo, computes ownership, lock and in-use flags in getValueInfo, and
/// draws masks, text, quality art and a 3D model from them. Clicks all go through OnClick, which
/// reports selection through callBack, opens the handbook, or runs the acquisition path chosen by
/// the skin's buyType. Equipping is a server request, and its completion handler closes
/// CultivateSkinView.
/// </summary>
public class CultivateSkinSmallItem : ASelectItemBase
{
    private UILabel Label_Name;                 //名字
    private UILabel Label_Des;                  //简介
    private UILabel Label_oneLine;              //第一行文字
    private UISprite Sprite_Buy;                //购买并使用 未获得时
    private UISprite Sprite_title;              //头部信息
    private UISprite Sprite_payIcon;            //货币图标

    private UILabel Label_Buy;                  //购买时使用文字
    private UILabel Label_get;                  //使用时使用文字
    private UILabel Label_TwoLine;              //第二行文字
    private UILabel Label_Money;                //价格
    
    private GameObject GObj_BuyAndUse;          //使用文字
    private GameObject GObj_get;                //点击选择索引

    private UISprite Sprite_quality;            //品质图标
    private UILabel Label_quality;              //品质文字

    private UILabel Label_Hint;                 //按钮标签
    private GameObject table_buy;               //购买时使用
    
    private GameObject BuyMask1;                //默认 获取mask
    private GameObject BuyMask2;                //无获取普通体
    private GameObject BuyMask3;                //无获取品质体

    private GameObject btn_handbook;            //图鉴按钮

    private GameObject ModelPos;                //模型位置
    private GameObject gardModel;               //守卫模型
    private GameObject Model;                   //显示的模型

    /// <summary>
    /// Skin ID whose model currently sits under ModelPos; ShowItemModel compares it with tSkin.ID
    /// to decide whether the old model must be destroyed first.
    /// </summary>
    private int modelID;
    private int skinID;

    /// <summary>
    /// Must be assigned through Refresh before getPara runs, because getPara reads its rarity and
    /// isShow straight away.
    /// </summary>
    public TSkin tSkin;                         //当前皮肤信息
    public TElement elemet;
    public ElementDataInfo info;                //当前守卫信息

    public Action<CultivateSkinSmallItem> callBack;     //选中回调
    public Action useSkinCall;                //使用皮肤回调

    private bool isHave;                        //是否拥有
    private bool angelGift;                     //是否是精灵之羽
    private bool isLock;                        //是否解锁
    private bool isUse;                         //是否使用

    /// <summary>
    /// All of the player's elements, reloaded on every getValueInfo call.
    /// </summary>
    public List<ElementDataInfo> eleList;

    public override void setObj(GameObject obj)
    {
        // Each widget is found by its child name under this item; GObj_get is looked up by the
        // same child name as Label_get.
        base.setObj(obj);
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_Des = UIUtility.GetComponent<UILabel>(Trans, "Label_Des");
        Label_oneLine = UIUtility.GetComponent<UILabel>(Trans, "Label_oneLine");

        Label_Buy = UIUtility.GetComponent<UILabel>(Trans, "Label_Buy");
        Label_quality = UIUtility.GetComponent<UILabel>(Trans, "Label_quality");
        Label_Hint = UIUtility.GetComponent<UILabel>(Trans, "Label_Hint");
        Label_get = UIUtility.GetComponent<UILabel>(Trans, "Label_get");
        Label_TwoLine = UIUtility.GetComponent<UILabel>(Trans, "Label_TwoLine");
        Label_Money = UIUtility.GetComponent<UILabel>(Trans, "Label_Money");

        Sprite_quality = UIUtility.GetComponent<UISprite>(Trans, "Sprite_quality");
        Sprite_payIcon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_payIcon");
        Sprite_Buy = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Buy");
        Sprite_title = UIUtility.GetComponent<UISprite>(Trans, "Sprite_title");

        GObj_BuyAndUse = UIUtility.Control("Sprite_BuyAndUse", m_gameobj);
        GObj_get = UIUtility.Control("Label_get", m_gameobj);
        table_buy = UIUtility.Control("table_buy", m_gameobj);
        btn_handbook = UIUtility.Control("sprite_handbook", m_gameobj);
        ModelPos = UIUtility.Control("ModelPos", m_gameobj);
        BuyMask1 = UIUtility.Control("BuyMask1", m_gameobj);
        BuyMask2 = UIUtility.Control("BuyMask2", m_gameobj);
        BuyMask3 = UIUtility.Control("BuyMask3", m_gameobj);
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        // The item root, the buy button, the owned label and the handbook button all share
        // OnClick, which tells them apart by the clicked object.
        UIUtility.BindClickEvent(m_gameobj, OnClick);
        UIUtility.BindClickEvent(GObj_BuyAndUse, OnClick);
        UIUtility.BindClickEvent(GObj_get, OnClick);
        UIUtility.BindClickEvent(btn_handbook,OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        // Unbinds exactly the four objects bound in AddEventListener.
        UIUtility.RemoveClickEvent(m_gameobj);
        UIUtility.RemoveClickEvent(GObj_BuyAndUse);
        UIUtility.RemoveClickEvent(GObj_get);
        UIUtility.RemoveClickEvent(btn_handbook);
    }

    public override void getPara(object args)
    {
        base.getPara(args);
        // The as-cast gives null for any other argument type, and info is dereferenced further
        // down without a check.
        info = args as ElementDataInfo; 
        // Rarity 1 with isShow 1 swaps tSkin for the default skin that TSelfSkinMgr picks from the
        // guard's actionType and Level.
        if (tSkin.rarity == 1 && tSkin.isShow == 1)
        {//默认且有资源的情况
            tSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(info.Table.actionType, info.Level);
        }
        // Order matters: showBuyMask and RefreshContent read the isHave, isLock and isUse flags
        // that getValueInfo sets.
        getValueInfo();
        showBuyMask();
        RefreshContent();
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        // Only stores the skin; drawing waits for getPara, which supplies the guard data the
        // drawing needs.
        tSkin = data as TSkin;

    }

    #region 逻辑方法
    private void getValueInfo()
    {
        List<TSkin> tList = Singleton<CultivateModel>.Instance.getHavaTSkinListByType(tSkin.actionType); 
        // The predicate is true for any list element once buyType is 1, so an unlock skin counts
        // as owned whenever the owned list for its actionType is non-empty, and never when that
        // list is empty.
        isHave = tList.FindIndex(t => t.ID == tSkin.ID || tSkin.buyType == 1) >= 0;                                     //是否有该皮肤

        TElement element = Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(tSkin.actionType,false);
        // Locked while the player's MapLevel is below the guard's openArenaLv; for example
        // MapLevel 3 against openArenaLv 5 gives isLock true.
        isLock = Singleton<UserModel>.Instance.MapLevel < element.openArenaLv;

        List<int> usingList = Singleton<UserModel>.Instance.getAllUseSkin();
        isUse = usingList.FindIndex(t => t == tSkin.ID) >= 0;                                                           //是否正在使用  

        eleList = Singleton<ElementModel>.Instance.GetAllElements;
        // Reset on every refresh; angelGiftGet sets it to true again for buyType 3, 4 and 5 when
        // RefreshContent runs.
        angelGift = false;
        
    }

    private void RefreshContent()
    {
        UIUtility.Safe_NGUI(ref Label_Name, StrUtil.GetText(tSkin.elementName));
        UIUtility.Safe_NGUI(ref Label_Des, StrUtil.GetText(tSkin.desc));

        // A null or empty addAttribute shows the no-bonus text and skips the attribute lookup.
        if (string.IsNullOrEmpty(tSkin.addAttribute))
        {
            UIUtility.Safe_NGUI(ref Label_oneLine, StrUtil.GetText("无属性加成"));
        }
        else
        {
            var dic = Singleton<CultivateModel>.Instance.getSkinAttrBySkin(tSkin);
            string value = String.Empty;
            foreach (var kv in dic)
            {
                switch (kv.Key)
                {
                    case 1:
                        // Values are fractions: 0.15 * 100 formatted with F0 gives 15, shown as a
                        // 15% bonus.
                        value += StrUtil.GetText("生命值 +{0}%", (kv.Value * 100f).ToString("F0"));
                        break;
                    case 2:
                    // Keys 2 and 3 both render as a damage bonus; any other key leaves value
                    // empty.
                    case 3:
                        value += StrUtil.GetText("伤害 +{0}%", (kv.Value * 100f).ToString("F0"));
                        break;
                }
                // The loop breaks after its first pass, so only the first dictionary entry is ever
                // shown.
                break;
            }
            UIUtility.Safe_NGUI(ref Label_oneLine, value);
        }

        // GObj_get is shown only when this skin is the one the guard currently uses, for example
        // useSkin 2003 matching tSkin.ID 2003.
        bool isOpen =  info.useSkin == tSkin.ID;                               //是否支持守卫
        GObj_get.SetActive(isOpen);                         //是否为出战守卫

        // Quality art is set before setStateByUse, which then toggles Sprite_Buy and Label_TwoLine
        // whose sprite and colour this step chose.
        setItemQuality();                                   //设置品质相关
        setStateByUse();                                    //根据使用情况 设置表示
        ShowItemModel();                                    //展示模型
    }

    /// <summary>
    /// 使用情况
    /// </summary>
    private void setStateByUse()
    {
        // Types 3, 4 and 5 share angelGiftGet; any other value leaves these widgets as the
        // previous refresh set them.
        switch (tSkin.buyType)
        {
            case 1:         //解锁获得
                deblockingGet();
                break;
            case 2:         //钻石获得
                diamondGet();
                break;
            case 3:         //精灵之羽
                angelGiftGet();
                break;
            case 4:         //活动
                angelGiftGet();
                break;
            case 5:         //抽奖获得
                angelGiftGet();
                break;
        }
    }

    private void deblockingGet()
    {
        // The hint offers enabling only when the skin is owned and the guard is unlocked; an owned
        // skin on a locked guard still shows the unlock hint.
        string text = isHave && !isLock ? StrUtil.GetText("启用皮肤") : StrUtil.GetText("去解锁守卫");  //去解锁守卫//启用皮肤
        Label_get.gameObject.SetActive(isHave);
        // Example: unowned and locked shows the second line; unowned but unlocked hides it while
        // the buy sprite and price table stay visible.
        var two = !isHave && isLock;
        UIUtility.Safe_NGUI(ref Label_TwoLine, StrUtil.GetText("解锁守卫获得"));
        Label_TwoLine.gameObject.SetActive(two);
        Sprite_Buy.gameObject.SetActive(!isHave);
        table_buy.SetActive(!isHave);

        UIUtility.Safe_NGUI(ref Label_Hint, text);
        UIUtility.Safe_NGUI(ref Label_get, StrUtil.GetText("已获得"));
    }

    private void diamondGet()
    {
        // buyTypePar is written into the price label as is, without going through StrUtil.GetText.
        UIUtility.Safe_NGUI(ref Label_Money, tSkin.buyTypePar);
        Label_get.gameObject.SetActive(isHave);
        Label_TwoLine.gameObject.SetActive(false);
        Sprite_Buy.gameObject.SetActive(!isHave);
        table_buy.SetActive(!isHave);
        string text = isHave  && !isLock ? StrUtil.GetText("启用皮肤") : StrUtil.GetText("购买并启用");
        UIUtility.Safe_NGUI(ref Label_Hint, text);
        UIUtility.Safe_NGUI(ref Label_get, StrUtil.GetText("已获得"));
    }

    private void angelGiftGet()
    {
        angelGift = true;

        // buyTypePar is localised onto the second line, which is visible only while the skin is
        // unowned; the price table stays hidden for these types.
        UIUtility.Safe_NGUI(ref Label_TwoLine, StrUtil.GetText(tSkin.buyTypePar));
        Label_get.gameObject.SetActive(isHave);
        Label_TwoLine.gameObject.SetActive(!isHave);
        Sprite_Buy.gameObject.SetActive(!isHave);
        table_buy.SetActive(false);
        string text = isHave  && !isLock ? StrUtil.GetText("启用皮肤") : StrUtil.GetText("去获取");
        UIUtility.Safe_NGUI(ref Label_Hint, text);
        UIUtility.Safe_NGUI(ref Label_get, StrUtil.GetText("已获得"));
    }

    private void setItemQuality()
    {
        // All art and colours come from GameConst.QUALITY lookups by rarity; Sprite_Buy and
        // Sprite_title receive the same title sprite.
        UIUtility.Safe_NGUI(ref Sprite_quality, GameConst.QUALITY.getIconPathByRarity(tSkin.rarity));
        UIUtility.Safe_NGUI(ref Label_quality, GameConst.QUALITY.getQualityNameByRarity(tSkin.rarity));
        UIUtility.Safe_NGUI(ref Sprite_Buy, GameConst.QUALITY.getTitleSpritePathByRarity(tSkin.rarity));
        UIUtility.Safe_NGUI(ref Sprite_title, GameConst.QUALITY.getTitleSpritePathByRarity(tSkin.rarity));

        Label_quality.effectColor = GameConst.QUALITY.getLabelEffectColor(tSkin.rarity);
        Label_TwoLine.effectColor = GameConst.QUALITY.getLabelEffectColor(tSkin.rarity);
        Label_Name.effectColor = GameConst.QUALITY.getLabelEffectColor(tSkin.rarity);
        // Rarity 1 hides the quality icon; any higher rarity shows it.
        Sprite_quality.gameObject.SetActive(tSkin.rarity > 1);
    }

    private void ShowItemModel()
    {
        // Example: moving from skin 101 to 102 destroys the 101 model, so the null check below
        // builds a new one; the same ID keeps the existing model.
        if (modelID != tSkin.ID)
        {
            modelID = tSkin.ID;
            DestroyModel();
        }
        if (gardModel == null)
        {
            // InstantElement outputs both the guard root and the displayed model; the model's
            // IdleEffect child, if present, is switched off.
            GameConst.Element.InstantElement(tSkin, ModelPos.transform, false,out gardModel, out Model);
            var effect = UIUtility.Control("IdleEffect", Model);
            if (effect != null)
            {
                effect.SetActive(false);
            }
        }
        // Runs on every refresh, so a model hidden by CloseUI is shown again.
        if (Model != null)
        {
            Model.SetActive(true);
        }
    }

    private void showBuyMask()
    {
        // The masks exclude each other: owned rarity 1 uses BuyMask1, unowned higher rarity uses
        // BuyMask2, owned higher rarity uses BuyMask3, and unowned rarity 1 shows none.
        BuyMask1.SetActive(isHave  && !(tSkin.rarity>1));
        BuyMask2.SetActive(!isHave && tSkin.rarity>1);
        BuyMask3.SetActive(isHave && tSkin.rarity > 1);
    }
    #endregion

    #region  交互事件

    public override void InSelect()
    {
        base.InSelect();
        // Selection reveals the buy-and-use button and turns off the handbook button's collider;
        // NoSelect reverses both.
        GObj_BuyAndUse.SetActive(true);
        btn_handbook.GetComponent<BoxCollider>().enabled = false;
        
    }

    public override void NoSelect()
    {
        base.NoSelect();
        GObj_BuyAndUse.SetActive(false);
        btn_handbook.GetComponent<BoxCollider>().enabled = true;
    }

    private void ByAndUse()
    {
        // This local shadows the field and reads ownership from CultivateModel at click time, not
        // the flag cached at refresh.
        bool isHave = Singleton<CultivateModel>.Instance.isHava(tSkin.ID);                                  //是否已经拥有

        // Checks run in order: unlock type or owned equips; diamond buys and then equips; types 3,
        // 4 and 5 go to their source; any other buyType does nothing.
        if (tSkin.buyType == 1 || isHave)                                       
        {           //1.默认获取    已有的皮肤        需要做使用皮肤操作
            UserSkin();                             
            return;
        }
        if (tSkin.buyType == 2 && !isHave)                                                                  //宝石购买
        {
            BuyAndSkin();
            return;
        }
        if (tSkin.buyType == 3 && !isHave)                                                                  //天使点购买
        {
            GoToGet();
            return;
        }

        if (tSkin.buyType == 4 && !isHave)                                                                  //活动
        {
            GoToGet();
            return;
        }

        if (tSkin.buyType == 5 && !isHave)                                                                  //抽奖
        {
            GoToGet();
            return;
        }
    }

    private void UserSkin()
    {
        Debug.Log("*********使用皮肤************");
        // Asks the server to put this skin on the guard identified by info.OnlyId, with
        // UserSkinCallBack as the completion handler.
        Singleton<NetMsgControl>.Instance.RequestUseSkinFunction(info.OnlyId, tSkin.ID,
            true, UserSkinCallBack);
    }

    private void UserSkinCallBack()
    {
        Debug.Log("*********使用皮肤成功************");
        if (useSkinCall != null)
        {
            useSkinCall();
        }
        HomeMode.instant.canControl = true;
        // The close handler is registered before CloseUI so it is already in place when the panel
        // finishes closing; it only calls showSkinEvent.
        CultivateSkinView.Instance.OnCloseDoneCallBack = ((panel) =>
        {
            showSkinEvent();
        });
        Singleton<UIMgr>.Instance.CloseUI(UIPanelName.CultivateSkinView);
        

        
    }

    private void showSkinEvent()
    {
        Debug.Log("显示特效");
    }

    private void BuyAndSkin()
    {
        Debug.Log("***********购买并使用**********");
        // The first handler chains into UserSkin, so a purchase is followed by an equip request;
        // no second handler is given.
        Singleton<NetMsgControl>.Instance.RequestBuySkinFunction(tSkin.ID, info.OnlyId,
        () => { UserSkin(); }, 
        null);          //购买回调
    }

    private void BuySkinCallBack()
    {
        Debug.Log("***********购买皮肤成功**********");
    }

    private void GoToGet()
    {
        Debug.Log("***********去获得**********");

        if (tSkin.buyType == 3)                                                             //精灵之羽
        {
            // Type 3 opens the gift shop on the entry named by linkGo and moves this panel to z
            // -500 through setPanelPos(true), leaving it open.
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopGiftsView, panel =>
            {
                ShopGiftsView.Instance.RefreshContent(tSkin.linkGo);
            });
            CultivateSkinView.Instance.setPanelPos(true);
        }

        if (tSkin.buyType == 4)                                                             //7天活动
        {
            // yesOrNoLink 1 closes the skin panel and opens the seven-day page after 0.3 seconds;
            // any other value shows buyTypePar as an alert.
            if (tSkin.yesOrNoLink == 1)
            {
                CultivateSkinView.Instance.CloseUI();
                DataManager.instant.DelayFuncHandle(0.3f, OpenSevenDay);
            }
            else
            {
                DebugManager.AlertMsg(tSkin.buyTypePar);
            }
        }
        if (tSkin.buyType == 5)
        {                                                             //抽奖
            // Same close-then-delay pattern, but it opens the lottery page.
            CultivateSkinView.Instance.CloseUI();
            DataManager.instant.DelayFuncHandle(0.3f, OpenLottery);
        }
    }

    void OpenSevenDay()
    {
        // The page switch runs inside the ShowUI callback, after ActiveCenterView has been shown.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, panel =>
        {
            //界面切换
            ActiveCenterView.Instance.RefreshContent(ActivePageType.SevenDayPage);
        });
    }

    void OpenLottery()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, panel =>
        {
            //界面切换
            ActiveCenterView.Instance.RefreshContent(ActivePageType.LotteryPage);
        });
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        Debug.Log("**********选中的一个皮肤*********");
        // The handbook button is tested first; any other object except the buy button reports
        // selection through callBack, and the buy button starts ByAndUse. With no callBack set,
        // clicks on the root or the owned label do nothing.
        if (obj.Equals(btn_handbook))
        {
            showHandBook();
        }
        else if (!obj.Equals(GObj_BuyAndUse) && callBack != null)
        {
            callBack(this);
        }
        else if (obj.Equals(GObj_BuyAndUse))
        {
            ByAndUse();
        }
    }

    private void showHandBook()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView);
        // RefreshPanel and OpenFromUI are called right after ShowUI, using the guard's table entry
        // and this skin.
        HandbookView.Instance.RefreshPanel(info.Table,tSkin,1,false);
        HandbookView.Instance.OpenFromUI();
        
    }
    #endregion

    public void DestroyModel()
    {
        if (gardModel != null)
        {
            // Only the guard root is destroyed and cleared; Model keeps its reference, and the
            // null gardModel makes ShowItemModel build a new one.
            MonoBehaviour.Destroy(gardModel);
            gardModel = null;
        }
    }

    public override void CloseUI()
    {
        base.CloseUI();
        if (Model != null)
        {
            // Hides the model instead of destroying it, so reopening with the same skin reuses it.
            Model.SetActive(false);
        }
    }
}
