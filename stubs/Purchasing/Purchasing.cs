// Stand-in for Unity IAP (UnityEngine.Purchasing): not the real store. Billing answers unpaid; only a test may approve a purchase.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PaymentDeclined }
    public enum InitializationFailureReason { NoProductsAvailable }

    public interface IExtensionProvider { }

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
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        /// <summary>
        /// The modules are ignored in this stub, whereas in Unity IAP the module decides which
        /// store is used.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The ProductType argument is dropped and storeSpecificId is set to the id, whereas a
            // Unity IAP ProductDefinition keeps the product type.
            definitions.RemoveAll(d => d.id == id);
            definitions.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id) { this.id = id; storeSpecificId = id; }
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; private set; }
        /// <summary>The stand-in store lists every configured product.</summary>
        public bool availableToPurchase { get { return true; } }
        /// <summary>Null until a test-approved purchase is delivered.</summary>
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        readonly List<Product> all = new List<Product>();
        internal ProductCollection(List<ProductDefinition> definitions) { foreach (ProductDefinition d in definitions) all.Add(new Product(d)); }
        internal int Count { get { return all.Count; } }
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; private set; }
    }

    public abstract class UnityPurchasing
    {
        /// <summary>Answers on the next frame, as the real store does asynchronously.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            ProductCollection products = new ProductCollection(builder.definitions);
            StandInStore.Later(delegate
            {
                if (products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(new StandInStore.Controller(listener, products), new StandInStore.Extensions());
            });
        }
    }

    /// <summary>The stand-in store. Every purchase is declined unless a test has called
    /// ApproveNextPurchase; nothing in the program may call it.</summary>
    public static class StandInStore
    {
        static string approvedReceipt;
        static Runner runner;

        /// <summary>For tests only: the next InitiatePurchase succeeds and delivers this receipt (Unity's
        /// {"Store","TransactionID","Payload"} JSON) to ProcessPurchase.</summary>
        public static void ApproveNextPurchase(string receipt) { approvedReceipt = receipt; }

        /// <summary>Runs the store's answer on the next frame (dropped if the scene is reset first).</summary>
        internal static void Later(Action action)
        {
            if (!runner)
            {
                GameObject go = new GameObject("UnityIAP (stand-in)");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            runner.StartCoroutine(NextFrame(action));
        }

        static IEnumerator NextFrame(Action action)
        {
            yield return null;
            action();
        }

        internal class Runner : MonoBehaviour { }

        internal class Extensions : IExtensionProvider { }

        internal class Controller : IStoreController
        {
            readonly IStoreListener listener;
            internal Controller(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                string receipt = approvedReceipt;
                approvedReceipt = null;
                Later(delegate
                {
                    // Unless a test called ApproveNextPurchase beforehand, every purchase ends in
                    // PaymentDeclined. Unity IAP would instead start the platform store's payment
                    // flow.
                    if (receipt == null) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                    product.receipt = receipt;
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                });
            }
        }
    }
}
