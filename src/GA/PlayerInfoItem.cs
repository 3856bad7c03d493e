using System;

namespace GA
{
    /// <summary>
    /// The player's profile.
    /// </summary>
    [Serializable]
    public class PlayerInfoItem
    {
        public string name;
    }

    /// <summary>
    /// How the player's avatar looks.
    /// </summary>
    [Serializable]
    public class PlayerAvatarItem
    {
        public string gender;
        public string skinColour;
    }
}
