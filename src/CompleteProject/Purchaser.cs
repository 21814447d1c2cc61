using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using DoozyUI;
using UnityEngine.UI;

namespace CompleteProject
{
    // Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        public Text[] PrizeTxts;
        //IAPs Identifyed in Unity's IAP settings menu ('kProduct00X' or 'subscription')
        public static string kProductIDConsumable = "consumable";
        public static string kProductIDNonConsumable = "nonconsumable";
        public static string kProductIDSubscription = "subscription";



        // Apple App Store-specific product identifier for the subscription product.
        private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";

        //Google Play Store-specific product identifier subscription product.
        private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";


        public static string PRODUCT_100_COINS = "coins_pack1";
        public static string PRODUCT_220_COINS = "coins_pack2";
        public static string PRODUCT_500_COINS = "coins_pack3";
        public static string PRODUCT_1500_COINS = "coins_pack4";
        public static string PRODUCT_300_COINS = "coins_pack5";
        public static string PRODUCT_NOADS = "no_ads";
        public static string PRODUCT_NOADSFOREVER = "no_ads_unlock_levels";
        public static string PRODUCT_UNLOCK = "unlock_all";

        public static string price1Txt = "0";
        public static string price2Txt = "0";
        public static string price3Txt = "0";
        public static string price4Txt = "0";
        public static string price5Txt = "0";
        public static string price6Txt = "0";
        public static string price7Txt = "0";

        public string BundleIdIOS = string.Empty;

        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        private static PurchaseCoins purchase;
        // Flag to know if paltform is IOS
        public bool isIOS;

        void Awake()
        {
            PrizeTxts[0].text = price1Txt;
            PrizeTxts[1].text = price2Txt;
            PrizeTxts[2].text = price3Txt;
            PrizeTxts[3].text = price4Txt;
            PrizeTxts[4].text = price5Txt;
            PrizeTxts[5].text = price6Txt;
            PrizeTxts[6].text = price7Txt;
        }

