using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives one account widget on the home screen. Init picks the account type, setObj finds the
/// child widgets, Refresh fills in the number and icon, and OnClick either shows or hides a tip or
/// opens the ladder panel.
/// </summary>
public class AccountItem : AItemBase
{

    /// <summary>
    /// Set only by Init. It picks the branch in every switch below, so until Init runs it holds the
    /// enum's default value.
    /// </summary>
    protected AccountType type;

    protected UILabel Label_Tips;
    protected UILabel Label_Nums;

    protected UISprite Sprite_Icon;



    /// <summary>
    /// Finds the child widgets by name under Trans. A child that is missing stays null, and the
    /// code below checks for null only where it reads Label_Tips and Label_Nums.
    /// </summary>
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        Label_Tips = UIUtility.GetComponent<UILabel>(Trans, "Label_Tips");
        Label_Nums = UIUtility.GetComponent<UILabel>(Trans, "Label_Nums");

        Sprite_Icon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Icon");


        // The tip starts hidden, so the first click on the item shows it.
        if (Label_Tips != null)
        {
            Label_Tips.gameObject.SetActive(false);
        }

   


    }

    public override void AddEventListener()
    {
        base.AddEventListener();

        // Binds the click on m_gameobj itself. RemoveEventListener removes the binding from the
        // same object, so the two calls must stay paired.
        UIUtility.BindClickEvent(m_gameobj, OnClick, false);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();


        UIUtility.RemoveClickEvent(m_gameobj);
    }

    /// <summary>
    /// Returns at the first guard that fails: the base CanClick check, the guide's click gate, the
    /// current mode being exactly HomeMode.instant, and only the home view being open. Only after
    /// all of these does it handle the Cup item or show or hide the tip.
    /// </summary>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!CanClick())
            return;

        if (!Singleton<GuideModel>.Instance.CanClickUI)
            return;

        // Every instance is null-checked before its member is read. Because the test compares by
        // reference, a different HomeMode object does not pass.
        if (ModeManager.instant == null ||
            HomeMode.instant == null ||
            ModeManager.instant.currentMode == null ||
            ModeManager.instant.currentMode != HomeMode.instant
            )
            return;

        if (!Singleton<UIMgr>.Instance.IsOnlyHomeView)
            return;


        // The Cup item never shows a tip. The ladder panel opens only inside the RequestSeason
        // callback, that is, once the season request has completed.
        if (obj.Equals(m_gameobj) && type == AccountType.Cup)
        {
            Debug.Log("******** 打开天梯系统 ***********");

            Singleton<NetMsgControl>.Instance.RequestSeason(() =>
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewLadderView);
            });

            return;
        }


        // The tip text is rebuilt before the visibility flips, so a tip that is shown always has
        // current values. Clicking again hides it.
        if (obj.Equals(m_gameobj))
        {
            UIUtility.Safe_NGUI<UILabel>(ref Label_Tips, GetAccountTip());

            Label_Tips.gameObject.SetActive(!Label_Tips.gameObject.activeInHierarchy);
        }

        // This also runs when a subclass passes its Button_Add object. In that case the tip is not
        // toggled, and only its current state is reported to NewHomeView.
        if (Label_Tips.gameObject.activeInHierarchy)
        {
            NewHomeView.Instance.CurTipsLabel = Label_Tips.gameObject;
            // Along with the open tip, the item's BoxCollider bounds in world space are stored on
            // NewHomeView.
            NewHomeView.Instance.CurTipsBound = Trans.GetComponent<BoxCollider>().bounds;
        }
        else
        {
            NewHomeView.Instance.CurTipsLabel = null;
        }

    }

    /// <summary>
    /// The number is filled in before the icon. RefreshIcon can then overwrite Label_Nums for the
    /// Shield type.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();

        RefreshLabelNums();
        RefreshIcon();
    }

    /// <summary>
    /// Worker shows "count/capacity", for example 2 and 3 give "2/3". GoldCard uses
    /// UserInfo.doubleCard as the count. Shield returns at once so that RefreshIcon owns its label.
    /// Every other type shows only the count.
    /// </summary>
    void RefreshLabelNums()
    {
        if (Label_Nums == null)
        {
            return;
        }

        string numStr = string.Empty;
        switch (type)
        {
            case AccountType.Worker:
                numStr = string.Format("{0}/{1}", Singleton<UserModel>.Instance.GetAccountTypeNum(type), Singleton<UserModel>.Instance.GetAccountTypeCapcity(type));
                break;
            case AccountType.GoldCard:
                numStr = string.Format("{0}/{1}", Singleton<UserModel>.Instance.UserInfo.doubleCard, Singleton<UserModel>.Instance.GetAccountTypeCapcity(type));
                break;
            case AccountType.Shield:
                return;
            default:
                numStr = Singleton<UserModel>.Instance.GetAccountTypeNum(type) + string.Empty;
                break;
        }

        UIUtility.Safe_NGUI<UILabel>(ref Label_Nums, numStr);
    }


    /// <summary>
    /// For Shield, interval is the shield end time minus the last known server time. With
    /// ShieldTime 1000 and a server time of 400, interval is 600, which gives the shield sprite and
    /// TimeToDHMS(600). For GoldCard, only the tip text is rewritten here.
    /// </summary>
    public void RefreshIcon()
    {
        if (type == AccountType.Shield)
        {
            long interval = Singleton<UserModel>.Instance.ShieldTime - TimeUtility.LastSrvTimeNow();

            UIUtility.Safe_NGUI<UISprite>(ref Sprite_Icon, interval <= 0 ? "common_noShield_icon" : "common_shield_icon");

            string num_str = TimeUtility.TimeToDHMS(interval);
            // The no-shield text also appears when formatting gives an empty string, even if
            // interval is positive.
            UIUtility.Safe_NGUI<UILabel>(ref Label_Nums, interval <= 0 || string.IsNullOrEmpty(num_str) ? StrUtil.GetText("无护盾") : num_str);
        }
        else if (type == AccountType.GoldCard)
        {
            long interval = Singleton<UserModel>.Instance.douleCardTime - TimeUtility.LastSrvTimeNow();

            // The cap comes from entry 43 of the constant table and is parsed with int.Parse,
            // which throws if the value is not an integer. At or above the cap, no countdown is
            // shown.
            if (Singleton<UserModel>.Instance.UserInfo.doubleCard >= int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(43).value))
            {

                Label_Tips.text = StrUtil.GetText("在结算的时候使用[ffff00]暴击卡[-]可以2到5倍加倍盗取金币。") + "\n" + StrUtil.GetText("达到恢复上限了,快去使用吧");
            }
            else
            {

                if (interval <= 0)
                {
                    // Once the countdown reaches zero or below, it calls RefreshStatus. The line
                    // below still formats the interval, which is not positive.
                    Singleton<NetMsgControl>.Instance.RefreshStatus(null, null, true);
                }
                
                Label_Tips.text = StrUtil.GetText("在结算的时候使用[ffff00]暴击卡[-]可以2到5倍加倍盗取金币。") + "\n" + StrUtil.GetText("下次获得:") + TimeUtility.TimeToDHMS(interval);
            }

        }
    }


    /// <summary>
    /// Must be called before Refresh, RefreshIcon or OnClick, because all of them branch on type.
    /// </summary>
    public void Init(AccountType type)
    {
        this.type = type;
    }

    /// <summary>
    /// Builds the tip text for the current type. Capacities and speeds are read from UserModel and
    /// ElementModel each time, so the text reflects the values at the moment of the click. Types
    /// with no case, Cup among them, give an empty string.
    /// </summary>
    string GetAccountTip()
    {
        switch (type)
        {
            case AccountType.GrowGold:
                return StrUtil.GetText("宝箱最大容量:  {0}\n每小时产量:  {1}\n宝箱保护额度:  {2}", Utils.GetNumToStr(Singleton<UserModel>.Instance.GetAccountTypeCapcity(type)), Singleton<ElementModel>.Instance.GoldSpeed, Utils.GetNumToStr(Singleton<ElementModel>.Instance.ProtectedGold));

            case AccountType.SystemGold:
                return StrUtil.GetText("图腾最大容量:  {0}\n[ffff00]受保护金币[-]被安全的存放在图腾中不会被其他玩家盗取", Utils.GetNumToStr(Singleton<UserModel>.Instance.GetAccountTypeCapcity(type)));

            case AccountType.Stone:
                return StrUtil.GetText("喵石最大容量:  {0}\n每小时产量:  {1}", Singleton<UserModel>.Instance.GetAccountTypeCapcity(type), Singleton<ElementModel>.Instance.StoneSpeed);

            case AccountType.Diamond:
                return StrUtil.GetText("[ffff00]钻石[-]可以兑换金币或者喵石，\n甚至可以跳过建筑升级时间。");

            case AccountType.Shield:
                return StrUtil.GetText("[ffff00]护盾[-]可以保护家园。\n被入侵的话有一定概率生成护盾，\n发动进攻会扣除一定时间护盾，\n或降低护盾生成概率。");

            case AccountType.Worker:
                return StrUtil.GetText("[ffff00]蓝色喵精灵[-]可以帮助你建造或升级\n单位，拥有多个蓝色喵精灵就可以\n同时升级几个单位了。");

            // Repeats the cap and countdown logic from RefreshIcon, including the RefreshStatus
            // call when the interval is zero or below.
            case AccountType.GoldCard:
                string str = string.Empty;

                long interval = Singleton<UserModel>.Instance.douleCardTime - TimeUtility.LastSrvTimeNow();


                if (Singleton<UserModel>.Instance.UserInfo.doubleCard >= int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(43).value))
                {
                   
                    str = StrUtil.GetText("在结算的时候使用[ffff00]暴击卡[-]可以2到5倍加倍盗取金币。") + "\n" + StrUtil.GetText("达到恢复上限了,快去使用吧");
                }
                else
                {
                    if (interval <= 0)
                    {
                        Singleton<NetMsgControl>.Instance.RefreshStatus(null, null, true);
                    }

                    str = StrUtil.GetText("在结算的时候使用[ffff00]暴击卡[-]可以2到5倍加倍盗取金币。") + "\n" + StrUtil.GetText("下次获得:") + TimeUtility.TimeToDHMS(interval);
                }

                return str;                

            case AccountType.DamagePerStep:
                return StrUtil.GetText("[ffff00]每步伤害[-]决定对手进攻你时，\n每步消耗的生命值。\n升级守卫可以提升每步伤害。");

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Updates only the icon and the time-based labels, not the count that RefreshLabelNums writes.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        RefreshIcon();
    }
}


