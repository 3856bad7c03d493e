/*
 * Keeps a list of friend boxes and friend-request boxes under contentContainer, cloned from hidden
 * templates and keyed by player id in two dictionaries. Start runs Init, then subscribes to
 * challenge, removal-notification, script-message and language events. Init loads the reward tiers
 * from the invite document's JSON, makes SetStatus the social status listener and builds both
 * lists from SocialManager data. Status updates add or update friend boxes and refresh the online
 * count. Removal events drop entries. The invite-reward area switches between the invite and claim
 * buttons based on the first claimable reward, and ClaimInviteReward sends the claim and shows the
 * chest popup.
 */
using System;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using LitJson;
using Prirofen.Social.Platform;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Assertions;

namespace GA.Social{
	public class SocialPanel : MonoBase
	{
		#region InnerClass
		/// <summary>
		/// One invite-reward tier. In this class only friendsRequired is read, in
		/// UpdateClaimButton.
		/// </summary>
		[Serializable]
		public class InviteRewardTierItem
		{
			public string id;
			public int sentRequired;
			public int joinRequired;
			public int friendsRequired;
			public string[] customCriteria;
			public string rewardId;
		}

		[Serializable]
		public class InviteRewardMetaData
		{
			/// <summary>
			/// Init fills this from the invite document's custom JSON. UpdateClaimButton takes the
			/// tier after the last one whose friendsRequired is met, which gives the next target
			/// when the tiers are listed in rising order.
			/// </summary>
			public List<InviteRewardTierItem> rewardTable;
		}

		public class SocialCustomData
		{
			public Dictionary<string, PrestigeItem> prestigeWallet{ get; set; }
		}
		#endregion

	    #region Fields
        public SocialFriendBox template;
		public FriendRequestBox templateFriendRequest;
		public Button loginButton;
		public Button claimRewardButton;
		public Button inviteButton;
		public GameObject socialControl;
		public GameObject contentContainer;
		public Image onlineStatusImage;
		public Text friendsOnlineCount;
        public Text inviteFriendCountText;
		public Sprite onlineImage;
		public Sprite offlineImage;
		public bool showSocialPlatformName = true;

		public InviteRewardMetaData rewardMetaData;

		/// <summary>
		/// ActiveFriendCountUpdate recounts this from the boxes. The increments in
		/// AddFriendBoxToList and SetStatus are overwritten at the next recount.
		/// </summary>
		private int onlineCount = 0;
		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so AddFriendBoxToList must run at most once
		/// per player id while that box exists.
		/// </summary>
		private Dictionary<string, SocialFriendBox> friendBoxes = new Dictionary<string, SocialFriendBox>();
		private Dictionary<string, FriendRequestBox> friendRequestBoxes = new Dictionary<string, FriendRequestBox>();
		#endregion
		
		#region Inherited public
		/// <summary>
		/// Init runs first so the lists exist before any event handler can add to them or remove
		/// from them.
		/// </summary>
		protected override void Start()
		{
			base.Start();			
			Init();

            Assets.Script.Prirofen.GameSparks.Friends.FriendModule.FriendRequestListeners(ChallengeIssued, ChallengeDeclined, ChallengeWithdrawn);

			AddListener ("SOCIAL_REMOVE_FRIEND", FriendBoxRemovalListener);
			AddListener ("SOCIAL_REMOVE_FRIEND_REQUEST", FriendRequestBoxRemovalListener);

			ScriptMessage.Listener += FriendRemovedMe;

			AddListener ("SETTINGS_LANGUAGE_CHANGE", UpdateLanguage);
        }
		
		/// <summary>
		/// Runs before Start, when friendBoxes is still empty, so the counter reads "0/0" until
		/// Init rebuilds the list.
		/// </summary>
		protected override void Awake(){
		    base.Awake();
		    ActiveFriendCountUpdate();
		}
		
		/// <summary>
		/// Unsubscribes from the static events and the status listener so they stop calling into
		/// this destroyed panel.
		/// </summary>
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			Notification.RemoveListener ("SOCIAL_REMOVE_FRIEND", FriendBoxRemovalListener);
			Notification.RemoveListener ("SOCIAL_REMOVE_FRIEND_REQUEST", FriendRequestBoxRemovalListener);

			ChallengeIssuedMessage.Listener -= ChallengeIssued;
			ScriptMessage.Listener -= FriendRemovedMe;
			SocialManager.statusListener -= SetStatus;
		}
		#endregion
		
		#region Private

