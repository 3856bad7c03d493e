using UnityEngine;

namespace Prirofen.Social.Platform
{
	/// <summary>
	/// Social friend info
	/// </summary>
	public class FriendInfo
	{
		/// <summary>
		/// Social platform the id belongs to
		/// </summary>
		public string platform;
		/// <summary>
		/// Id belonging to the platform provided
		/// </summary>
		public string socialId;

        /// <summary>
        /// username used for display
        /// </summary>
        public string userName;

		/// <summary>
		/// Players display name
		/// </summary>
		public string displayName;
		/// <summary>
		/// Online is true, Offline is false
		/// </summary>
		public bool online;

		/// <summary>
		/// Last time a friend was online / server time
		/// </summary>
		public long lastSeen;

		/// <summary>
		/// last status update: 
		/// [0]/StatusEvents.OFFLINE 0 = offline
		/// [1]/StatusEvents.ONLINE 1 = online
		/// [2]/StatusEvents.PRESTIGE 2 = prestiged update
		/// [3]/StatusEvents.FRIEND_REQUEST 3 = friend request
		/// </summary>
		public int lastStatusEvent;

		/// <summary>
		/// Players GameSparks id
		/// </summary>
		public string playerId;

		/// <summary>
		/// Player prestige int value
		/// </summary>
		public int prestige;

        /// <summary>
        /// Raw JSON that is also parsed into gameData when the friend is added.
        /// </summary>
        public string customJSON;

        public SocialManager.FriendGameDataModel gameData;

		/// <summary>
		/// Cached player profile picture
		/// </summary>
		public Sprite portrait;

		/// <summary>
		/// Cached badge image
		/// </summary>
		public Sprite badge;
	}

	/// <summary>
	/// A pending request built from a GameSparks challenge; friendRequestId holds the challenge
	/// instance id.
	/// </summary>
	public class FriendRequestInfo
	{
		public string playerId;
		public string playerName;
		public string friendRequestId;
	}
}
