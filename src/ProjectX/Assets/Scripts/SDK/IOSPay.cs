/*
 * Handles Apple in-app purchases through Unity IAP. Start creates the ConfigurationBuilder and
 * OnInitialized stores the store controller. OnIosPay checks both before storing one success and
 * one failure callback and starting the purchase. The store then reports through ProcessPurchase,
 * which passes the raw receipt to the success callback, or through OnPurchaseFailed; each callback
 * is nulled after it fires.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using System.Collections.Generic;
using LitJson;

public class IOSPay : MonoSingleton<IOSPay>, IStoreListener  {

    ConfigurationBuilder builder;

    /// <summary>
    /// Null until Unity IAP calls OnInitialized; OnIosPay treats null here as not initialized.
    /// </summary>
    IStoreController controller;

    public Action<string> PayCallBack;
    public Action PayDefeated;

    int iosPayId;

    List<TIOSPay> payList = new List<TIOSPay>();
    #region 函数
    public void Init()
    {
    }
    public void InitIOSPayBuilder()
    {
    }
    private void Start()
    {
        StandardPurchasingModule standardPurchasingModule = StandardPurchasingModule.Instance();

        builder = ConfigurationBuilder.Instance(standardPurchasingModule);

        UnityEngine.Debug.Log("IosPay==>Start");



    }
    //初始化成功
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {

        UnityEngine.Debug.LogError("IOSPay初始化失败");
    }
    //pay返回结果
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        UnityEngine.Debug.Log("IOSPay成功后回调");

        string isoCurrencyCode = e.purchasedProduct.metadata.isoCurrencyCode;
        string localizedDescription = e.purchasedProduct.metadata.localizedDescription;
        string localizedPrice = e.purchasedProduct.metadata.localizedPriceString;
        // The whole receipt string is forwarded unchanged. Complete is returned afterwards even
        // when no success callback is pending.
        string receipt = e.purchasedProduct.receipt;
        UnityEngine.Debug.Log("Ios返回购买成功");

        string base64 = receipt;
        UnityEngine.Debug.Log(base64);
        if (PayCallBack != null)
        {
            PayCallBack(receipt);
            PayCallBack = null;
        }
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        if(PayDefeated != null)
        {
            PayDefeated();
            PayDefeated = null;
        }
    }

    /// <summary>
    /// 此方法调用iosPay支付
    /// </summary>
    /// <param name="productId">登録Apple Store的ID</param>
    public void OnPurchaseClicked(string productId)
    {
        // Relies on OnInitialized having set controller and stores no callbacks, so the result
        // goes to whatever PayCallBack is already pending.
        controller.InitiatePurchase(productId);
    }
    /// <summary>
    /// IosPay调用
    /// </summary>
    /// <param name="IosPayID"></param>
    /// <param name="callBack"></param>
    /// <param name="defeated"></param>
    public void OnIosPay(string IosPayID, System.Action<string> callBack, Action defeated)
    {
        UnityEngine.Debug.Log("购买物品ID：" + IosPayID);
        // When not ready, defeated is called directly without being stored and no purchase is
        // started.
        if (controller == null || builder == null)
        {
            UnityEngine.Debug.LogError("IOSPay未初始化");
            if (defeated != null)
            {
                defeated();
            }
            return;
        }
        UnityEngine.Debug.Log("可购买物品长度：" + builder.products.Count);

        PayCallBack = callBack;
        PayDefeated = defeated;
        controller.InitiatePurchase(IosPayID);

        UnityEngine.Debug.Log("IOSPay下单支付中");
    }
    #endregion
}