        #region GameSparks Friends Listeners
        /// <summary>
        /// Reads playerId, the "who" name and challenge.challengeId from the message data, and adds
        /// a request box at the top of the list.
        /// </summary>
        private void ChallengeIssued (ChallengeIssuedMessage message)
	    {
	        GSData scriptData = message.BaseData;

	        var playerId = scriptData.GetString("playerId");
	        var name = scriptData.GetString("who");

	        GSData challenge = scriptData.GetGSData("challenge");
            var challengeId = challenge.GetString("challengeId");


            // Don't add request boxes twice
            if (HaveFriendRequestBox(playerId)) return;

            // friend request is constructed
	        FriendRequestInfo info = new FriendRequestInfo();
            info.playerId = playerId;
	        info.playerName = name;
	        info.friendRequestId = challengeId;

            // Create the box
            AddFriendRequestBoxToTopOfList(info);
	    }

        private void ChallengeDeclined(ChallengeDeclinedMessage message)
        {
        }

        private void ChallengeWithdrawn(ChallengeWithdrawnMessage message)
        {
        }

        #endregion


        /// <summary>
        /// Loads the reward table, takes over the status listener, hides the templates and builds
        /// the lists. The assignment with = replaces any listener that was set before.
        /// </summary>
        private void Init()
		{
			rewardMetaData = JsonMapper.ToObject<InviteRewardMetaData>(SocialManager.inviteDocument.customJSON);

			SocialManager.statusListener = SetStatus;

			// Save the templates!
			if (template != null)
			{
				template.gameObject.SetActive(false);
			}
			if (templateFriendRequest != null)
			{
				templateFriendRequest.gameObject.SetActive(false);
			}


			// The social controls appear only when connected, and the login button is hidden in
			// that case.
			socialControl.SetActive (SocialManager.Get.IsConnected ());
			if (SocialManager.Get.IsConnected ()) {
				loginButton.gameObject.SetActive (false);
			}

		    // The lists are built only when SocialManager already has entries. Later friends
		    // arrive through SetStatus.
		    if (SocialManager.GetFriends().Count > 0)
		    {
		        BuildFriendsList();
		    }

		    if (SocialManager.GetFriendRequests().Count > 0)
		    {
                BuildFriendRequestsList();
            }


        

			StatusIconUpdate ();
			ActiveFriendCountUpdate ();
			UpdateClaimButton ();
		}

		void UpdateLanguage(EventInfo info){
			UpdateClaimButton ();
		}

		private void StatusIconUpdate()
		{
			if (onlineStatusImage == null)
				return;

			if (SocialManager.Get.IsConnected())
			{
				onlineStatusImage.sprite = onlineImage;
			}
			else
			{
				onlineStatusImage.sprite = offlineImage;
			}
		}

		/// <summary>
		/// Counts the boxes that report IsOnline against all boxes. For example, 3 boxes with 2
		/// online show "2/3".
		/// </summary>
		private void ActiveFriendCountUpdate()
		{
			if (friendsOnlineCount == null)
				return;

			onlineCount = 0;
			foreach (KeyValuePair<string, SocialFriendBox> kvp in friendBoxes)
			{
				if (kvp.Value.IsOnline)
				{
					onlineCount ++;
				}
			}
			friendsOnlineCount.text = string.Format ("{0}/{1}", onlineCount, friendBoxes.Count);
		}                

		/// <summary>
		/// Shows the claim button when GetAvailableRewardIndex finds a reward and the invite button
		/// otherwise, so exactly one of the two is visible. Then it writes the friend count and the
		/// next tier target. With tiers requiring 1, 3 and 5 friends: a count of 3 gives last index
		/// 1, plus 1 is 2, so the text shows 3 and 5. A count of 0 gives -1 + 1 = 0, so the target
		/// is 1. A count of 7 gives 3, which is clamped to 2, so the text shows 7 and 5.
		/// </summary>
		private void UpdateClaimButton(){
			int rewardIndex = GetAvailableRewardIndex ();
			inviteButton.gameObject.SetActive (rewardIndex < 0);
			claimRewardButton.gameObject.SetActive (rewardIndex >= 0);    
		    
			int nextRewardTierIndex = rewardMetaData.rewardTable.FindLastIndex (x => x.friendsRequired <= SocialManager.inviteDocument.friendCount) + 1;

			nextRewardTierIndex = Mathf.Clamp (nextRewardTierIndex, 0, rewardMetaData.rewardTable.Count - 1);

            inviteFriendCountText.text = string.Format(LanguageTools.Translate("main_screen_and_chest_pop_up/side_panel_invite_friends"), SocialManager.inviteDocument.friendCount, rewardMetaData.rewardTable [nextRewardTierIndex].friendsRequired);
		}

