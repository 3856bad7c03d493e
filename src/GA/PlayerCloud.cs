/*
 * Holds the player's document as LitJson maps it from the bundle JSON, and most getters hand out
 * its parts by reference, so callers change the stored objects directly. Load replaces the whole
 * document; before the first Load, the getters return the empty defaults of a new PlayerDocument.
 * The mount and mount level setters insert or overwrite by id. The league section finds a league
 * in leagueData by id or by type; for an unknown league a set does nothing and a get returns an
 * empty list or null.
 */
using System.Collections.Generic;
using GameSparks.Core;
using LitJson;
using Prirofen.Gamesparks.Modules.Inventory;
using Prirofen.Gamesparks.Modules.League;

namespace GA
{
    /// <summary>
    /// The player's cloud document, as the server sends it in reply to retrieve_player_bundle.
    /// </summary>
    public static class PlayerCloud
    {
        /// <summary>
        /// Field names must match the keys of the bundle JSON for JsonMapper to fill them.
        /// </summary>
        private class PlayerDocument
        {
            public string playerId;
            public PlayerInfoItem info = new PlayerInfoItem();
            public PlayerAvatarItem avatar = new PlayerAvatarItem();
            public Dictionary<string, int> currency = new Dictionary<string, int>();
            public Dictionary<string, MountItem> mounts = new Dictionary<string, MountItem>();
            public Dictionary<string, MountLevelData> mountLevels = new Dictionary<string, MountLevelData>();
            public PlayerInventory inventory = new PlayerInventory();
            public Dictionary<string, PrestigeItem> prestigeWallet = new Dictionary<string, PrestigeItem>();
            public LeagueModule.LeagueDataModel leagueModule = new LeagueModule.LeagueDataModel { leagueData = new List<LeagueModule.LeagueInstanceData>() };
        }

        private static PlayerDocument document = new PlayerDocument();

        public static void Load(GSData bundle)
        {
            // Swaps in a whole new document. References that callers took from the old one keep
            // pointing at the old objects.
            document = JsonMapper.ToObject<PlayerDocument>(bundle.JSON);
        }

        public static string GetPlayerID()
        {
            return document.playerId;
        }

        public static PlayerInfoItem GetInfo()
        {
            return document.info;
        }

        public static PlayerAvatarItem GetAvatar()
        {
            return document.avatar;
        }

        /// <summary>
        /// The player's mounts by id.
        /// </summary>
        public static Dictionary<string, object> GetMountsDictionary()
        {
            // Copies into a new dictionary with object values, so adding or removing keys in the
            // result leaves the document unchanged. The MountItem values are the same objects the
            // document holds.
            var mounts = new Dictionary<string, object>();
            foreach (var mount in document.mounts)
            {
                mounts.Add(mount.Key, mount.Value);
            }
            return mounts;
        }

        public static int GetCurrency(CurrencyType type)
        {
            int amount;
            // Currency is keyed by the name of the enum member that type.ToString() gives; a
            // missing key reads as 0.
            return document.currency.TryGetValue(type.ToString(), out amount) ? amount : 0;
        }

        public static PlayerInventory Inventory
        {
            get { return document.inventory; }
        }

        public static void SetMountItem(MountItem mount)
        {
            // Inserts a new mount, or overwrites the one stored under the same id.
            document.mounts[mount.id] = mount;
        }

        /// <summary>
        /// Null when the player has no such mount.
        /// </summary>
        public static MountItem GetMountItem(string id)
        {
            MountItem mount;
            return document.mounts.TryGetValue(id, out mount) ? mount : null;
        }

        public static void SetMountLevelItem(MountLevelData levelData)
        {
            document.mountLevels[levelData.id] = levelData;
        }

        public static Dictionary<string, PrestigeItem> GetPrestigeWallet()
        {
            return document.prestigeWallet;
        }

        #region League

        public static LeagueModule.LeagueDataModel GetLeagueModuleInfo()
        {
            return document.leagueModule;
        }

        private static LeagueModule.LeagueInstanceData LeagueById(string leagueId)
        {
            // Find returns the first match, so with duplicate ids only the first league is used;
            // it returns null when there is none.
            return document.leagueModule.leagueData.Find(l => l.leagueId == leagueId);
        }

        private static LeagueModule.LeagueInstanceData LeagueByType(string leagueType)
        {
            return document.leagueModule.leagueData.Find(l => l.leagueType == leagueType);
        }

        public static string GetCurrentLeagueIDbyType(string leagueType)
        {
            // The id comes from LeagueModule, not from this document. The ByType list getters
            // resolve the type there, then look the id up here.
            return LeagueModule.GetLeagueIdbyType(leagueType);
        }

        /// <summary>
        /// A list for a league the player is not in is dropped.
        /// </summary>
        public static void SetCurrentLeagueListbyId(string leagueId, List<LeagueModule.LBData> list)
        {
            var league = LeagueById(leagueId);
            if (league != null) league.currentLeagueList = list;
        }

        /// <summary>
        /// Never null: an unknown league has an empty list.
        /// </summary>
        public static List<LeagueModule.LBData> GetCurrentLeagueListById(string leagueId)
        {
            var league = LeagueById(leagueId);
            // Returns a new empty list, which is not stored, when the league is missing or its
            // list is null. Adding to that list changes nothing in the document.
            return league != null && league.currentLeagueList != null ? league.currentLeagueList : new List<LeagueModule.LBData>();
        }

        public static void SetOldLeagueListbyId(string leagueId, List<LeagueModule.LBData> list)
        {
            var league = LeagueById(leagueId);
            if (league != null) league.oldLeagueList = list;
        }

        public static List<LeagueModule.LBData> GetOldLeagueListById(string leagueId)
        {
            var league = LeagueById(leagueId);
            return league != null && league.oldLeagueList != null ? league.oldLeagueList : new List<LeagueModule.LBData>();
        }

        public static List<LeagueModule.LBData> GetCurrentLeagueListByType(string leagueType)
        {
            return GetCurrentLeagueListById(GetCurrentLeagueIDbyType(leagueType));
        }

        public static List<LeagueModule.LBData> GetOldLeagueListByType(string leagueType)
        {
            return GetOldLeagueListById(GetCurrentLeagueIDbyType(leagueType));
        }

        public static void SetLeagueDivisionNameByType(string leagueType, string divisionName)
        {
            var league = LeagueByType(leagueType);
            if (league != null) league.divName = divisionName;
        }

        public static string GetLeagueDivisionNameByType(string leagueType)
        {
            var league = LeagueByType(leagueType);
            // Null both for an unknown league type and for a league with no division name.
            return league != null ? league.divName : null;
        }

        #endregion
    }
}