/// <summary>
/// An account item with an extra add button that opens a shop panel chosen by the type.
/// </summary>
public class CanBuyAccountItem : AccountItem
{
    GameObject Button_Add;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        if (ModeManager.instant.currentMode != null &&
            ModeManager.instant.currentMode is HomeMode)
        {
            // The button is bound only in HomeMode. Otherwise Button_Add stays null, and the
            // Equals test in OnClick never matches.
            Button_Add = UIUtility.BindClickEvent(Trans, "Button_Add", OnClick);
        }
    }


    /// <summary>
    /// AccountItem.OnClick runs first for both the item and the button. The shop panel opens only
    /// when the clicked object is Button_Add.
    /// </summary>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!Singleton<GuideModel>.Instance.CanClickUI)
            return;

        if (ModeManager.instant.currentMode == null &&
           !(ModeManager.instant.currentMode is HomeMode))
            return;

        if (obj.Equals(Button_Add))
        {
            switch (type)
            {
                // The diamond shop opens only when the home view is the only view. After that, its
                // content is refreshed and the other shop views are closed.
                case AccountType.Diamond:
                    {
                        if (Singleton<UIMgr>.Instance.IsOnlyHomeView)
                        {
                            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopTreasureView);
                            ShopTreasureView.Instance.RefreshContent();
                            ShopTreasureView.Instance.closeOtherShopView();
                        }
                    }
                    break;
                case AccountType.Shield:
                    {
                        // Here the content refresh runs in the callback passed to ShowUI, not
                        // right after the call as in the other cases.
                        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopShieldView
                            , (panel) =>
                            {
                                ShopShieldView.Instance.RefreshContent();
                            });
                    }
                    break;
                // Worker and GoldCard both open the same shop panel.
                case AccountType.Worker:
                    {
                        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopMiaoElfView);
                        ShopMiaoElfView.Instance.RefreshContent();
                    }
                    break;
                case AccountType.GoldCard:
                    {
                        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopMiaoElfView);
                        ShopMiaoElfView.Instance.RefreshContent();
                    }
                    break;
                default:
                    // Any other type only logs an error, and no panel opens.
                    Debug.LogError("无效的能购买类型");
                    break;

            }
        }
    }
}

