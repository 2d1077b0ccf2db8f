// Stand-ins for the services the scripts import, not rebuilt: Unity Ads (UnityEngine.Advertisements), Unity IAP
// (UnityEngine.Purchasing), Unity Analytics (UnityEngine.Analytics), Google Play sign-in through UnityEngine.Social,
// and the namespaces that are only imported (UnityEngine.SceneManagement, UnityEngine.Networking).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    // Shows nothing; every ad reports its result at once
    public static class Advertisement
    {
        // What every ad reports: Finished, unless a test sets another result
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            // Unity Ads gives false until the placement has loaded an ad.
            return true;
        }

        public static void Show()
        {
            Debug.Log("ad: shown");
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("ad: " + placementId + " " + result);
            // The callback runs before Show returns, while Unity Ads reports the result only after
            // the ad is closed.
            options.resultCallback(result);
        }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule
    {
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    // No store gives a price here
    public class ProductMetadata
    {
        public decimal localizedPrice;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;

        public Product(string id)
        {
            definition = new ProductDefinition { id = id, storeSpecificId = id };
        }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    // Only a test's own call constructs one and hands it to ProcessPurchase
    public class PurchaseEventArgs
    {
        public Product purchasedProduct;

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule module)
        {
            // The module argument is ignored here, while Unity IAP uses it to pick and configure
            // the store.
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// The product type is dropped here, unlike Unity IAP, which records it on the product
        /// definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product(id));
            return this;
        }
    }

    // Initialises at once with the builder's products; every purchase is answered unpaid
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener, products = builder.products };
            // OnInitialized runs before Initialize returns, while Unity IAP initialises
            // asynchronously and calls the listener later.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                // Gives null for every extension, so a caller that asks for IAppleExtensions gets
                // null; Unity IAP returns the store's implementation of the extension.
                return default(T);
            }
        }
    }
}

namespace UnityEngine.Analytics
{
    // Prints the event and its parameters
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> parameters = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData)
            {
                parameters.Add(pair.Key + "=" + pair.Value);
            }
            Debug.Log("analytics: " + customEventName + " " + string.Join(", ", parameters));
        }
    }
}

namespace UnityEngine
{
    // Signs in a local player (no Google Play here)
    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Google Play: signed in");
            callback(true);
        }
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                Debug.Log("Google Play: leaderboard " + board + " " + score);
            }
            callback(localUser.authenticated);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                Debug.Log("Google Play: achievement " + achievementID + " " + progress + " %");
            }
            callback(localUser.authenticated);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Only imported by the scripts
    public struct Scene
    {
    }
}

namespace UnityEngine.Networking
{
    // Only imported by the scripts
    public class UnityWebRequest
    {
    }
}
