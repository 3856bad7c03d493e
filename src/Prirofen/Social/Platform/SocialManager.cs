/*
 * Keeps a static registry of platform helpers, plus static lists of friends and incoming friend
 * requests that are shared by all instances. Start subscribes to events and sets the static
 * _manager, whose settings give the default platform used by Get, GetHelper and AddSocialHelper.
 * Friend-status events become FriendInfo objects through AddFriend, which also starts an avatar
 * download and a name lookup through the default helper. Removal events and server script messages
 * delete entries. Challenge-issued messages add friend requests. statusListener is told about each
 * friend touched by a status update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GA;
using GA.Modules.Prestige;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using GA.PopupChestUnlock;
using Prirofen.Social.Platform;

namespace Prirofen.Social.Platform
{

    public class SocialManager : MonoBase
    {

        #region Static

        /// <summary>
        /// Invite statistics and social rewards, replaced as a whole by each invite-document event.
        /// </summary>
        [Serializable]
        public class InviteDocument
        {
            public int inviteSentCount;
            public int inviteJoinCount;
            public int friendCount;
            public List<SocialReward> rewards;
            public string customJSON;
        }

        [Serializable]
        public class SocialReward
        {
            public string rewardId;
            public bool redeemed;
            public List<ChestRewardItem> rewardList;
        }

        /// <summary>
        /// Helpers keyed by platform string. Being static, registrations outlive any one manager
        /// instance.
        /// </summary>
        static Dictionary<string, VPlatformHelper> helpers = new Dictionary<string, VPlatformHelper>();
        static List<FriendInfo> gameFriendsList = new List<FriendInfo>();
        static List<FriendRequestInfo> gameFriendRequestsList = new List<FriendRequestInfo>();

        /// <summary>
        /// Called once for each entry of every friend-status update, after the friend's record has
        /// been added or refreshed.
        /// </summary>
        public static Action<FriendInfo> statusListener;

        #endregion

        #region variables

        private static SocialManager _manager;
        public static InviteDocument inviteDocument; 

        public PlatformSettings settings;

        #endregion

        protected override void Start()
        {
            base.Start();
            AddListener(SocialEvents.SOCIAL_FRIEND_STATUS, FriendStatusUpdate);
            AddListener(SocialEvents.SOCIAL_INVITE_DOC, InviteDocumentUpdate);
            AddListener("SOCIAL_REMOVE_FRIEND_REQUEST", FriendRequestRemovalListener);
            AddListener("SOCIAL_REMOVE_FRIEND", FriendRemovalListener);
            AddListener("SET_GAMESPARKS_LISTENERS", SetGSListeners);
            GameSparks.Api.Messages.ChallengeIssuedMessage.Listener += ChallengeIssued;
            // Get, GetHelper and AddSocialHelper read settings through _manager, so they need this
            // Start to have run first.
            _manager = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            GameSparks.Api.Messages.ChallengeIssuedMessage.Listener -= ChallengeIssued;
            ScriptMessage.Listener -= FriendRemovedMe;
        }

        private void SetGSListeners(EventInfo info)
        {
            // The script-message handler is attached only when this event arrives, not in Start.
            // OnDestroy detaches it.
            ScriptMessage.Listener += FriendRemovedMe;
        }

        /// <summary>
        /// A challenge-issued message is treated as a friend request. The challenge instance id
        /// becomes the request id and the sender's "who" field becomes the name.
        /// </summary>
        private void ChallengeIssued(ChallengeIssuedMessage message)
        {
            GSData res = message.BaseData;
            string playerId = res.GetString("playerId");
            string playerName = res.GetString("who");
            GSData challenge = res.GetGSData("challenge");
            string challengeInstanceId = challenge.GetString("challengeId");

            FriendRequestInfo info = new FriendRequestInfo();
            info.playerId = playerId;
            info.playerName = playerName;
            info.friendRequestId = challengeInstanceId;

            // Only one pending request is kept per sender player id; a repeat is ignored.
            if (GetFriendRequest(playerId) != null) return;

            gameFriendRequestsList.Add(info);
        }
 
        public void AddSocialHelper(string platform, VPlatformHelper helper, bool setAsDefault = false)
        {
            // A second registration for the same platform keeps the first helper and only logs.
            if (!helpers.ContainsKey(platform))
            {
                helpers.Add(platform, helper);
            }
            else
            {
                Debug.LogFormat("SocialModule: Helper [{0}] already exists", platform);
            }

            // The default platform is set even when the helper was already registered.
            if (setAsDefault)
                _manager.settings.defaultPlatform = platform;
        }

        /// <summary>
        /// Gets default platform helper
        /// </summary>
        public static VPlatformHelper Get
        {
            get
            {
                // Returns null when no helper is registered under the default platform. Callers
                // such as GetMySocialId, LoadAvatar and AddFriend then have no helper to use.
                return GetHelper(_manager.settings.defaultPlatform);
            }
        }

        /// <summary>
        /// Gets helper from platform string
        /// </summary>
        /// <param name="platform"></param>
        /// <returns></returns>
        public static VPlatformHelper GetHelper(string platform)
        {
            // A null or empty platform falls back to the default platform from settings.
            if (string.IsNullOrEmpty(platform))
            {
                platform = _manager.settings.defaultPlatform;
            }

            if (helpers.ContainsKey(platform))
            {
                return helpers[platform];
            }

            Debug.LogFormat("SocialModule: Helper [{0}] does not exist", platform);
            return null;


        }

        /// <summary>
        /// Gets social Id for the default platform helper
        /// </summary>
        /// <returns></returns>
        public static string GetMySocialId()
        {
            return Get.GetMySocialId();
        }

        /// <summary>
        /// Gets a friend from current friends list, if none found null is returned
        /// </summary>
        public static FriendInfo GetFriend(string friendId)
        {
            // Matching is by GameSparks player id, not social id. List.Find returns null when
            // nothing matches.
            return gameFriendsList.Find(x => x.playerId.Equals(friendId)); 
        }

        /// <summary>
        /// Finds a friend request friend. IF non found null is returned
        /// </summary>
        public static FriendRequestInfo GetFriendRequest(string playerId)
        {
            return gameFriendRequestsList.Find(x => x.playerId.Equals(playerId));
        }

        public static void RemoveFriend(string friendId)
        {
            // When no friend matches, Find yields null and Remove finds nothing to remove, so the
            // list is unchanged.
            FriendInfo fI = gameFriendsList.Find(x => x.playerId.Equals(friendId));
            gameFriendsList.Remove(fI);
        }

        public static void RemoveFriendRequest(string friendId)
        {
            FriendRequestInfo fI = gameFriendRequestsList.Find(x => x.playerId.Equals(friendId));
            gameFriendRequestsList.Remove(fI);
        }

        void FriendRemovalListener(EventInfo info)
        {
            string playerId = info.Get<string>(0);
            RemoveFriend(playerId);
        }

        void FriendRequestRemovalListener(EventInfo info)
        {
            string playerId = info.Get<string>(0);
            RemoveFriendRequest(playerId);
        }

        void FriendRemovedMe(ScriptMessage msg)
        {

            // Script messages without an ext code are ignored. Only "FRIEND_REMOVED_ME" is
            // handled, and its data must carry the removed player's id.
            if (msg.ExtCode == null) return;
            if (msg.ExtCode.Equals("FRIEND_REMOVED_ME"))
            {
                FriendPlayerInfo pI = JsonUtility.FromJson<FriendPlayerInfo>(msg.Data.JSON);
                RemoveFriend(pI.playerId);
            }
        }

        [Serializable]
        public class FriendPlayerInfo
        {
           public string playerId;
        }

        public static List<FriendInfo> GetFriends()
        {
            // The live static list is returned, so callers see later additions and removals, and
            // any change they make affects the manager.
            return gameFriendsList;
        }

        public static List<FriendRequestInfo> GetFriendRequests()
        {
            return gameFriendRequestsList;
        }

        [Serializable]
        public class FriendGameDataModel
        {
          public Dictionary<string, PrestigeItem> prestigeWallet;
        }


        /// <summary>
        /// update portrait image for level select option
        /// </summary>
        /// <param name="friendsList"></param>
        /// <returns></returns>
        public static IEnumerator LoadAvatar(FriendInfo friendInfo, Image avatarImage = null)
        {
            Sprite rSprite = null;

            // Friends without a social id get no avatar, and avatarImage is left untouched.
            if (friendInfo.socialId == string.Empty || friendInfo.socialId == null) yield break;
            if (friendInfo.portrait == null)
            {
                // AvatarURL from the default helper is a format string whose {0} is replaced by
                // the social id.
                string apiPath = string.Format(Get.AvatarURL, friendInfo.socialId);
                WWW url = new WWW(apiPath);
                yield return url;
                // LoadImageIntoTexture resizes the texture to the downloaded image, so the 50x50
                // size here is only initial.
                Texture2D texture = new Texture2D(50, 50, TextureFormat.ARGB32, false);
                url.LoadImageIntoTexture(texture);
                Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
                sprite.name = string.Format("{0}_{1}", friendInfo.platform, friendInfo.socialId);
                friendInfo.portrait = sprite;
                rSprite = sprite;
            }

            // When a portrait was already cached, the loop waits one frame, then takes it from
            // friendInfo.portrait.
            while (rSprite == null)
            {
                yield return null;
                rSprite = friendInfo.portrait;
            }

            if (avatarImage != null)
                avatarImage.sprite = rSprite;
        }

        [Serializable]
        class FriendListStatusUpdateModel
        {
            [SerializeField]
            public List<FriendStatusUpdateModel> list;


        }

        [Serializable]
        class FriendStatusUpdateModel
        {
            [SerializeField]
            public string playerId;

            [SerializeField]
            public string socialId;

            [SerializeField]
            public string socialPlatform;

            [SerializeField]
            public string displayName;

            [SerializeField]
            public bool online;

            [SerializeField]
            public long lastSeen;

            [SerializeField]
            public int statusEvent;

            [SerializeField]
            public int prestige;

            [SerializeField]
            public string customJSON;

        }

        /// <summary>
        /// Builds a new record from a status entry and appends it to the static list. Each call
        /// also starts an avatar download and a name request, and the name arrives later through
        /// the helper's callback.
        /// </summary>
        FriendInfo AddFriend(FriendStatusUpdateModel status)
        {
            FriendInfo info = new FriendInfo();
            info.playerId = status.playerId;
            info.socialId = status.socialId;
            info.platform = status.socialPlatform;
            info.displayName = status.displayName;
            info.lastSeen = status.lastSeen;
            info.prestige = status.prestige;
            info.lastStatusEvent = status.statusEvent;
            // Status event 1 marks the friend as online here; FriendStatusUpdate sets the flag
            // again afterwards.
            info.online = status.statusEvent == 1;
            info.customJSON = status.customJSON;
            // customJSON is parsed with LitJson into the friend's prestige wallet.
            info.gameData = JsonMapper.ToObject<FriendGameDataModel>(info.customJSON);
            StartCoroutine(LoadAvatar(info, null));
            Get.GetPublicName(info.socialId, (name) => {
                info.userName = name;
            });
            gameFriendsList.Add(info);
            return info;
        }

        void InviteDocumentUpdate(EventInfo info)
        {
            string eventData = info.Get<string>(0);
            inviteDocument = JsonMapper.ToObject<InviteDocument>(eventData);
        }

        void FriendStatusUpdate(EventInfo info)
        {
            string eventData = info.Get<string>(0);
            // The event string is parsed with Unity's JsonUtility into a wrapper holding the list
            // of status entries.
            FriendListStatusUpdateModel status = JsonUtility.FromJson<FriendListStatusUpdateModel>(eventData);

            // A payload that fails to parse, or has no list, is dropped without notifying
            // statusListener.
            if (status == null || status.list == null)
            {
                return;
            }

            foreach (FriendStatusUpdateModel m in status.list)
            {
                FriendInfo friend = GetFriend(m.playerId);
                if (friend == null)
                {
                    //friend isn't in list, adding
                    friend = AddFriend(m);
                }
                else if (friend.socialId != string.Empty)
                {
                    //Only update friend if it's not a friend request 
                    //remove and re add to update portrait
                    RemoveFriend(friend.playerId);
                    // The record is replaced, not edited, so the cached portrait and name are
                    // loaded again. An existing entry with an empty social id keeps its old object
                    // instead.
                    friend = AddFriend(m);
                }

                switch (m.statusEvent)
                {
                    case 0:
                        friend.online = false;
                        break;
                    case 1:
                        friend.online = true;
                        break;
                    case 2:
                        friend.online = true;
                        break;
                    case 3:
                        friend.online = false;
                        break;
                    default:

                        break;
                }
                friend.online = m.online;

                if (statusListener != null) statusListener(friend);
            }


        }
    }

    /// <summary>
    /// Event names that Start subscribes to for friend status and invite-document updates.
    /// </summary>
    public class SocialEvents
    {
        public const string SOCIAL_FRIEND_STATUS = "social_friend_status";
        public const string SOCIAL_INVITE_DOC = "social_invite_doc";
    }
}
