/*
 * Drives one skin cell in the skin shop grid. setObj must run first to find the child widgets and
 * shaders. Refresh then takes a TSkin and computes the owned, locked and in-use flags, and from
 * them sets the masks, texts, quality art, buy-state widgets and 3D preview model. A click on the
 * handbook button opens the handbook, a click on the buy button goes through ByAndUse to use, buy
 * or go obtain the skin, and other clicks go to callBack so the parent can select this cell.
 * Selection shows the buy button and disables the handbook collider.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// 皮肤小格子
/// </summary>
public class ShopSkinSmallItem : ASelectItemBase
{
    UILabel Label_Name;
    UILabel Label_Des;
    UILabel Label_oneLine;
    UISprite Sprite_Buy;

    UISprite Sprite_title;
    UISprite Sprite_payIcon;
    UILabel Label_Money;
    UILabel Label_get;
    UILabel Label_TwoLine;
    GameObject GObj_BuyAndUse;
    GameObject GObj_get;

    UISprite Sprite_quality;
    UILabel Label_quality;
    UILabel Label_Hint;
    GameObject table_buy;
    GameObject BuyMask1;
    GameObject BuyMask2;
    GameObject BuyMask3;
    GameObject btn_handbook;

    #region 模型
    GameObject ModelPos;
    /// <summary>
    /// Root of the instantiated preview. It is kept across refreshes of the same skin, and CloseUI
    /// and Hide only deactivate it.
    /// </summary>
    GameObject gardModel;
    GameObject Model;
    /// <summary>
    /// ID of the skin whose model is currently built. ShowItemModel compares it with the incoming
    /// skin and rebuilds only when they differ.
    /// </summary>
    int modelID;
    #endregion

    #region 数据
    /// <summary>
    /// 皮肤ID
    /// </summary>
    int skinID;
    /// <summary>
    /// 皮肤数据
    /// </summary>
    public TSkin tSkin;
    /// <summary>
    /// 守卫数据
    /// </summary>
    public TElement tEle;
    /// <summary>
    /// 所有英雄的数据
    /// </summary>
    public List<ElementDataInfo> eleList;
    #endregion

    #region 方法引用
    /// <summary>
    /// Set by the owning view and invoked with this cell when the cell body or the obtained label
    /// is clicked.
    /// </summary>
    public Action<ShopSkinSmallItem> callBack;
    /// <summary>
    /// Invoked from UserSkinCallBack before the previous view is restored and the skin panel
    /// closed.
    /// </summary>
    public Action useSkinCall;
    #endregion


    #region shader
    Shader shader;
    Shader shader_gray;
    Material modeMaterial;
    #endregion

    #region state
    bool isHave = false;              //是否已拥有皮肤
    /// <summary>
    /// Despite the field comment, true means locked: the player's map level is still below the
    /// guard's openArenaLv. While true, the enable-skin hint is never shown.
    /// </summary>
    bool isLock = false;              //是否已解锁皮肤使用
    bool isUse = false;               //是否已经使用皮肤
    #endregion


    public ShopSkinSmallItem()
    {

    }

    /// <summary>
    /// Every widget that Refresh and the state methods touch is looked up here, so Refresh must not
    /// run before setObj.
    /// </summary>
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_Des = UIUtility.GetComponent<UILabel>(Trans, "Label_Des");
        Label_oneLine = UIUtility.GetComponent<UILabel>(Trans, "Label_oneLine");
        Label_TwoLine = UIUtility.GetComponent<UILabel>(Trans, "Label_TwoLine");
        Label_Money = UIUtility.GetComponent<UILabel>(Trans, "Label_Money");
        Label_quality = UIUtility.GetComponent<UILabel>(Trans, "Label_quality");
        Label_Hint = UIUtility.GetComponent<UILabel>(Trans, "Label_Hint");
        Label_get = UIUtility.GetComponent<UILabel>(Trans, "Label_get");

        Sprite_quality = UIUtility.GetComponent<UISprite>(Trans, "Sprite_quality");
        Sprite_payIcon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_payIcon");

        Sprite_Buy = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Buy");
        Sprite_title = UIUtility.GetComponent<UISprite>(Trans, "Sprite_title");

        GObj_BuyAndUse = UIUtility.Control("Sprite_BuyAndUse", m_gameobj);
        // Label_get is fetched both as a label and as a GameObject so it can carry a click
        // handler.
        GObj_get = UIUtility.Control("Label_get", m_gameobj);
        table_buy = UIUtility.Control("table_buy", m_gameobj);

        ModelPos = UIUtility.Control("ModelPos", m_gameobj);
        btn_handbook = UIUtility.Control("sprite_handbook", m_gameobj);

        BuyMask1 = UIUtility.Control("BuyMask1", m_gameobj);
        BuyMask2 = UIUtility.Control("BuyMask2", m_gameobj);
        BuyMask3 = UIUtility.Control("BuyMask3", m_gameobj);

        shader = Shader.Find("Unlit/Texture");
        shader_gray = Shader.Find("Unlit/Texture_Gray");

    }


    public override void AddEventListener()
    {
        base.AddEventListener();
        // All four objects share one OnClick, which tells them apart by comparing the sender.
        UIUtility.BindClickEvent(this.m_gameobj, OnClick);

        UIUtility.BindClickEvent(this.GObj_BuyAndUse, OnClick);
        UIUtility.BindClickEvent(this.GObj_get, OnClick);
        UIUtility.BindClickEvent(btn_handbook, OnClick);

    }


    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(this.m_gameobj);

        UIUtility.RemoveClickEvent(this.GObj_BuyAndUse);
        UIUtility.RemoveClickEvent(this.GObj_get);
        UIUtility.RemoveClickEvent(btn_handbook);
    }




    /// <summary>
    /// Order matters: getValueInfo fills isHave, isLock, tEle and eleList, which showBuyMask,
    /// RefreshContent and later clicks read. Data that is not a TSkin leaves tSkin null.
    /// </summary>
    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        tSkin = data as TSkin;

        getValueInfo();

        showBuyMask();

        RefreshContent();

        if (modeMaterial != null)
            modeMaterial.shader = isLock ? shader_gray : shader;
    }

    /// <summary>
    /// 获取设置要用到的值
    /// </summary>
    void getValueInfo()
    {
        //拥有皮肤列表
        List<TSkin> skinList = CultivateModel.Instance.getHavaTSkinListByType(tSkin.actionType);
        // isHave and isUse are computed against the incoming skin's ID, before the default-skin
        // substitution below may replace tSkin.
        isHave = skinList.FindIndex((t) => { return t.ID == tSkin.ID; }) >= 0;

        //元素表格数据
        tEle = Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(tSkin.actionType);

        //是否解锁
        isLock = UserModel.Instance.MapLevel < tEle.openArenaLv;

        //是否使用
        List<int> useSkinIds = UserModel.Instance.getAllUseSkin();
        isUse = useSkinIds.FindIndex((t) => { return t == tSkin.ID; }) >= 0;

        //所有英雄守卫元素数据列表
        eleList = ElementModel.Instance.GetAllElements;

        //默认皮肤获取方式
        if (tSkin.rarity == 1 && tSkin.isShow == 1)
        {
            // A default skin (rarity 1 and shown) is swapped for the default skin matching the
            // built guard's level, so the name, model and texts follow that level. If no guard of
            // this action type is built, the table skin stays.
            ElementDataInfo eleInfo = eleList.Find((t) => { return t.Table.actionType == tSkin.actionType; });
            if (eleInfo != null)
            {
                tSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(eleInfo.Table.actionType, eleInfo.Level);
            }
        }
    }

    void RefreshContent()
    {
        UIUtility.Safe_NGUI(ref Label_Name, StrUtil.GetText(tSkin.elementName));
        UIUtility.Safe_NGUI(ref Label_Des, StrUtil.GetText(tSkin.desc));
        if (string.IsNullOrEmpty(tSkin.addAttribute))
            UIUtility.Safe_NGUI(ref Label_oneLine, StrUtil.GetText("无属性加成"));
        else
        {
            // Only the first dictionary entry is formatted, because the loop breaks after one
            // pass. Key 1 renders as a health bonus and keys 2 and 3 as damage, with the value
            // scaled to a whole percent: 0.15 becomes +15%. Any other first key leaves the text
            // empty.
            Dictionary<int, float> attrDic = CultivateModel.Instance.getSkinAttrBySkin(tSkin);
            string str = string.Empty;
            foreach (var attr in attrDic)
            {
                switch (attr.Key)
                {
                    case 1:
                        str += StrUtil.GetText("生命值 +{0}%", (attr.Value * 100).ToString("F0"));
                        break;
                    case 2:
                    case 3:
                        str += StrUtil.GetText("伤害 +{0}%", (attr.Value * 100).ToString("F0"));
                        break;

                }
                break;
            }

            UIUtility.Safe_NGUI(ref Label_oneLine, str);
        }
        // Quality runs before the buy-state methods, which then toggle the Sprite_Buy that
        // setItemQuality has just skinned.
        setItemQuality();
        setStateByUse();

        ShowItemModel();
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    void setStateByUse()
    {
        // buyType 3, 4 and 5 share one layout. Any other value leaves these widgets as the
        // previous refresh set them.
        switch (tSkin.buyType)
        {
            //解锁类型
            case 1:
                deblockingGet();
                break;
            //钻石购买
            case 2:
                diamondGet();
                break;
            //天使礼物
            case 3:
                angelGiftGet();
                break;
            //七天登录
            case 4:
                angelGiftGet();
                break;
            //活动抽奖
            case 5:
                angelGiftGet();
                break;
        }
    }

    void deblockingGet()
    {
        // For unlock-type skins the enable hint appears only when the skin is owned and the guard
        // is unlocked. The unlock-to-get line and the buy sprite show when either condition fails,
        // and the price table hides once the skin is owned.
        string hinstStr = (isHave && !isLock) ? StrUtil.GetText("启用皮肤") : StrUtil.GetText("去解锁守卫");

        Label_get.gameObject.SetActive(isHave);

        bool twoLine = (!isHave || isLock);
        UIUtility.Safe_NGUI(ref Label_TwoLine, StrUtil.GetText("解锁守卫获得"));
        Label_TwoLine.gameObject.SetActive(twoLine);
        Sprite_Buy.gameObject.SetActive(twoLine);
        table_buy.SetActive(!isHave);

        UIUtility.Safe_NGUI(ref Label_Hint, hinstStr);
        Label_get.text = StrUtil.GetText("已获得");
    }


    void diamondGet()
    {
        // buyTypePar is shown as the price in Label_Money. The buy sprite and price table
        // disappear once the skin is owned.
        UIUtility.Safe_NGUI(ref Label_Money, tSkin.buyTypePar);

        Label_get.gameObject.SetActive(isHave);
        Label_TwoLine.gameObject.SetActive(false);
        Sprite_Buy.gameObject.SetActive(!isHave);
        table_buy.SetActive(!isHave);

        string hinstStr = (isHave && !isLock) ? StrUtil.GetText("启用皮肤") : StrUtil.GetText("购买并启用");
        UIUtility.Safe_NGUI(ref Label_Hint, hinstStr);

        Label_get.text = StrUtil.GetText("已获得");
    }


    void angelGiftGet()
    {
        // For gift, seven-day and lottery skins, buyTypePar is a text key for the two-line label,
        // and the price table is hidden in every case.
        UIUtility.Safe_NGUI(ref Label_TwoLine, StrUtil.GetText(tSkin.buyTypePar));

        Label_get.gameObject.SetActive(isHave);
        Label_TwoLine.gameObject.SetActive(!isHave);
        Sprite_Buy.gameObject.SetActive(!isHave);
        table_buy.SetActive(false);

        string hinstStr = (isHave && !isLock) ? StrUtil.GetText("启用皮肤") : StrUtil.GetText("去获取");
        UIUtility.Safe_NGUI(ref Label_Hint, hinstStr);

        Label_get.text = StrUtil.GetText("已获得");
    }


    void setItemQuality()
    {
        // Sprite_Buy and Sprite_title receive the same title sprite. The quality badge is shown
        // only above rarity 1.
        UIUtility.Safe_NGUI(ref Sprite_quality, GameConst.QUALITY.getIconPathByRarity(tSkin.rarity));
        UIUtility.Safe_NGUI(ref Label_quality, GameConst.QUALITY.getQualityNameByRarity(tSkin.rarity));
        UIUtility.Safe_NGUI(ref Sprite_Buy, GameConst.QUALITY.getTitleSpritePathByRarity(tSkin.rarity));

        UIUtility.Safe_NGUI(ref Sprite_title, GameConst.QUALITY.getTitleSpritePathByRarity(tSkin.rarity));

        Label_quality.effectColor = GameConst.QUALITY.getLabelEffectColor(tSkin.rarity);

        Label_TwoLine.effectColor = GameConst.QUALITY.getLabelEffectColor(tSkin.rarity);

        Label_Name.effectColor = GameConst.QUALITY.getLabelEffectColor(tSkin.rarity);

        Sprite_quality.gameObject.SetActive(tSkin.rarity > 1);
    }


    void ShowItemModel()
    {
        // A refresh with the same skin reuses and re-shows the existing model. A new skin ID
        // destroys it so it is rebuilt below.
        if (modelID != tSkin.ID)
        {
            modelID = tSkin.ID;
            DestroyModel();
        }

        if (gardModel == null)
        {
            GameConst.Element.InstantElement(tSkin, ModelPos.transform, false, out gardModel, out Model);

            // The new model's IdleEffect child, when present, is switched off in the preview.
            GameObject mode = UIUtility.Control("IdleEffect", Model);
            if (mode != null)
                mode.SetActive(false);
        }

        if (gardModel != null)
            gardModel.SetActive(true);
    }

    void showBuyMask()
    {
        // Owned rarity-1 skins show mask 1, unowned higher rarities show mask 2, and owned higher
        // rarities show mask 3. An unowned rarity-1 skin shows none.
        BuyMask1.SetActive(isHave && tSkin.rarity <= 1);
        BuyMask2.SetActive(!isHave && tSkin.rarity > 1);
        BuyMask3.SetActive(isHave && tSkin.rarity > 1);
    }

    public override void InSelect()
    {
        base.InSelect();

        GObj_BuyAndUse.SetActive(true);

        // The handbook collider is disabled only while this cell is selected; NoSelect re-enables
        // it.
        btn_handbook.GetComponent<BoxCollider>().enabled = false;
    }

    public override void NoSelect()
    {
        base.NoSelect();

        GObj_BuyAndUse.SetActive(false);

        btn_handbook.GetComponent<BoxCollider>().enabled = true;
    }

    #region 点击事件
    /// <summary>
    /// 点击购买的事件
    /// </summary>
    void ByAndUse()
    {

        // Checked against live model data rather than the cached eleList, so a guard built since
        // the last refresh counts here.
        bool noHava = ElementModel.Instance.GetAllElements.FindIndex((t) =>
        {
            return t.Table.actionType == tSkin.actionType;
        }) < 0;

        if (noHava)
        {
            DebugManager.AlertMsg("未建造的守卫");
            return;
        }


        // Unlock-type and owned skins go straight to use. The later branches are reached only for
        // unowned skins, so their isHava checks are already satisfied. buyType 2 buys first, and
        // types 3 to 5 open the source that grants the skin.
        if (tSkin.buyType == 1 || CultivateModel.Instance.isHava(tSkin.ID))
        {
            UserSkin();
        }

        else if (tSkin.buyType == 2 && !CultivateModel.Instance.isHava(tSkin.ID))
        {
            BuyAndSkin();
        }

        else if (tSkin.buyType == 3 && !CultivateModel.Instance.isHava(tSkin.ID))
        {
            GoToGet();
        }

        else if (tSkin.buyType == 4 && !CultivateModel.Instance.isHava(tSkin.ID))
        {
            GoToGet();
        }

        else if (tSkin.buyType == 5 && !CultivateModel.Instance.isHava(tSkin.ID))
        {
            GoToGet();
        }
    }

    /// <summary>
    /// 使用皮肤
    /// </summary>
    private void UserSkin()
    {
        UnityEngine.Debug.Log("*********使用皮肤************");

        // Sends one use request per built guard of this action type, each with UserSkinCallBack.
        // eleList comes from the last Refresh, so a guard built after it is not included.
        for (int i = 0; i < eleList.Count; i++)
        {
            if (eleList[i].Table.actionType == tSkin.actionType)
            {
                NetMsgControl.Instance.RequestUseSkinFunction(eleList[i].OnlyId, tSkin.ID, true, UserSkinCallBack);
            }
        }
    }

    void UserSkinCallBack()
    {
        Debug.Log("*********使用皮肤成功************");
        if (useSkinCall != null)
            useSkinCall();

        // Restores home-scene control, returns to the previous view and closes the skin panel.
        HomeMode.instant.canControl = true;

        ViewManager.instance.ShowLastView();

        Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ShopSkinView);
    }

    void showSkinEvent()
    {
        Debug.Log("显示特效");
    }


    /// <summary>
    /// 购买并使用皮肤
    /// </summary>
    private void BuyAndSkin()
    {
        Debug.Log("***********购买并使用**********");
        // UserSkin runs from the purchase callback rather than right after the request, so use
        // follows the purchase.
        NetMsgControl.Instance.RequestBuySkinFunction(tSkin.ID, 0, () => { UserSkin(); });
    }


    void BuySkinCallBack()
    {
        Debug.Log("***********购买皮肤成功**********");
    }


    /// <summary>
    /// 获得皮肤
    /// </summary>
    private void GoToGet()
    {
        Debug.Log("***********去获得**********");

        if (tSkin.buyType == 3)
        {
            // The gift view opens on the page in linkGo once it is shown. The skin panel is
            // dropped to its lower depth and closed at once.
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopGiftsView, (panel) =>
            {
                ShopGiftsView.Instance.RefreshContent(tSkin.linkGo);

            });
            ShopSkinView.Instance.setPanelPos(true);
            ShopSkinView.Instance.CloseUINow();
        }
        if (tSkin.buyType == 4)
        {
            // The seven-day page opens only when yesOrNoLink is 1; otherwise buyTypePar is shown
            // as an alert.
            if (tSkin.yesOrNoLink == 1)
            {
                ShopSkinView.Instance.CloseUI();
                NewShopView.Instance.CloseUINow();
                // Both shop panels are told to close, and the activity center opens 0.3 seconds
                // later through DataManager's delay helper; the lottery branch below works the
                // same way.
                DataManager.instant.DelayFuncHandle(0.3f, OpenSevenDay);
            }
            else
            {
                DebugManager.AlertMsg(tSkin.buyTypePar);
            }
        }
        if (tSkin.buyType == 5)
        {
            ShopSkinView.Instance.CloseUI();
            NewShopView.Instance.CloseUINow();
            DataManager.instant.DelayFuncHandle(0.3f, OpenLottery);
        }

    }


    void OpenSevenDay()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, (panel) =>
        {
            ActiveCenterView.Instance.RefreshContent(ActivePageType.SevenDayPage);
        });
    }

    void OpenLottery()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, (panel) =>
        {
            ActiveCenterView.Instance.RefreshContent(ActivePageType.LotteryPage);
        });
    }
    #endregion


    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        UnityEngine.Debug.Log("**********选中的一个皮肤*********");
        // The handbook button is tested first. After that, the buy button triggers ByAndUse, and
        // any other bound object hands the cell to callBack, which does nothing when callBack is
        // unset.
        if (obj.Equals(btn_handbook))
            showHandBook();
        else
        {
            if (!obj.Equals(GObj_BuyAndUse) && callBack != null)
                callBack(this); //点击一个子item
            else if (obj.Equals(GObj_BuyAndUse))  //点击购买并使用
            {
                ByAndUse();
            }
        }
    }


    void showHandBook()
    {
        //图鉴界面
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView);

        // Shows this cell's guard and its current skin, which may be the level default chosen in
        // getValueInfo.
        HandbookView.Instance.RefreshPanel(tEle, tSkin, 1);

        HandbookView.Instance.OpenFromUI();
    }

    /// <summary>
    /// 删除当前模型
    /// </summary>
    public void DestroyModel()
    {
        if (gardModel != null)
        {
            UnityEngine.Object.Destroy(gardModel);
            // Clearing the reference makes the next ShowItemModel build a fresh model.
            gardModel = null;
        }
    }

    /// <summary>
    /// 隐藏当前模型
    /// </summary>
    public override void CloseUI()
    {
        base.CloseUI();
        // Only deactivates the model, so reopening on the same skin reuses it.
        if (gardModel != null)
            gardModel.SetActive(false);
    }


    /// <summary>
    /// 隐藏当前模型
    /// </summary>
    public void Hide()
    {
        // Unlike DestroyModel, this keeps the instance for reuse.
        if (gardModel != null)
        {
            gardModel.SetActive(false);
            if (modeMaterial != null)
                modeMaterial.shader = shader;
        }
    }


}
