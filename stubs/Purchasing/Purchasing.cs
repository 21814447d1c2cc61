// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that sells nothing; every purchase answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined,
        DuplicateTransaction, Unknown
    }

    public interface IPurchasingModule { }
    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductDefinition(string id, ProductType type) { this.id = storeSpecificId = id; }
    }

    /// <summary>No store answers here, so there is no price: no currency ("XXX") and 0.</summary>
    public class ProductMetadata
    {
        public decimal localizedPrice { get; } = 0m;
        public string isoCurrencyCode { get; } = "XXX";
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// Always true here, while in Unity IAP it depends on what the store returned for the
        /// product.
        /// </summary>
        public bool availableToPurchase => true;
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        readonly List<Product> all;
        internal ProductCollection(IEnumerable<Product> products) { all = products.ToList(); }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public static class UnityPurchasing
    {
        /// <summary>Set only by a test's own call: purchases then pay. Nothing in the game or the Player sets it.</summary>
        internal static bool paysForTests;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Initialize answers at once, always through OnInitialized and never
            // OnInitializeFailed, while Unity IAP reaches the store first and calls back later.
            var store = new Store(listener, builder.products.Select(d => new Product(d)));
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }
            public Store(IStoreListener listener, IEnumerable<Product> products) { this.listener = listener; this.products = new ProductCollection(products); }

            public void InitiatePurchase(Product product)
            {
                if (paysForTests) listener.ProcessPurchase(new PurchaseEventArgs(product));
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;

            // Nothing was ever paid here, so there is nothing to restore.
            public void RestoreTransactions(Action<bool> callback) => callback(false);
        }
    }
}
