namespace GA.Modules.Prestige
{
    /// <summary>
    /// This constant exists to be used for events/analytics purposes
    /// It is the type of prestige that the user performed. 
    /// </summary>
    public class PrestigeType{
        /// <summary>
        /// Passed as the prestige type in events and analytics.
        /// </summary>
        public const string FREE_FOR_ALL = "free_for_all";
    }
}
