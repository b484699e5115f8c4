/*
 * Shows an element's next upgrade and lets the player start it, speed it up with gold or finish it
 * with diamonds. Init looks up the child widgets, and AddEventListener sends clicks from the
 * upgrade, close, speed-up and finish buttons to OnClick. Refresh takes an ElementDataInfo, stores
 * it in _info, and fills the labels, the model grid and the attribute grid. OnClick checks
 * conditions, then either sends a request or opens a tip whose confirm callback is
 * OnRequestUpgrade, OnRequestFinishUpgrade or OnSpeedUp. While the element upgrades, Update
 * redraws the countdown and the diamond cost every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NewUpgradeView : APanelBase
{
    /// <summary>
    /// Static, so it is shared by every instance. It holds the element that OnRequestFinishUpgrade
    /// finishes, which can be an element other than _info that is already upgrading. OnClick and
    /// GuideUpgrade set it, and it must be set before the finish callback runs.
    /// </summary>
    private static ElementDataInfo tempInfo = null;

    private GameObject Button_Close;

    private GameObject Button_Cancle;
    private GameObject Button_SpeedUp;
    private GameObject Button_Finish;
    private GameObject Sprite_clock;

    private UILabel Label_Title;
    private UILabel Label_Content;
    private UILabel Label_Time;
    private UILabel Label_FinishNeedDiamond;
    private UILabel Label_SpeedUpNeedGold;

    private UpgradeLimitItem Button_Upgrade;

    private UIGridGroup<AttrUpgradeItem> Grid_Content;

    private UIGridGroup<ModeIconItem> Grid_Model;

    private UIActiveObj ActObj_IsUpgrade;

    public System.Action GuideAct;
    UILabel lb_speed;
    UILabel lb_finish;


    private ElementDataInfo _info;

    public NewUpgradeView()
    {
        isFilm = true;
    }

    public static NewUpgradeView Instance
    {
        get
        {
            return Singleton<NewUpgradeView>.Instance;
        }
    }

    /// <summary>
    /// Returns 0 when no ElementDataInfo has been shown, or when the last Refresh got another type.
    /// </summary>
    public long CurShowElement
    {
        get
        {
            if (_info != null)
            {
                return _info.OnlyId;
            }
            return 0;
        }
    }

    public override void Init()
    {
        base.Init();

        Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        Label_Time = UIUtility.GetComponent<UILabel>(Trans, "Label_Time");
        Label_Content = UIUtility.GetComponent<UILabel>(Trans, "Label_Content");
        Label_FinishNeedDiamond = UIUtility.GetComponent<UILabel>(Trans, "Label_FinishNeedDiamond");
        Label_SpeedUpNeedGold = UIUtility.GetComponent<UILabel>(Trans, "Label_SpeedUpNeedGold");
        Sprite_clock = UIUtility.Control("Sprite_clock", m_gameobj);

        Grid_Model = new UIGridGroup<ModeIconItem>();
        Grid_Model.setObj(UIUtility.Control("Grid_Model", m_gameobj), SortUtility.SortByNameUp);

        Grid_Content = new UIGridGroup<AttrUpgradeItem>();
        Grid_Content.setObj(UIUtility.Control("Grid_Content", m_gameobj));

        ActObj_IsUpgrade = UIUtility.GetComponent<UIActiveObj>(Trans, "ActObj_IsUpgrade");

        Button_Upgrade = new UpgradeLimitItem();
        Button_Upgrade.setObj(UIUtility.Control("Button_Upgrade", m_gameobj));

        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Button_SpeedUp = UIUtility.Control("Button_SpeedUp", m_gameobj);
        Button_Finish = UIUtility.Control("Button_Finish", m_gameobj);

        lb_speed = UIUtility.GetComponent<UILabel>(Button_SpeedUp.transform, "Label");
        lb_finish = UIUtility.GetComponent<UILabel>(Button_Finish.transform, "Label");


        Button_Cancle = UIUtility.Control("Button_Cancle", m_gameobj);

        // Hidden at init and never bound to a click handler, so it stays inert.
        Button_Cancle.SetActive(false);
    }

    /// <summary>
    /// Stops a second upgrade request while one is pending. It is reset in Refresh and in the
    /// request's success callback, so a request that never succeeds keeps it false until the next
    /// Refresh.
    /// </summary>
    private bool CanUpgradeClick = true;

    public override void AddEventListener()
    {
        base.AddEventListener();

        UIUtility.BindClickEvent(Button_Upgrade.m_gameobj, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);
        UIUtility.BindClickEvent(Button_SpeedUp, OnClick);
        UIUtility.BindClickEvent(Button_Finish, OnClick);

        Grid_Model.AddEventListener();
        Grid_Content.AddEventListener();

        Button_Upgrade.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();

        UIUtility.RemoveClickEvent(Button_Upgrade.m_gameobj);
        UIUtility.RemoveClickEvent(Button_Close);
        UIUtility.RemoveClickEvent(Button_SpeedUp);
        UIUtility.RemoveClickEvent(Button_Finish);

        Grid_Model.RemoveEventListener();
        Grid_Content.RemoveEventListener();
        Button_Upgrade.RemoveEventListener();
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);

        _info = data as ElementDataInfo;

        // Data of any other type leaves _info null and the widgets keep their previous content.
        if (_info == null)
        {
            return;
        }

        CanUpgradeClick = true;
        if (Grid_Model != null)
        {
            Grid_Model.DefaultRefresh<ModelInfo>(GetModelInfoList());
        }

        if (Grid_Content != null)
        {
            Grid_Content.DefaultRefresh<AttrInfo>(GetAttrInfoList());

            Grid_Content.sendPara(_info);
        }

        UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText(_info.Table.elementName));

        // The config percent turns the gold cost into the speed-up price, computed as ceil(gold *
        // percent / 100). For example, gold 1001 at 15 gives ceil(150.15) = 151. Above level 0 the
        // cost comes from the table for Level + 1; at level 0 it comes from the element itself.
        float percent = GameConst.Diamond.GetDiamondByType(3);//3 对应配置表的type
        int totalgoldNeed = Singleton<TSelfElementMgr>.Instance.GetUpgradeGoldCost(_info.Table.ID, _info.Level + 1);
        UIUtility.Safe_NGUI(ref Label_SpeedUpNeedGold, _info.Level > 0 ? (Utils.GetNumToStr(Mathf.CeilToInt(totalgoldNeed * percent / 100)) + string.Empty) : (Utils.GetNumToStr(Mathf.CeilToInt(_info.GetUpgradeCostGold() * percent / 100)) + string.Empty));

        UIUtility.Safe_NGUI(ref Label_Time, _info.IsMaxLevel ? StrUtil.GetText("满级") : (DataManager.instant.SecondIntToDateStr(_info.GetUpgradeCostTime()) + string.Empty));
        UIUtility.Safe_NGUI(ref Label_Content, _info.IsMaxLevel ? StrUtil.GetText("已经达到最高等级") : StrUtil.GetText("升级到{0}级?", _info.Level + 1));

        ActObj_IsUpgrade.value = _info.IsUpgrade;
        Sprite_clock.SetActive(!_info.IsMaxLevel);
        // The clock is shown or hidden just above, so the parent table must lay its children out
        // again.
        Sprite_clock.GetComponentInParent<UITable>().Reposition();
        if (Button_Upgrade != null)
        {
            Button_Upgrade.Refresh(_info);
        }
        RefreshLabel();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!CanClick())
        {
            return;
        }

        if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
        else if (obj.Equals(Button_Upgrade.m_gameobj))
        {
            int needMoney = _info.GetUpgradeCostGold();
            // The alert reuses the reason text that Button_Upgrade shows. A nonzero actionType
            // also puts an arrow tag on the related building.
            if (!_info.CanUpgrade)
            {
                DebugManager.AlertMsg(Button_Upgrade.Label_Limit.text, true);
                if (Button_Upgrade.actionType != 0)
                {
                    HomeMode.instant.CreatArrowTag(Button_Upgrade.actionType);
                }
            }
            else
            {
                //检查当前队列是否可以升级，如果不可以则提示立刻完成当前队列
                tempInfo = Singleton<ElementModel>.Instance.GetUpgradeElement();

                // At this point tempInfo holds the element now in the queue, so the tip's finish
                // callback completes that one rather than the shown element.
                if (!Singleton<ElementModel>.Instance.CanUpgrade())
                {
                    NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("正在建造"), StrUtil.GetText("蓝色喵精灵全部都在忙。是否立刻完成当前建造？"), OnRequestFinishUpgrade, null, LackResType.Diamond, tempInfo.FinishUpgradeCostDiamond);
                    return;
                }

                //能升级，检查当前金币储量是否可以升级该对象，否则提示先升级金库
                if (Singleton<ElementModel>.Instance.GoldCapacity < needMoney)
                {
                    // Checked before the balance, because a cost above storage capacity can't be
                    // met by buying gold. The arrow is created for the fixed action type 302.
                    DebugManager.AlertMsg("请先升级宝箱，提升金币最大储量", true);

                    HomeMode.instant.CreatArrowTag(302);
                    return;
                }

                // Both gold pools count toward the cost, and a negative result is the shortfall.
                // For example, 300 + 200 - 800 = -300 offers to buy 300, and confirming calls
                // OnRequestUpgrade.
                int lack = Singleton<UserModel>.Instance.GrowGold + Singleton<UserModel>.Instance.SystemGold - needMoney;
                if (lack < 0)
                {
                    NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("升级"), StrUtil.GetText("购买所缺少的资源:") + "\n" + StrUtil.GetText("金矿(喵石生产机)等级越高，购买越便宜!"), OnRequestUpgrade, null, LackResType.GrowGold, -lack);
                    return;
                }
                OnRequestUpgrade();
            }
        }
        else if (obj.Equals(Button_Finish))
        {
            // Points the finish request at the shown element.
            tempInfo = _info;
            NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("立刻完成"), StrUtil.GetText("是否立刻完成升级？"),
                OnRequestFinishUpgrade, null, LackResType.Diamond, tempInfo.FinishUpgradeCostDiamond);
        }
        else if (obj.Equals(Button_SpeedUp))
        {
            // The type 2 percent is the share of time saved. SpeedNeed uses the type 3 percent,
            // the same price Refresh shows, and is kept for OnSpeedUp's balance check.
            float percent = GameConst.Diamond.GetDiamondByType(2);//2 对应配置表的type
            int needTime = _info.Level > 0 ? Singleton<TSelfElementMgr>.Instance.GetUpgradeTimeCost(_info.Table.ID, _info.Level + 1) : _info.GetUpgradeCostTime();
            int netNeedMoney = _info.Level > 0 ? Singleton<TSelfElementMgr>.Instance.GetUpgradeGoldCost(_info.Table.ID, _info.Level + 1) : _info.GetUpgradeCostGold();
            SpeedNeed = Mathf.CeilToInt(netNeedMoney * GameConst.Diamond.GetDiamondByType(3) / 100);

            // The time saved is needTime * percent / 100, scaled by 1000 before formatting. For
            // example, 600 at 20 gives 120, which is passed as 120000.
            NewTipView.Instance.ShowTip(TipType.OnlyOk, StrUtil.GetText("加速升级"), StrUtil.GetText("支付金币以减少{0}%的时间({1})", percent, TimeUtility.TimeToDHMS((long)(int)(needTime * percent / 100 * 1000))), OnSpeedUp, null, StrUtil.GetText("加速"), LackResType.GrowGold, SpeedNeed);
        }
    }

    private void OnRequestUpgrade()
    {
        // Ignores repeated confirms while a request is outstanding.
        if (!CanUpgradeClick)
        {
            return;
        }
        CanUpgradeClick = false;
        Singleton<NetMsgControl>.Instance.RequestUpgradeElement(_info.OnlyId, delegate()
        {
            //升级开始
            CanUpgradeClick = true;
            // In guide mode the panel closes at once. CloseUI also runs again at the end.
            if (Singleton<GuideModel>.Instance.showGuide)
            {
                CloseUI();
            }
            Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "upradeUnits");

            NewHomeView.Instance.Refresh();
            // The scene entity may be absent, so its upgrade animation starts only when it exists.
            Entity e = HomeMode.instant.GetEntity(_info.OnlyId);
            if (e != null)
            {
                e.BeginUpgrade();
            }

            CloseUI();
        });
    }

    public void OnRequestFinishUpgrade()
    {
        //检查钻石是否可以立刻完成
        if (Singleton<UserModel>.Instance.UserInfo.diamond < tempInfo.FinishUpgradeCostDiamond)
        {
            // Returns before any request, so the server never sees an unaffordable finish.
            DebugManager.AlertMsg("钻石数量不足", true);
            return;
        }
        // Does nothing if the shown element is already in the upgrade list, which prevents a
        // duplicate accelerate request.
        if (Singleton<ElementModel>.Instance.IsInUpgradeList(_info.OnlyId))
        {
            return;
        }
        // The second argument is 1 at level 0 and 2 otherwise. The third is 2 here and 1 in
        // OnSpeedUp. On failure, the element is removed from the upgrade list.
        Singleton<NetMsgControl>.Instance.RequestAccelerateUpgradeElement(tempInfo.OnlyId, tempInfo.Level == 0 ? 1 : 2, 2, delegate()
        {
            CloseUI();

            Entity e = HomeMode.instant.GetEntity(tempInfo.OnlyId);
            if (e != null)
            {
                e.OnUpgradeFinished();
            }

            // The guide callback fires only once and is then cleared.
            if (GuideAct != null)
            {
                GuideAct();
                GuideAct = null;
            }
        },
        delegate
        {
            Singleton<ElementModel>.Instance.RemoveUpgradeList(tempInfo.OnlyId);
        }, true);
    }

    /// <summary>
    /// Set only by the speed-up branch of OnClick, so OnSpeedUp depends on that click having
    /// happened first.
    /// </summary>
    private int SpeedNeed;
    private void OnSpeedUp()
    {
        // Compares the same two gold pools as OnClick against the stored price.
        if (Singleton<UserModel>.Instance.GrowGold + Singleton<UserModel>.Instance.SystemGold < SpeedNeed)
        {
            DebugManager.AlertMsg("金币数量不足", true);
            return;
        }
        if (Singleton<ElementModel>.Instance.IsInUpgradeList(_info.OnlyId))
        {
            return;
        }
        // Same request as the finish request, but with 1 as the third argument. Success just
        // closes the panel.
        Singleton<NetMsgControl>.Instance.RequestAccelerateUpgradeElement(_info.OnlyId, _info.Level == 0 ? 1 : 2, 1, delegate()
        {
            //升级加速成功后刷新
            CloseUI();
        },
        delegate
        {
            Singleton<ElementModel>.Instance.RemoveUpgradeList(_info.OnlyId);
        }, true);
    }

    private List<ModelInfo> GetModelInfoList()
    {
        List<ModelInfo> list = new List<ModelInfo>();
        // Builds three icons with indices 1 to 3. Each one's skin uses the ElementModel level at
        // idx i - 1, but every entry carries _info.Level. For example, actionType 5 with skin 12
        // gives "upgrade_5_12".
        for (int i = 1; i <= 3; i++)
        {
            int level = Singleton<ElementModel>.Instance.GetLevelByIdx(i - 1);
            TSkin skin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(_info.Table.actionType, level);

            string spriteName = string.Format("upgrade_{0}_{1}", _info.Table.actionType, skin.ID);
            list.Add(ModelInfo.Create(i, _info.Level, spriteName));
        }
        return list;
    }

    private List<AttrInfo> GetAttrInfoList()
    {
        List<int> attrType = CityInterface.GetElementPropertysNumberSetting(_info.type);
        List<AttrInfo> attr = new List<AttrInfo>();
        string Title = string.Empty;
        string FromValue = string.Empty;
        string ToValue = string.Empty;
        //返回的属性类型是NumsettingType
        for (int i = 0; i < attrType.Count; i++)
        {
            // Type 3 in the first position is handled like any other attribute. Later in the list
            // it only adds a level row for a Door and is dropped for every other type.
            if (attrType[i] == 3 && i > 0)
            {
                if (_info.type == UnitType.Door)
                {
                    Title = StrUtil.GetText("图腾最高等级");
                    FromValue = _info.Level.ToString();
                    ToValue = _info.IsMaxLevel ? StrUtil.GetText("满级") : ((_info.Level + 1) + string.Empty);
                    attr.Add(AttrInfo.Create((NumsettingType)attrType[i], Title, FromValue, ToValue));
                }
                continue;
            }

            Title = CityInterface.GetElementPropertyDescription((NumsettingType)attrType[i]);
            FromValue = CityInterface.GetNumberSettingValue((NumsettingType)attrType[i], _info.Level) + string.Empty;
            // At max level the target column shows the max-level text instead of a Level + 1
            // value.
            ToValue = _info.IsMaxLevel ? StrUtil.GetText("满级") : CityInterface.GetNumberSettingValue((NumsettingType)attrType[i], _info.Level + 1) + string.Empty;
            attr.Add(AttrInfo.Create((NumsettingType)attrType[i], Title, FromValue, ToValue));
        }
        return attr;
    }

    public override void Update()
    {
        base.Update();
        if (!IsOpen)
            return;
        if (_info != null)
        {
            if (_info.IsUpgrade)
            {
                long ticks = _info.UpgradeLeftTime;
                int costDiamond = _info.FinishUpgradeCostDiamond;
                // In guide mode the countdown never goes below zero and the finish cost never
                // drops below 1 diamond.
                if (Singleton<GuideModel>.Instance.showGuide)
                {
                    if (ticks < 0)
                        ticks = 0;
                    if (costDiamond < 1)
                        costDiamond = 1;
                }
                UIUtility.Safe_NGUI(ref Label_Time, TimeUtility.TimeToDHMS(ticks));
                UIUtility.Safe_NGUI(ref Label_FinishNeedDiamond, costDiamond);
            }
        }
    }
    //新手引导-升级建筑
    public void GuideUpgrade()
    {
        // Lets the guide call OnRequestFinishUpgrade directly for the shown element.
        tempInfo = _info;
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        // Runs at the end of every Refresh, so the button captions follow the current language
        // text.
        UIUtility.Safe_NGUI(ref lb_speed, StrUtil.GetText("加速"));
        UIUtility.Safe_NGUI(ref lb_finish, StrUtil.GetText("完成"));
        
    }
}
