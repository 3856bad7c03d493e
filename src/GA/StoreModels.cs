using System;
using UnityEngine;

namespace GA
{
    /// <summary>
    /// The stores of the store menu, in the order of its stores.
    /// </summary>
    public enum StoreCategoryType
    {
        kGold,
        kGem,
        kChest,
        kPotion,
    }

    /// <summary>
    /// When a store item is offered; times are milliseconds since the Unix epoch.
    /// </summary>
    [Serializable]
    public class DateRangeModel
    {
        public long endDate;
    }

    /// <summary>
    /// One group of shelves in the store menu: the store items of its category.
    /// </summary>
    public class StoreManager : MonoBehaviour
    {
        public string category;

        public int ItemCount { get; private set; }

        public int Init(StoreGroupModel store)
        {
            ItemCount = store != null ? store.items.FindAll(item => item.category == category).Count : 0;
            return ItemCount;
        }
    }

    /// <summary>
    /// The overflow chest waiting to be opened.
    /// </summary>
    public static class OverflowChestManager
    {
        public static string ItemId = string.Empty;
    }

    /// <summary>
    /// The editor's store listing event; the store menu calls nothing on it.
    /// </summary>
    public class GAGSLogEventRequest : MonoBehaviour
    {
    }
}
