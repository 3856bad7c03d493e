// Stand-in for Unity IAP (billing): the products a run prices, and every purchase answered
// unpaid (failed) on the next frame unless a test's own call sets StandInPaid.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();
        public static ConfigurationBuilder Instance() { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { ids.Add(id); return this; }
    }

    public static class UnityPurchasing
    {
        /// <summary>Not Unity API: the app store's price of each product.</summary>
        public static readonly Dictionary<string, string> StandInPrices = new Dictionary<string, string>();

        /// <summary>Not Unity API: purchases are paid only when a test's own call sets this.</summary>
        public static bool StandInPaid;

        class Controller : IStoreController
        {
            public IStoreListener listener;
            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                EngineHost.Schedule(() =>
                {
                    if (!StandInPaid) listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    else
                    {
                        string payload = "{\\\"json\\\":\\\"" + productId + "\\\",\\\"signature\\\":\\\"stand-in\\\"}";
                        product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + Time.frameCount + "\",\"Payload\":\"" + payload + "\"}";
                        // Unity keeps a Pending result open until ConfirmPendingPurchase is
                        // called; this stub ignores the returned value.
                        listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                    }
                });
            }
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new Controller { listener = listener };
            foreach (string id in builder.ids)
            {
                string price;
                StandInPrices.TryGetValue(id, out price);
                controller.products.all.Add(new Product { definition = new ProductDefinition { id = id }, metadata = new ProductMetadata { localizedPriceString = price } });
            }
            // Unity initialises asynchronously and also passes an extension provider; this stub
            // calls OnInitialized at once, with the controller only.
            listener.OnInitialized(controller);
        }

        internal static void Reset()
        {
            StandInPrices.Clear();
            StandInPaid = false;
        }
    }
}
