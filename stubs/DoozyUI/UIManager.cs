// Stand-in for the Doozy UI framework (can't be had; a small working replacement): UI elements
// shown and hidden by name, game events and notifications, recorded so a run can read them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DoozyUI
{
    /// <summary>
    /// A UI element by its name ("Popup/GameStarting"). onShow and onHide carry the editor's
    /// wiring: onShow fires as the show animation starts, on the next frame. A hidden element is
    /// deactivated unless disableWhenHidden is off.
    /// </summary>
    public class UIElement : MonoBehaviour
    {
        public string elementName;
        public bool disableWhenHidden = true;
        public UnityEvent onShow = new UnityEvent();
        public UnityEvent onHide = new UnityEvent();

        public bool isVisible { get; private set; }

        public void Show()
        {
            gameObject.SetActive(true);
            isVisible = true;
            EngineHost.Schedule(() => { if (isVisible) onShow.Invoke(); });
        }

        public void Hide()
        {
            isVisible = false;
            onHide.Invoke();
            if (disableWhenHidden) gameObject.SetActive(false);
        }
    }

    public class UINotification
    {
        public string prefabName, title, message;
        public float lifetime;
        public bool addToNotificationQueue;
        public Sprite icon;
    }

    public static class UIManager
    {
        /// <summary>The game events sent, oldest first.</summary>
        public static readonly List<string> GameEvents = new List<string>();

        /// <summary>The notifications shown, oldest first.</summary>
        public static readonly List<UINotification> Notifications = new List<UINotification>();

        public static void ShowUiElement(string elementName)
        {
            foreach (var element in Object.FindObjectsOfType<UIElement>(true))
            {
                if (element.elementName == elementName) element.Show();
            }
        }

        public static void HideUiElement(string elementName)
        {
            foreach (var element in Object.FindObjectsOfType<UIElement>(true))
            {
                if (element.elementName == elementName) element.Hide();
            }
        }

        public static void SendGameEvent(string gameEvent) { GameEvents.Add(gameEvent); }

        public static void ShowNotification(string prefabName, float lifetime, bool addToNotificationQueue, string title, string message, Sprite icon)
        {
            Notifications.Add(new UINotification
            {
                prefabName = prefabName, lifetime = lifetime, addToNotificationQueue = addToNotificationQueue,
                title = title, message = message, icon = icon,
            });
        }

        internal static void Reset()
        {
            GameEvents.Clear();
            Notifications.Clear();
        }
    }
}
