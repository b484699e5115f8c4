/*
 * Wraps Unity IAP for Google Play consumable purchases. InitGooglePayBuilder registers every
 * product from TGooglePayManager with a ConfigurationBuilder and starts UnityPurchasing. Unity IAP
 * later calls OnInitialized to hand over the store controller and extension provider that
 * IsInitialized checks. GooglePay stores a success and a failure callback, then BuyProduct starts
 * the purchase, and the store answers through ProcessPurchase or OnPurchaseFailed. The two
 * callbacks are shared state for one purchase at a time: each is nulled after it fires, so it runs
 * at most once, and a new GooglePay call replaces any pending pair.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System;


public class GooglePlayCtr : MonoSingleton<GooglePlayCtr>, IStoreListener
{

    #region 字段
    // 商店控制器.  
    IStoreController mStoreController;

    IExtensionProvider mExtensionProvider;

    ConfigurationBuilder builder;
    #endregion
    List<TGooglePay> payList = new List<TGooglePay>();

    /// <summary>
    /// Success callback for the pending purchase, given the Google Play purchase JSON and its
    /// signature taken from the receipt; set by GooglePay and nulled after one call.
    /// </summary>
    public Action<string, string> PayCallBack;
    /// <summary>
    /// Failure callback for the pending purchase; BuyProduct, OnPurchaseFailed or ProcessPurchase
    /// invokes and nulls it, whichever hits a failure first.
    /// </summary>
    public Action PayDefeated;
    #region 函数
    public void Init() {
        DebugManager.Log("GooglePayInit",DebugManager.DEBUG_TYPE.LOG);
        payList = new List<TGooglePay>();
        // Clearing the products makes InitGooglePayBuilder add the full product table again on its
        // next run.
        if (builder != null&&builder.products!=null)
        {
            builder.products.Clear();
        }
    }



    // 初始化，这一步便是调用unity内代码添加物品到其服务器的上传物品
    public void InitGooglePayBuilder()
    {
        // The builder is created once and kept, so later calls reuse the same instance and its
        // product list.
        if(builder == null)
        {
            StandardPurchasingModule standardPurchasingModule = StandardPurchasingModule.Instance();
            builder = ConfigurationBuilder.Instance(standardPurchasingModule);
            DebugManager.Log("GooglePay==>Start:builder" + builder,DebugManager.DEBUG_TYPE.LOG);
        }

        // Init empties builder.products, so the check below then finds zero products and re-adds
        // the whole table.
        if (payList == null || payList.Count == 0)
        {
            Init();
        }


        if (builder != null && builder.products != null &&builder.products.Count <= 0)
        { 
            TGooglePay[] googleAll = Singleton<TGooglePayManager>.Instance.GetAllItem();
            DebugManager.Log("TGooglePay==>arr:" + googleAll.Length,DebugManager.DEBUG_TYPE.LOG);
            for (int i = 0; i < googleAll.Length; i++)
            {
                // Each entry is registered as a consumable whose Google Play store ID equals its
                // own ID, so the same string works later in BuyProduct.
                builder.AddProduct(googleAll[i].googlepay, ProductType.Consumable, new IDs()
            {  
                {googleAll[i].googlepay, GooglePlay.Name}
            });
            }

        }

        // Initialization is asynchronous: this returns at once and the outcome arrives later in
        // OnInitialized or OnInitializeFailed. Until OnInitialized runs, BuyProduct takes its
        // failure path.
        UnityPurchasing.Initialize(this, builder);

        Debug.Log("开始初始化GooglePay");

    }

    /// <summary>
    /// googlepay支付方式
    /// </summary>
    /// <param name="productID"></param>
    public void BuyProduct(string productID)
    {

        if (IsInitialized())
        {
            // WithID returns null for an ID that was not registered; a product that exists but is
            // not available to purchase goes down the same failure path.
            Product product = mStoreController.products.WithID(productID);

            if (product != null && product.availableToPurchase)
            {
                // The purchase result arrives later through ProcessPurchase or OnPurchaseFailed,
                // not from this call.
                mStoreController.InitiatePurchase(product);

                UnityEngine.Debug.Log(product.metadata.localizedPrice);
            }

            else
            {
                UnityEngine.Debug.Log("fail: ===> " + productID);
                if(PayDefeated != null)
                {
                    PayDefeated();
                    PayDefeated = null;
                }

            }
        }
        else
        {
            // ... report the unavailability of Purchasing.
            UnityEngine.Debug.Log("BuyProductID FAIL. Not initialized.");
            if (PayDefeated != null)
            {
                PayDefeated();
                PayDefeated = null;
            }

        }
    }

    //恢复订单
    public void ReSotre()
    {
        // Nothing is restored before OnInitialized has set the controller and extension provider.
        if (!IsInitialized())
        {
            return;
        }

        if (mExtensionProvider != null)
        {
            //Ps: iOS系统特有的,Android会没有这个选项卡，只有Apple系统能用的恢复订单切入选项卡
            if (Application.platform == RuntimePlatform.IPhonePlayer
                    || Application.platform == RuntimePlatform.OSXPlayer)
            {
                var apple = mExtensionProvider.GetExtension<IAppleExtensions>();

                apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then
                    // no purchases are available to be restored.
                    UnityEngine.Debug.Log("RestorePurchases continuing: " + result +
                        ". If no further messages, no purchases available to restore.");
                });
            }
        }
    }

    //查询是否初始化成功

    bool IsInitialized()
    {

        // Both are set together by OnInitialized, so after a failed initialization this stays
        // false.
        return mStoreController != null && mExtensionProvider != null;
    }

    //根据谷歌支付id购买Googlepay
    public void GooglePay(string GooglePayId ,System.Action<string,string>callBack,Action defeated)
    {
        // Assigning here drops any callback pair left from an earlier purchase that never reported
        // back.
        PayCallBack = callBack;
        PayDefeated = defeated;
        BuyProduct(GooglePayId);
    }
    #endregion

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        mStoreController = controller;

        mExtensionProvider = extensions;
        UnityEngine.Debug.Log("----------------初始化成功---------------------");
        
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {

        // Only logged; the controller stays null, so later BuyProduct calls fail through
        // PayDefeated.
        UnityEngine.Debug.Log("----------------初始化失败-------------------- -：" + error);
    }

    public void OnPurchaseFailed(Product e, PurchaseFailureReason p)
    {
        if (PayDefeated != null)
        {
            PayDefeated();
            PayDefeated = null;
        }
        UnityEngine.Debug.Log("购买失败--------------------");
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Unity IAP receipts are JSON with a Payload field; for Google Play that field is itself a
        // JSON string holding the purchase data under json and its signature under signature.
        Dictionary<string, object> storeSpecificData = (Dictionary<string, object>)MiniJson.JsonDecode(e.purchasedProduct.receipt);

        if (storeSpecificData.ContainsKey("Payload"))
        {
            string pload = (string)storeSpecificData["Payload"];

            Dictionary<string, object> payload = (Dictionary<string, object>)MiniJson.JsonDecode(pload);
            string gpJson = string.Empty;
            string gpSig = string.Empty;


            if (payload.ContainsKey("json"))
            {
                gpJson = (string)payload["json"];
            }

            if (payload.ContainsKey("signature"))
            {
                gpSig = (string)payload["signature"];
            }
            // Both parts are forwarded together, so if either is empty the failure callback runs
            // instead. A receipt with no Payload key triggers neither callback.
            if (!string.IsNullOrEmpty(gpJson)  && !string.IsNullOrEmpty(gpSig))
            {
                if (PayCallBack != null)
                {
                    PayCallBack(gpJson, gpSig);
                    PayCallBack = null;
                }
            }
            else
            {
                DebugManager.Log("数据错误：gpJson或者gpSig为空",DebugManager.DEBUG_TYPE.LOG);
                if (PayDefeated != null)
                {
                    PayDefeated();
                    PayDefeated = null;
                }
            }
        }
        // Complete is returned on every path, including the data-error path, so Unity IAP treats
        // the consumable as finished whether or not the success callback ran.
        return PurchaseProcessingResult.Complete;
    }
}