/// <summary>
/// A base for resource items that animate their count and a progress bar instead of setting the
/// label directly.
/// </summary>
public class ResAccountItem : AccountItem
{
    protected UIProgressBar ProcessBar_Self;
    protected TweenNum tweenNum;
    protected TweenProgressBarValue tweenProgress;


    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        ProcessBar_Self = UIUtility.GetComponent<UIProgressBar>(Trans, "ProcessBar_Self");

        // Both tweens sit on the label's and the bar's own GameObjects. If Label_Nums or
        // ProcessBar_Self is missing, these lookups dereference null.
        tweenNum = Label_Nums.transform.GetComponent<TweenNum>();
        tweenProgress = ProcessBar_Self.GetComponent<TweenProgressBarValue>();

    }

    /// <summary>
    /// This empty override replaces AccountItem.Refresh, so for resource items neither
    /// RefreshLabelNums nor RefreshIcon runs. The subclasses' base.Refresh calls do nothing.
    /// </summary>
    public override void Refresh()
    {
    }
}


/// <summary>
/// Gold item with a progress bar, a slider for the protected amount, and an add button that opens
/// the resource shop.
/// </summary>
public class GrowGoldAccountItem : ResAccountItem
{
    UISlider Slider_Protected;

    GameObject Button_Add;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        Slider_Protected = UIUtility.GetComponent<UISlider>(Trans, "Slider_Protected");

