/*
 * Shows a positioned info card for another player, opened through a PopupObserver with either a
 * JSON string or a PlayerInfoBundle. OpenEvent turns the payload into a bundle, and popUpInfo
 * copies it into fields, clamps the card inside this object's rect, checks the friend lookup and
 * calls Init. Init fills name, prestige, division icon and arrow and hides all four action
 * buttons, and then the type-specific method shows the ones that apply. The button handlers act on
 * the stored playerId or chatEntry, post Notification events and hide the first UIElement among
 * this object's children.
 */
using UnityEngine;
using UnityEngine.UI;
using Prirofen.Social.Platform;
using GA.Modules.Prestige;
using GA.UI;
using Assets.Script.Prirofen.GameSparks.Friends;
using GA.Analytic;
using DoozyUI;
using GA;

public class PlayerInfoPopUp : MonoBase
{
    public enum PlayerPopUpArrowDirection
    {
        right,
        bottom,
        left,
    }

    public enum PlayerInfoType
    {
        chat,
        podium,
        friendlist,
    }

    /// <summary>
    /// Serializable so JsonUtility can fill it on the string path in OpenEvent; the public field
    /// names are the JSON keys.
    /// </summary>
    [System.Serializable]
    public class PlayerInfoBundle
    {
        [SerializeField]
        public PlayerInfoType playerInfoType;
        [SerializeField]
        public PlayerPopUpArrowDirection arrowDirection;
        [SerializeField]
        public string playerId;
        [SerializeField]
        public string playerName;
        [SerializeField]
        public Vector3 position;
        [SerializeField]
        public int prestige;
        [SerializeField]
        public ChatEntry chatEntry;

        public PlayerInfoBundle(
                PlayerInfoType playerInfoType,
                PlayerPopUpArrowDirection arrowDirection,
                string playerId,
                string playerName,
                Vector3 position,
                int prestige,
                ChatEntry chatEntry = null)
        {
            this.playerInfoType = playerInfoType;
            this.arrowDirection = arrowDirection;
            this.playerId = playerId;
            this.playerName = playerName;
            this.position = position;
            this.prestige = prestige;

            // chatEntry is copied only when one is given; only the chat type shows the report
            // button that uses it.
            if (chatEntry != null)
            {
                this.chatEntry = chatEntry;
            }
        }
    };

    /// <summary>
    /// Margin, in this object's rect units, that setPosition keeps between the card and each edge.
    /// </summary>
    public float screenEdgeBuffer = 30;

    // Player Info UI
    public PopupObserver popup;

    public RectTransform mainTransform;
    public RectTransform infoBox;
    public Text PlayerName;
    public Text PlayerPrestige;
    public IconImage PlayerDivIcon;
    public GameObject ArrowLeft;
    public GameObject ArrowBottom;
    public GameObject ArrowRight;

    public GameObject FriendRequestButton;
    public GameObject MatchInviteButton;
    public GameObject RemoveFriendButton;
    public GameObject ReportMessageButton;

    public Text MatchInviteText;

    private string playerName;
    private string playerId;
    private Vector3 position;
    private PlayerPopUpArrowDirection arrowDirection;
    private int prestige;
    private bool isFriend;
    private ChatEntry chatEntry;
    private FriendlyMatch friendlyMatch;

    void Awake()
    {
        friendlyMatch = FindObjectOfType<FriendlyMatch>();
    }

    protected override void Start()
    {
        base.Start();

        // Player Info Pop-up Open
        popup.onOpenEvent = OpenEvent;
    }

    void OpenEvent(object obj)
    {
        PlayerInfoBundle bundle = null;

        // Only the JSON parse is guarded: a string JsonUtility cannot read logs an error and hides
        // the popup before any field is changed.
        try
        {
            if (obj is string)
            {
                bundle = JsonUtility.FromJson<PlayerInfoBundle>(obj as string);
            }
            else if (obj is PlayerInfoBundle)
            {
                bundle = obj as PlayerInfoBundle;
            }
        }
        catch
        {
            Debug.LogError("PlayerInfoBundle: Bundle failed ");
            popup.element.Hide();
            return;
        }

        popUpInfo(bundle);
    }

