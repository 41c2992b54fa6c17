/*
 * Sells the game's items through Unity IAP and grants them once the store reports payment, and
 * also lets players spend in-game coins on enemies, zones and arrows. Start calls
 * InitializePurchasing, which registers every product ID with a ConfigurationBuilder and starts
 * UnityPurchasing.Initialize; the store then answers through OnInitialized, which copies localized
 * prices into the price fields and raises PURCHASE_LOADED, or through OnInitializeFailed.
 * UI-facing methods such as priceHints1Purchase call BuyProductID, and the store later calls
 * ProcessPurchase, which checks the receipt and routes the product ID to a matching ...Complete
 * method that updates PlayFabManager and MenuMain and reports the sale to FBManager. Coin
 * purchases never touch the store: they compare PlayFabManager.Instance.coinsCount with a price
 * and grant at once. The store controller and extension provider are static, so every instance
 * shares them and they persist beyond any single scene object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// Passed as the listener to UnityPurchasing.Initialize, so the store's callbacks OnInitialized,
/// OnInitializeFailed, ProcessPurchase and OnPurchaseFailed all arrive on this component.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Assigned only in OnInitialized; while null, BuyProductID refuses to buy. Being static, a
    /// manager created later finds it already set, and its Start skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;          
    /// <summary>
    /// Assigned in the same step as m_StoreController, so within this class both are set or neither
    /// is.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider; 


    /// <summary>
    /// Each ID is registered in InitializePurchasing and then matched in OnInitialized and
    /// ProcessPurchase; it must equal the product ID configured in the store, or the product is
    /// never found and BuyProductID logs a failure.
    /// </summary>
    private static string kProductNameGooglePlayHints1 = "com.dortenia.horror3d.hints1";
    private static string kProductNameGooglePlayHints2 = "com.dortenia.horror3d.hints2";
    private static string kProductNameGooglePlayHintsall = "com.dortenia.horror3d.hintsall";
    private static string kProductNameGooglePlayLives1 = "com.dortenia.horror3d.lives1";
    private static string kProductNameGooglePlayLives2 = "com.dortenia.horror3d.lives2";
    private static string kProductNameGooglePlayLivesall = "com.dortenia.horror3d.livesall";

    /// <summary>
    /// Coin pack IDs; the coin amount granted for each comes from GameSettings.addCoins1 to
    /// addCoins3, not from the store.
    /// </summary>
    private static string kProductNameGooglePlayCoins1 = "com.dortenia.horror3d.coins1";
    private static string kProductNameGooglePlayCoins2 = "com.dortenia.horror3d.coins2";
    private static string kProductNameGooglePlayCoins3 = "com.dortenia.horror3d.coins3";

    /// <summary>
    /// Only the third arrow pack is sold for real money; packs 1 and 2 are bought with coins
    /// through priceArrowCoins1Purch and priceArrowCoins2Purch.
    /// </summary>
    private static string kProductNameGooglePlayArrows = "com.dortenia.horror3d.arrows";

    /// <summary>
    /// Enemy IDs map to enemy indices in order: Venom 1, Shiva 2, DementorVenom 3, VenomShiva 4,
    /// DementorShiva 5. The same index is used in priceEnemiesRealMoney,
    /// priceEnemieRealMoneyPurchase, purchaseCompleteEnemieN and GameSettings.unlockEnemie.
    /// </summary>
    private static string kProductNameGooglePlayVenom = "com.dortenia.horror3d.enemie2";
    private static string kProductNameGooglePlayShiva = "com.dortenia.horror3d.enemie3";
    private static string kProductNameGooglePlayDementorVenom = "com.dortenia.horror3d.enemie1and2";
    private static string kProductNameGooglePlayVenomShiva = "com.dortenia.horror3d.enemie2and3";
    private static string kProductNameGooglePlayDementorShiva = "com.dortenia.horror3d.enemie1and3";

    public Text outText;
    public string outTextString="";
    void addOutText(string s){
    }
    /// <summary>
    /// Set by the first Awake; other scripts reach the manager through it.
    /// </summary>
    public static InAppPurchaseManager Instance;

    /// <summary>
    /// Sent as fb_iap_package_name with every real-money sale that ProcessPurchase reports to
    /// FBManager.
    /// </summary>
    private string packageName = "com.dortenia.horror3d";
    /// <summary>
    /// Default display strings; OnInitialized overwrites each one with the store's
    /// localizedPriceString. If initialization fails they keep these values.
    /// </summary>
    public string priceHints1 = "$1.99";
    public string priceHints2 = "$3.99";
    public string priceHints3 = "$5.99";
    public string priceLives1 = "$0.99";
    public string priceLives2 = "$2.99";
    public string priceLives3 = "$11.99";
    public string priceCoins1 = "$0.99";
    public string priceCoins2 = "$4.99";
    public string priceCoins3 = "$14.99";
    //zones
    private string[] priceZonesRealMoney = { " ", "" };
    /// <summary>
    /// Has two slots, so only indices 0 and 1 are valid for getpriceZonesCoins and
    /// priceZonesCoinsPurchase; any other index throws IndexOutOfRangeException. Both slots start
    /// at 0, and no code in this class assigns them.
    /// </summary>
    private int[] priceZonesCoins = new int[2];
    //enemies
   private string[] priceEnemiesRealMoney = { " ", "$1.99", "$4.99", "$6.99", "$9.99", "$7.99", "!SOMINGSOON!!" };
    /// <summary>
    /// Coin price by enemy index, aligned with priceEnemiesRealMoney; for example, index 2 costs
    /// 500 coins. Only indices 1 to 5 have an unlock branch in priceEnemieCoinsPurchase.
    /// </summary>
    private int[] priceEnemiesCoins = { 0, 100, 500, 800, 1200, 1000, 0 };
    //arrows
    public int priceArrowCoins1 = 50;
    /// <summary>
    /// Coin costs for arrow packs 1 and 2, checked against coinsCount before anything is granted;
    /// for example, a balance of 120 can afford pack 1 (50) but not pack 2 (200).
    /// </summary>
    public int priceArrowCoins2 = 200;
    /// <summary>
    /// Overwritten in OnInitialized with the store's price for the arrows product.
    /// </summary>
    public string priceArrowRealMoney = "$1.99";


    //texts
    public TextDataSO textData;

    /// <summary>
    /// Keeps the first manager as Instance; a later one leaves Instance unchanged but still runs
    /// its own Start. The comparison uses UnityEngine.Object's bool conversion, so a destroyed
    /// former Instance counts as missing and is replaced.
    /// </summary>
    void Awake()
    {
        
        if(Instance==false)
            Instance = this;
        else
        {
            return;
        }
    }
	// Use this for initialization
	void Start () {

        addOutText("Start");

        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            addOutText("Start1");
            // Reached only while the shared static controller is null, so a second manager does
            // not register the catalog again.
            InitializePurchasing();
        }


        
	}
    /// <summary>
    /// Can be called again after OnInitializeFailed, because nothing is stored on failure; it
    /// returns early once both static references are set.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        addOutText("InitializePurchasing1");
        if (IsInitialized())
        {
            addOutText("InitializePurchasing2");
            // ... we are done here.
            return;
        }
        addOutText("InitializePurchasing3");
        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        addOutText("AddProduct");
            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            builder.AddProduct(kProductNameGooglePlayHints1, ProductType.Consumable);

            builder.AddProduct(kProductNameGooglePlayHints2, ProductType.Consumable);

            // Hintsall, Livesall and the five enemy products are NonConsumable, so each is owned
            // once per account. Hints 1 and 2, lives 1 and 2, the coin packs and arrows are
            // Consumable and can be bought repeatedly.
            builder.AddProduct(kProductNameGooglePlayHintsall, ProductType.NonConsumable);

            builder.AddProduct(kProductNameGooglePlayLives1, ProductType.Consumable);

            builder.AddProduct(kProductNameGooglePlayLives2, ProductType.Consumable);

            builder.AddProduct(kProductNameGooglePlayLivesall, ProductType.NonConsumable);

            builder.AddProduct(kProductNameGooglePlayCoins1, ProductType.Consumable);

            builder.AddProduct(kProductNameGooglePlayCoins2, ProductType.Consumable);

            builder.AddProduct(kProductNameGooglePlayCoins3, ProductType.Consumable);


            builder.AddProduct(kProductNameGooglePlayArrows, ProductType.Consumable);


            // Enemy unlocks are registered as NonConsumable, which matches the one-time
            // GameSettings.unlockEnemie call in their Complete methods.
            builder.AddProduct(kProductNameGooglePlayVenom, ProductType.NonConsumable);

            builder.AddProduct(kProductNameGooglePlayShiva, ProductType.NonConsumable);

            builder.AddProduct(kProductNameGooglePlayDementorVenom, ProductType.NonConsumable);

            builder.AddProduct(kProductNameGooglePlayVenomShiva, ProductType.NonConsumable);

            builder.AddProduct(kProductNameGooglePlayDementorShiva, ProductType.NonConsumable);


        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
        // UnityPurchasing.Initialize returns before the store answers, so this runs before
        // OnInitialized or OnInitializeFailed.
        addOutText("AddProduct1");
    }

    /// <summary>
    /// Requires both references because BuyProductID uses the controller, and both are assigned
    /// together on success.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        addOutText("IsInitialized");
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Called by Unity IAP once the catalog is fetched. It stores the references first, so
    /// IsInitialized becomes true before the price loop and the PURCHASE_LOADED event run.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        addOutText("OnInitialized: PASS");

        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;


        // Matches on storeSpecificId. Each product was added with a single ID, so that value
        // equals the ID constant. Store products with no match are skipped, and any price field
        // whose product is absent keeps its default.
        foreach (var product in m_StoreController.products.all)
        {
            if (product.definition.storeSpecificId == kProductNameGooglePlayHints1)
            {
                // localizedPriceString is already formatted for the player's store and currency,
                // so the UI can show it without any conversion.
                priceHints1 = product.metadata.localizedPriceString;
            }
            else if (product.definition.storeSpecificId == kProductNameGooglePlayHints2)
            {
                priceHints2 = product.metadata.localizedPriceString;
            }
            else if (product.definition.storeSpecificId == kProductNameGooglePlayHintsall)
            {
                priceHints3 = product.metadata.localizedPriceString;
            }


            else if (product.definition.storeSpecificId == kProductNameGooglePlayLives1)
            {
                priceLives1 = product.metadata.localizedPriceString;
            }
            else if (product.definition.storeSpecificId == kProductNameGooglePlayLives2)
            {
                priceLives2 = product.metadata.localizedPriceString;
            }
            else if (product.definition.storeSpecificId == kProductNameGooglePlayLivesall)
            {
                priceLives3 = product.metadata.localizedPriceString;
            }


            else if (product.definition.storeSpecificId == kProductNameGooglePlayCoins1)
            {
                priceCoins1 = product.metadata.localizedPriceString;
            }
            else if (product.definition.storeSpecificId == kProductNameGooglePlayCoins2)
            {
                priceCoins2 = product.metadata.localizedPriceString;
            }
            else if (product.definition.storeSpecificId == kProductNameGooglePlayCoins3)
            {
                priceCoins3 = product.metadata.localizedPriceString;
            }


            else if (product.definition.storeSpecificId == kProductNameGooglePlayArrows)
            {
                priceArrowRealMoney = product.metadata.localizedPriceString;
            }


            else if (product.definition.storeSpecificId == kProductNameGooglePlayVenom)
            {
                // Slots 1 to 5 follow the enemy index order given at the ID constants; slots 0 and
                // 6 are never overwritten and keep their initial strings.
                priceEnemiesRealMoney[1] = product.metadata.localizedPriceString;
            }
            else if (product.definition.storeSpecificId == kProductNameGooglePlayShiva)
            {
                priceEnemiesRealMoney[2] = product.metadata.localizedPriceString;
            }
            else if (product.definition.storeSpecificId == kProductNameGooglePlayDementorVenom)
            {
                priceEnemiesRealMoney[3] = product.metadata.localizedPriceString;
            }
            else if (product.definition.storeSpecificId == kProductNameGooglePlayVenomShiva)
            {
                priceEnemiesRealMoney[4] = product.metadata.localizedPriceString;
            }
            else if (product.definition.storeSpecificId == kProductNameGooglePlayDementorShiva)
            {
                priceEnemiesRealMoney[5] = product.metadata.localizedPriceString;
            }


        }

        // Raised only after every price is copied, so listeners that read the price fields or
        // getters see store prices. It is not raised when initialization fails.
        purchaseDetailLoaded();
        
    }

    /// <summary>
    /// Only logs. The static references stay null, so IsInitialized stays false and every
    /// BuyProductID call is refused until InitializePurchasing is called again and succeeds.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        addOutText("OnInitializeFailed InitializationFailureReason:");
        addOutText(error.ToString());
    }


    /// <summary>
    /// Called by Unity IAP for each completed store purchase. It validates the receipt, grants the
    /// matching product through its Complete method, then reports the sale. Coin purchases never
    /// pass through here.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool validPurchase = true; // Presume valid for platforms with no R.V.

        // Built for each purchase from the Google Play and Apple tangle data plus the running
        // app's identifier. Validate checks the receipt against these.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
    AppleTangle.Data(), Application.identifier);

        addOutText("ProcessPurchase");
        addOutText(args.purchasedProduct.receipt);
        try
        {
            // Validate throws IAPSecurityException when the receipt fails the check. Only that
            // type is caught below, so any other exception leaves ProcessPurchase without
            // granting.
            var result = validator.Validate(args.purchasedProduct.receipt);
            // For informational purposes, we list the receipt(s)
            addOutText("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                addOutText(productReceipt.productID);
                addOutText(productReceipt.purchaseDate.ToString());
                addOutText(productReceipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            addOutText("Invalid receipt, not unlocking content");
            validPurchase = false;
        }

        // When validation throws IAPSecurityException, none of the branches below run, so the
        // product is not granted.
        if (validPurchase)
        {
           
            // Products are matched on definition.id with ordinal comparison, so case and spelling
            // must match the constant exactly. In each branch the grant runs before the analytics
            // report, so a failure inside the report comes after the player already has the item.
            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayHints1, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                

                
                purchHint1Complete();
                // Each branch builds the same set of fb_iap_ keys from the purchased product's
                // metadata and definition; only the Complete method called before it differs.
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    // Milliseconds since the Unix epoch in UTC; for example, a purchase exactly
                    // one second after the epoch gives 1000. The long cast drops the fractional
                    // part.
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    // localizedPrice is a decimal in the store's currency; the float cast can lose
                    // precision, but the value goes out with isoCurrencyCode so the amount and
                    // currency stay paired.
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayHints2, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                
                purchHint2Complete();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayHintsall, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                
                purchHint3Complete();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayVenom, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                // The Venom ID grants enemy index 1, matching the mapping at the ID constants
                // rather than the word in the ID string.
                purchaseCompleteEnemie1();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayShiva, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchaseCompleteEnemie2();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayDementorVenom, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                // DementorVenom grants enemy index 3, the same slot that OnInitialized fills in
                // priceEnemiesRealMoney.
                purchaseCompleteEnemie3();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayVenomShiva, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchaseCompleteEnemie4();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayDementorShiva, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchaseCompleteEnemie5();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }

            
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayLives1, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                // Lives 1 and 2 add a counted number of lives; Livesall below instead switches on
                // infinite lives.
                purchaseLives1Complete();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayLives2, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchaseLives2Complete();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayLivesall, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchaseLives3Complete();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }


            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayCoins1, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                // Coin packs credit GameSettings.addCoins1 to addCoins3 through PlayFabManager;
                // the store price plays no part in the amount.
                purchaseCoins1Complete();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayCoins2, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchaseCoins2Complete();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }
            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayCoins3, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                purchaseCoins3Complete();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }

            else if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayArrows, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

                // The real-money arrow product grants pack 3 (GameSettings.addArrow3), the only
                // arrow grant that also calls removeInterstitital.
                purchaseArrow3Complete();
                var fbPurchaseData = new Dictionary<string, object>();
                    fbPurchaseData["fb_iap_package_name"] = packageName;
                    fbPurchaseData["fb_iap_product_description"] = args.purchasedProduct.metadata.localizedDescription;
                    fbPurchaseData["fb_iap_product_id"] = args.purchasedProduct.definition.id;
                    fbPurchaseData["fb_iap_product_title"] = args.purchasedProduct.metadata.localizedTitle;
                    fbPurchaseData["fb_iap_product_type"] = args.purchasedProduct.definition.type;
                    fbPurchaseData["fb_iap_purchase_time"] = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
                    float localizedPrice = (float)args.purchasedProduct.metadata.localizedPrice;
                    string isoCurrencyCode = args.purchasedProduct.metadata.isoCurrencyCode;
                    FBManager.Instance.logPurch(localizedPrice, isoCurrencyCode, fbPurchaseData);
            }



         }

        // Returned on every path, including a rejected receipt or an ID that matches no branch, so
        // Unity IAP treats the transaction as finished even when nothing was granted.
        return PurchaseProcessingResult.Complete; 
    }

    /// <summary>
    /// Only logs; nothing is granted or rolled back, because grants happen only in ProcessPurchase.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        
        addOutText(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

   



    /// <summary>
    /// The shared entry point for all real-money buttons. It does nothing beyond logging when the
    /// store is not ready or the product is unknown or unavailable, so callers get no return value
    /// and must rely on ProcessPurchase or OnPurchaseFailed for the outcome.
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
                // From here the result arrives asynchronously: success in ProcessPurchase, failure
                // in OnPurchaseFailed.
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



    /// <summary>
    /// Valid ind is 0 or 1, the two entries of priceZonesRealMoney; any other value throws
    /// IndexOutOfRangeException.
    /// </summary>
    public string getpriceZonesRealMoney(int ind)
    {
        return priceZonesRealMoney[ind];
    }

    public string getpriceZonesCoins(int ind)
    {
        // Concatenating with an empty string turns the int into text; for example, 500 becomes
        // "500".
        return priceZonesCoins[ind] + "";
    }

    public string getpriceEnemiesRealMoney(int ind)
    {
        // Valid ind is 0 to 6. Entries 1 to 5 hold store prices after OnInitialized and defaults
        // before it.
        return priceEnemiesRealMoney[ind];
    }
    public string getpriceEnemiesCoins(int ind)
    {
        // Same index range as getpriceEnemiesRealMoney; for example, index 4 returns "1200".
        return priceEnemiesCoins[ind] + "";
    }

    /// <summary>
    /// Signals listeners that the price fields and getters now hold store values.
    /// </summary>
    private void purchaseDetailLoaded()
    {
        EventManager.TriggerEvent(MyEventsNames.PURCHASE_LOADED, true);
    }

    public void priceZonesRealMoneyPurchase(int zoneInd)
    {
        // Any zoneInd other than 1 returns without effect.
        if (zoneInd == 1)
        {
            purchaseCompleteZone1();
        }
    }
    /// <summary>
    /// Shared by the real-money and coin zone paths: it unlocks zone 1 in GameSettings, then raises
    /// PURCHASE_COMPLETE_ZONE1.
    /// </summary>
    private void purchaseCompleteZone1()
    {
        GameSettings.Instance.unlockZone(1);
        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ZONE1, true);
    }

    /// <summary>
    /// Returns true after deducting the coins and unlocking; on false no coins are taken. zoneInd
    /// must be 0 or 1, or the array access throws before any coins change.
    /// </summary>
    public bool priceZonesCoinsPurchase(int zoneInd)
    {
        if (PlayFabManager.Instance.coinsCount >= priceZonesCoins[zoneInd])
        {
            PlayFabManager.Instance.decCoins(priceZonesCoins[zoneInd]);

            purchaseCompleteZone1();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only starts the store flow; the unlock happens later in ProcessPurchase, once the receipt
    /// validates. Indices outside 1 to 5 log and do nothing.
    /// </summary>
    public void priceEnemieRealMoneyPurchase(int enemieInd)
    {
       

        Debug.Log("priceEnemieRealMoneyPurchase " + enemieInd);
        if (enemieInd == 1)
        {
            BuyProductID(kProductNameGooglePlayVenom);
        }
        else if (enemieInd == 2)
        {
            BuyProductID(kProductNameGooglePlayShiva);
        }
        else if (enemieInd == 3)
        {
            BuyProductID(kProductNameGooglePlayDementorVenom);
        }
        else if (enemieInd == 4)
        {
            BuyProductID(kProductNameGooglePlayVenomShiva);
        }
        else if (enemieInd == 5)
        {
            BuyProductID(kProductNameGooglePlayDementorShiva);
        }

    }

    /// <summary>
    /// Shared by the store path in ProcessPurchase and the coin path in priceEnemieCoinsPurchase.
    /// It unlocks in GameSettings first, then raises the event, so listeners see the enemy as
    /// unlocked.
    /// </summary>
    private void purchaseCompleteEnemie1()
    {
        GameSettings.Instance.unlockEnemie(1);
        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ENEMIE1, true);

    }
    private void purchaseCompleteEnemie2()
    {
        GameSettings.Instance.unlockEnemie(2);
        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ENEMIE2, true);

    }
    private void purchaseCompleteEnemie3()
    {
        GameSettings.Instance.unlockEnemie(3);
        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ENEMIE3, true);

    }
    private void purchaseCompleteEnemie4()
    {
        GameSettings.Instance.unlockEnemie(4);
        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ENEMIE4, true);

    }
    private void purchaseCompleteEnemie5()
    {
        GameSettings.Instance.unlockEnemie(5);
        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ENEMIE5, true);

    }

    /// <summary>
    /// Coin path for enemies. It checks the balance, deducts, unlocks and reports, all at once with
    /// no store involved. An index outside 0 to 6 throws at the array read before any coins change.
    /// </summary>
    public bool priceEnemieCoinsPurchase(int enemieInd)
    {
        // The balance must be at least the price: with coinsCount 450, index 2 (500) returns false
        // and nothing is deducted; with 500 it deducts 500 and unlocks enemy 2. For index 0 or 6
        // the price is 0, so the check passes, no branch unlocks anything, and true is returned.
        if (PlayFabManager.Instance.coinsCount >= priceEnemiesCoins[enemieInd])
        {
            PlayFabManager.Instance.decCoins(priceEnemiesCoins[enemieInd]);
            if (enemieInd == 1)
            {
                purchaseCompleteEnemie1();
                try
                {
                    // Analytics errors are swallowed because the coins are already spent and the
                    // enemy unlocked, so the method still returns true.
                    AnalyticsEvent.Custom("Buy_Enemy_Coins", new Dictionary<string, object>
        {
            {"enemieType", 1}
        });
                }
                catch (Exception) { }
            }
            else if (enemieInd == 2)
            {
                purchaseCompleteEnemie2();
                try
                {
                    AnalyticsEvent.Custom("Buy_Enemy_Coins", new Dictionary<string, object>
        {
            {"enemieType", 2}
        });
                }
                catch (Exception) { }
            }
            else if (enemieInd == 3)
            {
                purchaseCompleteEnemie3();
                try
                {
                    AnalyticsEvent.Custom("Buy_Enemy_Coins", new Dictionary<string, object>
        {
            {"enemieType", 3}
        });
                }
                catch (Exception) { }
            }
            else if (enemieInd == 4)
            {
                purchaseCompleteEnemie4();
                try
                {
                    AnalyticsEvent.Custom("Buy_Enemy_Coins", new Dictionary<string, object>
        {
            {"enemieType", 4}
        });
                }
                catch (Exception) { }
            }
            else if (enemieInd == 5)
            {
                purchaseCompleteEnemie5();
                try
                {
                    AnalyticsEvent.Custom("Buy_Enemy_Coins", new Dictionary<string, object>
        {
            {"enemieType", 5}
        });
                }
                catch (Exception) { }
            }
            // True means the coins were deducted and, for indices 1 to 5, the unlock event was
            // raised.
            return true;
        }
        return false;
    }



    //HINTS
    public void priceHints1Purchase()
    {
        // Hint pack 1 is granted only when ProcessPurchase later receives this ID with a valid
        // receipt.
        BuyProductID(kProductNameGooglePlayHints1);
    }
    public void priceHints2Purchase()
    {
        BuyProductID(kProductNameGooglePlayHints2);
    }
    public void priceHints3Purchase()
    {
        BuyProductID(kProductNameGooglePlayHintsall);
    }

    /// <summary>
    /// Each real-money Complete method follows the same order: build the message from textData in
    /// the current language, show it, update PlayFabManager, then call removeInterstitital.
    /// </summary>
    private void purchHint1Complete()
    {
        // The message is text entry 8, the number of hints added, text entry 9, then text entry 10
        // on a new line, each picked by getCurrLang. An entry or language index beyond textItems
        // throws before anything is granted.
        string msg =  textData.textItems[8].textItems[MenuMain.Instance.getCurrLang()] + " " + GameSettings.addHints1.ToString() + " " + textData.textItems[9].textItems[MenuMain.Instance.getCurrLang()] + "\n" + textData.textItems[10].textItems[MenuMain.Instance.getCurrLang()];
        MenuMain.Instance.showMenuMsg(msg);
        PlayFabManager.Instance.addHints(GameSettings.addHints1);
        PlayFabManager.Instance.removeInterstitital();
    }
    private void purchHint2Complete()
    {
        string msg =  textData.textItems[8].textItems[MenuMain.Instance.getCurrLang()] + " " + GameSettings.addHints2.ToString() + " " + textData.textItems[9].textItems[MenuMain.Instance.getCurrLang()] + "\n" + textData.textItems[10].textItems[MenuMain.Instance.getCurrLang()];
        MenuMain.Instance.showMenuMsg(msg);
        // The amount comes from GameSettings.addHints2, so it changes with GameSettings rather
        // than with the store product.
        PlayFabManager.Instance.addHints(GameSettings.addHints2);
        PlayFabManager.Instance.removeInterstitital();
    }
    private void purchHint3Complete()
    {
        // No count appears, since this product unlocks unlimited hints; it uses text entry 11
        // followed by entry 10.
        string msg = textData.textItems[11].textItems[MenuMain.Instance.getCurrLang()] + '\n' + textData.textItems[10].textItems[MenuMain.Instance.getCurrLang()];
        MenuMain.Instance.showMenuMsg(msg);
        PlayFabManager.Instance.unLockInfinityHints();
        // The menu for buying hints is closed because, once hints are unlimited, more hints cannot
        // be bought.
        MenuMain.Instance.hideGetHintsMenu();
        PlayFabManager.Instance.removeInterstitital();
    }


    public void priceLives1Purch()
    {
        // Lives pack 1 is granted only when ProcessPurchase later receives this ID with a valid
        // receipt.
        BuyProductID(kProductNameGooglePlayLives1);
    }
    public void priceLives2Purch()
    {
        BuyProductID(kProductNameGooglePlayLives2);
    }
    public void priceLives3Purch()
    {
        BuyProductID(kProductNameGooglePlayLivesall);
    }

    private void purchaseLives1Complete()
    {
        // For example, with addLives1 set to 3 the first line reads "+ 3 " followed by text entry
        // 27 in the current language.
        string msg = "+ " + GameSettings.addLives1.ToString() + " " + textData.textItems[27].textItems[MenuMain.Instance.getCurrLang()] + '\n' + textData.textItems[10].textItems[MenuMain.Instance.getCurrLang()];
        MenuMain.Instance.showMenuMsg(msg);
        PlayFabManager.Instance.addLives(GameSettings.addLives1);
        PlayFabManager.Instance.removeInterstitital();
    }
    private void purchaseLives2Complete()
    {
        string msg = "+ " + GameSettings.addLives2.ToString() + " " + textData.textItems[27].textItems[MenuMain.Instance.getCurrLang()] + '\n' + textData.textItems[10].textItems[MenuMain.Instance.getCurrLang()];
        MenuMain.Instance.showMenuMsg(msg);
        PlayFabManager.Instance.addLives(GameSettings.addLives2);
        PlayFabManager.Instance.removeInterstitital();
    }
    private void purchaseLives3Complete()
    {
        string msg = textData.textItems[29].textItems[MenuMain.Instance.getCurrLang()] + '\n' + textData.textItems[10].textItems[MenuMain.Instance.getCurrLang()];
        MenuMain.Instance.showMenuMsg(msg);
        // Switches lives to unlimited instead of adding a count, then closes the lives menu,
        // matching purchHint3Complete.
        PlayFabManager.Instance.unlockInfinityLives();
        MenuMain.Instance.hideGetLivesMenu();
        PlayFabManager.Instance.removeInterstitital();
    }


    public void priceCoins1Purch()
    {
        // Starts the store flow for coin pack 1; the coins are credited in purchaseCoins1Complete
        // once ProcessPurchase accepts the receipt.
        BuyProductID(kProductNameGooglePlayCoins1);
    }
    public void priceCoins2Purch()
    {
        BuyProductID(kProductNameGooglePlayCoins2);
    }
    public void priceCoins3Purch()
    {
        BuyProductID(kProductNameGooglePlayCoins3);
    }

    /// <summary>
    /// Public, so a caller can credit coins directly without ProcessPurchase; the message uses text
    /// entry 28.
    /// </summary>
    public void purchaseCoins1Complete()
    {
        string msg = "+ " + GameSettings.addCoins1.ToString() + " " + textData.textItems[28].textItems[MenuMain.Instance.getCurrLang()] + '\n' + textData.textItems[10].textItems[MenuMain.Instance.getCurrLang()];
        MenuMain.Instance.showMenuMsg(msg);
        PlayFabManager.Instance.addCoins(GameSettings.addCoins1);
        PlayFabManager.Instance.removeInterstitital();
    }
    public void purchaseCoins2Complete()
    {
        string msg = "+ " + GameSettings.addCoins2.ToString() + " " + textData.textItems[28].textItems[MenuMain.Instance.getCurrLang()] + '\n' + textData.textItems[10].textItems[MenuMain.Instance.getCurrLang()];
        MenuMain.Instance.showMenuMsg(msg);
        PlayFabManager.Instance.addCoins(GameSettings.addCoins2);
        PlayFabManager.Instance.removeInterstitital();
    }
    public void purchaseCoins3Complete()
    {
        string msg = "+ " + GameSettings.addCoins3.ToString() + " " + textData.textItems[28].textItems[MenuMain.Instance.getCurrLang()] + '\n' + textData.textItems[10].textItems[MenuMain.Instance.getCurrLang()];
        MenuMain.Instance.showMenuMsg(msg);
        PlayFabManager.Instance.addCoins(GameSettings.addCoins3);
        PlayFabManager.Instance.removeInterstitital();
    }


    //ARROW
    public bool priceArrowCoins1Purch()
    {
        // Same balance rule as the enemy path: with coinsCount 120, 120 ≥ 50 passes, and
        // decCoins(50) runs before the arrows are added.
        if (PlayFabManager.Instance.coinsCount >= priceArrowCoins1)
        {
            PlayFabManager.Instance.decCoins(priceArrowCoins1);

            purchaseArrow1Complete();
            // Analytics errors are swallowed because the coins are already spent and the arrows
            // added, so the method still returns true.
            try
            {
                AnalyticsEvent.Custom("Buy_Arrows_Coins", new Dictionary<string, object>
        {
            {"type", 1}
        });
            }
            catch (Exception) { }
            return true;
        }
        return false;
    }
    public bool priceArrowCoins2Purch()
    {
        // Pack 2 costs priceArrowCoins2 (200); with coinsCount 120 this returns false and nothing
        // changes.
        if (PlayFabManager.Instance.coinsCount >= priceArrowCoins2)
        {
            PlayFabManager.Instance.decCoins(priceArrowCoins2);

            purchaseArrow2Complete();
            try
            {
                AnalyticsEvent.Custom("Buy_Arrows_Coins", new Dictionary<string, object>
        {
            {"type", 2}
        });
            }
            catch (Exception) { }
            return true;
        }
        return false;
    }
    public void priceArrowRealMoney3Purch()
    {
        // Pack 3 is granted through purchaseArrow3Complete, called from ProcessPurchase once the
        // receipt validates.
        BuyProductID(kProductNameGooglePlayArrows);
    }

    /// <summary>
    /// Coin-bought packs 1 and 2 show the arrows message and add arrows but, unlike pack 3, do not
    /// call removeInterstitital.
    /// </summary>
    public void purchaseArrow1Complete()
    {
        MenuMain.Instance.showAddArrowsMsg(GameSettings.addArrow1);
        PlayFabManager.Instance.addArrows(GameSettings.addArrow1);
    }
    public void purchaseArrow2Complete()
    {
        MenuMain.Instance.showAddArrowsMsg(GameSettings.addArrow2);
        PlayFabManager.Instance.addArrows(GameSettings.addArrow2);
    }
    public void purchaseArrow3Complete()
    {
        MenuMain.Instance.showAddArrowsMsg(GameSettings.addArrow3);
        PlayFabManager.Instance.addArrows(GameSettings.addArrow3);
        // Only the real-money arrow pack calls removeInterstitital, in line with the hints, lives
        // and coins grants.
        PlayFabManager.Instance.removeInterstitital();
    }
}
