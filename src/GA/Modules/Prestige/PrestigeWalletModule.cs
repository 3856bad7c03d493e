namespace GA.Modules.Prestige
{
    /// <summary>
    /// The player's prestige, by prestige type.
    /// </summary>
    public static class PrestigeWalletModule
    {
        /// <summary>
        /// A type the player has no standing in yet has prestige 0.
        /// </summary>
        public static PrestigeItem GetPrestigeItem(string prestigeType)
        {
            PrestigeItem item;
            return PlayerCloud.GetPrestigeWallet().TryGetValue(prestigeType, out item) ? item : new PrestigeItem();
        }
    }
}