		/// <summary>
		/// Returns the index of the first reward that is not redeemed and has a non-null
		/// rewardList. Returns -1 when there are no rewards or none qualify.
		/// </summary>
		private int GetAvailableRewardIndex(){
			if (SocialManager.inviteDocument.rewards == null)
				return -1;
			for (int i = 0; i < SocialManager.inviteDocument.rewards.Count; i++) {
				if (!SocialManager.inviteDocument.rewards [i].redeemed
					&& SocialManager.inviteDocument.rewards [i].rewardList != null) {
					return i;
				}
			} 
			return -1;
		}

		/// <summary>
		/// Sorts the list returned by GetFriends by prestige, highest first (b minus a), adds a box
		/// for each friend, then refreshes the status icon and the counter.
		/// </summary>
		private void BuildFriendsList()
		{
			onlineCount = 0;

            SocialManager.GetFriends().Sort((a, b) => { return b.prestige - a.prestige; });
            foreach (var friend in SocialManager.GetFriends())
            {
                AddFriendBoxToList(friend);
            }

			StatusIconUpdate();
			ActiveFriendCountUpdate();
		}

		/// <summary>
		/// Each request is inserted as the first sibling, so the last request in the list ends up
		/// on top.
		/// </summary>
		private void BuildFriendRequestsList()
		{
            foreach (var friendRequest in SocialManager.GetFriendRequests())
			{
				AddFriendRequestBoxToTopOfList (friendRequest);
			}
		}



		/// <summary>
		/// The notification's first argument is the player id.
		/// </summary>
		private void FriendBoxRemovalListener(EventInfo info)
		{
			string playerId = info.Get<string>(0);

			RemoveFriendBoxFromList(playerId);
		}

		private void FriendRequestBoxRemovalListener(EventInfo info)
		{
			string playerId = info.Get<string>(0);

			RemoveFriendRequestBoxFromList(playerId);
		}

		/// <summary>
		/// Removes only the dictionary entry and leaves the box object as it is.
		/// HaveFriendRequestBox then returns false for that id, so a later challenge can add a new
		/// box. The method returns true whether or not an entry existed.
		/// </summary>
		private bool RemoveFriendRequestBoxFromList(string playerId)
		{
			friendRequestBoxes.Remove(playerId);

			return true;
		}

		/// <summary>
		/// Destroys the box's GameObject and recounts the online friends.
		/// </summary>
		private bool RemoveFriendBoxFromList(string playerId)
		{
			// An id with no box, for example when a removal arrives twice, removes nothing.
			SocialFriendBox friendBox;
			if (!friendBoxes.TryGetValue(playerId, out friendBox))
				return false;

			friendBoxes.Remove(playerId);

			Destroy(friendBox.gameObject);
			ActiveFriendCountUpdate ();

			return true;
		}

		/// <summary>
		/// Handles only messages whose ExtCode is "FRIEND_REMOVED_ME". It reads the player id from
		/// the message's JSON data and removes that friend's box.
		/// </summary>
		private void FriendRemovedMe(ScriptMessage msg)
		{
			if (msg.ExtCode == null)
				return;

			if (msg.ExtCode.Equals("FRIEND_REMOVED_ME"))
			{
				SocialManager.FriendPlayerInfo playerInfo = JsonUtility.FromJson<SocialManager.FriendPlayerInfo>(msg.Data.JSON);
				RemoveFriendBoxFromList(playerInfo.playerId);
			}
		}


		/// <summary>
		/// Clones the template, appends it under contentContainer and resets its scale to 1.
		/// SetParent keeps the world transform by default, which can change the local scale.
		/// </summary>
		private SocialFriendBox AddFriendBoxToList(FriendInfo friendInfo)
		{
			SocialFriendBox friendBox = Instantiate (template);
			friendBox.transform.SetParent (contentContainer.transform);
			friendBox.transform.localScale = Vector3.one;
			friendBox.gameObject.SetActive (true);
			friendBox.Init (friendInfo, showSocialPlatformName);

			friendBoxes.Add(friendInfo.playerId, friendBox);

            if (friendInfo.online)
            {
                onlineCount++;
            }

			return friendBox;
		}

