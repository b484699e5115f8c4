/*
 * Runs the game's payment flow between the game server and each payment channel. GetPayOrder
 * records the payment type and parameters and requests an order, and GetPayOrderResult passes the
 * returned order ID to GameGotoPay. For weixin and zhifubao, GameGotoPay fetches payment data,
 * which DoThreeSDKPay hands to the SDK connector. For ios and google it starts the store purchase;
 * on success it builds a verification URL, saves it in PlayerPrefs and sends it through
 * PurchasingToServer. GamePayType, CurPayParam and orderNo are shared across these steps, so
 * GetPayOrder must run before the later calls.
 */
using UnityEngine;
using LitJson;
using System;
using System.Text;

public class PayConentor : Singleton<PayConentor>
{
    /// <summary>
    /// Set by GetPayOrder and read by GameGotoPay, DoThreeSDKPay and GetGamePayUrl to pick the
    /// channel; it keeps its value until the next order.
    /// </summary>
    PaymentType GamePayType;
    public const string gameCode = "3";
    string md5SafeCode = "YOUR_MD5_SAFE_CODE";
    string mobPayAppId = "YOUR_MOBPAY_APP_ID";
    /// <summary>
    /// Order ID of the current payment, set by GameGotoPay and reused by GetMobPayUrl.
    /// </summary>
    string orderNo;

    PayParam CurPayParam;
    /// <summary>
    /// Read from LoginServerTest on each access and passed as the last format argument of the
    /// order, game-pay and mob-pay URLs.
    /// </summary>
    public int state
    {
        get
        {
            return LoginServerTest.Instance.state;
        }
    }

    public void GetPayOrder(PaymentType payType, PayParam param, Action callback = null)
    {
        DebugManager.Log("获取支付订单号", DebugManager.DEBUG_TYPE.LOG);
        GamePayType = payType;
        CurPayParam = param;
        // GetPayOrderUrl returns an empty string for a payment type with no order template, such
        // as none, which ends the flow here.
        string getOrderUrl = GetPayOrderUrl(payType, param.money, param.title, param.goodsId, param.type);
        if (string.IsNullOrEmpty(getOrderUrl))
        {
            Debug.LogError("GetPayOrder url = null ");
            return;
        }
        LoginServerTest.Instance.GetUrl(getOrderUrl, GetPayOrderResult, callback);
    }

    public void GetPayOrderResult(string result)
    {
        JsonData jsonDate = JsonMapper.ToObject(result);
        // Only ret 0 moves on to payment; any other value is only logged. orderId is read as a
        // long and turned back into a string.
        if ((int)jsonDate["ret"] == 0)
        {
            GameGotoPay(((long)jsonDate["orderId"]).ToString());
        }
        DebugManager.Log("成功获取订单号：" + result,DebugManager.DEBUG_TYPE.LOG);
    }

    public void GameGotoPay(string orderNo, Action callback = null)
    {
        Debug.Log("orderNo::" + orderNo);
        string url = GetGamePayUrl(orderNo);
        // Stored so GetMobPayUrl can sign with the same order ID.
        this.orderNo = orderNo;
        if (GamePayType == PaymentType.weixin)
        {
            LoginServerTest.Instance.GetUrl(url, DoThreeSDKPay, callback);
        }
        else if (GamePayType == PaymentType.zhifubao)
        {
            LoginServerTest.Instance.GetUrl(url, DoThreeSDKPay, callback);
        }
        else if (GamePayType == PaymentType.ios)
        {
            DebugManager.Log("Ios支付下单",DebugManager.DEBUG_TYPE.LOG);

            // Marks a payment as in progress; the failure callback and the server result handlers
            // clear it.
            DataManager.instant.IsInPayment = true;

            // purchasId is the store product ID from the PayParam given to GetPayOrder; the
            // lambdas capture orderNo and callback for use once the store answers.
            IOSPay.Instance.OnIosPay(CurPayParam.purchasId, (string iosCB) =>
            {
                string iosUrl = GetIosPayUrl(orderNo, iosCB, payPrice);
                // The verification URL stays in PlayerPrefs under iospay until a failure path sets
                // it to empty.
                PlayerPrefs.SetString("iospay", iosUrl);
                PurchasingToServer(PaymentType.ios, iosUrl, callback);
                DebugManager.Log("Ios下单成功",DebugManager.DEBUG_TYPE.LOG);
            },
            () =>
            {
                DebugManager.Log("Ios支付失败",DebugManager.DEBUG_TYPE.LOG);
                DataManager.instant.IsInPayment = false;
                PlayerPrefs.SetString("iospay", string.Empty);
            });

        }
        else if(GamePayType == PaymentType.google)
        {
            DebugManager.Log("Google开始下单", DebugManager.DEBUG_TYPE.LOG);

            DataManager.instant.IsInPayment = true;
            // Same flow as ios, except that the store returns the purchase JSON and signature
            // separately and both go into the verification URL.
            GooglePlayCtr.Instance.GooglePay(CurPayParam.purchasId, (string gpjson,string gpsig) =>
            {
                string googleUrl = GetGooglePayUrl(orderNo, gpjson,gpsig, payPrice);
                // Kept under googlepay until the failure callback empties it; GameGooglePayResult
                // does not clear it.
                PlayerPrefs.SetString("googlepay", googleUrl);
                PurchasingToServer(PaymentType.google, googleUrl, callback);
                DebugManager.Log("Google下单成功",DebugManager.DEBUG_TYPE.LOG);
            },
            () =>
            {
                DebugManager.Log("Google支付失败",DebugManager.DEBUG_TYPE.LOG);
                DataManager.instant.IsInPayment = false;
                PlayerPrefs.SetString("googlepay", string.Empty);
            });
        }
    }

