/*
 * Runs the upgrade window for one selected element. Refresh stores the given ElementDataInfo in
 * _info and fills the title, level labels, property rows, costs and button visibility from it. The
 * click handlers then act on that stored _info and on DataManager's chosen entity. They either
 * send upgrade or accelerate requests through NetMsgControl or open a tip view, and the success
 * callbacks return to the previous view through ViewManager. Awake publishes the instance through
 * a static accessor, and a valid Refresh must come before any handler that reads _info.
 */
using System.Collections.Generic;
using UnityEngine;

//升级窗口
public class UpgradeView : ViewBase
{
    #region 属性
    public GameObject CloseBtn;
    public GameObject UpgradeBtn;
    public GameObject FinishUpgradeBtn;
    public GameObject SkipUpgradeBtn;
    public GameObject CancelUpgradeBtn;
    public GameObject CantBtn;
    public UILabel TitleLabel;

    public GameObject CurrentLevelShow;
    public UILabel LevelLabel;
    public UILabel TargetLevelLabel;

    public UILabel AddContentAndBeforeValueLabel;
    public UILabel AfterValueLabel;
    public GameObject Content2GameObj;
    public UILabel AddContentAndBeforeValueLabel2;
    public UILabel AfterValueLabel2;
    public UITable ContentTabel;
    public UITable CostGoldTable;
    public UILabel CostGoldLabel;
    public UILabel CostTimeLabel;
    public UITable CostTimeTabel;
    /// <summary>
    /// Base number of seconds for the speed-up tip when the chosen entity's level is above 0. This
    /// class only reads it, so it keeps 0 unless it is set from outside.
    /// </summary>
    public int costTime = 0;
    public UITable SkipCostGoldTable;
    public UILabel SkipCostGoldLabel;
    public UITable CostDiamondTable;
    public UILabel CostDiamondLabel;

    public UILabel CantLabel;
    //模型缩略图
    public UISprite MainModelIcon;
    public UISprite[] ModelIcons;
    public Animation MainAnimation;
    #endregion

    #region 成员变量
    public override ViewType viewType { get { return ViewType.UpgradeView; } }
    static UpgradeView m_instance;
    public static UpgradeView instance { get { return m_instance; } }
    #endregion

