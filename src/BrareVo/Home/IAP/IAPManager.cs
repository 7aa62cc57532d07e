using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using BrareVo.Home.ChargingBox;

namespace BrareVo.Home.IAP
{
    /// <summary>
    /// Single scene-level store listener that registers consumable products with Unity IAP and
    /// hands completed receipts to the charging box for server billing.
    /// </summary>
    public class IAPManager : MonoBehaviour, IStoreListener
    {
        public static IAPManager Instance;
        string package1 = "package_0.99_10k";
        string package2 = "package_1.99_20k";
        string package3 = "package_2.99_30k";


        /// <summary>
        /// Static, so the controller outlives this component and blocks re-initialization even
        /// after the instance is destroyed.
        /// </summary>
        private static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;

        private List<string> listIapPackages = new List<string>();

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }   
            else
            {
                // A second copy is destroyed so only the first instance handles store callbacks.
                Destroy(gameObject);
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            
        }

        /// <summary>
        /// Registers the three hard-coded packages; these ids are never added to listIapPackages.
        /// </summary>
        public void TestInitializePurchasing()
        {
            if (m_StoreController != null)
                return;

            if (IsInitialized())
                return;

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(package1, ProductType.Consumable);
            builder.AddProduct(package2, ProductType.Consumable);
            builder.AddProduct(package3, ProductType.Consumable);

            //Unity initializes the PurchasinIAsp System asynchronously and makes a call to the OnInitialized() function when fully initialized. 
            UnityPurchasing.Initialize(this, builder);
        }

        public void InitPurchasePackage(GameProtocol.PAY.Product[] listIap)
        {
            // Initialization runs at most once; later calls with a different product list are
            // ignored, and a controller already set makes the list from the server stick for the
            // whole session.
            if (m_StoreController != null)
                return;

            if(IsInitialized())
                return;

            // The accepted-id list is rebuilt from the server list, keeping it the same as the
            // products registered with the builder.
            listIapPackages.Clear();
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            // A null listIap throws here; an empty array initializes the store with no products.
            for (int i = 0; i < listIap.Length; i++)
            {
                listIapPackages.Add(listIap[i].PakageId);
                builder.AddProduct(listIap[i].PakageId, ProductType.Consumable);
            }
            //Unity initializes the PurchasinIAsp System asynchronously and makes a call to the OnInitialized() function when fully initialized. 
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if both the Purchasing references are set.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        //---IExtensionProvider---
        //<summary>
        //Called by IStoreController when initialization has completed. Any IStoreController API can now be used.
        //</summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;
            Debug.Log("IAP OnInitialized");
        }

        //<summary>
        //Called by IStoreController when the initialization has failed to complete and there is no upgrade path to pursue.
        //</summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

            Debug.Log("IAP OnInitializeFailed: " + error);
        }

        public class Receipt
        {
            public string Store;
            public string TransactionID;
            public string Payload;
            public override string ToString()
            {
                return String.Format("Store: \"{0}\", TransactionID: \"{1}\", Payload: \"{2}\"", Store, TransactionID, Payload);
            }
        }

        public class Payload
        {
            public string Json;
            public string Signature;
            public override string ToString()
            {
                return String.Format("Payload: {{Json: \"{0}\", Signature: \"{1}\"}}", Json, Signature);
            }
        }

        public class Json
        {
            public string OrderId;
            public string PackageName;
            public string ProductId;
            public string PurchaseTime;
            public string PurchaseState;
            public string PurchaseToken;
            public override string ToString()
            {
                return String.Format("Json: {{OrderId: \"{0}\", PackageName: \"{1}\", ProductId: \"{2}\", PurchaseTime: \"{3}\", PurchaseState: \"{4}\", PurchaseToken: \"{5}\"}}", OrderId, PackageName, ProductId, PurchaseTime, PurchaseState, PurchaseToken);
            }
        }

        /// <summary>
        /// Called by IStoreController when a purchase is successfully completed.
        /// </summary>        
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // Hides the loading overlay that OnPurchaseClicked shows once a purchase starts.
            epic.common.Static.Instance.ShowLoading(false);
            Debug.Log("IAP ProcessPurchase");

            // Only ids registered through InitPurchasePackage are accepted; products added by
            // TestInitializePurchasing never enter listIapPackages, so their purchases fall to the
            // failure branch.
            if (listIapPackages != null && listIapPackages.Contains(args.purchasedProduct.definition.id))
            {
                // The receipt is parsed as JSON. An Apple receipt's Payload goes to PAY3 as it is;
                // Google's is itself a JSON string, so it takes a second parse to reach Json and Signature.
                Receipt receipt = JObject.Parse(args.purchasedProduct.receipt).ToObject<Receipt>();
                if (receipt.Store == "AppleAppStore")
                {
                    if (ChargingBoxViewScript.Instance)
                    {
                        ChargingBoxViewScript.Instance.RequestAppleBilling(args.purchasedProduct.definition.id, receipt.TransactionID, receipt.Payload);
                    }
                    return PurchaseProcessingResult.Complete;
                }
                Payload payload = JObject.Parse(receipt.Payload).ToObject<Payload>();
                // The payload and signature are stored in player prefs before the billing request,
                // so they are kept even when no charging box is open to send them.
                AppConfig.ClientConfig.PlayerPrefKey.SetIAPGoogleData(new AppConfig.ClientConfig.PlayerPrefKey.IAPGoogleData
                {
                    p = payload.Json,
                    s = payload.Signature
                });
                if (ChargingBoxViewScript.Instance)
                {
                    ChargingBoxViewScript.Instance.RequestGoogleBilling(payload.Json, payload.Signature);
                }
            }
            else
            {
                Debug.Log(String.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
                epic.common.AlertDialog.Create(string.Format("Process purchase failed.")).Show(epic.common.AlertDialog.Effect.NORMAL);
            }

            // Complete is returned on every path, including unrecognized products and a missing
            // charging box, so the store never redelivers the purchase.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// Called by IStoreController when a purchase failed to complete for any reason.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            epic.common.Static.Instance.ShowLoading(false);
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
            epic.common.AlertDialog.Create(string.Format("Purchase failed. {0}", failureReason)).Show(epic.common.AlertDialog.Effect.NORMAL);
        }

        public void OnPurchaseClicked(string productId)
        {
            // Exceptions are logged rather than rethrown, so a failed click leaves no loading
            // overlay showing.
            try
            {
                if (IsInitialized())
                {
                    Product product = m_StoreController.products.WithID(productId);
                    if (product != null && product.availableToPurchase)
                    {
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                        // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                        m_StoreController.InitiatePurchase(product);
                        // The overlay is shown only after InitiatePurchase is called;
                        // ProcessPurchase or OnPurchaseFailed hides it.
                        epic.common.Static.Instance.ShowLoading(true);
                    }
                    else
                    {
                        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                }
                else
                {
                    Debug.Log("BuyProductID FAIL. Not initialized.");
                }
            }
            catch (Exception e)
            {
                Debug.LogError("EXCEPTION: " + e.Message + " - " + e.StackTrace);
            }
        }
    }
}
