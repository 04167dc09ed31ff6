// Stand-in for Unity IAP (UnityEngine.Purchasing): the store lists the configured products and declines every payment.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; storeSpecificId = id; this.type = type; }
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, decimal price) { localizedPriceString = priceString; localizedPrice = price; }
        public string localizedPriceString { get; private set; }
        public decimal localizedPrice { get; private set; }
    }

    public class Product
    {
        public Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        /// <summary>
        /// Always true, whereas Unity IAP reports whether the store actually offers the product.
        /// </summary>
        public bool availableToPurchase => true;
    }

    public class ProductCollection
    {
        public ProductCollection(Product[] products) { all = products; }
        public Product[] all { get; private set; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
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

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id, type)); return this; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // No store answers with prices, so every product is listed without one.
            var products = builder.products.Select(d => new Product(d, new ProductMetadata("", 0m))).ToArray();
            var store = new DecliningStore { listener = listener, products = new ProductCollection(products) };
            // The listener is called synchronously, before Initialize returns. Unity IAP answers
            // later, once the store has replied.
            listener.OnInitialized(store, store);
        }

        class DecliningStore : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            /// <summary>
            /// Every purchase fails at once with PaymentDeclined, and ProcessPurchase is never
            /// reached. No store dialog appears.
            /// </summary>
            public void InitiatePurchase(Product product) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); }

            /// <summary>
            /// The same object is cast to any requested T. A T other than IAppleExtensions throws
            /// InvalidCastException.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension => (T)(IStoreExtension)this;

            /// <summary>
            /// Reports failure immediately without contacting any store.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) { callback(false); }
        }
    }
}
