// Stand-in for the Unity engine's in-app purchasing: the store lists the products but never takes payment (unpaid).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type) : this(id, storeSpecificId, type, true) { }
        public ProductDefinition(string id, ProductType type) : this(id, id, type, true) { }

        public ProductDefinition(string id, string storeSpecificId, ProductType type, bool enabled)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
            this.enabled = enabled;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
        public bool enabled { get; private set; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedDescription = description;
            isoCurrencyCode = currencyCode;
            this.localizedPrice = localizedPrice;
        }

        public ProductMetadata() : this("", "", "", "", 0m) { }

        public string localizedPriceString { get; internal set; }
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
        public decimal localizedPrice { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class ProductCollection
    {
        readonly List<Product> m_Products;

        internal ProductCollection(List<Product> products) { m_Products = products; }

        public HashSet<Product> set { get { return new HashSet<Product>(m_Products); } }
        public Product[] all { get { return m_Products.ToArray(); } }

        public Product WithID(string id) { return m_Products.Find(p => p.definition.id == id); }
        public Product WithStoreSpecificID(string id) { return m_Products.Find(p => p.definition.storeSpecificId == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreExtension { }
    public interface IStoreConfiguration { }
    public interface IPurchasingModule { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RefreshAppReceipt(Action<string> successCallback, Action errorCallback);
        string GetTransactionReceiptForProduct(Product product);
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
        void SetApplicationUsername(string applicationUsername);
    }

    public interface IGooglePlayStoreExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IAppleConfiguration : IStoreConfiguration
    {
        string appReceipt { get; }
        bool canMakePayments { get; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product, string payload);
        void InitiatePurchase(string productId, string payload);
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void FetchAdditionalProducts(HashSet<ProductDefinition> products, Action successCallback, Action<InitializationFailureReason> failCallback);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> m_Ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores) { foreach (string s in stores) m_Ids[s] = id; }
        public void Add(string id, params object[] stores) { foreach (object s in stores) m_Ids[s.ToString()] = id; }
        internal string Get(string store) { string v; return m_Ids.TryGetValue(store, out v) ? v : null; }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return m_Ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return m_Ids.GetEnumerator(); }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance() { return s_Instance; }
    }

    public class ConfigurationBuilder
    {
        readonly HashSet<ProductDefinition> m_Products = new HashSet<ProductDefinition>();

        ConfigurationBuilder() { }

        /// <summary>
        /// The modules are ignored here, and every call gives a fresh builder with no store chosen.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public HashSet<ProductDefinition> products { get { return m_Products; } }
        public bool useCatalogProvider { get; set; }

        public ConfigurationBuilder AddProduct(string id, ProductType type) { return AddProduct(id, type, null); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // Only the GooglePlay entry of the IDs is used, on any platform, whereas Unity takes
            // the id for the store in use.
            string storeId = storeIDs != null ? storeIDs.Get(GooglePlay.Name) ?? id : id;
            m_Products.Add(new ProductDefinition(id, storeId, type));
            return this;
        }

        public ConfigurationBuilder AddProducts(IEnumerable<ProductDefinition> products)
        {
            foreach (ProductDefinition p in products) m_Products.Add(p);
            return this;
        }

        public T Configure<T>() where T : IStoreConfiguration { return (T)(object)StoreConfiguration.Instance; }

        sealed class StoreConfiguration : IGooglePlayConfiguration, IAppleConfiguration
        {
            internal static readonly StoreConfiguration Instance = new StoreConfiguration();
            /// <summary>
            /// The public key is dropped, there is never an app receipt, and payments are always
            /// reported as unavailable.
            /// </summary>
            public void SetPublicKey(string key) { }
            public string appReceipt { get { return ""; } }
            public bool canMakePayments { get { return false; } }
        }
    }

    public static class UnityPurchasing
    {
        static bool s_PaidForTests;
        static int s_NextTransaction;

        // Test hook: only a test's own call makes the stand-in store take payment.
        public static void SetPaidForTests(bool paid) { s_PaidForTests = paid; }

        internal static bool Paid { get { return s_PaidForTests; } }
        internal static string NextTransactionId() { return "test-transaction-" + (++s_NextTransaction); }

        // As the real store does, initialization reports back on a later frame.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            List<Product> products = new List<Product>();
            foreach (ProductDefinition d in builder.products)
                products.Add(new Product(d, new ProductMetadata("", d.id, "", "USD", 0m)));
            Store store = new Store(listener, products);
            Loop.s_EndOfFrameActions.Add(() => listener.OnInitialized(store, store));
        }

        public static void ClearTransactionLog() { }

        internal static void Reset()
        {
            s_PaidForTests = false;
            s_NextTransaction = 0;
        }

        sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions
        {
            readonly IStoreListener m_Listener;
            readonly ProductCollection m_Products;
            readonly List<Product> m_List;

            internal Store(IStoreListener listener, List<Product> products)
            {
                m_Listener = listener;
                m_List = products;
                m_Products = new ProductCollection(products);
            }

            public ProductCollection products { get { return m_Products; } }

            public void InitiatePurchase(Product product, string payload)
            {
                Loop.s_EndOfFrameActions.Add(() =>
                {
                    if (product == null || !m_List.Contains(product))
                    {
                        m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                        return;
                    }
                    // Unless a test has switched payment on, every known product fails with
                    // PurchasingUnavailable, and availableToPurchase is never checked.
                    if (!Paid)
                    {
                        m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
                        return;
                    }
                    product.transactionID = NextTransactionId();
                    // The payload argument is not put into this receipt.
                    product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
                    // The result of ProcessPurchase is ignored and ConfirmPendingPurchase does
                    // nothing, so Pending has no effect, whereas Unity keeps such a purchase open
                    // and delivers it again until it is confirmed.
                    m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }

            public void InitiatePurchase(string productId, string payload) { InitiatePurchase(m_Products.WithID(productId), payload); }
            public void InitiatePurchase(Product product) { InitiatePurchase(product, ""); }
            public void InitiatePurchase(string productId) { InitiatePurchase(productId, ""); }

            public void FetchAdditionalProducts(HashSet<ProductDefinition> additional, Action successCallback, Action<InitializationFailureReason> failCallback)
            {
                // Products are added and success is reported straight away; failCallback is never
                // called.
                foreach (ProductDefinition d in additional) m_List.Add(new Product(d, new ProductMetadata("", d.id, "", "USD", 0m)));
                if (successCallback != null) successCallback();
            }

            public void ConfirmPendingPurchase(Product product) { }

            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

            /// <summary>
            /// Refreshing the receipt always fails here, and restoring reports success without
            /// delivering any earlier purchase through ProcessPurchase, as Unity does for owned
            /// items.
            /// </summary>
            public void RefreshAppReceipt(Action<string> successCallback, Action errorCallback) { if (errorCallback != null) errorCallback(); }
            public string GetTransactionReceiptForProduct(Product product) { return product != null ? product.receipt ?? "" : ""; }
            public void RestoreTransactions(Action<bool> callback) { if (callback != null) callback(true); }
            public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
            public void SetApplicationUsername(string applicationUsername) { }
        }
    }
}
