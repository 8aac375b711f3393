/*
 * Runs in-app purchases through the Prime31 Google billing plugin and turns a completed purchase
 * into unlocked content. Start initialises billing with the license key and queries the products
 * in its list. OnEnable hooks plugin events to the handler methods and OnDisable removes them. A
 * purchase starts in PurchaseProduct and comes back through purchaseSucceededEvent.
 * OnProcessingPurchasedProduct then sets the matching GlobalDatas flag and saves all data. The
 * other events are only logged.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class InAppManager : MonoBehaviour {
	/// <summary>
	/// These strings must equal the product IDs the billing plugin returns, because results are
	/// matched against them by value.
	/// </summary>
	const string NO_ADS = "no_ads";
	const string UNLOCK_ALL_CARS = "unlock_all_cars";
	const string UNLOCK_ALL_LEVELS = "unlock_all_levels"; 
	const string ITEM2 = "item2";
	const string ITEM3 = "item3";

	private bool _isInited = false;

	private static Dictionary<string, int> bundle;

    //CLEF DE LICENCE JSP QUELLE CATEGORIE
    private string BaseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    //CLDONC IL FAUT UN SINGLETON QUI STOCKE TOUT LES FEATURES
    private static InAppManager m_Instance = null;
    
    public static InAppManager instance {
        get {
            if (m_Instance == null) {
                // Reuses an existing instance or clones the Resources prefab named InAppManager.
                m_Instance = FindObjectOfType(typeof(InAppManager)) as InAppManager;
                if (m_Instance == null) {
                    InAppManager prefab = Resources.Load ("InAppManager", typeof(InAppManager)) as InAppManager;
                    m_Instance = Instantiate (prefab) as InAppManager;
                }

            }
            return m_Instance;
        }
    }

    public void Create() {
    }

	void Start () {
        DontDestroyOnLoad(this);
        GoogleIAB.init(BaseKey);
        // Only these three products are queried; item2 and item3 are not.
        string[] arr = new string[] { NO_ADS, UNLOCK_ALL_CARS, UNLOCK_ALL_LEVELS };
        GoogleIAB.queryInventory(arr);
	}

    public void PurchaseProduct(string sku) {                   //APPELER CA POUR BUY UN PRODUIT
        // Logs the click to analytics before handing the SKU to the plugin. The result arrives
        // later through the purchase events, not as a return value.
        GoogleAnalytics.Client.SendEventHit("Click", "in app", string.Empty, -1);
        Prime31.GoogleIAB.purchaseProduct(sku);
    }

    static void OnProcessingPurchasedProduct(string sku) {      //RECOIT LA REP DU BUY
        GoogleAnalytics.Client.SendEventHit("Buy", sku, string.Empty, -1);

        Debug.Log("Purchase " + sku);
        // An unknown SKU matches no case, but the data is still saved.
        switch (sku) {

            case UNLOCK_ALL_CARS:
                // Sets the persisted flag as well as filling the array, so LoadUnlockedAllCars
                // reapplies the unlock on later loads.
                GlobalDatas.UnlockedAllCars = true;
                GlobalDatas.UnlockAllCars();
                break;

            case UNLOCK_ALL_LEVELS:
                GlobalDatas.UnlockedAllLevels = true;
                GlobalDatas.UnlockAllLevels();
                break;

            case NO_ADS:
                GlobalDatas.NoAds = true;
                break;
        }
        // Saving writes every field, not only the one that changed.
        GlobalDatas.SaveData();
    }

    #region monoBehaviorMetod

    void OnEnable() {
        // Each += here needs a matching -= in OnDisable. Without it, re-enabling would add
        // duplicate handlers and a destroyed object would keep receiving events.
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable() {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    } 
    #endregion

    #region IAB Events

    void billingSupportedEvent() {
        Debug.Log("billingSupportedEvent");
    }


    void billingNotSupportedEvent(string error) {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));

        // Only logs products already owned and does not set the GlobalDatas flags, so restoring
        // them relies on the saved flags.
        for (int i = 0; i < purchases.Count; i++) {
            if (purchases[i].productId == UNLOCK_ALL_CARS) {
                Debug.Log("already bought unlock all cars");
            } else if (purchases[i].productId == UNLOCK_ALL_LEVELS) {
                Debug.Log("already bought unlock all levels");
            } else if (purchases[i].productId == NO_ADS) {
                Debug.Log("already bought no ads");
            }

            // These calls sit inside the loop, so both lists are logged once per owned purchase
            // and not at all when there are none.
            Prime31.Utils.logObject(purchases);
            Prime31.Utils.logObject(skus);
        }
    }


    void queryInventoryFailedEvent(string error) {
        Debug.Log("queryInventoryFailedEvent: " + error);
    }


    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature) {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
    }

    //SI PURCHASE SUCCESFUL, TESTE QUEL PRODUIT
    void purchaseSucceededEvent(GooglePurchase purchase) {
        Debug.Log("purchaseSucceededEvent: " + purchase);
        // Only the product ID is passed on to the unlock logic.
        OnProcessingPurchasedProduct(purchase.productId);
    }


    void purchaseFailedEvent(string error, int response) {
        Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
    }


    void consumePurchaseSucceededEvent(GooglePurchase purchase) {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
    }


    void consumePurchaseFailedEvent(string error) {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    } 
    #endregion



}
