using System;

namespace GA
{
    /// <summary>
    /// A player's standing in one prestige type.
    /// </summary>
    [Serializable]
    public class PrestigeItem
    {
        public int prestige;
        public int highestValue;
    }
}
