/*
 * Sells the ga_cashbundle_01 gem bundle through in-app purchase. Start sets the popup open
 * handler, gives PurchaseHandlerGems the store's IAP purchaser and writes that product's localized
 * price; opening keeps any OpenWithGems passed as the payload. The buy button purchases the
 * matching store item, and the callback hides the popup on SUCCESS and logs an error for any other
 * status.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using GA;
using GA.UI;
using GA.Modules.Store;

namespace GA
{
    public class PopupChestSlotsFullBuyGems : MonoBehaviour {

        [SerializeField]
        private PopupObserver popupObserver;

        [SerializeField]
        private Text priceText;

        private OpenWithGems openWithGemsObj;

        private PurchaseHandlerGems purchaseHandler;

    	// Use this for initialization
    	void Awake () {

            purchaseHandler = GetComponent<PurchaseHandlerGems>();
            
    	}

        void Start()
    	{
    		popupObserver.onOpenEvent = OnPopupOpen;

            purchaseHandler.iapPurchaser = StoreModule.GetIAPPurchaser();
            Product product = GA.Modules.Store.StoreModule.GetStoreProductIAP("ga_cashbundle_01");

            // The product must already be known to the store when Start runs.
            priceText.text = product.metadata.localizedPriceString;
    	}

        void OnPopupOpen(object obj)
        {
            openWithGemsObj = obj as OpenWithGems;        
        }

        public void OnClickedBuyGems()
        {
            StoreItemModel storeItem = GA.Modules.Store.StoreModule.GetStoreItemById("ga_cashbundle_01");
            purchaseHandler.Purchase(storeItem, OverFlowChestPurchaseCallback);
        }

        void OverFlowChestPurchaseCallback(string status)
        {
            if (status.CompareTo("SUCCESS") == 0)
            {
                popupObserver.element.Hide();
            }
            else
            {
                Debug.LogError("[PopupChestSlotsFullBuyGems] Failed to buy Gems");
            }
        }
    }
}