        if (ModeManager.instant.currentMode != null &&
            ModeManager.instant.currentMode is HomeMode)
        {
            Button_Add = UIUtility.BindClickEvent(Trans, "Button_Add", OnClick);
        }
    }

    public override void Refresh()
    {
        base.Refresh();

        // The count animates from the last value shown to the current one. For example, with 500
        // before, 800 now and a capacity of 1000, the label runs from 500 to 800 and the bar from
        // 0.5 to 0.8.
        int beforeNum = AccountInterface.GetBeforeResNum(AccountType.GrowGold);
        int toNum = Convert.ToInt32(Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.GrowGold));
        float toVal = toNum * 1f / Singleton<UserModel>.Instance.GetAccountTypeCapcity(AccountType.GrowGold);
        float beforVal = beforeNum * 1f / Singleton<UserModel>.Instance.GetAccountTypeCapcity(AccountType.GrowGold);

        // With no TweenNum, nothing is animated, and the protected slider below is not updated
        // either.
        if (tweenNum == null)
        {
            return;
        }

        tweenNum.from = beforeNum;
        tweenNum.to = toNum;
        tweenNum.PlayForward();
        // When the tween finishes, the shown value is saved as the new starting point, so the next
        // Refresh animates only the change from here. Setting from to to before PlayReverse keeps
        // the label at toNum.
        tweenNum.SetOnFinished(() =>
        {
            AccountInterface.SetBeforeResNum(type, toNum);
            tweenNum.from = tweenNum.to;
            tweenNum.PlayReverse();
        }); ;

        tweenProgress.from = beforVal;
        tweenProgress.to = toVal;
        tweenProgress.PlayForward();
        // Same reset as above, so the bar stays at toVal after the reverse.
        tweenProgress.SetOnFinished(() =>
        {
            tweenProgress.from = tweenProgress.to;
            tweenProgress.PlayReverse();
        });
        // The cast to float avoids integer division. For example, 200 protected out of 1000
        // capacity gives 0.2.
        Slider_Protected.value = (float)Singleton<ElementModel>.Instance.ProtectedGold / Singleton<ElementModel>.Instance.GoldCapacity;
    }

    /// <summary>
    /// The add button opens the resource shop on the GrowGold tab, but only when the home view is
    /// the only view.
    /// </summary>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!Singleton<GuideModel>.Instance.CanClickUI)
            return;

        if (ModeManager.instant.currentMode == null &&
           !(ModeManager.instant.currentMode is HomeMode))
            return;

        if (obj.Equals(Button_Add))
        {
            if (Singleton<UIMgr>.Instance.IsOnlyHomeView)
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopResourceView);
                ShopResourceView.Instance.RefreshContent(ResourceOpen.GrowGold);
                ShopResourceView.Instance.closeOtherShopView();
            }
        }
    }
}


/// <summary>
/// The same animated count and bar as the gold item, but for SystemGold and without a protected
/// slider.
/// </summary>
public class SystemGoldS : ResAccountItem
{