    private void popUpInfo(PlayerInfoBundle info)
    {
        playerName = info.playerName;
        playerId = info.playerId;
        position = info.position;
        arrowDirection = info.arrowDirection;
        prestige = info.prestige;
        chatEntry = info.chatEntry;

        setPosition(position);

        // Friend status comes from SocialManager's lookup by id and decides which buttons the
        // Init*Type methods show.
        if (SocialManager.GetFriend(playerId) != null)
            isFriend = true;
        else
            isFriend = false;

        // Init must run first because it hides every action button, so a popup reused for another
        // player keeps none of the earlier buttons.
        Init();

        if (info.playerInfoType == PlayerInfoType.chat)
            InitChatType();
        else if(info.playerInfoType == PlayerInfoType.friendlist)
            InitFriendListType();
        else if(info.playerInfoType == PlayerInfoType.podium)
            InitPodiumType();
    }

    private void setPosition(Vector3 pos)
    {
        // Keep position within screen space
        RectTransform thisTransform = (RectTransform)transform;
        Rect area = thisTransform.rect;
        float x = pos.x;
        float y = pos.y;

        // Check if off of X axis
        float xOff = 0;
        Rect infoRect = mainTransform.rect;
        float halfInfoWidth = 0.5f * infoRect.width;
        // Example: xMax 540, xMin -540, buffer 30 and width 300 (half 150). For x 450, 600 > 510
        // gives xOff = 450+150+30-540 = 90, so x becomes 360 and the right edge lands at 510. For
        // x -450 the second branch gives xOff -90 and x -360.
        if (x + halfInfoWidth > area.xMax - screenEdgeBuffer)
        {
            xOff = x + halfInfoWidth + screenEdgeBuffer - area.xMax;
        }
        else if (x - halfInfoWidth < area.xMin + screenEdgeBuffer)
        {
            xOff = x - halfInfoWidth - screenEdgeBuffer - area.xMin;
        }

        // Compensate for being off of screen
        x -= xOff;

        // Update info box pos
        mainTransform.anchoredPosition3D = new Vector3(x, mainTransform.anchoredPosition3D.y, 0);

        // Unlike x, pos.y is applied to the world position, not the anchored one; the y clamp
        // below reads back the resulting anchoredPosition.y.
        mainTransform.transform.position = new Vector3(mainTransform.transform.position.x, y, 0);

        // Repeat the process for the Y axis independently
        float yOff = 0;
        float halfInfoHeight = 0.5f * infoRect.height;
        // mainTransform keeps its y and only the child infoBox shifts by -yOff. For example, yMax
        // 960, buffer 30, height 200 and anchored y 900 give yOff = 900+100+30-960 = 70, so the
        // box moves down 70.
        if (mainTransform.anchoredPosition.y + halfInfoHeight > area.yMax - screenEdgeBuffer)
        {
            yOff = mainTransform.anchoredPosition.y + halfInfoHeight + screenEdgeBuffer - area.yMax;
        }
        else if (mainTransform.anchoredPosition.y - halfInfoHeight < area.yMin + screenEdgeBuffer)
        {
            yOff = mainTransform.anchoredPosition.y - halfInfoHeight - screenEdgeBuffer - area.yMin;
        }

        // Update position of actual menu
        infoBox.anchoredPosition3D = new Vector3(0, -yOff, 0);
    }

