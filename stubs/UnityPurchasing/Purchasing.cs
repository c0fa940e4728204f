// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service. It knows the products in its
// own catalogue file and answers for the ids the builder added. Every purchase is declined: the
// player never pays. Only a test's own call (paysForTests) makes it pay and hand back a receipt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using StandIns;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId, string payload);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public sealed class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public sealed class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
        public string localizedTitle { get; internal set; }
        public string localizedDescription { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
        public decimal localizedPrice { get; internal set; }
    }

    public sealed class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
    }

    public sealed class ProductCollection
    {
        public Product[] all { get; internal set; }
    }

    public sealed class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public sealed class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public sealed class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Set only by a test's own call: the billing service then takes the payment.</summary>
        public static bool paysForTests;
        static int transactions;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Each catalogue line needs five tab-separated fields: id, title, description, price
            // and currency. Builder ids missing from the catalogue are dropped.
            var catalogue = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "UnityPurchasing", "catalogue.txt"))
                .Select(l => l.Split('\t')).Where(f => f.Length == 5).ToDictionary(f => f[0]);
            var products = builder.products.Where(d => catalogue.ContainsKey(d.id)).Select(d =>
            {
                string[] f = catalogue[d.id];
                decimal price = decimal.Parse(f[3], System.Globalization.CultureInfo.InvariantCulture);
                return new Product
                {
                    definition = d,
                    metadata = new ProductMetadata
                    {
                        localizedTitle = f[1], localizedDescription = f[2], localizedPrice = price, isoCurrencyCode = f[4],
                        localizedPriceString = (f[4] == "GBP" ? "£" : "$") + f[3],
                    },
                };
            }).ToArray();
            Engine.After(0.5f, () =>
            {
                if (products.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(new Controller(listener, products), new Extensions());
            });
        }

        sealed class Extensions : IExtensionProvider { }

        sealed class Controller : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }

            public Controller(IStoreListener listener, Product[] all)
            {
                this.listener = listener;
                products = new ProductCollection { all = all };
            }

            public void InitiatePurchase(string productId, string payload)
            {
                // An id that is not in the catalogue makes First throw here, whereas Unity IAP
                // reports OnPurchaseFailed with ProductUnavailable.
                Product product = products.all.First(p => p.definition.id == productId);
                Device.Overlay("billing", "Buy " + product.metadata.localizedTitle + " for " + product.metadata.localizedPriceString);
                Engine.After(1f, () =>
                {
                    Device.Overlay("billing", null);
                    if (!paysForTests)
                    {
                        Device.Log("billing", "payment declined");
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                        return;
                    }
                    product.transactionID = "GPA.STANDIN-" + (++transactions);
                    string json = JsonConvert.SerializeObject(new { orderId = product.transactionID, productId, developerPayload = payload });
                    // A plain SHA-256 of the json in Base64, not an RSA signature as Google Play
                    // gives.
                    string signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(json)));
                    product.receipt = JsonConvert.SerializeObject(new
                    {
                        Store = "GooglePlay",
                        TransactionID = product.transactionID,
                        Payload = JsonConvert.SerializeObject(new { json, signature }),
                    });
                    Device.Log("billing", "paid " + product.metadata.localizedPriceString);
                    // The returned result is ignored, so a Pending purchase is never kept or
                    // delivered again, unlike in Unity IAP.
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                });
            }
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}
