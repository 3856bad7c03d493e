/*
 * Checks the pre-match countdown popup and the friendly-match invitation popups by posting room,
 * matchmaking and notification events, then reading popup texts, visibility, sent server events
 * and the active scene. Element makes a hidden UIElement named by its popup path, with
 * disableWhenHidden off so visibility is read through isVisible. Join adds blank players to the
 * local room. InvitationScene signs in as "me"/"Ann" and adds the FriendlyMatch and
 * MatchInvitation components. It then opens an invitation popup ready for Invite to post
 * invitations to.
 */
using System.Collections.Generic;
using System.Linq;
using DoozyUI;
using GA;
using GA.Network;
using GA.UI;
using GameSparks.Api.Responses;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MatchTests : EngineTest
{
    /// <summary>
    /// The element name is the popup path that the matchmaking and invitation code is expected to
    /// address.
    /// </summary>
    static UIElement Element(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var element = go.AddComponent<UIElement>();
        element.elementName = name;
        element.disableWhenHidden = false;
        return element;
    }

    static void Join(int players)
    {
        // Each call adds a new blank player; the count only matters against the room's MaxPlayers.
        for (int i = 0; i < players; i++) PhotonNetwork.Instance.PlayerJoined(new GAPlayer());
    }

    [Fact]
    public void PopupGameStartingCountsDownToTheMatch()
    {
        // A four-player room; the tests rely on MaxPlayers for the thresholds that open the popup.
        PhotonNetwork.Instance.LocalRoom = new Room { MaxPlayers = 4 };
        var element = Element("Popup/GameStarting");
        var popup = element.gameObject.AddComponent<PopupGameStarting>();
        popup.bannerText = Part<Text>(element.gameObject, "banner");
        element.onShow.AddListener(popup.OnOpen);
        element.onHide.AddListener(popup.OnClose);
        element.gameObject.SetActive(true);
        var found = Listen("MATCH_SEARCH_FOUND");
        var locks = Listen("BUTTON_GROUP_DISABLE");
        EngineHost.Step();
        // The banner holds markup, so the count is what follows the second '>' up to the next '<'.
        // For "T<a><b>5</b>" that is "5".
        string Count() { return popup.bannerText.text.Split('>')[2].Split('<')[0]; }

        // PrepareToPlay is expected to post MATCH_SEARCH_FOUND once, lock the buttons with
        // "fulllock" and start at 5. After 2 s the count reads 3.
        PhotonMatchmaking.Instance.PrepareToPlay();
        EngineHost.Step();
        Assert.Single(found);
        Assert.Equal("fulllock", locks[0].Get(0));
        Assert.StartsWith("BATTLE STARTS IN", popup.bannerText.text);
        Assert.Equal("5", Count());
        EngineHost.Run(2f);
        Assert.Equal("3", Count());
        // A second PrepareToPlay resets the count to 5, while players joining leave it unchanged.
        // After 6 s more the match loading scene is active.
        PhotonMatchmaking.Instance.PrepareToPlay();
        Assert.Equal("5", Count());
        Join(2);
        Assert.Equal("5", Count());
        EngineHost.Run(6f);
        Assert.Equal("MatchLoadingScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PopupGameStartingOpensAtThreePlayersAndClosesBelow()
    {
        PhotonNetwork.Instance.LocalRoom = new Room { MaxPlayers = 4 };
        var element = Element("Popup/GameStarting");
        var popup = element.gameObject.AddComponent<PopupGameStarting>();
        popup.bannerText = element.gameObject.AddComponent<Text>();
        element.onShow.AddListener(popup.OnOpen);
        element.onHide.AddListener(popup.OnClose);
        element.gameObject.SetActive(true);
        EngineHost.Step();

        // Three players in a four-player room open the popup with a 10 count. One leaving hides it
        // again, and after 11 s the scene is still Main, so no match was loaded.
        Join(3);
        EngineHost.Step();
        Assert.True(element.isVisible);
        Assert.Contains(">10<", popup.bannerText.text);
        PhotonNetwork.Instance.PlayerLeft(PhotonNetwork.Instance.LocalRoom.players[0]);
        Assert.False(element.isVisible);
        EngineHost.Run(11f);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);

        // The popup can also be opened by PrepareToPlay alone and closed by CancelMatch.
        PhotonMatchmaking.Instance.PrepareToPlay();
        EngineHost.Step();
        Assert.True(element.isVisible);
        PhotonMatchmaking.Instance.CancelMatch();
        EngineHost.Step();
        Assert.False(element.isVisible);
    }

    static PopupMatchInvitation InvitationScene()
    {
        PlayerCloud.Load(Json("{'playerId':'me'}"));
        GSAccount.SetAuthentication(new AuthenticationResponse(Json("{'userId':'me','displayName':'Ann'}")));
        new GameObject("match").AddComponent<FriendlyMatch>();
        new GameObject("invitation").AddComponent<MatchInvitation>();
        var element = Element("Popup/MatchInvitation");
        var popup = element.gameObject.AddComponent<PopupMatchInvitation>();
        // The popup's message text is assigned by field name through EngineHost.SetField.
        EngineHost.SetField(popup, "message", Part<Text>(element.gameObject, "message"));
        element.onShow.AddListener(popup.OnOpen);
        element.onHide.AddListener(popup.OnClose);
        element.gameObject.SetActive(true);
        EngineHost.Step();
        return popup;
    }

    static void Invite(string host, string name)
    {
        // The payload carries host id, host name and a room id of "room-" plus the host id, so
        // replies can be matched to the host.
        Notification.Post(FriendlyMatch.EVENT_INVITATION, "{\"player_id\":\"" + host + "\",\"player_name\":\"" + name + "\",\"room_id\":\"room-" + host + "\"}");
        EngineHost.Step();
    }

    [Fact]
    public void PopupMatchInvitationAnswersTheHost()
    {
        var popup = InvitationScene();
        var answers = new List<InvitationResponseType>();
        popup.OnButtonClicked += answers.Add;
        var battles = Listen("friend_battle");

        Invite("host1", "Rex");
        Assert.True(popup.IsOpen);
        Assert.Equal("Rex invites you to a friendly battle!", popup.GetComponentInChildren<Text>().text);
        // A second invitation while the popup is open replaces the text. Accepting then answers
        // host2, the latest host, not host1.
        Invite("host2", "Bo");
        Assert.Equal("Bo invites you to a friendly battle!", popup.GetComponentInChildren<Text>().text);
        popup.OnAcceptButtonClicked();
        var sent = Sent("send_match_invitation_response");
        // Accept is sent as response_type 0 with this player's id and name and the host's id and
        // room; reject is 1.
        Assert.Equal(new object[] { 0L, "me", "Ann", "host2", "room-host2" },
            new object[] { sent.GetLong("response_type"), sent.GetString("player_id"), sent.GetString("player_name"), sent.GetString("host_id"), sent.GetString("room_id") });
        Assert.Equal(BattleData.Friends, PhotonMatchmaking.Instance.currentBattleType);
        Assert.False(popup.IsOpen);
        // After 31 s no further answer is reported, so the accepted invitation's timer raises
        // nothing more.
        EngineHost.Run(31f);
        Assert.Equal(new[] { InvitationResponseType.kAccept }, answers);

        Invite("host3", "Cy");
        popup.OnRejectButtonClicked();
        Assert.Equal(1L, Sent("send_match_invitation_response").GetLong("response_type"));
        Assert.Equal(new object[] { "accepted", "reject" }, battles.Select(b => b.Get(0)));
        // An ignored invitation is still open at 29 s and closed by 30.5 s. The reject before it
        // and this timeout are both reported as kBusy.
        Invite("host4", "Di");
        EngineHost.Run(29f);
        Assert.True(popup.IsOpen);
        EngineHost.Run(1.5f);
        Assert.Equal(new[] { InvitationResponseType.kAccept, InvitationResponseType.kBusy, InvitationResponseType.kBusy }, answers);
        Assert.False(popup.IsOpen);
    }

    /// <summary>
    /// The response popup is a registered resource. Answer posts a friend's reply, steps two frames
    /// and returns the text of the newest shown popup, or null if none is shown.
    /// </summary>
    [Fact]
    public void PopupInvitationResponseTellsTheFriendsAnswer()
    {
        InvitationScene();
        var root = EngineHost.NewPrefab("PopupInvitationResponse");
        root.AddComponent<UIElement>();
        var popup = root.AddComponent<PopupInvitationResponse>();
        EngineHost.SetField(popup, "popupObserver", root.AddComponent<PopupObserver>());
        EngineHost.SetField(popup, "text", root.AddComponent<Text>());
        EngineHost.RegisterResource("PopupInvitationResponse", root);
        var battles = Listen("friend_battle");
        string Answer(InvitationResponseType type)
        {
            Notification.Post(FriendlyMatch.EVENT_INVITATION_RESPONSE, JsonUtility.ToJson(new MatchInvitationResponsePacket { response_type = type, player_name = "Bo" }));
            EngineHost.Step();
            EngineHost.Step();
            var shown = Object.FindObjectsOfType<PopupInvitationResponse>(false);
            return shown.Length == 0 ? null : shown.Last().GetComponent<Text>().text;
        }

        // Accept shows no popup. Reject, busy and timed-out each show their message, and only busy
        // and timed-out post friend_battle.
        Assert.Null(Answer(InvitationResponseType.kAccept));
        Assert.Equal("Your friend declined the battle.", Answer(InvitationResponseType.kReject));
        Assert.Empty(battles);
        Assert.Equal("Your friend is busy right now.", Answer(InvitationResponseType.kBusy));
        Assert.Equal("Your friend did not answer in time.", Answer(InvitationResponseType.kTimedOut));
        Assert.Equal(new object[] { "busy", "timed-out" }, battles.Select(b => b.Get(0)));
    }
}
