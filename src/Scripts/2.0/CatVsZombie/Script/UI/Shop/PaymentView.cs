/*
 * Lets the player pick a payment method for a purchase and hands the choice to the payment
 * connector. RefreshContent must be called first: it stores the purchase details in a new PayParam
 * and fills the grid with one PaymentItem per method from PayModel, pointing each item's callBack
 * at OnItemButtonClick. Clicking a row records its type and passes the type, the PayParam and the
 * purchase callback to PayConentor.GetPayOrder. The cancel button only closes the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class PaymentItem : ASelectItemBase
{

    public System.Action<PaymentItem> callBack;
    private UISprite icon;
    private UILabel name;
    public PaymentType PayType;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        icon = UIUtility.GetComponent<UISprite>(Trans, "Sprite");
        name = UIUtility.GetComponent<UILabel>(Trans, "Label");
        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        // The grid hands a boxed PaymentType, so it is unboxed through object; any other data type
        // throws an InvalidCastException.
        PayType = (PaymentType)(object)data;
        UIUtility.Safe_NGUI<UISprite>(ref icon, Singleton<PayModel>.Instance.GetIconByType(PayType));
        UIUtility.Safe_NGUI<UILabel>(ref name, Singleton<PayModel>.Instance.GetNameBuyType(PayType));
    }
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(m_gameobj))
        {
            // callBack stays null until PaymentView sets it, and a click then does nothing.
            if (callBack != null)
            {
                callBack(this);
            }
        }
    }
}
public class PaymentView : APanelBase
{
    public PaymentType payType;

    /// <summary>
    /// 冲值类型
    /// 0购买钻石
    /// 1购买金币
    /// 2月卡购买
    /// </summary>
    int buyType;
    string commodity;
    string description;
    string goodsId;
    string purchasID;
    System.Action BuyCallBack;
   
    PayParam param;

    GameObject Button_cancel;
    UISelectGridGroup<PaymentItem> itemGroup;
    List<PaymentType> itemDate;
    UIScrollView scrollView;


    UILabel lb_title;

    public static PaymentView Instance
    {
        get
        {
            return Singleton<PaymentView>.Instance;
        }
    }

    public PaymentView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        Button_cancel = Control("Button_cancel");
        lb_title = GetComponent<UILabel>("label_title");
        scrollView = GetComponent<UIScrollView>("sv");

        itemGroup = new UISelectGridGroup<PaymentItem>();
        itemGroup.setObj(Control("grid"));
        UIUtility.BindClickEvent(Button_cancel, OnClick);
    }
    public override void Refresh()
    {
        base.Refresh();
        RefreshLabel();
    }

    /// <summary>
    /// 支付方式选择界面
    /// </summary>
    /// <param name="type">冲值类型 0购买钻石 1购买金币 2月卡购买</param>
    /// <param name="commodity">购买物品</param>
    /// <param name="description">购买商品描述</param>
    public void RefreshContent(int type, string commodity, string description, string goodsId, string purchasId, Action callback = null)
    {
        this.buyType = type;
        this.commodity = commodity;
        this.description = description;
        this.goodsId = goodsId;
        this.purchasID = purchasId;
        BuyCallBack = callback;

        // A new PayParam on every call, so nothing from an earlier purchase carries over; the
        // amount goes into money and the description into title.
        param = new PayParam();

        param.type = type;
        param.money = commodity;
        param.title = description;
        param.goodsId = goodsId;
        param.purchasId = purchasId;

        // The user id is stored as a string.
        param.userID = Singleton<UserModel>.Instance.UserId.ToString();
        param.userName = Singleton<UserModel>.Instance.Name;


        itemDate = Singleton<PayModel>.Instance.GetPayments();
        // The per-item hook wires every row's callBack to OnItemButtonClick, so every row triggers
        // the same order request.
        itemGroup.DefaultRefresh(itemDate, (item, info) =>
        {
            item.callBack = OnItemButtonClick;
        });
    }
    /// <summary>
    /// 支付选项点击事件
    /// </summary>
    /// <param name="item"></param>
    public void OnItemButtonClick(PaymentItem item)
    {
        payType = item.PayType;
        // param and BuyCallBack come from the last RefreshContent call.
        Singleton<PayConentor>.Instance.GetPayOrder(item.PayType, param, BuyCallBack);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(Button_cancel))
        {
            CloseUI();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref lb_title, StrUtil.GetText("请选择支付方式"));
    }
}
