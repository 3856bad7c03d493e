/*
 * Wraps Unity IAP. The constructor registers every given id as a consumable and starts
 * initialization, and OnInitialized later stores the controller that GetProduct and Purchase need.
 * Purchase saves a continuation for the item id in pending and then starts the billing purchase.
 * When the store calls ProcessPurchase or OnPurchaseFailed, Finish runs that continuation, which
 * either passes the receipt to StoreModule.PurchaseItem or reports "FAILED".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace GA.Modules.Store
{
    /// <summary>
    /// Buys store items through billing; a paid item is then bought on the server with its receipt.
    /// </summary>
    public class IAPPurchaser : IStoreListener
    {
        private IStoreController controller;
        /// <summary>
        /// Holds one waiting continuation per product id. A second Purchase of the same id before
        /// the first finishes replaces the first continuation, so the first callback is never
        /// called.
        /// </summary>
        private readonly Dictionary<string, Action<Product>> pending = new Dictionary<string, Action<Product>>();

        public IAPPurchaser(IEnumerable<string> productIds)
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance();
            foreach (string id in productIds)
            {
                builder.AddProduct(id, ProductType.Consumable);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public Product GetProduct(string id)
        {
            // The controller stays null until OnInitialized has run, so a Purchase made before
            // then fails at once.
            return controller != null ? controller.products.WithID(id) : null;
        }

        /// <summary>
        /// An item that billing does not sell fails at once.
        /// </summary>
        public void Purchase(StoreItemModel item, string storeType, Action<string> callback)
        {
            if (GetProduct(item.id) == null)
            {
                if (callback != null) callback("FAILED");
                return;
            }
            pending[item.id] = product =>
            {
                if (product == null)
                {
                    if (callback != null) callback("FAILED");
                    return;
                }
                StoreModule.PurchaseItem(item.id, storeType, product.receipt, callback);
            };
            controller.InitiatePurchase(item.id);
        }

        public void OnInitialized(IStoreController controller)
        {
            this.controller = controller;
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Finish(e.purchasedProduct.definition.id, e.purchasedProduct);
            // Complete tells Unity IAP the purchase is done as soon as the continuation has been
            // started; the server purchase is only sent from inside it.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.LogWarning("IAPPurchaser: purchase failed " + reason);
            Finish(product.definition.id, null);
        }

        /// <summary>
        /// Removes the entry before calling it, so a repeated store callback for the same id finds
        /// nothing. A callback for an id with no pending entry is ignored.
        /// </summary>
        private void Finish(string id, Product product)
        {
            Action<Product> done;
            if (pending.TryGetValue(id, out done))
            {
                pending.Remove(id);
                done(product);
            }
        }
    }
}
