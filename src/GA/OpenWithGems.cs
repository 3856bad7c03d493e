/*
 * Holds the price and currency of one store item on a button and shows the price in a text label.
 * When the button is clicked, it raises OnClickedOpenWithGemsButton if the player's balance covers
 * the price. Otherwise it opens a buy-gems popup and leaves the button interactable. SetItem must
 * run before a click, because only it sets the currency and price. Awake caches the Button that
 * SetEnable toggles.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GA.UI;

namespace GA
{
    public class OpenWithGems : MonoBehaviour 
    {
        public Action OnClickedOpenWithGemsButton;

        [SerializeField]
        private Text priceText = null;

        private Button button;
        private StoreItemModel item;
        public StoreItemModel Item
        {
            get { return item; }
            private set { item = value; }
        }

        private CurrencyType currencyType;
        private int price;

        void Awake()
        {
            button = GetComponent<Button>();
        }

        void Start()
        {
            
        }

        public void OnClickedGemButton()
        {
            // The check uses >=, so a balance equal to the price (for example 50 against 50) still
            // goes ahead.
            if (PlayerCloud.GetCurrency(this.currencyType) >= this.price)
            {
                SendGemsButtonOnClickedEvent();
            }
            else
            {
                MonoSingleton<DoozyHelper>.Get.ShowModalWindow("PopupChestSlotsFullBuyGems", this);
                SetEnable(true);
            }
        }

        public void SendGemsButtonOnClickedEvent()
        {
            if (OnClickedOpenWithGemsButton != null) OnClickedOpenWithGemsButton();
        }

        public void SetItem(StoreItemModel item)
        {
            this.item = item;


            // Enum.Parse throws unless currency_type exactly names a CurrencyType member. The int
            // cast truncates cost, so 9.9 becomes 9.
            CurrencyType type = (CurrencyType)Enum.Parse(typeof(CurrencyType), item.currency_type);
            SetPrice(type, (int)item.cost);
        }

        private void SetPrice(CurrencyType type, int price)
        {
            this.currencyType = type;
            this.price = price;
            this.priceText.text = this.price.ToString();
        }

        public void SetEnable(bool isEnable)
        {
            button.interactable = isEnable;
        }
    }
}
