/*
 * Keeps a special-deal panel in step with the player's unpurchased items in the "tapjoy" store
 * category, and turns Tapjoy placement purchase requests into store purchases. Init decides
 * whether the panel is shown and starts its countdown; it runs on enable, in Start, two seconds
 * after Start, after a purchase attempt and after a deferred show. Start subscribes the static
 * Tapjoy events, which OnDestroy removes, then creates and requests the placement. After a
 * dismissal or a purchase attempt the content is requested again, so it can be shown next time.
 */
using System.Collections;
using System.Collections.Generic;
using GA.Modules.Store;
using UnityEngine;
using GA;
using GA.UI;
using GameSparks.Core;
using UnityEngine.UI;
using Prirofen.Tools.Gamesparks;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using TapjoyUnity;

//ALWAYS ON CANVAS - handles tapjoy premium shop

public class SpecialDealTJPromotion : MonoBehaviour
{
   
    /// <summary>
    /// Null until Start creates it; showDealsAfterUnlock polls for that.
    /// </summary>
    private TJPlacement placement;

    public PurchaseHandlerDeals DealHandler;
    public GameObject SpecialDealDisplay;
    public ChestTimer TimerScript;

    public Text timerText;

    private string placementNameString = "SpecialDeal";
    private string categoryNameString = "tapjoy";
    private string starterPackEventString = "givePlayerStarterPackDeal";
    private string showDealsAfterUnlockString = "showDealsAfterUnlock";

    /// <summary>
    /// Makes unlockedSpecialDeals start the deferred show at most once per component.
    /// </summary>
    private bool haveFeatureUnlocked = false;

    void Start()
    {
        // Init runs now and again two seconds later, so panel visibility is rechecked against the
        // store list at that point.
        StartCoroutine(InitDelay());

        Init();

        // These events are static, so this handler gets callbacks for any placement; the matching
        // removal in OnDestroy stops calls into a destroyed object.
        TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
        TJPlacement.OnContentReady += HandlePlacementContentReady;
        TJPlacement.OnContentShow += HandlePlacementContentShow;
        TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
        TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
        
        placement = TJPlacement.CreatePlacement(placementNameString);
        
        loadPlacement(placement);

    }

    IEnumerator InitDelay()
    {
        yield return new WaitForSeconds(2f);

        Init();
    }

    void OnEnable()
    {
        Init();
    }

    private void Init()
    {
        // Gets the first item in the category with purchased <= 0.
        StoreItemModel dealItem = PlayerHasSpecialDeals(categoryNameString); //null when there is no special deal
        if (dealItem != null) //there is a deal available, so show the special deal window
        {
            Debug.Log("tapjoy specialdeal start dealItem: " + dealItem.id);


            SpecialDealDisplay.SetActive(true);

            TimerScript.startLBTimer(dealItem.date_range.endDate);

            // Only items with purchased <= 0 reach here, so this holds only when purchased is
            // exactly 0; for example, purchased = -1 shows the panel without scheduling a hide.
            if (dealItem.purchased >= 0)
            {
                // Each Init call that finds a deal starts its own hide coroutine, so several can
                // be pending at once.
                StartCoroutine(DisableSpecialDeal(dealItem.date_range.endDate));
            }
        }
        else
        {
            Debug.Log("tapjoy specialdeal start dealItem was null");
            SpecialDealDisplay.SetActive(false);
            return;
        }
    }

    // Call this when the player has unlocked specialDeals
    // this coroutine will wait until it's safe to show the specialdeals.
    public void unlockedSpecialDeals()
    {
        if (haveFeatureUnlocked)
        {
            return;
        }
        // Runs on GameManager, so the wait goes on even if this GameObject is disabled.
        GameManager.Get.StartCoroutine(showDealsAfterUnlock());
        haveFeatureUnlocked = true;
    }