    GameObject Button_Add;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        if (ModeManager.instant.currentMode != null &&
            ModeManager.instant.currentMode is HomeMode)
        {
            Button_Add = UIUtility.BindClickEvent(Trans, "Button_Add", OnClick);
        }
    }

    public override void Refresh()
    {
        base.Refresh();

        // The before and after numbers are read and the bar fractions computed as in
        // GrowGoldAccountItem, here using the SystemGold capacity.
        int beforeNum = AccountInterface.GetBeforeResNum(AccountType.SystemGold);
        int toNum = Convert.ToInt32(Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.SystemGold));
        float toVal = toNum * 1f / Singleton<UserModel>.Instance.GetAccountTypeCapcity(AccountType.SystemGold);
        float beforVal = beforeNum * 1f / Singleton<UserModel>.Instance.GetAccountTypeCapcity(AccountType.SystemGold);

        if (tweenNum == null)
        {
            return;
        }

        tweenNum.from = beforeNum;
        tweenNum.to = toNum;
        tweenNum.PlayForward();
        // Saves the shown count as the next starting point, then freezes the tween at toNum.
        tweenNum.SetOnFinished(() =>
        {
            AccountInterface.SetBeforeResNum(type, toNum);
            tweenNum.from = tweenNum.to;
            tweenNum.PlayReverse();
        });

        tweenProgress.from = beforVal;
        tweenProgress.to = toVal;
        tweenProgress.PlayForward();
        tweenProgress.SetOnFinished(() =>
        {
            tweenProgress.from = tweenProgress.to;
            tweenProgress.PlayReverse();
        });
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!Singleton<GuideModel>.Instance.CanClickUI)
            return;

        if (ModeManager.instant.currentMode == null &&
           !(ModeManager.instant.currentMode is HomeMode))
            return;

        // Opens the resource shop on the SystemGold tab from the add button, only when the home
        // view is the only view.
        if (obj.Equals(Button_Add))
        {
            if (Singleton<UIMgr>.Instance.IsOnlyHomeView)
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopResourceView);
                ShopResourceView.Instance.RefreshContent(ResourceOpen.SystemGold);
                ShopResourceView.Instance.closeOtherShopView();
            }
        }
    }
}
/// <summary>
/// The same animated count and bar, here for Stone, with an add button that opens the stone tab of
/// the resource shop.
/// </summary>
public class GrowStone : ResAccountItem
{

    GameObject Button_Add;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        if (ModeManager.instant.currentMode != null &&
            ModeManager.instant.currentMode is HomeMode)
        {
            Button_Add = UIUtility.BindClickEvent(Trans, "Button_Add", OnClick);
        }
    }

    public override void Refresh()
    {
        base.Refresh();

        // Fractions are relative to the Stone capacity. For example, 30 before and 90 now with a
        // capacity of 120 move the bar from 0.25 to 0.75.
        int beforeNum = AccountInterface.GetBeforeResNum(AccountType.Stone);
        int toNum = Convert.ToInt32(Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Stone));
        float toVal = toNum * 1f / Singleton<UserModel>.Instance.GetAccountTypeCapcity(AccountType.Stone);
        float beforVal = beforeNum * 1f / Singleton<UserModel>.Instance.GetAccountTypeCapcity(AccountType.Stone);



        if (tweenNum == null)
        {
            return;
        }

         
        tweenNum.from = beforeNum;
        tweenNum.to = toNum;
        tweenNum.PlayForward();
        // When the tween finishes, the value is saved under this item's type. That type must be
        // Stone for the next GetBeforeResNum call to read it back.
        tweenNum.SetOnFinished(() =>
        {
            AccountInterface.SetBeforeResNum(type, toNum);
            tweenNum.from = tweenNum.to;
            tweenNum.PlayReverse();
        });

        tweenProgress.from = beforVal;
        tweenProgress.to = toVal;
        tweenProgress.PlayForward();
        tweenProgress.SetOnFinished(() =>
        {
            tweenProgress.from = tweenProgress.to;
            tweenProgress.PlayReverse();
        });
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!Singleton<GuideModel>.Instance.CanClickUI)
            return;

        if (ModeManager.instant.currentMode == null &&
        !(ModeManager.instant.currentMode is HomeMode))
            return;

        // The shop opens only for the add button and only when the home view is the only view.
        if(obj.Equals(Button_Add))
        {
           if(Singleton<UIMgr>.Instance.IsOnlyHomeView)
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopResourceView);
                
                ShopResourceView.Instance.RefreshContent(ResourceOpen.Stone);
                ShopResourceView.Instance.closeOtherShopView();
            }
        }
    }
}
