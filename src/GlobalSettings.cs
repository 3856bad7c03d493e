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

    public PopupHandlerSettings popupHandler = new PopupHandlerSettings();
}
