/*
 * Shows an overflow chest offer and buys it with gems. Awake hooks the OpenWithGems click and
 * finds the PurchaseHandlerChest, and Start sets the popup's open handler. On open, the chest name
 * in the payload (ChestSilver or ChestGold) is mapped to a store item id, the item is looked up,
 * its sprite is chosen and the item is handed to OpenWithGems. A click disables the button and
 * purchases the stored itemID; the callback enables it again and on success closes, which clears
 * OverflowChestManager.ItemId and hides the element.
 */
using UnityEngine;
using UnityEngine.UI;
using GA;
using GA.UI;
using GA.Modules.Store;

namespace GA
{
    public class PopupChestSlotsFull : MonoBehaviour {

        enum ChestImage
        {
            kSilver,
            kGold
        }

        [SerializeField]
        private PopupObserver popupObserver;

        [SerializeField]
        private OpenWithGems openWithGems;

        [SerializeField]
        private Image ItemImage;

        [SerializeField]
        private Button discardButton;

        [SerializeField]
        private Text desc;

        /// <summary>
        /// Indexed by ChestImage, so the silver sprite belongs at index 0 and gold at index 1.
        /// </summary>
        [SerializeField]
        private Sprite[] chestImages;

        private StoreItemModel item;

        private PurchaseHandlerChest purchaseHandler;

        private string itemID;

        void Awake()
        {
            openWithGems.OnClickedOpenWithGemsButton += OnOpenWithGems;
            purchaseHandler = GetComponent<PurchaseHandlerChest>();
        }

        // Use this for initialization
        void Start () {
            // Assignment replaces any open handler set earlier on this observer.
            popupObserver.onOpenEvent = OnPopupOpen;
        }

        void OnPopupOpen(object obj)
        {
            itemID = GetStoreItemId(obj as string);// "overflow_chest_gold", "overflow_chest_silver"
            item = GA.Modules.Store.StoreModule.GetStoreItemById(itemID);

            // An unknown chest is logged and leaves the popup as it is.
            if (item == null)
            {
                Debug.LogError("Error: Overflow chest name");
                return;
            }

            // Enum.Parse throws when currency_type names no CurrencyType member, which stops the
            // image and button setup below.
            CurrencyType currencyType = (CurrencyType)System.Enum.Parse(typeof(CurrencyType), item.currency_type);

            // Set chest Image
            SetItemImage(itemID);

            // Set OpenWithGems itme to eanble purchasing with gems
            SetItemToOpenWithGemsButton(item);
        }

        void OnOpenWithGems()
        {
            openWithGems.SetEnable(false);
            // The button stays disabled until the purchase callback enables it again.
            purchaseHandler.Purchase(itemID, "overflow_chest", OverFlowChestPurchaseCallback);
        }

        void SetItemImage(string id)
        {
            if (id.CompareTo("overflow_chest_silver") == 0)
            {
                ItemImage.sprite = chestImages[(int)ChestImage.kSilver];
            }
            else if (id.CompareTo("overflow_chest_gold") == 0)
            {
                ItemImage.sprite = chestImages[(int)ChestImage.kGold];
            }
        }

        void SetItemToOpenWithGemsButton(StoreItemModel item)
        {
            openWithGems.SetItem(item);
        }

        private string GetStoreItemId(string id)
        {
            string storeItemId = string.Empty;

            if (id.CompareTo("ChestSilver") == 0)
            {
                storeItemId = "overflow_chest_silver";
            }
            else if (id.CompareTo("ChestGold") == 0)
            {
                storeItemId = "overflow_chest_gold";
            }

            // Any other name returns an empty string as the id.
            return storeItemId;
        }

        /// <summary>
        /// Only "SUCCESS" closes the popup; other statuses keep it open. Either way the button is
        /// enabled again.
        /// </summary>
        void OverFlowChestPurchaseCallback(string status)
        {
            openWithGems.SetEnable(true);
            if (status.CompareTo("SUCCESS") == 0)
            {
                Close();
            }
        }

        public void Flush()
        {
            OverflowChestManager.ItemId = string.Empty;
        }

        public void Close()
        {
            Flush();
            popupObserver.element.Hide();
        }
    }
}