    private void Init()
    {
        //set player name
        PlayerName.text = playerName;

        //set player prestige
        PlayerPrestige.text = prestige.ToString();

        //set player division icon
        int divNum = MetaCloud.GetPrestigeRank("free_for_all", prestige);
        // The division is the prestige rank in the free_for_all ladder, shown as the icon
        // division_<rank>; the icon is skipped when none is assigned.
        if (PlayerDivIcon != null)
        {
            PlayerDivIcon.Init("division_" + divNum);
        }

        //set direction of arrow
        ArrowLeft.SetActive(arrowDirection.Equals(PlayerPopUpArrowDirection.left));
        ArrowBottom.SetActive(arrowDirection.Equals(PlayerPopUpArrowDirection.bottom));
        ArrowRight.SetActive(arrowDirection.Equals(PlayerPopUpArrowDirection.right));

        // All action buttons start hidden, and each Init*Type method enables its own set.
        FriendRequestButton.SetActive(false);
        MatchInviteButton.SetActive(false);
        RemoveFriendButton.SetActive(false);
        ReportMessageButton.SetActive(false);
    }

    private void InitPodiumType()
    {
        if (!isFriend)
            FriendRequestButton.SetActive(true);
        else
            RemoveFriendButton.SetActive(true);
    }

    private void InitChatType()
    {
        if (!isFriend)
        {
            FriendRequestButton.SetActive(true);
        }

        ReportMessageButton.SetActive(true);
    }

    private void InitFriendListType()
    {
        // Interactable state and label are reset on each open, because checks below may have
        // disabled the button for an earlier friend.
        MatchInviteButton.GetComponent<Button>().interactable = true;
        MatchInviteButton.SetActive(true);
        MatchInviteText.text = I2.Loc.ScriptLocalization.Get("friends/invite_to_battle");
        RemoveFriendButton.SetActive(true);

        Prirofen.Social.Platform.FriendInfo friend = SocialManager.GetFriend(playerId);
        
        // A player missing from the friend lookup keeps an enabled invite button with the default
        // label.
        if (friend == null)
            return;

        if (!friend.online)
            MatchInviteButton.GetComponent<Button>().interactable = false;

        int myPrestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
        int otherPrestige = friend.prestige;

        double diffPrestige = System.Math.Abs(myPrestige - otherPrestige);
        int matchmakingWindow = GA.MetaCloud.getMatchmakingInterval();

        // The invite stays possible only within three matchmaking intervals: my 1500 against their
        // 1100 with interval 100 gives 400 > 300, so the button is disabled with the mmr_range
        // text, while a gap of exactly 300 is allowed.
        if (diffPrestige > matchmakingWindow * 3)
        {
            MatchInviteText.text = I2.Loc.ScriptLocalization.Get("friends/mmr_range");

            if (MatchInviteButton.GetComponent<Button>().interactable)
                MatchInviteButton.GetComponent<Button>().interactable = false;
        }
    }

    public void OnClickFriendMatchInvite()
    {
        // The invite call takes an array of ids; here it holds only the shown player.
        string[] friendIds = { playerId };

        friendlyMatch.SendFriendlyMatchInvitation(friendIds);

        Notification.Post("friend_battle", "invite");

        gameObject.GetComponentInChildren<UIElement>().Hide();
    }

    public void OnClickReportChatMessage()
    {
        // chatEntry is set only for chat bundles, the only type that shows this button.
        chatEntry.ReportChatMessage();

        this.gameObject.GetComponentInChildren<UIElement>().Hide();
    }

    public void OnClickFriendRequest()
    {
        FriendModule.sendFriendRequest(playerId);

        this.gameObject.GetComponentInChildren<UIElement>().Hide();
        Notification.Post("friend_request", ScreenTracker.currentScreen, "sent");
        Debug.Log("ADD firned current screen: " + ScreenTracker.currentScreen);
    }

    /// <summary>
    /// Removes the friend on the server, then from the local cache, then tells the social menu and
    /// posts the tracking event.
    /// </summary>
    public void OnClickDeleteFriend()
    {
        // Remove their userID in GS [ Friends ]
        FriendModule.sendRemoveFriend(playerId);

        // Cache Manager
        SocialManager.RemoveFriend(playerId);

        // Update Social Menu
        Notification.Post("SOCIAL_REMOVE_FRIEND", playerId);
        Notification.Post("friend_request", ScreenTracker.currentScreen, "delete");

        this.gameObject.GetComponentInChildren<UIElement>().Hide();
    }
}
