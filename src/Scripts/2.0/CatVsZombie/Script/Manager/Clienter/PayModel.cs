/*
 * Builds and caches the list of payment methods the shop can offer, and maps each method to a
 * display name and an icon sprite name. InitPayList reads constant entry 124, keeps only the text
 * before the first '|', splits it on '_' and casts each piece, parsed as an integer, to
 * PaymentType. GetPayments, IsOnlyIosPay and HavaGooglePay each call InitPayList first, so the
 * list is filled lazily and only while it is empty. Init swaps in a new empty list, so the next
 * query loads it again.
 */
using UnityEngine;
using System.Collections.Generic;
public class PayModel : Singleton<PayModel>
{
    public List<PaymentType> payList = new List<PaymentType>();

    public PayModel()
    {

    }

    public void Init()
    {
        payList = new List<PaymentType>();
    }
    public void InitPayList()
    {
        if (payList == null || payList.Count <= 0)
        {
            string str = Singleton<TCommonConstantHorizManager>.Instance.GetItem(124).value;
            // Example: a value of "1_4|7" gives strs[0] = "1_4", so res becomes ["1", "4"] and
            // payList holds (PaymentType)1 and (PaymentType)4; anything after the first '|' is
            // ignored.
            string[] strs = str.Split('|');
            List<string> res = new List<string>();
            res.AddRange(strs[0].Split(new char[] { '_' }));
            SetPayList(res);
        }
    }
    public List<PaymentType> GetPayments()
    {
        InitPayList();
        return payList;
    }

    public bool IsOnlyIosPay()
    {
        InitPayList();
        // True only when exactly one method is configured and that method is ios.
        return payList.Count == 1 && payList[0] == PaymentType.ios;
    }

    public bool HavaGooglePay()
    {
        InitPayList();
        return payList.Count > 0 && payList.FindIndex(t => t == PaymentType.google) >= 0 ? true : false;
    }
    void SetPayList(List<string> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            payList.Add(GetPaymentTypeByID(list[i]));
        }
    }
    PaymentType GetPaymentTypeByID(string ID)
    {
        // int.Parse throws a FormatException on non-numeric text, and the cast does not check that
        // the number is a defined PaymentType member.
        return (PaymentType)int.Parse(ID);
    }

    public string GetNameBuyType(PaymentType type)
    {
        switch (type)
        {
            case PaymentType.weixin:
                return StrUtil.GetText("微信支付");
            case PaymentType.zhifubao:
                return StrUtil.GetText("支付宝支付");
            case PaymentType.ios:
                return StrUtil.GetText("苹果支付");
            case PaymentType.google:
                return StrUtil.GetText("谷歌支付");
            // Any type without a case gets an empty string, as GetIconByType does below.
            default:
                return string.Empty;
        }
    }

    public string GetIconByType(PaymentType type)
    {
        switch (type)
        {
            case PaymentType.weixin:
                return "shop_weixin_icon";
            case PaymentType.zhifubao:
                return "shop_alipay_icon";
            case PaymentType.ios:
                return "shop_apple_icon";
            case PaymentType.google:
                return "shop_google_icon";
            default:
                return string.Empty;
        }
    }
}
