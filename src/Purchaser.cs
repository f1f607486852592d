using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Both references are static, so another Purchaser instance, for example after a scene reload,
    /// reuses them instead of initializing again.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.


    /// <summary>
    /// General product ids, used by the Buy methods and matched in ProcessPurchase.
    /// </summary>
    private static string kProductDiamonds1 = "diamondTier1";
    private static string kProductDiamonds2 = "diamondTier2";
    private static string kProductDiamonds3 = "diamondTier3";
    private static string kProductDiamonds4 = "diamondTier4";
    private static string kProductDiamonds5 = "diamondTier5";

    /// <summary>
    /// Google Play store ids, each mapped below to the general id of the same tier.
    /// </summary>
    private static string kProductNameGooglePlayDiamond1 = "dravenix.diamonds.tier1";
    private static string kProductNameGooglePlayDiamond2 = "dravenix.diamonds.tier2";
    private static string kProductNameGooglePlayDiamond3 = "dravenix.diamonds.tier3";
    private static string kProductNameGooglePlayDiamond4 = "dravenix.diamonds.tier4";
    private static string kProductNameGooglePlayDiamond5 = "dravenix.diamonds.tier5";


    /// <summary>
    /// Start only begins setup, and the store answers later through OnInitialized or
    /// OnInitializeFailed.
    /// </summary>
    void Start()
    {
        if (m_StoreController == null)
        {

            InitializePurchasing();
        }
    }

    /// <summary>
    /// This returns early once both references are set, so calling it again does nothing after a
    /// successful setup.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }


        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a ccnsumable product.
        builder.AddProduct(kProductDiamonds1, ProductType.Consumable, new IDs
        {
             { kProductNameGooglePlayDiamond1, GooglePlay.Name }
        });

        builder.AddProduct(kProductDiamonds2, ProductType.Consumable, new IDs
        {
             { kProductNameGooglePlayDiamond2, GooglePlay.Name }
        });

        builder.AddProduct(kProductDiamonds3, ProductType.Consumable, new IDs
        {
             { kProductNameGooglePlayDiamond3, GooglePlay.Name }
        });

        builder.AddProduct(kProductDiamonds4, ProductType.Consumable, new IDs
        {
             { kProductNameGooglePlayDiamond4, GooglePlay.Name }
        });

        builder.AddProduct(kProductDiamonds5, ProductType.Consumable, new IDs
        {
             { kProductNameGooglePlayDiamond5, GooglePlay.Name }
        });


        // Initialization is asynchronous. Until OnInitialized runs, IsInitialized is false and
        // every buy call only logs.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both the controller and the extension provider must be set, because RestorePurchases needs
    /// the provider as well.
    /// </summary>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// One public entry per tier so UI buttons can call them without arguments.
    /// </summary>
    public void BuyDiamondTier1()
    {
        BuyProductID(kProductDiamonds1);
    }

    public void BuyDiamondTier2()
    {
        BuyProductID(kProductDiamonds2);
    }

    public void BuyDiamondTier3()
    {
        BuyProductID(kProductDiamonds3);
    }

    public void BuyDiamondTier4()
    {
        BuyProductID(kProductDiamonds4);
    }

    public void BuyDiamondTier5()
    {
        BuyProductID(kProductDiamonds5);
    }

    /// <summary>
    /// Any exception is logged and swallowed, so a failure here never reaches ProcessPurchase or
    /// OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        try
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {

                    // Logging here does not mean the purchase succeeded. The result comes later in
                    // ProcessPurchase or OnPurchaseFailed.
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            // ... report any unexpected failure while purchasing.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    /// <summary>
    /// Restoring does work only on iPhone and macOS players. On every other platform it just logs.
    /// </summary>
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // The Apple extension is read from m_StoreExtensionProvider, so restoring cannot go
            // ahead before initialization.
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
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
        }
        // Otherwise ...
        else
        {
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
    }


    /// <summary>
    /// Nothing retries after this. The references stay null, so purchases fail until
    /// InitializePurchasing succeeds.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Products are matched by ordinal comparison of the general id. Tiers 1 to 5 grant 200, 550,
    /// 1200, 3500 and 7500 diamonds.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductDiamonds1, StringComparison.Ordinal))
        {
            // The diamonds are added to GameManager's in-memory value. This method does not save
            // them anywhere.
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // The consumable item has been successfully purchased, add diamonds and turn off ads.
            GameManager.instance.currentDiamond += 200;
            // Every tier also sets noAds, which makes GhostMove grant rewards without showing an
            // ad.
            if(GameManager.instance.noAds == false)
            {
                GameManager.instance.noAds = true;
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductDiamonds2, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // The consumable item has been successfully purchased, add diamonds and turn off ads.
            GameManager.instance.currentDiamond += 550;
            if (GameManager.instance.noAds == false)
            {
                GameManager.instance.noAds = true;
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductDiamonds3, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // The consumable item has been successfully purchased, add diamonds and turn off ads.
            GameManager.instance.currentDiamond += 1200;
            if (GameManager.instance.noAds == false)
            {
                GameManager.instance.noAds = true;
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductDiamonds4, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // The consumable item has been successfully purchased, add diamonds and turn off ads.
            GameManager.instance.currentDiamond += 3500;
            if (GameManager.instance.noAds == false)
            {
                GameManager.instance.noAds = true;
            }
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductDiamonds5, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            // The consumable item has been successfully purchased, add diamonds and turn off ads.
            GameManager.instance.currentDiamond += 7500;
            if (GameManager.instance.noAds == false)
            {
                GameManager.instance.noAds = true;
            }
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            // An unrecognized product is still returned as Complete below, so the store treats it
            // as delivered.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// The store-specific id is logged here, not the general id that ProcessPurchase compares.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }


}