        // Use this for initialization
        void Start()
        {
            purchase = gameObject.GetComponent<PurchaseCoins>();

            // Prepend the ios bundle id.
            if (isIOS && !PRODUCT_NOADS.StartsWith(BundleIdIOS + ".")) {
                PRODUCT_NOADS = BundleIdIOS + "." + PRODUCT_NOADS;
                PRODUCT_UNLOCK = BundleIdIOS + "." + PRODUCT_UNLOCK;
            }

            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null) {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }

        }

        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized()) {
                // ... we are done here.
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            builder.AddProduct(PRODUCT_100_COINS, ProductType.Consumable);
            builder.AddProduct(PRODUCT_220_COINS, ProductType.Consumable);
            builder.AddProduct(PRODUCT_500_COINS, ProductType.Consumable);
            builder.AddProduct(PRODUCT_1500_COINS, ProductType.Consumable);
            builder.AddProduct(PRODUCT_300_COINS, ProductType.Consumable);
            builder.AddProduct(PRODUCT_NOADS, ProductType.NonConsumable);
            builder.AddProduct(PRODUCT_NOADSFOREVER, ProductType.NonConsumable);
            builder.AddProduct(PRODUCT_UNLOCK, ProductType.NonConsumable);

            // Initialize Unity Purchasing
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            // Only say we are initialized if the store controller is not null
            // and we have an extension provider to execute methods within.
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public void BuyConsumable()
        {
            BuyProductID(kProductIDConsumable);
        }


        public void BuyNonConsumable()
        {
            BuyProductID(kProductIDNonConsumable);
        }

        public void BuySubscription()
        {
            BuyProductID(kProductIDSubscription);
        }

        public void Buy100Coins()
        {
            BuyProductID(PRODUCT_100_COINS);
        }

        public void Buy220Coins()
        {
            BuyProductID(PRODUCT_220_COINS);
        }

        public void Buy500Coins()
        {
            BuyProductID(PRODUCT_500_COINS);
        }

        public void Buy1500Coins()
        {
            BuyProductID(PRODUCT_1500_COINS);
        }
        public void Buy300Coins()
        {
            BuyProductID(PRODUCT_300_COINS);
        }


        public void BuyNoAds()
        {
            BuyProductID(PRODUCT_NOADS);
        }
        public void BuyNoAdsForever()
        {
            BuyProductID(PRODUCT_NOADSFOREVER);
        }

        public void BuyUnlockAll()
        {
            BuyProductID(PRODUCT_UNLOCK);
        }

        void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized()) {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                if (product != null && product.availableToPurchase) {
                    Debug.Log("Product Available.");
                }

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase) {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                    m_StoreController.InitiatePurchase(product);
                } else {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            } else {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }

        // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
        // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized()) {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            // If we are running on an Apple device ... 
            if (Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.OSXPlayer) {
                // ... begin restoring purchases
                Debug.Log("RestorePurchases started ...");

                // Fetch the Apple store-specific subsystem.
                var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
                // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
                // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
                apple.RestoreTransactions((result) => {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
            } else {
                // We are not running on an Apple device. No work is necessary to restore purchases.
                Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            }
        }


        //  
        // --- IStoreListener
        //

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // Purchasing has succeeded initializing. Collect our Purchasing references.
            Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;

            string currencyCode = controller.products.WithID(PRODUCT_NOADS).metadata.isoCurrencyCode;

            string price_100 = controller.products.WithID(PRODUCT_100_COINS).metadata.localizedPrice.ToString();
            string price_220 = controller.products.WithID(PRODUCT_220_COINS).metadata.localizedPrice.ToString();
            string price_500 = controller.products.WithID(PRODUCT_500_COINS).metadata.localizedPrice.ToString();
            string price_1500 = controller.products.WithID(PRODUCT_1500_COINS).metadata.localizedPrice.ToString();
            string price_NoAds = controller.products.WithID(PRODUCT_NOADS).metadata.localizedPrice.ToString();
            string price_NoAdsForever = controller.products.WithID(PRODUCT_NOADSFOREVER).metadata.localizedPrice.ToString();
            string price_Unlock = controller.products.WithID(PRODUCT_UNLOCK).metadata.localizedPrice.ToString();
            string price_300 = controller.products.WithID(PRODUCT_300_COINS).metadata.localizedPrice.ToString();




            PrizeTxts[0].text = currencyCode + " " + price_100;
            PrizeTxts[1].text = currencyCode + " " + price_220;
            PrizeTxts[2].text = currencyCode + " " + price_500;
            PrizeTxts[3].text = currencyCode + " " + price_1500;
            PrizeTxts[4].text = currencyCode + " " + price_NoAds;
            PrizeTxts[5].text = currencyCode + " " + price_NoAdsForever;
            PrizeTxts[6].text = currencyCode + " " + price_Unlock;

            price1Txt = PrizeTxts[0].text;
            price2Txt = PrizeTxts[1].text;
            price3Txt = PrizeTxts[2].text;
            price4Txt = PrizeTxts[3].text;
            price5Txt = PrizeTxts[4].text;
            price6Txt = PrizeTxts[5].text;
            price7Txt = PrizeTxts[6].text;
        }


        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }


        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {

            // A consumable product has been purchased by this user.
            if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_100_COINS, StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchase.PurchaseCompleted(0);
            } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_220_COINS, StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchase.PurchaseCompleted(1);
            } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_500_COINS, StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchase.PurchaseCompleted(2);
            } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_1500_COINS, StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchase.PurchaseCompleted(3);
            } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_300_COINS, StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchase.PurchaseCompleted(4);
            }

            // Or ... a non-consumable product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NOADS, StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchase.PurchaseNonConsumableCompleted(0);
            } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NOADSFOREVER, StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchase.PurchaseNonConsumableCompleted(1);

            } else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_UNLOCK, StringComparison.Ordinal)) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchase.PurchaseNonConsumableCompleted(2);

            }
            // Or ... a subscription product has been purchased by this user.
            else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal )) {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            else {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

                purchase.PurchaseFailed();
            }




            return PurchaseProcessingResult.Complete;
        }


        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
            // this reason with the user to guide their troubleshooting actions.
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

            purchase.PurchaseFailed();
        }
    }
}
