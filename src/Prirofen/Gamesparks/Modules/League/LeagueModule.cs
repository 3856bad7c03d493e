/*
 * Listens for challenge-changed messages and turns their leaderboard rows into LBData lists. It
 * stores each list as the current standings of one fixed league type through GA.PlayerCloud, then
 * raises the static leagueChallengeUpdate. The static helpers read and write league ids and the
 * current and old lists through GA.PlayerCloud. RotateLeagueStatsbyType copies standings into the
 * old list, serializes that list and sends it to GameSparks as a log event. The nested
 * serializable classes describe the stored league model and its rows.
 */
using System;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using LitJson;
using UnityEngine;

namespace Prirofen.Gamesparks.Modules.League
{
    public class LeagueModule : MonoBase
    {
        public const string DATA_UPDATE_LEAGUEBOARD = "data_update_leagueboard";

        public static Action leagueChallengeUpdate;

        public const string GS_STRING_LEADERBOARDDATA = "leaderboardData";

        public string listenOnScene;

        protected override void Start()
        {
            base.Start();
            // The handler is attached in Start, so challenge messages that arrive before this
            // component starts are not handled.
            ChallengeChangedMessage.Listener += ChallengeUpdate;
        }

        void ChallengeUpdate(ChallengeChangedMessage message)
        {
            // Every challenge update is stored under this one league type, whatever challenge the
            // message belongs to.
            string leagueType = "prestige25";

            List<LBData> lbList = new List<LBData>();
            GSData res = message.BaseData;
            string challengeId = res.GetGSData("challenge").GetString("challengeId");
            // Each element of this list is one leaderboard row, read by key below.
            List<GSData> list = res.GetGSDataList(GS_STRING_LEADERBOARDDATA);

            foreach (GSData l in list)
            {
                string userId = l.GetString("userId");
                int? entry = l.GetInt("entry");
                string userName = l.GetString("userName");
                int? rank = l.GetInt("rank");
                // Aggregated leaderboards report the score under "entry-SUM" instead of "entry";
                // it is read as a fallback.
                int? entryByPlayer = l.GetInt("entry-SUM");

                LBData leaderBoard;

                // A plain "entry" wins over "entry-SUM". For example, a row with no entry,
                // entry-SUM 40 and rank 3 becomes LBData(userId, userName, 40, 3). A row with
                // neither becomes a "default" row with zero entry and rank, so the list keeps one
                // item per row.
                if (entry.HasValue)
                    leaderBoard = new LBData(userId, userName, entry.Value, rank.Value);
                else if (entryByPlayer.HasValue)
                    leaderBoard = new LBData(userId, userName, entryByPlayer.Value, rank.Value);
                else
                    leaderBoard = new LBData("default", "default", 0, 0);

                if (leaderBoard != null)
                    lbList.Add(leaderBoard);
            }

            // This replaces the current list held for the league id that PlayerCloud maps to this
            // type.
            SetCurrentLeagueStats(lbList, leagueType);

            // Subscribers are told only after the new list is stored, so they read the updated
            // standings.
            if (leagueChallengeUpdate != null)
                leagueChallengeUpdate();
        }

        void OnLevelWasLoaded(int level)
        {
        }

        void LeagueBoardUpdate(EventInfo info)
        {
            string eventData = info.Get<string>(0);
            UpdateLeagueDataModel dataModel = JsonMapper.ToObject<UpdateLeagueDataModel>(eventData);
        }

        #region Static functions

        /// <summary>
        /// Only the first entry whose leagueType matches is changed. An unknown type leaves the
        /// data unchanged.
        /// </summary>
        public static void SetLeagueIdbyType(string LeagueId, string leagueType)
        {
            for (int i = 0; i < GA.PlayerCloud.GetLeagueModuleInfo().leagueData.Count; i++)
            {
                if (GA.PlayerCloud.GetLeagueModuleInfo().leagueData[i].leagueType == leagueType)
                {
                    GA.PlayerCloud.GetLeagueModuleInfo().leagueData[i].leagueId = LeagueId;
                    break;
                }
            }
        }

        /// <summary>
        /// The whole list is scanned, so with duplicate types the last match wins. With no match
        /// the result is "0".
        /// </summary>
        public static string GetLeagueIdbyType(string leagueType)
        {
            string leagueId = "0";
            for (int i = 0; i < GA.PlayerCloud.GetLeagueModuleInfo().leagueData.Count; i++)
            {
                if (GA.PlayerCloud.GetLeagueModuleInfo().leagueData[i].leagueType == leagueType)
                {
                    leagueId = GA.PlayerCloud.GetLeagueModuleInfo().leagueData[i].leagueId;
                }
            }
            return leagueId;
        }

