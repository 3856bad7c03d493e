using System.Collections.Generic;
using GA.Modules.Mount;
using GA.Server;
using GameSparks.Api.Requests;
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
            public List<LeagueType> leagues = new List<LeagueType>();
            public List<MountStats> mounts = new List<MountStats>();
            public MountConfigData mountModule = new MountConfigData();
        }

        private static MetaDocument document = new MetaDocument();
        private static GSData chestTiers;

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

        /// <summary>
        /// Asks the server for the chest tiers and keeps its answer.
        /// </summary>
        public static void UpdateChestTier()
        {
            new LogEventRequest_retrieve_chest_tierinfo().Send(response =>
            {
                if (!response.HasErrors)
                {
                    chestTiers = response.ScriptData;
                }
            });
        }

        public static MountStats getMountByID(int id)
        {
            return document.mounts.Find(mount => mount.id == id);
        }

        public static MountConfigData GetMountModuleInfo()
        {
            return document.mountModule;
        }

        public static LeagueType getLeagueModuleByType(string leagueType)
        {
            return document.leagues.Find(league => league.type == leagueType);
        }

        /// <summary>
        /// The rewards of the division with that name, in whichever league holds it; null when none does.
        /// </summary>
        public static DivisionRewards getLeagueRewardsByDiv(string divisionName)
        {
            foreach (LeagueType league in document.leagues)
            {
                DivisionRewards division = league.divisions.Find(d => d.divName == divisionName);
                if (division != null) return division;
            }
            return null;
        }
    }
}
