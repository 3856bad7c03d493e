/*
 * Builds a scrolling store view from a StoreGroupModel. Each StoreManager in stores is initialised
 * from the data, then empty shelves and spacers are cloned into shelfContainer and the scroll
 * content is sized to their computed height. Data arrives through StoreModule.updateCallback,
 * which is subscribed in Awake and removed in OnDestroy, and also one second after Start when
 * updateOnStart is set. If any store reports no items, the module is asked to reload instead of
 * building shelves. The file also holds the serializable store group and item models.
 */
using GA.Modules.Store;

namespace GA
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using UnityEngine;
    using UnityEngine.UI;

    using GameSparks.Api.Responses;
    using GameSparks.Core;

    using GA.UI;
    using Prirofen.Tools;

    public class StoreMenu : MonoBase
    {
        public string storeType;
        public GAGSLogEventRequest gsCallStoreListingEvent;
        public bool updateOnStart;

        /// <summary>
        /// SetScrollPositionToCategory indexes this array with StoreCategoryType cast to int, so
        /// the order must match that enum.
        /// </summary>
        public StoreManager[] stores;
        public float gemCategoryPosition;

        public ScrollRect scroll;
        public RectTransform shelfPrefab, shelfSpacerPrefab;
        public RectTransform shelfContainer;
        public int itemsPerShelf = 3;
        /// <summary>
        /// These heights are used only to compute the content height. They are not applied to the
        /// prefabs.
        /// </summary>
        public int shelfHeightForCalcTotal = 540, spacerHeightForCalcTotal = 140;
        public int startContentScrollOffset = 70;
        
        private List<Vector2> categoryPosList;
        /// <summary>
        /// Holds the clones from the last build, which PopulateStores destroys before building
        /// again.
        /// </summary>
        private List<RectTransform> spawnedShelves = new List<RectTransform>();

        protected override void Awake()
        {
            base.Awake();
            StoreModule.updateCallback += StoreUpdate;
        }

        protected override void Start()
        {
            base.Start();
            MetaCloud.UpdateChestTier();
            if (updateOnStart)
                StartCoroutine(DelayStart());
        }

        /// <summary>
        /// Waits one second, then builds from StoreModule's current data.
        /// </summary>
        private IEnumerator DelayStart()
        {
            yield return new WaitForSeconds(1);
            StoreGroupModel storeGroup = StoreModule.GetStoreData();
            PopulateStores(storeGroup);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            StoreModule.updateCallback -= StoreUpdate;
        }

        /// <summary>
        /// DateTime.ToFileTimeUtc counts 100-nanosecond ticks since 1601 UTC, so next_update must
        /// use the same units. The method returns true once that time has passed.
        /// </summary>
        private bool UpdateTimeHasOccured(StoreGroupModel storeGroup)
        {
            return storeGroup.next_update < DateTime.UtcNow.ToFileTimeUtc();
        }

        private void StoreUpdate(StoreGroupModel storeGroup)
        {
            PopulateStores(storeGroup);
        }

        /// <summary>
        /// Sets the ScrollRect's normalized vertical position, where 1 is the top and 0 the bottom,
        /// to gemCategoryPosition.
        /// </summary>
        public void SetPositionToCategory(string category){
            scroll.verticalNormalizedPosition = gemCategoryPosition;
        }

        /// <summary>
        /// Moves the content so the chosen store's vertical offset is at the top. Abs turns the
        /// downward (negative) anchored y into a positive content offset.
        /// </summary>
        public void SetScrollPositionToCategory(StoreCategoryType type)
        {
            StoreManager shelf = stores[(int)type];
            float yPos = Mathf.Abs(shelf.gameObject.GetComponent<RectTransform>().anchoredPosition.y);
            scroll.content.anchoredPosition = new Vector2(0, yPos);
        }

        /// <summary>
        /// Strings with no match leave the scroll position unchanged.
        /// </summary>
        public void SetScrollPositionToCategory(string category)
        {
            switch (category)
            {
                case "gold":
                    SetScrollPositionToCategory(StoreCategoryType.kGold);
                    break;
                case "gem":
                    SetScrollPositionToCategory(StoreCategoryType.kGem);
                    break;
                case "chest":
                    SetScrollPositionToCategory(StoreCategoryType.kChest);
                    break;
                case "potion":
                    SetScrollPositionToCategory(StoreCategoryType.kPotion);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Worked example with two stores holding 7 and 3 items at 3 per shelf: they need 3 shelves
        /// and 1 shelf. The height is (140 + 3×540) + (140 + 1×540) + 140 = 2580.
        /// </summary>
        public void PopulateStores(StoreGroupModel store)
        {
            int totalHeight = 0;

            bool reloadStore = false;
            // Every store is initialised, even after an empty one is found. Any count below 1
            // triggers a reload.
            for (int i=0; i< stores.Length; i++)
            {
                StoreManager shelf = stores[i];
                int itemCount = shelf.Init(store);
                if(itemCount < 1)
                    reloadStore = true;
            }

            if (reloadStore)
            {
                StoreModule.ReloadStore();
            }
            else
            {
                // The shelves of an earlier update are replaced.
                foreach (RectTransform old in spawnedShelves)
                    UnityEngine.Object.Destroy(old.gameObject);
                spawnedShelves.Clear();
                // Goes from the last store to the first, with a spacer before each store's shelves
                // and one final spacer after.
                for (int i = stores.Length - 1; i >= 0; i--)
                {
                    this.SpawnSpacer();
                    // Float division rounds up, so 7 items at 3 per shelf gives ceil(2.33) = 3
                    // shelves.
                    int shelfCount = Mathf.CeilToInt((float)stores[i].ItemCount / itemsPerShelf);
                    for (int j = 0; j < shelfCount; j++)
                    {
                        this.SpawnShelf();
                    }
                    totalHeight += spacerHeightForCalcTotal + (shelfCount * shelfHeightForCalcTotal);
                }
                this.SpawnSpacer();
                totalHeight += spacerHeightForCalcTotal;

                // The prefabs are scene objects; they are hidden once cloned, and each clone is
                // shown, so a later update's clones are visible too.
                shelfPrefab.gameObject.SetActive(false);
                shelfSpacerPrefab.gameObject.SetActive(false);

                // Takes the width from the scroll content and the height from the computed total,
                // and writes the result to the scroll content.
                Vector3 sizeDelta = shelfContainer.sizeDelta;
                sizeDelta.x = this.scroll.content.sizeDelta.x;
                sizeDelta.y = totalHeight;
                this.scroll.content.sizeDelta = sizeDelta;

                Vector3 anchoredPosition = this.scroll.content.anchoredPosition;
                // The offset is added to the content's current position.
                anchoredPosition.y += this.startContentScrollOffset;
                this.scroll.content.anchoredPosition = anchoredPosition;
            }
        }
        private void SpawnSpacer()
        {
            RectTransform spacer = Instantiate(this.shelfSpacerPrefab);
            spacer.SetParent(this.shelfContainer);
            spacer.localScale = Vector3.one;
            spacer.gameObject.SetActive(true);
            spawnedShelves.Add(spacer);
        }

        private void SpawnShelf()
        {
            RectTransform shelf = Instantiate(this.shelfPrefab);
            shelf.SetParent(this.shelfContainer);
            shelf.localScale = Vector3.one;
            shelf.gameObject.SetActive(true);
            spawnedShelves.Add(shelf);
        }
    }

    /// <summary>
    /// next_update is compared in file-time ticks by UpdateTimeHasOccured.
    /// </summary>
    [Serializable]
    public class StoreGroupModel
    {
        public string type;
        public long next_update;
        public List<StoreItemModel> items;
    }

    /// <summary>
    /// OpenWithGems.SetItem parses currency_type as a CurrencyType name and truncates cost to an
    /// int.
    /// </summary>
    [Serializable]
    public class StoreItemModel
    {
        public string id;
        public string category;
        public DateRangeModel date_range;
        public string currency_type;
        public float cost;
        public string item_type;
        public string image;
        public float value;
        public string label;
        public string promo_label;
        public string description;
        public string use_action;
        public string other;
        public int shine;
        public int purchased;
        public GameObject spawnPoint;
        public int disableDropCountText;
    }
}
