// Stands in for Unity IAP (no app store here). The store's catalogue, one product a line (id and price
// text), is read from store-catalogue.txt beside the program. The store answers unpaid: a purchase
// ends in OnPurchaseFailed. Only a test's own call to StandInStore.Deliver hands a purchase, with a
// receipt, to ProcessPurchase.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The module argument is ignored; each call returns a new, empty builder.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public decimal localizedPrice { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal List<Product> list = new List<Product>();

        public Product[] all
        {
            get { return list.ToArray(); }
        }

        public Product WithID(string id)
        {
            return list.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IExtensionProvider
    {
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
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// Unity IAP reports to the listener asynchronously once the store answers; here
        /// OnInitialized or OnInitializeFailed is called before Initialize returns.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore { listener = listener };
            Dictionary<string, string> catalogue = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Purchasing", "store-catalogue.txt"))
                .Select(l => l.Trim().Split(' ', 2)).Where(f => f.Length == 2).ToDictionary(f => f[0], f => f[1]);
            // Products missing from the catalogue file are left out of the collection.
            // localizedPrice keeps only the digits and dots of the price text, so $0.99 gives
            // 0.99, and only a leading $ sets a currency code.
            foreach (ProductDefinition d in builder.products.Where(d => catalogue.ContainsKey(d.storeSpecificId)))
            {
                string price = catalogue[d.storeSpecificId];
                store.products.list.Add(new Product
                {
                    definition = d,
                    availableToPurchase = true,
                    metadata = new ProductMetadata
                    {
                        localizedPriceString = price,
                        localizedTitle = d.id,
                        localizedDescription = "",
                        localizedPrice = decimal.Parse(new string(price.Where(c => char.IsDigit(c) || c == '.').ToArray()), CultureInfo.InvariantCulture),
                        isoCurrencyCode = price.StartsWith("$") ? "USD" : ""
                    }
                });
            }
            StandInStore.current = store;
            if (store.products.list.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else listener.OnInitialized(store, store);
        }
    }

    public class StandInStore : IStoreController, IExtensionProvider
    {
        internal static StandInStore current;
        internal IStoreListener listener;
        static int transactions;
        public ProductCollection products { get; } = new ProductCollection();

        /// <summary>No payment can be made here: every purchase is declined.</summary>
        public void InitiatePurchase(Product product)
        {
            Debug.Log("Store: purchase of " + product.definition.id + " at " + product.metadata.localizedPriceString + " declined, unpaid");
            // The decline arrives before InitiatePurchase returns, whereas Unity IAP answers
            // later.
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        /// <summary>For tests only: the store delivers a purchase of the product, with a receipt.</summary>
        public static PurchaseProcessingResult Deliver(string productId)
        {
            Product product = current.products.WithID(productId);
            product.receipt = "{\"Store\":\"StandInStore\",\"TransactionID\":\"T" + ++transactions + "\",\"ProductId\":\"" + productId + "\"}";
            return current.listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }
    }
}
