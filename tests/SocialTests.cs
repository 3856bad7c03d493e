/*
 * Exercises the social layer end to end on the engine test host: SocialManager's bookkeeping of
 * friends, requests and avatars, FacebookHelper's login flows, and the panel, boxes, player card
 * and book that display that data. Friend data arrives as JSON posted on the social_friend_status
 * notification. Friend requests arrive as pushed ChallengeIssuedMessage objects, which are only
 * handled on the next EngineHost.Step. Each test that reads friends calls Scene first, because
 * Scene loads the ranks, match interval and player prestige, and creates the SocialManager with
 * FacebookHelper as its default helper. The UI builders create each object inactive, assign its
 * fields, then activate it, so components start with their references already set.
 */
using System.Collections.Generic;
using System.Linq;
using DoozyUI;
using Facebook.Unity;
using GA;
using GA.Analytic;
using GA.Social;
using GA.UI;
using GameSparks.Api.Messages;
using GameSparks.Core;
using Newtonsoft.Json;
using Prirofen.Gamesparks.Modules.Bulletin;
using Prirofen.Social;
using Prirofen.Social.Platform;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SocialTests : EngineTest
{
    /// <summary>
    /// A helper whose AvatarURL is a format string with one placeholder, rooted at whatever url is
    /// set. The first test points it at a local PictureServer so portraits load without a network.
    /// </summary>
    class LocalAvatars : VPlatformHelper
    {
        public string url;
        public override string AvatarURL { get { return url + "{0}.png"; } }
    }

    /// <summary>
    /// Builds one anonymous friend record in the shape the friend status notification carries. The
    /// prestige is written twice: once at the top level and once inside customJSON, which is
    /// serialized separately as a nested JSON string under prestigeWallet.free_for_all. The
    /// platform defaults to "gamesparks"; a friend with platform "facebook" shows a platform icon.
    /// </summary>
    static object Friend(string id, int prestige, bool online, string socialId = "", string platform = "gamesparks")
    {
        return new
        {
            playerId = id, socialId, socialPlatform = platform, displayName = "Name " + id, online, statusEvent = 1, prestige,
            customJSON = JsonConvert.SerializeObject(new { prestigeWallet = new { free_for_all = new { prestige, highestValue = prestige } } }),
        };
    }

    /// <summary>
    /// Posts the friend records in one batch, wrapped as a "list" array. Each post is a full status
    /// update for the friends it names, so posting again updates existing entries rather than
    /// replacing the whole list.
    /// </summary>
    static void PostFriends(params object[] friends)
    {
        Notification.Post("social_friend_status", JsonConvert.SerializeObject(new { list = friends }));
    }

    static GameObject Scene()
    {
        // With ranks 0, 100 and 300, later assertions expect prestige 140 and 150 to show
        // division_2. The player's own wallet (prestige 120) and matchmakingInterval 50 feed the
        // match-range checks on the player card.
        MetaCloud.Load(Json("{'prestigeRanks':{'free_for_all':[0,100,300]},'matchmakingInterval':50}"));
        PlayerCloud.Load(Json("{'playerId':'me','prestigeWallet':{'free_for_all':{'prestige':120,'highestValue':150}}}"));
        Icons("division_1", "division_2", "division_3", "defaultfriendimage", "Facebook", "WeChat", "generic_tab", "generic_tab_selected");
        var social = new GameObject("social");
        // Unity defers Awake on an inactive object, so settings is assigned before SocialManager
        // starts; activating afterwards runs startup with the settings in place.
        social.SetActive(false);
        social.AddComponent<SocialManager>().settings = ScriptableObject.CreateInstance<PlatformSettings>();
        social.AddComponent<FacebookHelper>();
        social.SetActive(true);
        // One step lets the startup work finish, so SocialManager.Get is set when the tests read
        // it.
        EngineHost.Step();
        return social;
    }

    [Fact]
    public void SocialManagerKeepsFriendsRequestsAndAvatars()
    {
        var social = Scene();
        Assert.IsType<FacebookHelper>(SocialManager.Get);
        var manager = social.GetComponent<SocialManager>();
        var local = social.AddComponent<LocalAvatars>();
        // Adding a second helper under "facebook" does not replace the registered FacebookHelper,
        // as the next assertion shows. Passing true on the following call makes the new helper the
        // default one returned by Get.
        manager.AddSocialHelper("facebook", local);
        Assert.IsType<FacebookHelper>(SocialManager.GetHelper("facebook"));
        manager.AddSocialHelper("local", local, true);
        Assert.Same(local, SocialManager.Get);
        var heard = new List<FriendInfo>();
        // The status listener is called once per friend in posting order, which the f1, f2
        // assertion relies on.
        SocialManager.statusListener = heard.Add;

        using (var server = new PictureServer())
        {
            local.url = server.Url;
            PostFriends(Friend("f1", 200, true, "s1", "facebook"), Friend("f2", 50, false));
            var f1 = SocialManager.GetFriend("f1");
            Assert.Equal("facebook", f1.platform);
            Assert.True(f1.online);
            Assert.Equal(200, f1.gameData.prestigeWallet["free_for_all"].prestige);
            Assert.Equal(new[] { "f1", "f2" }, heard.Select(f => f.playerId));
            // Portraits load asynchronously from the picture server, so the test polls until one
            // is set, then compares the PNG bytes with what the server served.
            RunUntil(() => f1.portrait != null);
            Assert.Equal(server.Picture, f1.portrait.texture.EncodeToPNG());

            var image = new GameObject("avatar").AddComponent<Image>();
            var load = SocialManager.LoadAvatar(f1, image);
            // LoadAvatar is an enumerator; it is drained here without frames, and it reuses f1's
            // already loaded portrait sprite.
            while (load.MoveNext()) { }
            Assert.Same(f1.portrait, image.sprite);
        }

        var f2 = SocialManager.GetFriend("f2");
        // The second post reuses the existing FriendInfo for f2 (same instance) and refreshes its
        // online flag. The assertions expect f2's prestige to stay 50, while f1 reads 210 and goes
        // offline.
        PostFriends(Friend("f2", 60, true), Friend("f1", 210, false, "s1", "facebook"));
        Assert.Same(f2, SocialManager.GetFriend("f2"));
        Assert.True(f2.online);
        Assert.Equal(50, f2.prestige);
        Assert.Equal(210, SocialManager.GetFriend("f1").prestige);
        Assert.False(SocialManager.GetFriend("f1").online);

        Notification.Post("social_invite_doc", "{\"friendCount\":4,\"inviteSentCount\":9,\"customJSON\":\"{}\"}");
        Assert.Equal(4, SocialManager.inviteDocument.friendCount);

        var challenge = "{'challenge':{'challengeId':'c1'},'playerId':'r1','who':'Rex'}";
        GameServer.Push(new ChallengeIssuedMessage(Json(challenge)));
        // c2 comes from the same player r1 as c1, and only c1 and c3 are expected, so a second
        // request from a player who already has one is not listed.
        GameServer.Push(new ChallengeIssuedMessage(Json(challenge.Replace("c1", "c2"))));
        GameServer.Push(new ChallengeIssuedMessage(Json("{'challenge':{'challengeId':'c3'},'playerId':'r2','who':'Ray'}")));
        EngineHost.Step();
        Assert.Equal(new[] { "c1", "c3" }, SocialManager.GetFriendRequests().Select(r => r.friendRequestId));

        Notification.Post("SOCIAL_REMOVE_FRIEND_REQUEST", "r1");
        Notification.Post("SOCIAL_REMOVE_FRIEND", "f1");
        // Posting SET_GAMESPARKS_LISTENERS before the FRIEND_REMOVED_ME script message lets that
        // message remove f2. Together with the explicit removal of f1, this leaves no friends.
        Notification.Post("SET_GAMESPARKS_LISTENERS");
        GameServer.Push(new ScriptMessage(Json("{'extCode':'FRIEND_REMOVED_ME','data':{'playerId':'f2'}}")));
        EngineHost.Step();
        Assert.Equal(new[] { "r2" }, SocialManager.GetFriendRequests().Select(r => r.playerId));
        Assert.Empty(SocialManager.GetFriends());
    }

    [Fact]
    public void FacebookHelperLogsInAndOutInvitesSharesAndNames()
    {
        Scene();
        var facebook = SocialManager.Get;
        bool? loggedIn = null;
        // With no access token, login reports false at once, before any step.
        facebook.Login(ok => loggedIn = ok);
        Assert.False(loggedIn);
        Assert.False(facebook.IsConnected());

        FB.StandInAccountToken = "token-1";
        var answers = new List<bool>();
        // A token alone is not enough: with no FacebookConnectRequest handler on the server, the
        // answer after one step is still false.
        facebook.Login(answers.Add);
        EngineHost.Step();
        Assert.Equal(new[] { false }, answers);
        GameServer.Handle("FacebookConnectRequest", request => Json("{'userId':'u-fb','displayName':'Ann'}"));
        facebook.Login(ok => loggedIn = ok);
        EngineHost.Step();
        Assert.True(loggedIn);
        Assert.NotNull(Sent("social_confirmlogin"));
        // The token sent in the connect request must be the account token, and the user id from
        // the response becomes the GameSparks account id.
        Assert.Equal("token-1", GameServer.Received.Find(r => r.GetString("accessToken") != null).GetString("accessToken"));
        Assert.Equal("u-fb", GSAccount.GetUserID());
        Assert.Equal("fbaccount", PlayerPrefs.GetString("gs_account_type"));

        var updates = Listen("UPDATE_FACEBOOK");
        // Logout must post UPDATE_FACEBOOK exactly once, send a request whose systemId is "FB",
        // and switch the stored account type back to deviceaccount.
        facebook.Logout();
        EngineHost.Step();
        Assert.Single(updates);
        Assert.False(FB.IsLoggedIn);
        Assert.Equal("FB", GameServer.Received[^1].GetString("systemId"));
        Assert.Equal("deviceaccount", PlayerPrefs.GetString("gs_account_type"));

        List<string> invited = null;
        // With no invited friends available, the callback is never called and invited stays null.
        facebook.InviteFriendsToApp(ids => invited = ids);
        Assert.Null(invited);
        FB.StandInInvitedFriends = new List<string> { "a", "b" };
        facebook.InviteFriendsToApp(ids => invited = ids);
        Assert.Equal(new[] { "a", "b" }, invited);

        // The handler builds the share link from the requested propertyShortCode, so the final
        // assertion shows that Share asks for the "shareText" property.
        GameServer.Handle("GetPropertyRequest", request => Json("{'property':{'link':'https://example.org/" + request.GetString("propertyShortCode") + "','title':'t','body':'b'}}"));
        facebook.Share();
        EngineHost.Step();
        Assert.Equal("https://example.org/shareText", FB.StandInSharedLinks.Single().ToString());

        // The graph callback answers only the "/s9/name" query, so GetPublicName must query the
        // name path for the given social id.
        FB.StandInGraph = query => query == "/s9/name" ? "Sam" : null;
        string name = null;
        facebook.GetPublicName("s9", n => name = n);
        Assert.Equal("Sam", name);
    }

    /// <summary>
    /// Builds a SocialFriendBox with its icon, platform icon, name text and online toggle. The
    /// toggle gets a check graphic so its on/off state has something to draw. The object is
    /// inactive while the fields are wired.
    /// </summary>
    static SocialFriendBox FriendBoxTemplate(GameObject parent)
    {
        var go = Child(parent, "friend");
        go.SetActive(false);
        var box = go.AddComponent<SocialFriendBox>();
        box.friendIcon = Part<Image>(go, "icon");
        box.platformIcon = Part<Image>(go, "platform");
        box.friendName = Part<Text>(go, "name");
        box.onlineStatus = Part<Toggle>(go, "online");
        box.onlineStatus.graphic = Part<Image>(box.onlineStatus.gameObject, "check");
        go.SetActive(true);
        return box;
    }

    /// <summary>
    /// Builds a SocialPanel that has a friend box template and a request box template, buttons,
    /// containers and counters. The final step lets the panel fill its content from data that
    /// SocialManager already holds when Panel is called.
    /// </summary>
    static SocialPanel Panel()
    {
        var go = new GameObject("panel");
        go.SetActive(false);
        var panel = go.AddComponent<SocialPanel>();
        panel.template = FriendBoxTemplate(go);
        var request = Child(go, "request").AddComponent<FriendRequestBox>();
        request.PlayerNameText = Part<Text>(request.gameObject, "name");
        panel.templateFriendRequest = request;
        panel.loginButton = Part<Button>(go, "login");
        panel.claimRewardButton = Part<Button>(go, "claim");
        panel.inviteButton = Part<Button>(go, "invite");
        panel.socialControl = Child(go, "control");
        panel.contentContainer = Child(go, "content");
        panel.friendsOnlineCount = Part<Text>(go, "count");
        panel.inviteFriendCountText = Part<Text>(go, "inviteCount");
        go.SetActive(true);
        EngineHost.Step();
        return panel;
    }

    [Fact]
    public void SocialPanelListsFriendsAndRequestsAndClaimsInviteRewards()
    {
        Scene();
        Prefab("PopupChestUnlock", typeof(UIElement), typeof(PopupObserver));
        // The invite reward table needs 1, 3 and 5 friends. It is posted with friendCount 3 and
        // one unredeemed reward, tier1, worth 20 Gems.
        var table = JsonConvert.SerializeObject(new { rewardTable = new[] { new { friendsRequired = 1 }, new { friendsRequired = 3 }, new { friendsRequired = 5 } } });
        Notification.Post("social_invite_doc", JsonConvert.SerializeObject(new
        {
            friendCount = 3,
            customJSON = table,
            rewards = new[] { new { rewardId = "tier1", redeemed = false, rewardList = new[] { new { category = "Currency", itemId = "Gems", amount = 20 } } } },
        }));
        PostFriends(Friend("low", 50, false), Friend("high", 400, true));
        GameServer.Push(new ChallengeIssuedMessage(Json("{'challenge':{'challengeId':'c1'},'playerId':'r1','who':'Rex'}")));
        EngineHost.Step();

        var panel = Panel();
        var content = panel.contentContainer.transform;
        // Request boxes come before friend boxes, and "high" (online, prestige 400) is listed
        // before "low" (offline, prestige 50).
        Assert.Equal(new[] { "Rex", "Name high", "Name low" }, content.GetComponentsInChildren<Text>().Where(t => t.name == "name").Select(t => t.text));
        // The counter reads online/total: one of the two friends is online.
        Assert.Equal("1/2", panel.friendsOnlineCount.text);
        // While a reward is unredeemed, the claim button shows and the invite button is hidden;
        // after the claim the two are swapped.
        Assert.True(panel.claimRewardButton.gameObject.activeSelf);
        Assert.False(panel.inviteButton.gameObject.activeSelf);

        var earned = Listen("CHEST_EARNED");
        var claimed = Listen("CHEST_CLAIM");
        // The reply is registered before the claim so the claim request succeeds. The reward id is
        // sent at once, and the chest events follow after a step.
        Reply("social_claimreward", "{}");
        panel.ClaimInviteReward();
        Assert.Equal("tier1", Sent("social_claimreward").GetString("reward_id"));
        EngineHost.Step();
        Assert.Equal(new object[] { "ChestGold", "friends" }, new[] { earned[0].Get(0), earned[0].Get(1) });
        Assert.Equal(20, claimed[0].Get<GA.PopupChestUnlock.ChestRewardItem[]>(1)[0].amount);
        Assert.True(Object.FindObjectOfType<PopupObserver>().element.isVisible);
        Assert.True(SocialManager.inviteDocument.rewards[0].redeemed);
        Assert.True(panel.inviteButton.gameObject.activeSelf);
        // After tier1 is redeemed the text shows friendCount 3 against 5, the largest
        // friendsRequired in the table.
        Assert.Equal("Invite friends 3/5", panel.inviteFriendCountText.text);

        FB.StandInInvitedFriends = new List<string> { "x", "y" };
        panel.InviteFriends();
        Assert.Equal(new[] { "x", "y" }, Sent("social_appinvite").GetGSData("invite_list").GetStringList("list"));

        PostFriends(Friend("new", 10, true));
        // Worked counts: adding "new" online gives 2/3, and "low" coming online gives 3/3.
        // Removing "high" twice gives 2/2, so a repeated removal changes nothing.
        Assert.Equal("2/3", panel.friendsOnlineCount.text);
        PostFriends(Friend("low", 50, true));
        Assert.Equal("3/3", panel.friendsOnlineCount.text);
        Notification.Post("SOCIAL_REMOVE_FRIEND", "high");
        Notification.Post("SOCIAL_REMOVE_FRIEND", "high");
        Assert.Equal("2/2", panel.friendsOnlineCount.text);
        Notification.Post("SOCIAL_REMOVE_FRIEND", "new");
        GameServer.Push(new ScriptMessage(Json("{'extCode':'FRIEND_REMOVED_ME','data':{'playerId':'low'}}")));
        EngineHost.Step();
        // After every friend is removed, by local notification or by a server script message, no
        // friend boxes remain in the content.
        Assert.Empty(content.GetComponentsInChildren<SocialFriendBox>());
    }

    [Fact]
    public void SocialFriendBoxShowsTheFriendAndOpensTheirCard()
    {
        Scene();
        Prefab("PlayerInfoPopUp", typeof(UIElement), typeof(PopupObserver));
        var box = FriendBoxTemplate(new GameObject("list"));
        PostFriends(Friend("f1", 150, true, "s1", "facebook"));
        var friend = SocialManager.GetFriend("f1");
        // userName is shown only when Init's second argument is true; plain Init falls back to the
        // display name "Name f1".
        friend.userName = "Facebook Name";

        box.Init(friend, true);
        // Prestige 150 with ranks 0, 100, 300 expects division_2.
        Assert.Equal("division_2", box.friendIcon.sprite.name);
        Assert.Equal("Facebook Name", box.friendName.text);
        Assert.Equal("Facebook", box.platformIcon.sprite.name);
        Assert.True(box.IsOnline);
        box.Init(friend);
        Assert.Equal("Name f1", box.friendName.text);
        friend.platform = "gamesparks";
        box.SetPlatformIconState(friend);
        // A friend on the "gamesparks" platform hides the platform icon.
        Assert.False(box.platformIcon.gameObject.activeSelf);

        box.openPlayerInfoPopUp();
        object payload = null;
        // The observer is hooked after the click but before the step, so the popup opens on the
        // next frame and its payload is captured.
        Object.FindObjectOfType<PopupObserver>().onOpenEvent = p => payload = p;
        EngineHost.Step();
        var bundle = Assert.IsType<PlayerInfoPopUp.PlayerInfoBundle>(payload);
        Assert.Equal(PlayerInfoPopUp.PlayerInfoType.friendlist, bundle.playerInfoType);
        Assert.Equal("f1", bundle.playerId);
        Assert.Equal(150, bundle.prestige);
    }

    [Fact]
    public void FriendRequestBoxAcceptsAndDeclines()
    {
        // The tracker records the open screen, which the friend_request analytics events report as
        // their first value.
        new GameObject("tracker").AddComponent<ScreenTracker>();
        Notification.Post("UI_OPEN", "mainmenu_social");
        var removed = Listen("SOCIAL_REMOVE_FRIEND_REQUEST");
        var requests = Listen("friend_request");
        var boxes = new[] { "accept", "decline" }.Select(id =>
        {
            var box = new GameObject(id).AddComponent<FriendRequestBox>();
            box.PlayerNameText = box.gameObject.AddComponent<Text>();
            box.Init("p-" + id, "Rex", "req-" + id);
            return box;
        }).ToArray();
        Assert.Equal("Rex", boxes[0].PlayerNameText.text);

        boxes[0].OnClickAcceptFriend();
        boxes[1].OnClickDeclineFriend();
        EngineHost.Step();
        Assert.Equal("req-accept", Sent("acceptFriendRequest").GetString("friendRequestId"));
        Assert.Equal("req-decline", Sent("declineFriendRequest").GetString("friendRequestId"));
        // Unity objects compare as false once destroyed, so both boxes must be gone after one
        // step.
        Assert.False(boxes[0] || boxes[1]);
        // Accepting and declining both post SOCIAL_REMOVE_FRIEND_REQUEST with the player id, not
        // the request id.
        Assert.Equal(new[] { "p-accept", "p-decline" }, removed.Select(e => e.Get<string>(0)));
        Assert.Equal(new[] { "mainmenu_social accept", "mainmenu_social decline" }, requests.Select(e => e.Get(0) + " " + e.Get(1)));
    }

    /// <summary>
    /// Registers a PlayerInfoPopUp prefab: a 1000 by 2000 root, a 200 by 100 main panel holding an
    /// info box, three arrows and the action buttons. The sizes feed the card's placement, which
    /// the test checks through the x position.
    /// </summary>
    static void PlayerCardPrefab()
    {
        var root = EngineHost.NewPrefab("PlayerInfoPopUp");
        ((RectTransform)root.transform).sizeDelta = new Vector2(1000, 2000);
        root.AddComponent<UIElement>();
        var card = root.AddComponent<PlayerInfoPopUp>();
        card.popup = root.AddComponent<PopupObserver>();
        card.mainTransform = (RectTransform)Child(root, "main").transform;
        card.mainTransform.sizeDelta = new Vector2(200, 100);
        card.infoBox = (RectTransform)Child(card.mainTransform.gameObject, "info").transform;
        card.PlayerName = Part<Text>(root, "name");
        card.PlayerPrestige = Part<Text>(root, "prestige");
        card.PlayerDivIcon = Part<IconImage>(root, "division");
        card.ArrowLeft = Child(root, "left");
        card.ArrowBottom = Child(root, "bottom");
        card.ArrowRight = Child(root, "right");
        card.FriendRequestButton = Child(root, "request");
        card.MatchInviteButton = Part<Button>(root, "invite").gameObject;
        card.RemoveFriendButton = Child(root, "remove");
        card.ReportMessageButton = Child(root, "report");
        card.MatchInviteText = Part<Text>(root, "inviteText");
        EngineHost.RegisterResource("PlayerInfoPopUp", root);
    }

    static PlayerInfoPopUp OpenCard(object payload)
    {
        // Two steps pass before the lookup. Last picks the newest active card because earlier
        // cards can still be present.
        DoozyHelper.Get.ShowModalWindow("PlayerInfoPopUp", payload);
        EngineHost.Step();
        EngineHost.Step();
        return Object.FindObjectsOfType<PlayerInfoPopUp>(false).Last();
    }

    static bool Shown(GameObject go) { return go.activeSelf; }

    [Fact]
    public void PlayerInfoPopUpShowsTheCardAndItsActions()
    {
        Scene();
        PlayerCardPrefab();
        new GameObject("match").AddComponent<FriendlyMatch>();
        PostFriends(Friend("near", 140, true), Friend("far", 400, true), Friend("away", 130, false));
        var right = PlayerInfoPopUp.PlayerPopUpArrowDirection.right;
        var friendList = PlayerInfoPopUp.PlayerInfoType.friendlist;

        // Opened for an online friend at prestige 140, next to the player's own 120 with interval
        // 50. The card expects the invite button to be enabled and placed at x 370 for an anchor
        // at x 480 with the arrow on the right.
        var card = OpenCard(new PlayerInfoPopUp.PlayerInfoBundle(friendList, right, "near", "Near", new Vector3(480, 0), 140));
        Assert.Equal(370, card.mainTransform.anchoredPosition.x);
        Assert.Equal("Near", card.PlayerName.text);
        Assert.Equal("140", card.PlayerPrestige.text);
        Assert.Equal("division_2", card.PlayerDivIcon.GetComponent<Image>().sprite.name);
        Assert.True(Shown(card.ArrowRight) && !Shown(card.ArrowLeft));
        Assert.True(Shown(card.MatchInviteButton) && Shown(card.RemoveFriendButton) && !Shown(card.FriendRequestButton));
        Assert.True(card.MatchInviteButton.GetComponent<Button>().interactable);
        Assert.Equal("Invite to battle", card.MatchInviteText.text);
        var battles = Listen("friend_battle");
        // Sending the invite also posts a friend_battle "invite" event and deactivates the card.
        card.OnClickFriendMatchInvite();
        Assert.Equal("near", Sent("send_match_invitation_request").GetString("invitee_id"));
        Assert.Equal("invite", battles[0].Get(0));
        Assert.False(card.gameObject.activeSelf);

        // The bundle may also arrive as a JsonUtility string. Prestige 400 is far from the
        // player's 120, so the invite is disabled with "Out of range".
        card = OpenCard(JsonUtility.ToJson(new PlayerInfoPopUp.PlayerInfoBundle(friendList, right, "far", "Far", Vector3.zero, 400)));
        Assert.False(card.MatchInviteButton.GetComponent<Button>().interactable);
        Assert.Equal("Out of range", card.MatchInviteText.text);
        // Deleting a friend sends the removal request and drops the friend from SocialManager at
        // once.
        card.OnClickDeleteFriend();
        Assert.Equal("far", Sent("removeFriendRequest").GetString("playerIdToRemove"));
        Assert.Null(SocialManager.GetFriend("far"));

        // An offline friend in range also gets a disabled invite.
        card = OpenCard(new PlayerInfoPopUp.PlayerInfoBundle(friendList, right, "away", "Away", Vector3.zero, 130));
        Assert.False(card.MatchInviteButton.GetComponent<Button>().interactable);

        var chat = new ChatEntry { messageId = "m7", channelName = "global" };
        // Chat cards carry the ChatEntry. They offer a friend request and a report instead of a
        // match invite, and the report sends the message id and channel.
        card = OpenCard(new PlayerInfoPopUp.PlayerInfoBundle(PlayerInfoPopUp.PlayerInfoType.chat, right, "stranger", "S", Vector3.zero, 10, chat));
        Assert.True(Shown(card.FriendRequestButton) && Shown(card.ReportMessageButton) && !Shown(card.MatchInviteButton));
        card.OnClickReportChatMessage();
        Assert.Equal("m7", Sent("ChatReportUser").GetString("message_id"));
        Assert.Equal("global", Sent("ChatReportUser").GetString("channel_name"));

        card = OpenCard(new PlayerInfoPopUp.PlayerInfoBundle(PlayerInfoPopUp.PlayerInfoType.podium, right, "stranger", "S", Vector3.zero, 10));
        var requests = Listen("friend_request");
        card.OnClickFriendRequest();
        Assert.Equal("stranger", Sent("friendRequest").GetString("potentialFriendId"));
        Assert.Equal("sent", requests[0].Get(1));
    }

    [Fact]
    public void SocialBookOpensOnNotificationsWhenThereAreNews()
    {
        // The book swaps tab sprites between these two icons to mark the selected tab.
        Icons("generic_tab", "generic_tab_selected");
        var go = new GameObject("book");
        go.SetActive(false);
        var book = go.AddComponent<SocialBook>();
        book.friendsContainer = Child(go, "friends");
        book.notificationsContainer = Child(go, "notifications");
        book.friendsTabIcon = Part<IconImage>(go, "friendsTab");
        book.notificationsTabIcon = Part<IconImage>(go, "notificationsTab");
        // Added before the first activation; after this post the book still opens on the friends
        // tab.
        BulletinModule.AddPost(new BulletinPost("alert", 1, "alert_popup"));
        go.SetActive(true);
        EngineHost.Step();
        Assert.True(book.friendsContainer.activeSelf);
        Assert.False(book.notificationsContainer.activeSelf);
        Assert.Equal("generic_tab_selected", book.friendsTabIcon.GetComponent<Image>().sprite.name);

        BulletinModule.AddPost(new BulletinPost("news", 0, "news_small"));
        // Re-enabling makes the book re-read the bulletin, and with the second post it now opens
        // on notifications.
        go.SetActive(false);
        go.SetActive(true);
        Assert.True(book.notificationsContainer.activeSelf);
        Assert.Equal("generic_tab", book.friendsTabIcon.GetComponent<Image>().sprite.name);
        book.OnClickFriendsTab();
        Assert.True(book.friendsContainer.activeSelf);
        book.OnClickNotificationsTab();
        Assert.False(book.friendsContainer.activeSelf);
    }
}
