using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.Purchasing;

namespace GA.Modules.Store
{
    /// <summary>
    /// The store listing the server sends, and the purchases made from it.
    /// </summary>
    public static class StoreModule
    {
        public static Action<StoreGroupModel> updateCallback;

        private static StoreGroupModel storeData;
        private static IAPPurchaser purchaser;

        public static void ReloadStore()
        {
            new LogEventRequest_store_retrieve_listing().Send(response =>
            {
                if (response.HasErrors)
                {
                    Debug.LogError("StoreModule: store listing failed " + response.JSONString);
                    return;
                }
                storeData = JsonUtility.FromJson<StoreGroupModel>(response.ScriptData.JSON);
                purchaser = null;
                if (updateCallback != null)
                {
                    updateCallback(storeData);
                }
            });
        }

        public static StoreGroupModel GetStoreData()
        {
            return storeData;
        }

        public static StoreItemModel GetStoreItemById(string id)
        {
            return storeData != null ? storeData.items.Find(item => item.id == id) : null;
        }

        public static List<StoreItemModel> GetStoreItemsByCategory(string category)
        {
            return storeData != null ? storeData.items.FindAll(item => item.category == category) : null;
        }

        /// <summary>
        /// The billing purchaser for the listed items, set up on first use.
        /// </summary>
        public static IAPPurchaser GetIAPPurchaser()
        {
            if (purchaser == null)
            {
                purchaser = new IAPPurchaser(storeData != null ? storeData.items.ConvertAll(item => item.id) : new List<string>());
            }
            return purchaser;
        }

        public static Product GetStoreProductIAP(string id)
        {
            return GetIAPPurchaser().GetProduct(id);
        }

        /// <summary>
        /// Buys a store item on the server, with the billing receipt when there is one; calls back
        /// "SUCCESS" on a good reply and "FAILED" otherwise. A good reply is reported to analytics
        /// as a cash purchase when paid through billing, else as a purchase with game currency.
        /// </summary>
        public static void PurchaseItem(string itemId, string storeType, string receipt, Action<string> callback)
        {
            var request = new LogEventRequest_store_purchase_item().Set_item_id(itemId).Set_store_type(storeType);
            if (receipt != null)
            {
                request.Set_receipt(receipt);
            }
            request.Send(response =>
            {
                StoreItemModel item = GetStoreItemById(itemId);
                if (!response.HasErrors && item != null && receipt != null)
                {
                    Notification.Post("STORE_PURCHASE_GEMS", item);
                    UnityAnalyticsManager.Get.UnityIAPVerifiedEvent(item, receipt);
                }
                else if (!response.HasErrors && item != null)
                {
                    Notification.Post("STORE_PURCHASE_ITEM", item, "Used", storeType);
                }
                if (callback != null)
                {
                    callback(response.HasErrors ? "FAILED" : "SUCCESS");
                }
            });
        }
    }
}
