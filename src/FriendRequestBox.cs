/*
 * One row in a friend request list. Init stores the request's player and request ids and shows the
 * name. The accept and decline handlers send the matching request through FriendModule, destroy
 * the row, and post notifications so listeners drop the request and record the choice.
 */
#region

using GA;
using UnityEngine;
using UnityEngine.UI;
using GA.Analytic;
using Assets.Script.Prirofen.GameSparks.Friends;

#endregion

public class FriendRequestBox : MonoBehaviour
{
    #region Inspector Members

    public Text PlayerNameText;

    #endregion

	#region Members

	[HideInInspector]
	public string playerName;
	[HideInInspector]
	public string playerId;
    [HideInInspector]
    public string friendRequestId;

	#endregion

	#region Unity Callbacks

	// Use this for initialization
	void Start()
	{
	}

	#endregion
	#region Public Interface

	/// <summary>
	/// Init must run before either click handler, because both send friendRequestId and post
	/// playerId.
	/// </summary>
	public void Init(string playerId, string playerName, string friendRequestId)
	{
		this.playerId = playerId;
		this.playerName = playerName;
        this.friendRequestId = friendRequestId;
		PlayerNameText.text = playerName;
	}



	#endregion
	#region Event Handlers

	public void OnClickAcceptFriend()
	{
        FriendModule.sendAcceptFriendRequest(friendRequestId);
		// Unity destroys the object at the end of the frame, so the notifications below still run.
		Destroy(gameObject);
		Notification.Post("SOCIAL_REMOVE_FRIEND_REQUEST", this.playerId);
		Notification.Post("friend_request", ScreenTracker.currentScreen, "accept");
	}

	public void OnClickDeclineFriend()
	{
        FriendModule.sendDeclineFriendRequest(friendRequestId);
		Destroy(gameObject);
		Notification.Post("SOCIAL_REMOVE_FRIEND_REQUEST", this.playerId);
		Notification.Post("friend_request", ScreenTracker.currentScreen, "decline");
	}

	#endregion
}
