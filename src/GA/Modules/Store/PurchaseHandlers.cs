using System;
using UnityEngine;

namespace GA.Modules.Store
{
    /// <summary>
    /// Buys a chest on the server with the player's currency.
    /// </summary>
    public class PurchaseHandlerChest : MonoBehaviour
    {
        public void Purchase(string itemId, string storeType, Action<string> callback)
        {
            StoreModule.PurchaseItem(itemId, storeType, null, callback);
        }
    }

    /// <summary>
    /// Buys gems through billing.
    /// </summary>
    public class PurchaseHandlerGems : MonoBehaviour
    {
        public IAPPurchaser iapPurchaser;

        public void Purchase(StoreItemModel item, Action<string> callback)
        {
            iapPurchaser.Purchase(item, "gems", callback);
        }
    }

    /// <summary>
    /// Buys special deals through billing.
    /// </summary>
    public class PurchaseHandlerDeals : MonoBehaviour
    {
        public void Purchase(StoreItemModel item, Action<string> callback)
        {
            StoreModule.GetIAPPurchaser().Purchase(item, "deals", callback);
        }
    }
}
