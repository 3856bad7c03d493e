// Stand-in for the Tapjoy SDK (an ad service): not connected unless a run says so. A run raises
// the placement's events as Tapjoy would, through the members marked as the stand-in's own.
using System;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        /// <summary>False unless a run sets it.</summary>
        public static bool IsConnected { get; set; }
    }

    public class TJActionRequest { }

    public class TJPlacement
    {
        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement, string> OnRequestFailure;
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnContentShow;
        public static event Action<TJPlacement> OnContentDismiss;
        public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;

        bool contentReady;

        public static TJPlacement CreatePlacement(string placementName) { return new TJPlacement(); }

        /// <summary>Content arrives at once when connected; the request fails otherwise.</summary>
        public void RequestContent()
        {
            if (!Tapjoy.IsConnected)
            {
                OnRequestFailure?.Invoke(this, "not connected");
                return;
            }
            contentReady = true;
            OnRequestSuccess?.Invoke(this);
            OnContentReady?.Invoke(this);
        }

        public bool IsContentReady() { return contentReady; }

        public void ShowContent()
        {
            if (!contentReady) return;
            contentReady = false;
            OnContentShow?.Invoke(this);
        }

        /// <summary>Not Tapjoy API: the player closes the shown content.</summary>
        public void StandInDismiss() { OnContentDismiss?.Invoke(this); }

        /// <summary>Not Tapjoy API: the player buys a product from the shown content.</summary>
        public void StandInPurchase(string productId) { OnPurchaseRequest?.Invoke(this, new TJActionRequest(), productId); }
    }
}
