using System.Collections.Generic;
using GameSparks.Core;
using LitJson;

namespace GA
{
    /// <summary>
    /// The game's meta data, as the server sends it in reply to retrieve_meta_data.
    /// </summary>
    public static class MetaCloud
    {
        private class MetaDocument
        {
            public Dictionary<string, List<int>> prestigeRanks = new Dictionary<string, List<int>>();
            public int matchmakingInterval;
        }

        private static MetaDocument document = new MetaDocument();

        public static void Load(GSData meta)
        {
            document = JsonMapper.ToObject<MetaDocument>(meta.JSON);
        }

        /// <summary>
        /// The division for a prestige: how many of the type's rank thresholds it has reached.
        /// </summary>
        public static int GetPrestigeRank(string prestigeType, int prestige)
        {
            List<int> thresholds;
            if (!document.prestigeRanks.TryGetValue(prestigeType, out thresholds)) return 0;
            return thresholds.FindAll(threshold => prestige >= threshold).Count;
        }

        /// <summary>
        /// The prestige width of one matchmaking step.
        /// </summary>
        public static int getMatchmakingInterval()
        {
            return document.matchmakingInterval;
        }
    }
}