    private IEnumerator showDealsAfterUnlock()
    {

        // Polls every 0.16 seconds until Start has assigned the placement.
        while (placement == null)
        {
            yield return new WaitForSeconds(0.16f);
        }
        //wait for placement to not be null
        while (!placement.IsContentReady())
        {
            yield return null;
        }
        //wait for content to be ready
        ShowDeal();
        Init();
    }

    void OnDestroy()
    {
        // Remove all TJPlacement event listeners
        TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
        TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
        TJPlacement.OnContentReady -= HandlePlacementContentReady;
        TJPlacement.OnContentShow -= HandlePlacementContentShow ;
        TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
        TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
    }

    IEnumerator DisableSpecialDeal(long endDateTime)
    {
        // local seconds remaining until end time
        float seconds = NetTime.NextTimeSeconds(endDateTime);

        Debug.Log("tapjoy SpecialDealTJPromotion: End time seconds remaining " + seconds);

        // Realtime wait, so a changed Time.timeScale does not stretch or shrink the deal's
        // remaining time.
        yield return new WaitForSecondsRealtime(seconds);

        SpecialDealDisplay.SetActive(false);
    }

    private StoreItemModel PlayerHasSpecialDeals(string category)
    {
        var storeList = StoreModule.GetStoreItemsByCategory(category);

        if (storeList == null)
            return null;

        // Returns null when every item has purchased > 0.
        return storeList.Find(x=>x.purchased <= 0); //we only want to return one StoreItem that they don't have.
    }

    public void ShowDeal()
    {
        Debug.Log("tapjoy ShowDeal called, isContentReady " + placement.IsContentReady());
        placement.ShowContent();
    }

    public void HandlePlacementRequestSuccess(TJPlacement placement)
    {

    }

    public void HandlePlacementRequestFailure(TJPlacement placement, string error)
    {
       
    }

    // Callback that will be called when the TJPlacement has been successfully fetched
    public void HandlePlacementContentReady(TJPlacement placement)
    {
    }

    // Callback that will be called when the TJPlacement content is visible to the user
    public void HandlePlacementContentShow(TJPlacement placement)
    {
    }

    // Callback that will be called when the content is dismissed
    public void HandlePlacementContentDismiss(TJPlacement placement)
    {
        // Requests fresh content so the placement is ready to be shown again.
        loadPlacement(placement);
    }

    public void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId)
    {
        purchaseDeal(productId);
    }


    private void purchaseDeal(string productId)
    {
        // The analytics event is sent before the product id is checked, so it also logs ids that
        // are not in the store.
        new AnalyticsRequest().SetKey("specialdeal_purchase").SetData(new GSRequestData()

            .AddString("productId", productId)
            .AddString("stage", "start")

        ).Send((response) => {
            // isn't neccesary. Just there to close the warning
            return;
        });

        StoreItemModel itemData = StoreModule.GetStoreItemById(productId);

        if (itemData == null)
        {
            Debug.LogFormat("purchaseDeal: invalid item name, no item found in store module: [{0}]", productId);

            DoozyHelper.Get.ShowModalWindow("PopupContentUnavailable", placement);
            return;
        }
        else
        {
            // purchased <= 0 counts as not owned; an owned item gets the unavailable popup.
            if (itemData.purchased <= 0)
            {
                DealHandler.Purchase(itemData, null);
            }
            else
            {
                if (placement == null)
                {
                    Debug.Log(" tapjoy : obj null BEFORE modal window");
                }
                DoozyHelper.Get.ShowModalWindow("PopupContentUnavailable", placement);
            }
        }

        // Runs after either outcome: content is requested again and Init rechecks the panel, since
        // the owned items may now differ.
        loadPlacement(placement);
        Init();
    }

    /// <summary>
    /// The parameter hides the field, so a placement created here is only held locally and the
    /// field keeps its value.
    /// </summary>
    private void loadPlacement(TJPlacement placement)
    {
        if (placement == null)
        {
            placement = TJPlacement.CreatePlacement(placementNameString);
        }

        // When not connected, nothing is requested and IsContentReady stays false.
        if (Tapjoy.IsConnected)
        {
            placement.RequestContent();
        }
    }
}
