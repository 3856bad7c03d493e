/*
 * Fills one friend entry in a social list from a FriendInfo. Init derives a division badge from
 * the friend's free_for_all prestige and fills in a default portrait. It starts an avatar load for
 * friends on a platform other than gamesparks, then sets the shown name, the online toggle and the
 * platform icon. Init writes badge and portrait back onto the passed FriendInfo and keeps it, so
 * openPlayerInfoPopUp can later open a player info modal with its id, name and prestige.
 */
#region

using GA.UI;
using UnityEngine;
using UnityEngine.UI;
using Prirofen.Social.Platform;

#endregion

namespace GA.Social
{
    public class SocialFriendBox : MonoBehaviour
    {
        #region Inspector Members

        public Image friendIcon;
        public Image platformIcon;
        
        public Text friendName;

        public Toggle onlineStatus;

        #endregion

        #region Members

        private FriendlyMatch friendlyMatch;
        private FriendInfo myFriend;

        #endregion

        #region Unity Callbacks

        void Awake()
        {
            friendlyMatch = FindObjectOfType<FriendlyMatch>();
        }


        void Start()
        {
        }

        #endregion

        #region Public Interface

        public void Init(FriendInfo friendInfo, bool showSocialPlatformName = false)
        {
			myFriend = friendInfo;

			int prestige = friendInfo.gameData.prestigeWallet["free_for_all"].prestige;
			int division = MetaCloud.GetPrestigeRank("free_for_all", prestige);
			// The icon id is built from the rank; for example, rank 3 gives "division_3".
			friendInfo.badge = IconResourceContainer.Get.GetItem("division_" + division).image;

            // Only a missing portrait is replaced, so one set earlier is kept.
            if (friendInfo.portrait == null)
			{
				friendInfo.portrait = IconResourceContainer.Get.GetItem("defaultfriendimage").image;
			}
            if (!string.IsNullOrEmpty(friendInfo.socialId))
            {
                // Avatars load only for friends with a socialId whose platform is not gamesparks;
                // the load runs as a coroutine on this object.
                if (friendInfo.platform != "gamesparks")
                {
                    StartCoroutine(SocialManager.LoadAvatar(friendInfo));
                }
            }
            if (friendName != null)
            {
                friendName.text = myFriend.displayName;
                // The platform user name replaces the display name only when it is requested and
                // not empty.
                if (showSocialPlatformName && !string.IsNullOrEmpty(myFriend.userName))
                {
                    friendName.text = myFriend.userName;
                }
            }
			SetOnline(myFriend.online);
            
			friendIcon.sprite = friendInfo.badge;
            SetPlatformIconState(friendInfo);
        }

        public void SetPlatformIconState(FriendInfo friendInfo)
        {
            if (platformIcon == null)
            {
                return;
            }
            // Platforms other than the three listed leave the icon's sprite and active state
            // unchanged.
            switch (friendInfo.platform)
            {
                case "gamesparks":
                    platformIcon.gameObject.SetActive(false);
                    break;
                case "facebook":
                    platformIcon.sprite = IconResourceContainer.Get.GetItem("Facebook").image;
                    platformIcon.gameObject.SetActive(true);
                    break;
                case "wechat":
                    platformIcon.sprite = IconResourceContainer.Get.GetItem("WeChat").image;
                    platformIcon.gameObject.SetActive(true);
                    break;
            }
        }

		public void SetOnline(bool isOnline)
		{
            if( onlineStatus != null)
            {
                onlineStatus.isOn = isOnline;
                // The toggle's graphic is shown or hidden together with isOn.
                onlineStatus.graphic.gameObject.SetActive(isOnline);
            }
            
		}

		/// <summary>
		/// Unlike SetOnline, this reads onlineStatus without a null check, so the toggle must be
		/// assigned.
		/// </summary>
		public bool IsOnline
		{
			get {
				return onlineStatus.isOn;
			}
		}

        public void openPlayerInfoPopUp()
        {
            RectTransform _t = (RectTransform)transform;
            Vector3 _pos = _t.position;
            // x becomes the negated x of the rect's local lower-left corner; for example, a rect x
            // of -100 gives 100. y and z keep the transform's world position.
            _pos.x = -_t.rect.position.x;
            // myFriend is set by Init, so Init must run before this.
            int _prestige = myFriend.prestige;
            PlayerInfoPopUp.PlayerInfoType _popupType = PlayerInfoPopUp.PlayerInfoType.friendlist;
            PlayerInfoPopUp.PlayerPopUpArrowDirection _arrowDirection = PlayerInfoPopUp.PlayerPopUpArrowDirection.right;
            DoozyHelper.Get.ShowModalWindow("PlayerInfoPopUp", new PlayerInfoPopUp.PlayerInfoBundle(_popupType, _arrowDirection, myFriend.playerId, myFriend.displayName, _pos, _prestige)); 
        }



        #endregion
    }
}
