/*
 * Switches the social book between a friends view and a notifications view. When enabled, it opens
 * notifications if any Board post with a prefab name exists, and friends otherwise; the tab
 * handlers switch views by hand. SetState activates exactly one container and updates both tab
 * icons to match.
 */
#region

using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Prirofen.Gamesparks.Modules.Bulletin;

#endregion

public class SocialBook : MonoBehaviour
{
	#region Constants

	const string tabIconString = "generic_tab";

	#endregion
	#region Members

	public GameObject friendsContainer;
	public GameObject notificationsContainer;

	public IconImage friendsTabIcon;
	public IconImage notificationsTabIcon;

	#endregion

	#region Unity Callbacks

	void OnEnable()
	{
		CheckAutoEnable();
	}

	// Use this for initialization
	void Start()
	{
		// Both containers are activated first, then CheckAutoEnable leaves only one of them
		// active.
		friendsContainer.SetActive(true);
		notificationsContainer.SetActive(true);
		CheckAutoEnable();
	}

	void CheckAutoEnable()
	{
		// if no notifications and no friendRequests 
		var notifications = BulletinModule.Posts.FindAll(p => p.postType == PostTypes.Board && !string.IsNullOrEmpty(p.prefabName));

		// For example, a single Board post with a prefab name selects notifications mode.
		var areNoNotifications = notifications.Count == 0;
		SetState(areNoNotifications);
	}

	void SetState(bool friendsMode)
	{
		friendsContainer.SetActive(friendsMode);
		notificationsContainer.SetActive(!friendsMode);

		friendsTabIcon.Init(tabIconString, friendsMode);
		notificationsTabIcon.Init(tabIconString, !friendsMode);
	}

	#endregion
	#region Event Handlers

	public void OnClickFriendsTab()
	{
		SetState(true);
	}

	public void OnClickNotificationsTab()
	{
		SetState(false);
	}

	#endregion
}
