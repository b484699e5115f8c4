// Stand-in for UnityEngine.Purchasing (Unity IAP): the store answers unpaid unless a test itself calls StandInStore.AllowPurchases.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    // Test hook: only a test's own call turns purchases on; nothing in the game or the Player does.
    public static class StandInStore
    {
        internal static bool allowed;
        internal static string receipt;

        public static void AllowPurchases(string receiptOfEachPurchase)
        {
            allowed = true;
            receipt = receiptOfEachPurchase;
        }
    }

    public class IDs : IEnumerable
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                ids[store] = id;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return ids.GetEnumerator();
        }
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ProductMetadata
    {
        public decimal localizedPrice { get; }
        public string localizedPriceString { get; } = "";
        public string isoCurrencyCode { get; } = "";
        public string localizedDescription { get; } = "";
    }

    public class Product
    {
        internal Product(string id)
        {
            this.id = id;
        }

        public string id { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public string receipt { get; internal set; }
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        readonly List<Product> all;

        internal ProductCollection(List<Product> all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return all.Find(p => p.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public class ConfigurationBuilder
    {
        public List<Product> products { get; } = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new Product(id));
            return this;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (StandInStore.allowed)
            {
                Store store = new Store(listener, new ProductCollection(new List<Product>(builder.products)));
                listener.OnInitialized(store, store);
            }
            else
            {
                listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
            }
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(string productId)
            {
                InitiatePurchase(products.WithID(productId));
            }

            public void InitiatePurchase(Product product)
            {
                if (StandInStore.allowed && product != null)
                {
                    product.receipt = StandInStore.receipt;
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                }
            }

            public T GetExtension<T>()
            {
                return (T)(object)this;
            }

            // Nothing was bought before, so there is nothing to restore.
            public void RestoreTransactions(Action<bool> callback)
            {
                callback(true);
            }
        }
    }
}