		/// <summary>
		/// SetAsFirstSibling places the new request above every existing entry, friend boxes
		/// included. ChallengeIssued checks for an existing box before calling this, but
		/// BuildFriendRequestsList does not.
		/// </summary>
		public FriendRequestBox AddFriendRequestBoxToTopOfList(FriendRequestInfo requestInfo)
		{
            FriendRequestBox friendRequestBox = Instantiate (templateFriendRequest);
			friendRequestBox.transform.SetParent (contentContainer.transform);
			friendRequestBox.transform.SetAsFirstSibling ();
			friendRequestBox.transform.localScale = Vector3.one;
			friendRequestBox.gameObject.SetActive (true);
			friendRequestBox.Init (requestInfo.playerId, requestInfo.playerName, requestInfo.friendRequestId);

			friendRequestBoxes.Add(requestInfo.playerId, friendRequestBox);

		    return friendRequestBox;
		}

		private bool HaveFriendBox(string playerId)
		{
			return friendBoxes.ContainsKey(playerId);
		}

		private bool HaveFriendRequestBox(string playerId)
		{
			return friendRequestBoxes.ContainsKey(playerId);
		}

		/// <summary>
		/// For a known friend, adjusts onlineCount by the status change: a box that was online now
		/// reported offline subtracts 1, and the reverse adds 1. An unknown friend gets a new box.
		/// Either way the recount afterwards sets the final number.
		/// </summary>
		private void SetStatus(FriendInfo friendInfo)
		{
			SocialFriendBox friendBox = null;
			if (HaveFriendBox(friendInfo.playerId))
			{

				if (friendBoxes [friendInfo.playerId].onlineStatus && !friendInfo.online) {
					onlineCount--;
				}
				if (!friendBoxes [friendInfo.playerId].onlineStatus && friendInfo.online) {
					onlineCount++;
				}
				friendBox = friendBoxes [friendInfo.playerId];
			} else {
				friendBox = AddFriendBoxToList (friendInfo);	                
				onlineCount++;
				ActiveFriendCountUpdate ();

			}

			// Applied before the recount, so the count shows the new status.
			friendBox.SetOnline (friendInfo.online);
			ActiveFriendCountUpdate ();
			StatusIconUpdate ();
		}
		#endregion
		#region Public

        /// <summary>
        /// Posts a window-open notification, asks SocialManager to invite friends, and sends the
        /// returned list with the platform name as a durable log event.
        /// </summary>
        public void InviteFriends()
	    {
	        Notification.Post("WINDOW_OPEN", "Invite Friends");

	        // Here is Where We call the plugin and send the payload.
	        SocialManager.Get.InviteFriendsToApp(result => {
	            new LogEventRequest_social_appinvite()
	                .SetDurable(true)
	                .Set_invite_list(new GSData(new Dictionary<string, object>() { { "list", result } }))
	                .Set_platform(SocialManager.Get.Platform())
	                .Send((response) => {  
                        // Nothing currently needed
	                });

	        });
	    }


	    /// <summary>
	    /// Claims the first available reward, so it expects one to exist, as it does whenever the
	    /// claim button is showing. Once the response passes GSGANet.ResponseVersionHandler, it
	    /// posts the chest events, opens the unlock popup, marks the reward redeemed and refreshes
	    /// the buttons, so the next reward or the invite button appears.
	    /// </summary>
	    public void ClaimInviteReward()
	    {
			int rewardIndex = GetAvailableRewardIndex ();
			SocialManager.SocialReward claimReward = SocialManager.inviteDocument.rewards [rewardIndex];
			new LogEventRequest_social_claimreward ().SetDurable (true).Set_reward_id (claimReward.rewardId).Send((response) => {
				GSGANet.ResponseVersionHandler (response, () => {
					string type = "ChestGold";
					string source = "friends";
					List<PopupChestUnlock.ChestRewardItem> rewardList = claimReward.rewardList;
					// A null rewardList stops here without marking the reward redeemed.
					if (rewardList == null) {
						Debug.Log("SocialPanel.ClaimInviteReward: already attempting to claim reward " + claimReward.rewardId);
						return;
					}
					Notification.Post("CHEST_EARNED", type, source);

					Notification.Post("CHEST_CLAIM", type, rewardList.ToArray(), source);
					MonoSingleton<GA.UI.DoozyHelper>.Get.ShowModalWindow("PopupChestUnlock", new PopupChestUnlock.UnlockBundle(type, rewardList));
					claimReward.redeemed = true;
					UpdateClaimButton ();
				});
			});  
	    }

		public enum StatusEvent
		{
			Offline,
			Online,
			Connected,
			Disconnected
		}

        #endregion
    }
}
