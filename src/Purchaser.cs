using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Set in Awake without a duplicate check, so the most recently awakened Purchaser is the one
    /// reachable here.
    /// </summary>
    public static Purchaser instance;

    public static string kProductIDConsumablePack1 = "com.spiel.wwf.pack1";
    public static string kProductIDConsumablePack2 = "com.spiel.wwf.pack2";
    public static string kProductIDConsumablePack3 = "com.spiel.wwf.pack3";
    public static string kProductIDConsumablePack4 = "com.spiel.wwf.pack4";


    public static string kProductIDNonConsumable = "com.spiel.wwf.noads";
    
    /// <summary>
    /// Static, so the store connection outlives scene reloads and later Purchaser instances skip
    /// initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public List<UnityEngine.Purchasing.Product> productsList;

    private IAppleExtensions m_AppleExtensions;
    private IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// The contacting popup appears only when a connection is actually needed. The outcome arrives
    /// in OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitIAP()
    {
        if (m_StoreController == null)
        {
            IapManager.instance.ShowContactingPopup();

            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }


    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //Add Products
        builder.AddProduct(kProductIDConsumablePack1, ProductType.Consumable);
        // OnInitialized and ProcessPurchase read productsList by position. They expect packs 1 to
        // 4 at indices 0 to 3 and the no-ads item at index 4.
        builder.AddProduct(kProductIDConsumablePack2, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumablePack3, ProductType.Consumable);
        builder.AddProduct(kProductIDConsumablePack4, ProductType.Consumable);

        builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
        

        // Asynchronous. The result comes back through the IStoreListener callbacks below.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both references are assigned only in OnInitialized, so this stays false after a failed
    /// initialization.
    /// </summary>
    public bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumablePack1()
    {
        AudioManager.instance.buttonClickSound.Play();

        BuyProductID(kProductIDConsumablePack1);
    }

    public void BuyConsumablePack2()
    {
        AudioManager.instance.buttonClickSound.Play();

        BuyProductID(kProductIDConsumablePack2);
    }

    public void BuyConsumablePack3()
    {
        AudioManager.instance.buttonClickSound.Play();

        BuyProductID(kProductIDConsumablePack3);
    }

    public void BuyConsumablePack4()
    {
        AudioManager.instance.buttonClickSound.Play();

        BuyProductID(kProductIDConsumablePack4);
    }

    public void BuyNonConsumable()
    {
        AudioManager.instance.buttonClickSound.Play();

        BuyProductID(kProductIDNonConsumable);
    }


    /// <summary>
    /// Every failure path here only logs. The player sees no message and no store callback follows.
    /// </summary>
    void BuyProductID(string productId)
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
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        AudioManager.instance.buttonClickSound.Play();

        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting for initialization or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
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


    // --- IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // Rebuilt on each successful initialization, in the order products.all reports.
        productsList = new List<Product>();

        foreach (Product product in m_StoreController.products.all)
        {
           
            productsList.Add(product);    
        }

        // The shop shows the leading characters of each localized description as the coin amount:
        // 4 characters for packs 1 and 2, 5 for packs 3 and 4. A description starting "1000 coins"
        // shows "1000". Substring throws if a description is shorter than that.
        IapManager.instance.OnInitIAP(productsList[0].metadata.localizedDescription.Substring(0, 4).ToString(),
                                      productsList[1].metadata.localizedDescription.Substring(0, 4).ToString(),
                                      productsList[2].metadata.localizedDescription.Substring(0, 5).ToString(),
                                      productsList[3].metadata.localizedDescription.Substring(0, 5).ToString(),
                                      productsList[0].metadata.localizedPriceString,
                                      productsList[1].metadata.localizedPriceString,
                                      productsList[2].metadata.localizedPriceString,
                                      productsList[3].metadata.localizedPriceString,
                                      productsList[4].metadata.localizedPriceString);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);

        // Lets the player know the store could not be reached. The static references stay null, so
        // InitIAP will try again.
        IapManager.instance.ShowUnableToConnectPopup();
    }


    /// <summary>
    /// Runs for new purchases and for restored ones. It reads productsList, so OnInitialized must
    /// have filled it first.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        // Ordinal comparison, so IDs must match exactly, including case.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack1, StringComparison.Ordinal))
        {
            // Coins come from parsing the same description prefix the shop displays, so the text
            // must start with digits or int.Parse throws. For example, "1000 coins" adds 1000.
            SaveManager.Instance.state.coins += int.Parse(productsList[0].metadata.localizedDescription.Substring(0, 4).ToString());

            SaveManager.Instance.UpdateState();
        }


        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack2, StringComparison.Ordinal))
        {
            SaveManager.Instance.state.coins += int.Parse(productsList[1].metadata.localizedDescription.Substring(0, 4).ToString());

            SaveManager.Instance.UpdateState();
        }


        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack3, StringComparison.Ordinal))
        {
            SaveManager.Instance.state.coins += int.Parse(productsList[2].metadata.localizedDescription.Substring(0, 5).ToString());

            SaveManager.Instance.UpdateState();
        }


        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack4, StringComparison.Ordinal))
        {
            SaveManager.Instance.state.coins += int.Parse(productsList[3].metadata.localizedDescription.Substring(0, 5).ToString());

            SaveManager.Instance.UpdateState();
        }


        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {          
            // removeAds blocks interstitials and the banner call in AdManager.
            SaveManager.Instance.state.removeAds = true;

            SaveManager.Instance.UpdateState();
        }
        
        // Or ... an unknown product has been purchased by this user.
   
        else
        {
            // Unknown products are only logged but still reported as Complete below.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Only logs. Nothing is shown to the player and no state changes.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}