    public void DoThreeSDKPay(string result)
    {
        // Only weixin and zhifubao have a handler; ios, google and any other type fall through the
        // switch with no effect.
        if (GamePayType == PaymentType.none)
        {
            Debug.LogError("不存在的支付方式");
            return;
        }
        switch (GamePayType)
        {
            case PaymentType.weixin:
                WXPay(result);
                break;
            case PaymentType.zhifubao:
                AliPay(result);
                break;
            default:
                break;
        }
    }
    private void WXPay(string result)
    {
        JsonData jsonDate = JsonMapper.ToObject(result);
        // On ret 0 the server's prepay fields go to the SDK connector. On any other ret the method
        // ends without calling the SDK or any failure handler.
        if ((int)jsonDate["ret"] == 0)
        {
            WXSdkAndroidConnector.instance.WXPay((string)jsonDate["prepay_id"], (string)jsonDate["sign"], (string)jsonDate["mch_id"], (string)jsonDate["nonce_str"], (string)jsonDate["stime"], (string str) =>
            {
                DebugManager.Log("WXPayCallBack 支付微信回调成功, str: " + str,DebugManager.DEBUG_TYPE.LOG);
            });
        }
    }
    private void AliPay(string result)
    {
        // Unlike WXPay, the raw server response is passed through unparsed.
        WXSdkAndroidConnector.instance.AliPay(result, (string str) =>
        {
            DebugManager.Log("WXPayCallBack 支付宝支付回调成功, str: " + str,DebugManager.DEBUG_TYPE.LOG);
        });
    }

    public string GetGamePayUrl(string orderNo)
    {
        string loginName = PlayerPrefs.GetString("sdkUin");
        // Only the millisecond part of the current time, 0 to 999: at 12:00:03.457 it is "457".
        // The same string goes into both the signed text and the URL.
        string currentTime = DateTime.Now.Millisecond.ToString();
        string gameServerID = LoginServerTest.Instance.CurGameServer.ID.ToString();
        string result = null;
        // The signed text is loginName + orderNo + server ID + md5SafeCode + time, hashed by
        // Get16Md5Str and upper-cased. Changing the order or any field changes the signature.
        string sign = LoginServerTest.Get16Md5Str(loginName + orderNo + gameServerID + md5SafeCode + currentTime).ToUpper();
        string ip = LoginServerTest.Instance.GetIp();
        // Any type other than weixin gets the zhifubao template.
        string url = GamePayType == PaymentType.weixin ? Config.GamePayWXPay : Config.GamePayAliPay;
        // Arguments fill the template by position, ip as {0} through state as {7}, so this order
        // must match the Config template.
        result = string.Format(url, ip, loginName, gameServerID, currentTime, gameCode, orderNo, sign, state);
        return result;
    }

    public string GetMobPayUrl(string ticketId)
    {
        string loginName = PlayerPrefs.GetString("sdkUin");
        string currentTime = DateTime.Now.Millisecond.ToString();
        string gameServerID = LoginServerTest.Instance.CurGameServer.ID.ToString();
        string result = null;
        // Signs with the orderNo field, not ticketId, so it depends on GameGotoPay having set the
        // order; ticketId and the app ID only go into the URL.
        string sign = LoginServerTest.Get16Md5Str(loginName + orderNo + gameServerID + md5SafeCode + currentTime).ToUpper();
        string ip = LoginServerTest.Instance.GetIp();
        string url = Config.MobPayUrl;
        result = string.Format(url, ip, loginName, gameServerID, currentTime, gameCode, orderNo, sign, state, mobPayAppId, ticketId);
        return result;
    }

