using UnityEngine;
using GA.UI;
using GA;
using UnityEngine.UI;

// Popup to explain why you didnt get an ad
// ex. no connection
namespace GA.UI.Popups
{
    /// <summary>
    /// The message key comes from the open payload; it is translated each time.
    /// </summary>
    public class PopupNoAdsAvailable : MonoBehaviour
    {
        public PopupObserver popupObserver;
        public Text adText;

        void Start()
        {
            if (popupObserver == null)
            {
                popupObserver = gameObject.GetComponentInChildren<PopupObserver>();
            }
            popupObserver.onOpenEvent = OnOpen;
        }

        void OnOpen(object data)
        {
            // data must not be null, since ToString is called on it.
            adText.text = LanguageTools.Translate(data.ToString(), true);
        }
    }

}
