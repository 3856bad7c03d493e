using System;

/// <summary>
/// The game's settings, with the defaults that ship with it.
/// </summary>
[Serializable]
public class GlobalSettings
{
    [Serializable]
    public class PopupHandlerSettings
    {
        /// <summary>Seconds before the first alert post shows.</summary>
        public float startDelay = 5f;
        /// <summary>Seconds between the checks for the next alert post.</summary>
        public float iterateDelay = 3f;
    }

    [Serializable]
    public class NotificationSettings
    {
        /// <summary>Seconds between two high priority notices.</summary>
        public float interval = 2f;
    }

    public PopupHandlerSettings popupHandler = new PopupHandlerSettings();
    public NotificationSettings notification = new NotificationSettings();

    /// <summary>Seconds a network wait may last before it counts as a data error; 0 waits forever.</summary>
    public float netWaitLifeTime = 10f;

    /// <summary>Data errors after which the client restarts; 0 never restarts.</summary>
    public int maxDataErrorCount = 3;

    public ProductionInfo.DevMode devMode = ProductionInfo.DevMode.Normal;
}
