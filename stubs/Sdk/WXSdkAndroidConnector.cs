// Stand-in for the Android WeChat/Alipay SDK bridge: there is no WeChat or Alipay here, so every payment answers unpaid ("-1")
// and nothing is shared.
using System;
using UnityEngine;

public class WXSdkAndroidConnector
{
    public static readonly WXSdkAndroidConnector instance = new WXSdkAndroidConnector();

    public void WXPay(string prepayId, string sign, string mchId, string nonceStr, string time, Action<string> callback)
    {
        callback("-1");
    }

    public void AliPay(string order, Action<string> callback)
    {
        callback("-1");
    }

    public void WXShareImg(string path, int scene)
    {
        Debug.Log("WXSdkAndroidConnector: no WeChat to share " + path + " with");
    }
}