        public static void SetOldLeagueStats(List<LBData> LeagueStats, string leagueType)
        {
            // The id comes from PlayerCloud's own type lookup, not from GetLeagueIdbyType above.
            GA.PlayerCloud.SetOldLeagueListbyId(GA.PlayerCloud.GetCurrentLeagueIDbyType(leagueType), LeagueStats);
        }

        public static void SetCurrentLeagueStats(List<LBData> LeagueStats, string leagueType)
        {
            GA.PlayerCloud.SetCurrentLeagueListbyId(GA.PlayerCloud.GetCurrentLeagueIDbyType(leagueType), LeagueStats);

        }

        /// <summary>
        /// pushes current data to old data and updates how ever we are moving the league data
        /// </summary>
        public static void RotateLeagueStatsbyType(string leagueType, List<LBData> lastViewedList)
        {
            // The id is read before the lists change, and the same id is sent with the server
            // event.
            string leagueId = GetLeagueIdbyType(leagueType);

            // Without a last-viewed list, the current standings are copied into the old list. If
            // the current list is empty, the old list is left as it was.
            if (lastViewedList == null || lastViewedList.Count == 0)
            {
                    List<LeagueModule.LBData> currentLeagueList = GA.PlayerCloud.GetCurrentLeagueListByType(leagueType);

                    if (currentLeagueList.Count != 0)
                    {
                        LeagueModule.SetOldLeagueStats(currentLeagueList, leagueType);
                    }
            }
            else
            {
                LeagueModule.SetOldLeagueStats(lastViewedList, leagueType);
            }

            
            // Whatever the old list holds after the step above is serialized, even when nothing
            // was copied.
            string jsonString = JsonMapper.ToJson(GA.PlayerCloud.GetOldLeagueListByType(leagueType));

            UpdateGSPlayerLeaguesbyType(leagueType, leagueId, jsonString);
        }

        public static void UpdateGSPlayerLeaguesbyType(string leagueType, string leagueId, string jsonOldLeague)
        {
            // Sends a server event carrying the type, the id and the old list as JSON. Only a
            // successful response is logged; an error response is dropped silently.
            new LogEventRequest()
                    .SetEventKey("LeagueBoards_updatePlayerLeagues")
                    .SetEventAttribute("leagueType", leagueType)
                    .SetEventAttribute("leagueId",leagueId)
                    .SetEventAttribute("jsonOldLeague", jsonOldLeague)
                    .Send((response) => {
                        if (!response.HasErrors)
                        {
                            Debug.Log(response.JSONString);
                        }
                    });
        }

        #endregion
        #region Serializable Class 
        /// <summary>
        /// Root of the stored league data: a version string plus one LeagueInstanceData per league.
        /// </summary>
        [Serializable]
        public class LeagueDataModel
        {
            [SerializeField]
            public string version;

            [SerializeField]
            public List<LeagueInstanceData> leagueData;
        }

        /// <summary>
        /// One league's id, style, type and tier name, together with its previous and current
        /// standings.
        /// </summary>
        [Serializable]
        public class LeagueInstanceData
        {
            [SerializeField]
            public string leagueId; //leaderboard ID

            [SerializeField]
            public string leagueStyle; //for transitions, using it to determine the startrek theme or med theme

            [SerializeField]
            public string leagueType; //id for specific leagues// rookie or elite

            [SerializeField]
            public string divName; // tier name

            [SerializeField]
            public List<LBData> oldLeagueList;

            [SerializeField]
            public List<LBData> currentLeagueList;

        }

        /// <summary>
        /// One leaderboard row: player id and name, score (entry) and rank.
        /// </summary>
        [Serializable]
        public class LBData
        {
            [SerializeField]
            public string userId;
            [SerializeField]
            public int entry;
            [SerializeField]
            public string userName;
            [SerializeField]
            public int rank;

            /// <summary>
            /// Instances created without arguments, for example by deserializers, start with these
            /// placeholder values until their fields are filled.
            /// </summary>
            public LBData() { userName = "default"; userId = "defaultUserId"; entry = 1; rank = 1; }

            public LBData(string userid, string username, int entry, int rank)
            {
                this.userName = username;
                this.userId = userid;
                this.entry = entry;
                this.rank = rank;
            }

           

        }
        #endregion

        /// <summary>
        /// Shape of the league-board update payload. Its members are properties, which LitJson's
        /// mapper fills from the event JSON.
        /// </summary>
        [Serializable]
        class UpdateLeagueDataModel
        {
            public string leagueId { get; set; }
            public List<LBData> currentLeagueList { get; set; }
            public List<LBData> oldLeagueList { get; set; }
        }
    }
}
