// Stand-in for Unity IAP (namespace UnityEngine.Purchasing): a billing stand-in that answers
// unpaid. UnityPurchasing.Initialize calls OnInitialized on the engine loop with the configured
// products; every purchase ends in OnPurchaseFailed(PaymentDeclined) on the engine loop. Only a
// test's own call to StandInStore.DeliverNextPurchaseForTest makes the next purchase reach
// ProcessPurchase, with a Unity-IAP-shaped Google Play receipt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using SimpleJSON;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Unity IAP also has NonConsumable and Subscription, but this stub has only Consumable.
    /// </summary>
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    /// <summary>
    /// Unity IAP has more failure reasons, such as PurchasingUnavailable, SignatureInvalid,
    /// DuplicateTransaction and Unknown, but this stub gives only these four.
    /// </summary>
    public enum PurchaseFailureReason { ExistingPurchasePending, ProductUnavailable, UserCancelled, PaymentDeclined }
    /// <summary>
    /// Unity IAP also has PurchasingUnavailable and AppNotKnown. This stub fails initialization
    /// only with NoProductsAvailable, when the builder holds no products.
    /// </summary>
    public enum InitializationFailureReason { NoProductsAvailable }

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
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }
    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }
    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static StandardPurchasingModule instance;
        public static StandardPurchasingModule Instance() { return instance ?? (instance = new StandardPurchasingModule()); }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        /// <summary>
        /// The type argument is dropped here, unlike Unity IAP, whose ProductDefinition keeps it as
        /// its type property.
        /// </summary>
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; internal set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> list;
        internal ProductCollection(List<Product> list) { this.list = list; }
        public Product WithID(string id) { return list.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        ConfigurationBuilder() { }

        /// <summary>
        /// This stub ignores the modules, and each call returns a new builder with no products.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!products.Any(p => p.id == id)) products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder.products);
            StandInLoop.Post(() =>
            {
                if (builder.products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            });
        }
    }

    /// <summary>The stand-in store: controller, extension provider and Apple extensions.</summary>
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        static string deliverNextToken;

        /// <summary>Non-Unity, for tests only: the next purchase (from any store instance) is
        /// delivered to ProcessPurchase with a Google Play receipt whose inner json holds this
        /// purchaseToken, instead of failing with PaymentDeclined.</summary>
        public static void DeliverNextPurchaseForTest(string purchaseToken) { deliverNextToken = purchaseToken; }

        /// <summary>Non-Unity: transaction ids the game has confirmed (ConfirmPendingPurchase),
        /// in order.</summary>
        public static readonly List<string> ConfirmedTransactions = new List<string>();

        readonly IStoreListener listener;
        readonly List<Product> list;
        readonly ProductCollection collection;
        Product pending; // a delivered purchase not yet confirmed

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            list = definitions.Select(d => new Product(d)).ToList();
            collection = new ProductCollection(list);
        }

        public ProductCollection products { get { return collection; } }

        public void InitiatePurchase(Product product)
        {
            if (product == null) return;
            if (pending != null)
            {
                StandInLoop.Post(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                return;
            }
            if (!list.Contains(product) || !product.availableToPurchase)
            {
                StandInLoop.Post(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            string token = deliverNextToken;
            deliverNextToken = null;
            if (token == null)
            {
                StandInLoop.Post(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
                return;
            }
            pending = product;
            product.transactionID = "GPA." + Guid.NewGuid().ToString("N").Substring(0, 20).ToUpperInvariant();
            product.receipt = BuildReceipt(product, token);
            StandInLoop.Post(() =>
            {
                if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
                    ConfirmPendingPurchase(product);
            });
        }

        public void ConfirmPendingPurchase(Product product)
        {
            if (product == null || pending != product) return;
            pending = null;
            ConfirmedTransactions.Add(product.transactionID);
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T ? (T)(object)this : default(T);
        }

        // Nothing was bought in this store, so there is nothing to restore.
        public void RestoreTransactions(Action<bool> callback)
        {
            if (callback != null) StandInLoop.Post(() => callback(true));
        }

        // {"Store":"GooglePlay","TransactionID":..,"Payload":"{\"json\":\"{..purchaseToken..}\",\"signature\":..}"}
        static string BuildReceipt(Product product, string purchaseToken)
        {
            var inner = new JSONClass();
            inner["orderId"] = product.transactionID;
            inner["packageName"] = Application.identifier;
            inner["productId"] = product.definition.storeSpecificId;
            inner["purchaseTime"].AsLong = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            inner["purchaseState"].AsInt = 0;
            inner["purchaseToken"] = purchaseToken;
            string json = inner.ToString();
            string signature;
            // A real Google Play receipt carries an RSA signature made with the Play key, but here
            // it is only a base64 SHA-256 hash of the json, so it will not verify against a Play
            // public key.
            using (var sha = SHA256.Create())
                signature = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(json)));
            var payload = new JSONClass();
            payload["json"] = json;
            payload["signature"] = signature;
            var receipt = new JSONClass();
            receipt["Store"] = "GooglePlay";
            receipt["TransactionID"] = product.transactionID;
            receipt["Payload"] = payload.ToString();
            return receipt.ToString();
        }
    }
}