    public string GetPayOrderUrl(PaymentType payType, string chargeDiamond, string description, string goodsId,int type)
    {
        string loginName = PlayerPrefs.GetString("sdkUin");
        string currentTime = DateTime.Now.Millisecond.ToString();
        string gameServerID = LoginServerTest.Instance.CurGameServer.ID.ToString();
        string result = null;
        // The signed text here is loginName + goodsId + chargeDiamond + server ID + md5SafeCode +
        // time, a different field set from GetGamePayUrl.
        string sign = LoginServerTest.Get16Md5Str(loginName + goodsId + chargeDiamond + gameServerID + md5SafeCode + currentTime).ToUpper();
        string ip = LoginServerTest.Instance.GetIp();
        string url = GetOrderUrl(payType);
        // The description is URL-escaped as UTF-8 so that spaces and non-ASCII titles survive in
        // the query string; eleven arguments fill {0} through {10}.
        result = string.Format(url, ip, loginName, gameServerID, currentTime, chargeDiamond, WWW.EscapeURL(description, Encoding.UTF8), gameCode, goodsId, sign, state,type);
        return result;
    }
    string GetOrderUrl(PaymentType payType)
    {
        switch (payType)
        {
            case PaymentType.weixin:
                return Config.GamePayGetOrder;
            case PaymentType.zhifubao:
                return Config.GameAliPayGetOrder;
            case PaymentType.ios:
                return Config.IosPayGetOrder;
            case PaymentType.google:
                return Config.GooglePayGetOrder;
            default:
                // An empty template makes GetPayOrder stop with an error log.
                return string.Empty;
        }
    }

    /// <summary>
    /// 构建Ios请求链接
    /// </summary>
    /// <param name="orderNo">订单号</param>
    /// <param name="iosResult">IOSPay支付后返回Json数据</param>
    /// <returns></returns>
    public string GetIosPayUrl(string orderNo, string iosResult, string price)
    {
        string url = string.Empty;
        // The receipt is URL-escaped because it is placed in a query string; the client IP is the
        // first argument.
        url = string.Format(Config.IosPayUrl, LoginServerTest.Instance.GetIp(), orderNo, WWW.EscapeURL(iosResult, Encoding.UTF8), price);
        return url;
    }

    /// <summary>
    /// 构建Google请求链接
    /// </summary>
    /// <param name="orderNo">订单号</param>
    /// <param name="gpjson">GooglePay支付后返回Json数据</param>
    /// <param name="gpsig">GooglePay支付后返回签名</param>
    /// <returns></returns>
    public string GetGooglePayUrl(string orderNo, string gpjson , string gpsig, string price)
    {
        string url = string.Empty;
        // The JSON and the signature are escaped separately, since either may contain characters
        // that are reserved in URLs.
        url = string.Format(Config.GooglePayUrl, LoginServerTest.Instance.GetIp(), orderNo, WWW.EscapeURL(gpjson, Encoding.UTF8),WWW.EscapeURL(gpsig,Encoding.UTF8), price);
        return url;
    }


    public void PurchasingToServer(PaymentType  paymentType, string url, Action callback)
    {
        Debug.Log("内购成功发送服务器验证数据");
        // Only ios and google are verified here; other types are ignored.
        switch (paymentType)
        {
            case PaymentType.ios:
                LoginServerTest.Instance.GetUrl(url, GameIOSPayResult, callback);
                break;
            case PaymentType.google:
                LoginServerTest.Instance.GetUrl(url, GameGooglePayResult, callback);
                break;
            default:
                break;
        }
    }

    public void GameIOSPayResult(string result)
    {
        // An empty response changes no state, so IsInPayment stays set.
        if (string.IsNullOrEmpty(result))
            return;
        // 6200 only logs. 6206 also clears IsInPayment and the saved iospay URL. Any other code
        // clears IsInPayment but keeps the saved URL.
        if (result.Equals("6200"))
        {
            DebugManager.Log("ios购买完成",DebugManager.DEBUG_TYPE.LOG);
        }
        else if (result.Equals("6206"))
        {
            DataManager.instant.IsInPayment = false;
            PlayerPrefs.SetString("iospay", string.Empty);
            DebugManager.Log("票据已经使用",DebugManager.DEBUG_TYPE.LOG);
        }
        else
        {
            DataManager.instant.IsInPayment = false;
            DebugManager.Log("购买失败",DebugManager.DEBUG_TYPE.LOG);
            DebugManager.Log(result,DebugManager.DEBUG_TYPE.LOG);
        }
    }

    //Google服务器验证
    public void GameGooglePayResult(string result)
    {
        if (string.IsNullOrEmpty(result))
            return;
        // Only 8900 counts as success; any other non-empty response clears IsInPayment without
        // touching the saved googlepay URL.
        if (result.Equals("8900"))
        {
            DebugManager.Log("Google购买完成",DebugManager.DEBUG_TYPE.LOG);
        }
        else
        {
            DataManager.instant.IsInPayment = false;
            DebugManager.Log("购买失败",DebugManager.DEBUG_TYPE.LOG);
            DebugManager.Log(result,DebugManager.DEBUG_TYPE.LOG);
        }
    }
    static string PurchaPayID = string.Empty;
    private static string payPrice = string.Empty;
}

/// <summary>
/// Inputs for one payment. money, title, goodsId and type go into the order URL, and purchasId is
/// the store product ID used for ios and google.
/// </summary>
public class PayParam
{
    public string Payee = "喵喵行动";
    public int type;
    public string money;
    public string title;
    public string desc;
    public string goodsId;
    public string purchasId;
    public string userID;
    public string userName;   
}
