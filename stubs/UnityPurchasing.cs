// Stand-in for Unity IAP (namespace UnityEngine.Purchasing): billing can't be reached here. The
// store initialises with the products asked for, priced from the price list below, and every
// purchase answers unpaid: the listener hears that it failed. Only a test may set
// StoreStandIn.Pays to make the store pay; nothing in the start sets it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        static readonly Dictionary<string, string> priceList = new Dictionary<string, string>
        {
            ["100goldencoin"] = "0,99 €", ["500goldencoin"] = "3,99 €", ["1000goldencoin"] = "6,99 €",
            ["10gemas"] = "0,99 €", ["50gemas"] = "3,99 €", ["100gemas"] = "6,99 €", ["500gemas"] = "24,99 €",
        };

        public ProductDefinition definition;
        public ProductMetadata metadata;

        public Product(string id)
        {
            definition = new ProductDefinition { id = id };
            metadata = new ProductMetadata { localizedPriceString = priceList.GetValueOrDefault(id, "") };
        }
    }

    public class ProductCollection
    {
        internal List<Product> all;
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Calls OnInitialized at once, inside Initialize, with null extensions; Unity IAP
        /// initialises asynchronously and hands the listener an extension provider.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) =>
            listener.OnInitialized(new StoreStandIn(listener, builder.ids), null);
    }

    public class StoreStandIn : IStoreController
    {
        /// <summary>For tests only: makes the store pay.</summary>
        public static bool Pays;
        readonly IStoreListener listener;
        public ProductCollection products { get; }

        internal StoreStandIn(IStoreListener listener, List<string> ids)
        {
            this.listener = listener;
            products = new ProductCollection { all = ids.Select(id => new Product(id)).ToList() };
        }

        public void InitiatePurchase(Product product)
        {
            // The listener is answered within this call and ProcessPurchase's result is dropped;
            // Unity IAP answers later from the store and keeps a purchase pending until Complete
            // comes back.
            if (Pays) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
