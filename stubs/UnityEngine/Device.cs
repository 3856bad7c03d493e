// Stand-in for the device: Android's Java bridge and the push notification service. Nothing
// reaches a device; the calls are recorded so a run can read them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Not Unity API: every call made, as "object.method(arguments)".</summary>
        public static readonly List<string> StandInCalls = new List<string>();

        readonly string name;

        public AndroidJavaObject(string className) { name = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            StandInCalls.Add(name + "." + methodName + "(" + string.Join(", ", args) + ")");
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            StandInCalls.Add(name + "." + fieldName);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.iOS
{
    [Flags]
    public enum NotificationType { None = 0, Badge = 1, Sound = 2, Alert = 4 }

    public static class NotificationServices
    {
        public static NotificationType enabledNotificationTypes { get; private set; }

        public static void RegisterForNotifications(NotificationType notificationTypes) { enabledNotificationTypes = notificationTypes; }

        internal static void Reset() { enabledNotificationTypes = NotificationType.None; }
    }
}
