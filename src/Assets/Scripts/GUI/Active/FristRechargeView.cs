/*
 * Shows the first-recharge gift: the rewards of the package whose buyType is 4, a close button and
 * one action button. Refresh reads the first-recharge state from RechargeModel. The action button
 * is hidden once the reward is taken, and its label depends on the state. Clicking it requests the
 * reward from the server when the reward is ready, and opens the shop otherwise.
 */
using UnityEngine;

/// <summary>
/// 首充礼包(TPackage buyType 4):未充值时前往商店,充值后领取
/// </summary>
public class FristRechargeView : APanelBase
{
    GameObject Button_Close;
    GameObject Button_Get;
    UILabel Label_Get;
    UIActionGridGroup<TaskRewardItem> itemGroup;

    public static FristRechargeView Instance { get { return Singleton<FristRechargeView>.Instance; } }

    public FristRechargeView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        Button_Close = Control("Button_Close");
        Button_Get = Control("Button_Get");
        Label_Get = GetComponent<UILabel>("Label_Get");
        itemGroup = new UIActionGridGroup<TaskRewardItem>();
        itemGroup.setObj(Control("grid"));
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick);
        UIUtility.BindClickEvent(Button_Get, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        UIUtility.RemoveClickEvent(Button_Get);
    }

    //首充状态 0未充值 1可领取 2已领取
    public override void Refresh()
    {
        base.Refresh();
        int state = Singleton<RechargeModel>.Instance.FirstRecharge;
        // Array.Find gives null when no package has buyType 4, so the package table must hold one
        // for the next line to work.
        TPackage pack = System.Array.Find(Singleton<TPackageManager>.Instance.GetAllItem(), t => t.buyType == 4);
        itemGroup.DefaultRefresh(GameConst.getShowItemInfoByStr(pack.pacProp));
        // States 0 and 1 keep the button visible; state 2, already taken, hides it.
        Button_Get.SetActive(state < 2);
        UIUtility.Safe_NGUI(ref Label_Get, StrUtil.GetText(state == 1 ? "领取" : "去充值"));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Clicks are ignored whenever the base panel reports that clicking is not allowed.
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
        else if (obj.Equals(Button_Get))
        {
            // The state is read again at click time rather than taken from the last Refresh.
            if (Singleton<RechargeModel>.Instance.FirstRecharge == 1)
            {
                Singleton<NetMsgControl>.Instance.RequestFirstRechargeReward();
            }
            else
            {
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewShopView);
            }
        }
    }
}
