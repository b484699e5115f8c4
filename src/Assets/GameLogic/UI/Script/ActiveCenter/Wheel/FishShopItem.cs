/*
 * Drives one exchange entry in a fish-shop list. setObj must run first: it finds the child widgets
 * and binds clicks on both the root and the buy button. Refresh then reads a TActivityLuckDrawShop
 * row and parses its drop string, and the first parsed reward sets the owned state, price, frame
 * and tag. Selecting the entry shows the buy button unless the reward is owned. Clicking the root
 * passes the entry to callBack, while clicking the buy button runs GoToBuy, whose reply re-runs
 * Refresh and asks the view from getPara to refresh its money display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///   <para>钓鱼商城 item</para>
/// </summary>
public class FishShopItem : ASelectItemBase {
    /// <summary>
    /// need and done are shown as opposites, chosen by IsGetItem in Refresh.
    /// </summary>
    private GameObject need;

    private GameObject done;

    private GameObject BuyAndUse;

    private UISprite icon;

    private UISprite fishicon;

    private UILabel Label_title;

    private UILabel Label_need;

    private UITable table;

    public Action<FishShopItem> callBack;

    public int ID;

    public TActivityLuckDrawShop fishItem;

    /// <summary>
    /// Set by Refresh from the first reward; GoToBuy, InSelect and the purchase callback read it to
    /// block re-buying and hide the buy button.
    /// </summary>
    private bool IsGetItem;

    private FishShopView parentView;
	private UILabel lb_done;

    private UISprite dikuang;

    /// <summary>
    /// nor and spec are the frame sprites: spec when the row's valuables is 1, nor otherwise.
    /// </summary>
    private const string nor = "active_frame_bg";

    private const string spec = "active_seniorFrame_bg";

    private UISprite tips;
    private UILabel lb_tips;

    private const string skin = "active_skinLabel_icon";
    private const string guard = "active_guardLabel_icon";
    private UILabel lb_buy;
    /// <summary>
    /// First parsed reward, kept so GoToBuy can look up the shield cooldown by its id.
    /// </summary>
    private TypeAndValue tv;
    public override void setObj(GameObject obj) {
        base.setObj(obj);
        this.icon = UIUtility.GetComponent<UISprite>(Trans, "icon");
        fishicon = UIUtility.GetComponent<UISprite>(Trans, "fishicon");
        dikuang = UIUtility.GetComponent<UISprite>(Trans,"bg");
        
        tips = UIUtility.GetComponent<UISprite>(Trans, "tips");

        Label_title = UIUtility.GetComponent<UILabel>(Trans, "Label_title");
        Label_need = UIUtility.GetComponent<UILabel>(Trans, "Label_need");
        lb_tips = UIUtility.GetComponent<UILabel>(tips.transform, "Label");

        table = UIUtility.GetComponent<UITable>(Trans, "need");
        need = UIUtility.Control("need", m_gameobj);
        done = UIUtility.Control("done", m_gameobj);
        BuyAndUse = UIUtility.Control("Sprite_BuyAndUse", m_gameobj);
        lb_buy = UIUtility.GetComponent<UILabel>(BuyAndUse.transform, "Label_Hint");

        lb_done = done.GetComponent<UILabel>();
        // Both bindings use the same OnClick, which compares the sender to the root and to
        // BuyAndUse to choose the action.
        UIUtility.BindClickEvent(this.m_gameobj, new UIEventListener.VoidDelegate(this.OnClick));
        UIUtility.BindClickEvent(this.BuyAndUse, new UIEventListener.VoidDelegate(this.OnClick), false);
    }

    public override void Refresh<T>(T data) {
        base.Refresh(data);
        // The cast goes through object because T is generic; any other data type leaves fishItem
        // null and returns early, so the widgets keep their old content.
        fishItem = ((object)data) as TActivityLuckDrawShop;

        if (fishItem == null) {
            return;
        }
        ID = fishItem.ID;
        RefreshLabel();

        UIUtility.Safe_NGUI(ref fishicon, GameConst.Currency.getIconNameByType((GoodsType)fishItem.buytype));
        // Only the first entry of the drop string drives ownership, price and tag; later entries
        // are ignored here.
        List<TypeAndValue> list = GameConst.getTypeAndValueByStr(fishItem.drop);
        if (list != null && list.Count > 0) {
            tv = list[0];
        }
        if (list.Count > 0) {
            IsGetItem = IsGet(list[0]);
        }
        need.SetActive(!IsGetItem);
        done.SetActive(IsGetItem);

        UIUtility.Safe_NGUI(ref icon, this.fishItem.icon);
        UIUtility.Snap_Sprite(this.icon, 0.55f, false);

        if (list.Count > 0)
            UIUtility.Safe_NGUI(ref Label_need, Utils.GetNumToStr(GetNeedMoney(list[0])));
        if (fishItem.valuables == 1) {
            UIUtility.Safe_NGUI(ref dikuang, spec);
        } else {
            UIUtility.Safe_NGUI(ref dikuang, nor);
        }

        // A tag appears only for a skin or for a guard/VISIONSPRIT reward; every other type hides
        // it.
        bool isSkin = list.Count > 0 && list[0] != null && list[0].type == (int)GoodsType.SKIN;
        bool isGuard = list.Count > 0 && list[0] != null && (list[0].type == (int)GoodsType.VISIONSPRIT || list[0].type == (int)GoodsType.GUARD);
        tips.gameObject.SetActive(isSkin || isGuard);

        if (isSkin) {
            UIUtility.Safe_NGUI(ref tips, "common_build_tag");

            UIUtility.Safe_NGUI(ref lb_tips, StrUtil.GetText("皮肤"));
        }
        else if (isGuard) {
            UIUtility.Safe_NGUI(ref tips, "common_cat_tag");

            UIUtility.Safe_NGUI(ref lb_tips, StrUtil.GetText("守卫"));
        }
    }

    /// <summary>
    /// A positive buyTypePar is a fixed price and is returned directly; otherwise FishShopMgr
    /// converts the reward, with its value divided by 100 as a float, e.g. a value of 250 is passed
    /// as 2.5.
    /// </summary>
    private int GetNeedMoney(TypeAndValue result) {
        int needNum = 0;
        
        if (fishItem.buyTypePar > 0) {
            return fishItem.buyTypePar;
        }

        needNum = Singleton<FishShopMgr>.Instance.MoneyCanvertResource((GoodsType)fishItem.buytype,(GoodsType)result.type,result.value*1f/100);
        return needNum;
    }

    public override void getPara(object args) {
        base.getPara(args);
        parentView = args as FishShopView;
    }

    private bool IsGet(TypeAndValue typeAndValue) {
        switch((GoodsType)typeAndValue.type) {
            case GoodsType.GUARD:
            case GoodsType.VISIONSPRIT:
                return Singleton<ElementModel>.Instance.isGetAdvanceGuard(typeAndValue.id);
            case GoodsType.SKIN:
                return Singleton<CultivateModel>.Instance.isHava(typeAndValue.id);
        }
        return false;
    }
    
    /// <summary>
    /// Checks run in order: balance against buyTypePar, then ownership, then, for KYARA purchases
    /// only, the shield cooldown; any failure shows an alert and sends nothing.
    /// </summary>
    public void GoToBuy() {
        if (Singleton<UserModel>.Instance.GetResourceNum((GoodsType)fishItem.buytype) < fishItem.buyTypePar) {
            DebugManager.AlertMsg("兑换所需货币不足", true);
            return;
        }
        if (IsGetItem) {
            DebugManager.AlertMsg("已存在同类物品，无需兑换",true);
            return;
        }

        if (fishItem.buytype == (int)GoodsType.KYARA) {
            BuyItemInfo ret = Singleton <UserModel>.Instance.GetBuyItemInfo(tv.id);
            TShield tshield = Singleton<TShieldManager>.Instance.GetItem(tv.id, true);
            long lastBuyTime = (ret != null) ? ret.lastBuyTime : 0L;
            // The elapsed time is negated and turned from milliseconds to seconds, e.g. -90000
            // gives 90, so a CDTime of 120 still blocks the purchase.
            int wildCD = -(int)(TimeUtility.SrvTimeLastToLong(lastBuyTime) / 1000L);
            if (tshield.CDTime > wildCD) {
                DebugManager.AlertMsg("护盾购买冷却中", true);
                return;
            }
        }

        // After the server reply, a 0.1 s delay runs Refresh again so IsGetItem reflects the new
        // ownership before the buy button's visibility is set from it.
        Action action = delegate() {
            DataManager.instant.DelayFuncHandle(0.1f, delegate() {
                Refresh(fishItem);
                if (parentView != null)
                    parentView.RefreshMoney();

                BuyAndUse.SetActive(!IsGetItem);
            });
        };

        Singleton<NetMsgControl>.Instance.RequestActiveBuyFish(ID,action); 
    }

    /// <summary>
    /// The buy button shows only on the selected entry, and only while its reward is not owned.
    /// </summary>
    public override void InSelect() {
        base.InSelect();
        BuyAndUse.SetActive(!IsGetItem);
    }

    public override void NoSelect() {
        base.NoSelect();
        BuyAndUse.SetActive(false);
    }

    public override void OnClick(GameObject obj) {
        base.OnClick(obj);

        if (!CanClick()) {
            return;
        }
        
        if (obj.Equals(m_gameobj)) {
            if (callBack != null) {
                callBack(this);
            }
        } else if (obj.Equals(BuyAndUse)) {
            GoToBuy();
        }
    }

    /// <summary>
    /// Guards against calls before Refresh has set fishItem or before setObj has found the labels.
    /// </summary>
    public override void RefreshLabel() {
        base.RefreshLabel();
        if (fishItem == null || Label_title == null) {
            return;
        }
        
        UIUtility.Safe_NGUI(ref Label_title, StrUtil.GetText(fishItem.name));
        UIUtility.Safe_NGUI(ref lb_done,StrUtil.GetText("已拥有"));
        UIUtility.Safe_NGUI(ref lb_buy, StrUtil.GetText("兑换"));
    }
}