    #region 基方法
    protected override void Awake()
    {
        base.Awake();

        // Whichever instance awoke last is the one that the static instance property returns.
        m_instance = this;

    }
    // Use this for initialization
    protected override void Start()
    {
        base.Start();

    }
    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {
        base.BeginShowViewAsChildView(parentView, isAddDepth);
        Notification.Push<string>(NotificationType.Sounds, (int)SoundsEvent.PlaySound, "scene music01");
    }
    public override bool BindUIEventListeners()
    {
        // If the base binding fails, no button gets a handler and the failure is passed back to
        // the caller.
        if (!base.BindUIEventListeners()) return false;
        UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;
        UIEventListener.Get(UpgradeBtn).onClick = OnClickUpgradeBtn;
        UIEventListener.Get(FinishUpgradeBtn).onClick = OnClickFinishUpgradeBtn;
        UIEventListener.Get(SkipUpgradeBtn).onClick = OnClickSkipUpgradeBtn;
        UIEventListener.Get(CancelUpgradeBtn).onClick = OnClickCancelUpgradeBtn;
        UIEventListener.Get(CantBtn).onClick = OnClickCantBtn;
        return true;
    }
    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(CloseBtn).onClick = null;
        UIEventListener.Get(UpgradeBtn).onClick = null;
        UIEventListener.Get(FinishUpgradeBtn).onClick = null;
        UIEventListener.Get(SkipUpgradeBtn).onClick = null;
        UIEventListener.Get(CancelUpgradeBtn).onClick = null;
        UIEventListener.Get(CantBtn).onClick = null;
    }
    #endregion

    #region 按钮处理事件

    private void OnClickCloseBtn(GameObject go)
    {
        //播放按钮点击音效
        PlayBtnClickSound();

        ViewManager.instance.ShowLastView();
    }
    public void UpgradeElement()
    {
        // The callback runs only when the request succeeds. It needs DataManager's chosen entity
        // to have an UpgradeTag with at least one child, because the first child is shown as the
        // upgrading marker.
        Singleton<NetMsgControl>.Instance.RequestUpgradeElement(_info.OnlyId, () =>
        {
            Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "upradeUnits");
            HomeView.instance.GetAllUiData();
            // Recording the chosen entity here makes the next click on the upgrade button take the
            // busy path instead of sending another request.
            HomeMode.instant.upgradingEntity = DataManager.instant.currentChoosedEntity.Key;
            TransformUtilty.SetActive(DataManager.instant.currentChoosedEntity.Key.UpgradeTag.transform.GetChild(0), true);
            ViewManager.instance.ShowLastView();
        });
    }
    private void OnClickUpgradeBtn(GameObject go)
    {
        //播放按钮点击音效
        PlayBtnClickSound();

        // Only one upgrade may run at a time, so a request is sent only while no entity is
        // recorded as upgrading.
        if (HomeMode.instant.upgradingEntity == null)
        {
            UpgradeElement();
            return;
        }
        int needDiamond = 0;
        DebugManager.Log("有单位正在升级", DebugManager.DEBUG_TYPE.LOG);

        DataManager.instant.tipState = (int)TipType.UpgradeBusy;
        DataManager.instant.tipTitle = "正在建造";
        DataManager.instant.tipWord = "蓝色喵精灵全部都在忙。是否立刻完成当前建造？";
        // This is integer division by 300 rounded up: 301 gives 1 + 1 = 2, and 600 gives exactly
        // 2. With needDiamond at 0 as set above, the cost is 0.
        DataManager.instant.tipCostDiamond = needDiamond / 300 + ((needDiamond % 300 == 0) ? 0 : 1);
        // All the tip fields are filled in before the child view is shown.
        ViewManager.instance.ShowChildView(ViewType.TipView, false, 1000f);
    }


    public void CostDiamondFinishUpgrade()
    {
        // If this element is already in the model's upgrade list, the method returns without
        // sending a second accelerate request.
        if (Singleton<ElementModel>.Instance.IsInUpgradeList(_info.OnlyId)) return;
        // A level-0 element is sent as a create operation and any other level as an upgrade, paid
        // in diamonds.
        Singleton<NetMsgControl>.Instance.RequestAccelerateUpgradeElement(_info.OnlyId,
            _info.Level == 0 ? (int)ElementType.Create : (int)ElementType.Upgrade,
            (int)OPERATE_TYPE.Diamond,
            () =>
            {
                ViewManager.instance.ShowLastView();
                HomeMode.instant.UpgradeElement(_info.OnlyId);
            },
            () =>
            {
                // On failure the element is removed from the upgrade list, so a later attempt is
                // not blocked by the check above.
                Singleton<ElementModel>.Instance.RemoveUpgradeList(_info.OnlyId);
            });
    }

    public void OnClickFinishUpgradeBtn(GameObject go)
    {
        //播放按钮点击音效
        PlayBtnClickSound();
        int cost = _info.FinishUpgradeCostDiamond;
        // The confirm action is CostDiamondFinishUpgrade, and the diamond cost shown in the tip is
        // read from _info.
        NewTipView.Instance.ShowTip(TipType.LackRes, "立刻完成", "是否立刻完成升级？", CostDiamondFinishUpgrade, null, TipType.LackRes, _info.FinishUpgradeCostDiamond);
    }


    public void OnClickSkipUpgradeBtn(GameObject go)
    {
        //播放按钮点击音效
        PlayBtnClickSound();
        DataManager.instant.tipState = (int)TipType.SkipUpgrade;
        DataManager.instant.tipTitle = StrUtil.GetText("加速升级");
        int costSecond;
        // A built entity uses costTime. A level-0 one uses the create time from the config entry
        // keyed 50000 + homeGardNum - 1, so homeGardNum 2 reads key 50001.
        if (DataManager.instant.currentChoosedEntity.Value.level > 0)
        {
            costSecond = costTime;
        }
        else
        {
            costSecond = ConfigDataGameValue.id_gameValueDic[50000 + DataManager.instant.homeGardNum - 1].creatCostTime;
        }
        // Speeding up saves a fifth of the base time: 600 seconds gives (int)(600 * 0.2f) = 120
        // seconds, which is then formatted as a date string.
        DataManager.instant.tipWord = StrUtil.GetText("支付金币以减少20%({0})的时间", DataManager.instant.SecondIntToDateStr((int)(costSecond * 0.2f)));
        // int.Parse throws if the label text is not a plain integer, so SkipCostGoldLabel must
        // hold a number before this button can be clicked.
        DataManager.instant.tipGoldLack = int.Parse(SkipCostGoldLabel.text);
        DataManager.instant.tipCommonText = StrUtil.GetText("加速") + "！";
        ViewManager.instance.ShowChildView(ViewType.TipView, true, 1000f);
    }

    public void CancleUpgradeElement()
    {
        Debug.Log("取消升级");
    }

    void OnClickCancelUpgradeBtn(GameObject go)
    {
        // The dialog's confirm action is CancleUpgradeElement, and the element name is formatted
        // into the message.
        NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("取消升级"), StrUtil.GetText("确定取消升级{0}吗？ 取消后只会返还50%的费用", _info.Name), CancleUpgradeElement);
    }

    public void OnClickCantBtn(GameObject go)
    {
        //播放按钮点击音效
        PlayBtnClickSound();
        DebugManager.Log("请先升级图腾", DebugManager.DEBUG_TYPE.WARNING);
    }
    #endregion

    #region  一般方法
    ElementDataInfo _info;
    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        // If data is null or not an ElementDataInfo, the method returns after the base refresh,
        // and every label keeps its previous content.
        _info = data as ElementDataInfo;
        if (_info == null)
        {
            return;
        }
        SetModelIcons(_info.Table.actionType);
        GetModelIcon(_info.Table.actionType, _info.Level);
        LevelLabel.text = _info.Level.ToString();
        TitleLabel.text = EntityDefine.entityDefineChineseName[(EntityType)_info.Table.actionType];
        // Each tier from GetOffset moves the marker 300 units right from -450. Level 5 gives tier
        // 1, so x is -150. Level 10 or more gives x 450.
        CurrentLevelShow.transform.localPosition = new Vector3(-450 + 300 * GetOffset(_info.Level), CurrentLevelShow.transform.localPosition.y, 0);
        TargetLevelLabel.text = _info.IsMaxLevel ? "已经达到最高等级" : string.Format("升级至{0}级?", _info.Level + 1);



        //部分更新
        RefreshPropertyDes();
        // RefreshPropertyDes and RefreshConsume both read _info, so they must run after it is
        // assigned above.
        RefreshConsume();

    }

    void RefreshPropertyDes()
    {
        // Only the first two properties in this list are shown. Further entries are read but not
        // displayed.
        List<int> propertys = CityInterface.GetElementPropertysNumberSetting(_info.type);
        // The second row is hidden first and shown only when a second property exists. If the list
        // is empty, the first row keeps its old text.
        Content2GameObj.SetActive(false);
        string before, after, propName;
        for (int i = 0; i < propertys.Count; i++)
        {
            propName = CityInterface.GetElementPropertyDescription((NumsettingType)propertys[i]);
            before = CityInterface.GetNumberSettingValue((NumsettingType)propertys[i], _info.Level) + string.Empty;
            // At max level there is no next level to look up, so the after column shows a fixed
            // max-level string.
            after = _info.IsMaxLevel ? "满级" : CityInterface.GetNumberSettingValue((NumsettingType)propertys[i], _info.Level + 1) + string.Empty;
            if (i == 0)
            {
                AddContentAndBeforeValueLabel.text = string.Format("{0}   {1}", propName, before);
                AfterValueLabel.text = after;
            }
            else if (i == 1)
            {
                Content2GameObj.SetActive(true);
                AddContentAndBeforeValueLabel2.text = string.Format("{0}   {1}", propName, before);
                AfterValueLabel2.text = after;
            }
        }
        // The table is laid out again after the second row's visibility may have changed.
        ContentTabel.Reposition();
    }


    void RefreshConsume()
    {
        bool canUpgrade = _info.CanUpgrade;
        bool isUpgrade = _info.IsUpgrade;
        // The locked button and the upgrade button are never shown together. While an upgrade is
        // running, the upgrade button is hidden and the skip, finish and cancel buttons are shown.
        CantBtn.SetActive(!canUpgrade);
        // Below max level, the label names the totem level needed to reach the element's next
        // level.
        CantLabel.text = _info.IsMaxLevel ? "已经达到最高等级" : string.Format("请先升级图腾至{0}级", CityInterface.GetNeedTotem(_info.Level + 1));


        UpgradeBtn.SetActive(!isUpgrade && canUpgrade);
        CostGoldLabel.text = _info.GetUpgradeCostGold() + string.Empty;

        SkipUpgradeBtn.SetActive(isUpgrade);
        FinishUpgradeBtn.SetActive(isUpgrade);
        CancelUpgradeBtn.SetActive(isUpgrade);

        CostTimeLabel.text = DataManager.instant.SecondIntToDateStr(_info.GetUpgradeCostTime());
        CostTimeTabel.Reposition();
    }

    int GetOffset(int level)
    {
        // Levels 0-3 give 0, 4-6 give 1, 7-9 give 2, and 10 and above give 3. A negative level is
        // logged as an error and gives -1, which puts the marker at -750.
        if (level >= 10f) return 3;
        if (level >= 7f) return 2;
        if (level >= 4f) return 1;
        if (level >= 0f) return 0;
        Debug.LogError("invalid level:" + level);
        return -1;
    }
    protected override void OnPlayHideAnimEnd(ViewBase newView, object[] args)
    {
        // The count goes up once per finished hide tween. The view is torn down only when the
        // count equals the number of tweens, and then the count resets for the next hide.
        tweenFinishCount++;
        print("隐藏动画完成数:" + tweenFinishCount);
        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;
            // When args is null or empty, or its first item is not "0", the object is deactivated
            // and marked hidden. In every case, attached views are hidden and ViewManager is told
            // that the hide has finished.
            if (args == null || args.Length == 0 || args[0] != "0")
            {
                gameObject.SetActive(false);
                mIsHided = true;
            }
            HideAttachView();
            ViewManager.instance.OldViewHideFinish(newView, args);
        }
    }
    #endregion
    protected override void Update()
    {
        base.Update();
    }
    private void SetModelIcons(int type)
    {
        // All four thumbnails get the same sprite, built from the type and its default skin ID.
        // ModelIcons needs at least four entries, or indexing throws.
        for (int i = 0; i < 4; i++)
        {
            TSkin tSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(type);
            string strGroundTextureName = string.Empty;
            strGroundTextureName = string.Format("upgrade_{0}_{1}", type, tSkin.ID);
            ModelIcons[i].spriteName = strGroundTextureName;
            // With the aspect ratio freed, MakePixelPerfect can set the native width and height.
            // Locking the ratio to the width afterwards makes the 1.2x width change scale the
            // height as well, so a width of 100 becomes 120.
            ModelIcons[i].keepAspectRatio = UIWidget.AspectRatioSource.Free;
            ModelIcons[i].MakePixelPerfect(); //将纹理宽高设置为根据分辨率调整后的实际宽高
            ModelIcons[i].keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            ModelIcons[i].width = (int)(ModelIcons[i].width * 1.2f);
        }
    }
    private void GetModelIcon(int type, int level)
    {
        int index = 1;
        if (level <= 3) { index = 1; }
        else if (level >= 4 && level <= 6) { index = 2; }
        else if (level >= 7 && level <= 9) { index = 3; }
        else if (level >= 10 && level <= 12) { index = 4; }
        TSkin tSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(type);
        string strGroundTextureName = string.Empty;
        // A type of 3 with skin ID 7 gives the sprite name "upgrade_3_7".
        strGroundTextureName = string.Format("upgrade_{0}_{1}", type, tSkin.ID);
        MainModelIcon.spriteName = strGroundTextureName;
        MainModelIcon.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        MainModelIcon.MakePixelPerfect(); //将纹理宽高设置为根据分辨率调整后的实际宽高
        MainModelIcon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        // Because the aspect ratio is based on width, enlarging the width by 1.5 also enlarges the
        // height, so a width of 200 becomes 300.
        MainModelIcon.width = (int)(MainModelIcon.width * 1.5f);
    }
}
