// Stand-in for Unity IAP (UnityEngine.Purchasing): a billing service. Initializing makes the
// products the game defines available, each with the store's listing of it from StoreListing.json
// beside this file (copied beside the binaries): product id to title, price text and description.
// The pack that removes the ads is the one whose description says ADS FREE (coin_6). A product
// the listing doesn't name has its id as title and empty texts. The store answers unpaid: a
// purchase is reported failed (payment declined) unless a test's own call to ApproveNextPurchase
// came first, in which case it is reported to ProcessPurchase as paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IPurchasingModule { }

    public interface IExtensionProvider { }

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
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; }
        public string id { get; private set; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedDescription = description;
        }

        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
    }

    public class Product
    {
        static readonly Dictionary<string, Dictionary<string, string>> sListing =
            JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "StoreListing.json")));

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = sListing.TryGetValue(definition.id, out Dictionary<string, string> listed)
                ? new ProductMetadata(listed["price"], listed["title"], listed["description"]) : new ProductMetadata("", definition.id, "");
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        readonly Product[] mProducts;

        internal ProductCollection(IEnumerable<Product> products) { mProducts = products.ToArray(); }

        public Product WithID(string id) { return mProducts.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> mProducts = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            mProducts.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool sApproveNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            sApproveNext = false;
            listener.OnInitialized(new Controller(listener, builder.mProducts), new Extensions());
        }

        /// <summary>For a test only: the next purchase is paid.</summary>
        public static void ApproveNextPurchase() { sApproveNext = true; }

        class Extensions : IExtensionProvider { }

        class Controller : IStoreController
        {
            readonly IStoreListener mListener;

            public Controller(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
            {
                mListener = listener;
                products = new ProductCollection(definitions.Select(d => new Product(d)));
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                if (sApproveNext)
                {
                    sApproveNext = false;
                    mListener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    mListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
