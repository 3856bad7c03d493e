using UnityEngine;
using UnityEngine.iOS;

namespace GA.Social
{
    /// <summary>
    /// Whether the player allows the game's local notifications; kept in PlayerPrefs.
    /// </summary>
    public static class LocalNotificationManager
    {
        private const string PREF_KEY = "local_notifications_enabled";

        public static bool IsEnabled
        {
            get { return PlayerPrefs.GetInt(PREF_KEY, 0) == 1; }
            set { PlayerPrefs.SetInt(PREF_KEY, value ? 1 : 0); }
        }
    }

    /// <summary>
    /// Registers the game with the device's push notification service.
    /// </summary>
    public class PushNotificationManager : MonoSingleton<PushNotificationManager>
    {
        public void RegisterPushNotification()
        {
            NotificationServices.RegisterForNotifications(NotificationType.Alert | NotificationType.Badge | NotificationType.Sound);
        }
    }
}
