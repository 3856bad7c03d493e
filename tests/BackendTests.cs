/*
 * Tests the game-backend modules against the fake GameServer supplied by EngineTest. Handle and
 * Reply script the server's answers, Push delivers server messages, and Sent and Received read
 * back what the client sent. EngineHost.Step advances one frame; replies and pushed messages reach
 * their callbacks only during a step. The tests cover generated request and response classes,
 * friend events and listeners, league standings and their rotation, bulletin posts taken from a
 * script message, and the start-up sequence of sign-in, player loading and message forwarding.
 */
using System.Collections.Generic;
using Assets.Script.Prirofen.GameSparks.Friends;
using GA;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using Prirofen.Gamesparks.Modules.Bulletin;
using Prirofen.Gamesparks.Modules.League;
using UnityEngine;
using Xunit;

public class BackendTests : EngineTest
{
    /// <summary>
    /// Player-cloud snapshot holding one league of type prestige25 with id L1. Its current list has
    /// p1 at rank 2 and its old list is empty, so a later rotation has a known list to move.
    /// </summary>
    const string League = "{'playerId':'p1','leagueModule':{'version':'1','leagueData':[{'leagueId':'L1','leagueType':'prestige25','divName':'bronze',"
        + "'currentLeagueList':[{'userId':'p1','entry':40,'userName':'Ann','rank':2}],'oldLeagueList':[]}]}}";

    [Fact]
    public void GeneratedRequestsSendTheirAttributesAndGetTypedReplies()
    {
        // The reply echoes the size of the list inside invite_list, so the typed response proves
        // the attribute arrived: two ids give a count of 2.
        GameServer.Handle("LogEventRequest", "social_appinvite", request => Json("{'scriptData':{'count':" + request.GetGSData("invite_list").GetStringList("list").Count + "}}"));
        // The second row has no SUM-entry key, so the typed entry's SUM_entry is expected to be
        // null rather than 0.
        GameServer.Handle("LeaderboardDataRequest", request => Json("{'data':[{'userId':'a','userName':'Ann','rank':1,'SUM-entry':90},{'userId':'b','rank':2}]}"));
        LogEventResponse invite = null;
        LeaderboardDataResponse_LeagueBoards_leaderboard board = null;

        new LogEventRequest_social_appinvite()
            .Set_invite_list(new GSData(new Dictionary<string, object> { { "list", new List<string> { "f1", "f2" } } }))
            .Set_platform("facebook")
            .Send(r => invite = r);
        // Sent with a null callback; only the outgoing prestige attribute is checked.
        new LogEventRequest_setPrestige_dev().Set_prestige(120).Send(null);
        new LeaderboardDataRequest_LeagueBoards_leaderboard().SetEntryCount(25).SetSocial(true).Send(r => board = r);
        // The reply has not been delivered yet because callbacks run only on the next frame step.
        Assert.Null(invite);
        EngineHost.Step();

        Assert.Equal(".LogEventRequest", Sent("social_appinvite").GetString("@class"));
        Assert.Equal("facebook", Sent("social_appinvite").GetString("platform"));
        Assert.Equal(120, Sent("setPrestige_dev").GetLong("prestige"));
        Assert.Equal(2, invite.ScriptData.GetInt("count"));
        var rows = new List<_LeaderboardEntry_LeagueBoards_leaderboard>(board.Data_LeagueBoards_leaderboard);
        Assert.Equal("Ann", rows[0].UserName);
        Assert.Equal(90, rows[0].SUM_entry);
        Assert.Null(rows[1].SUM_entry);
        // Index 2 is the leaderboard request, the third one sent after the invite and prestige
        // events.
        Assert.Equal(true, GameServer.Received[2].GetBoolean("social"));
        Assert.Equal("LeagueBoards_leaderboard", GameServer.Received[2].GetString("leaderboardShortCode"));
    }

    [Fact]
    public void FriendModuleSendsItsEventsAndSetsListeners()
    {
        FriendModule.sendFriendRequest("f1");
        FriendModule.sendAcceptFriendRequest("r1");
        FriendModule.sendDeclineFriendRequest("r2");
        FriendModule.sendRemoveFriend("f3");
        FriendModule.forceFriends("f4");
        Assert.Equal("f1", Sent("friendRequest").GetString("potentialFriendId"));
        Assert.Equal("r1", Sent("acceptFriendRequest").GetString("friendRequestId"));
        Assert.Equal("r2", Sent("declineFriendRequest").GetString("friendRequestId"));
        Assert.Equal("f3", Sent("removeFriendRequest").GetString("playerIdToRemove"));
        Assert.Equal("f4", Sent("forceFriends").GetString("friendId"));

        var heard = new List<string>();
        // Two sets of listeners are registered. The expected order shows that both issued handlers
        // fire, while declined and withdrawn messages reach only the first set.
        FriendModule.FriendRequestListeners(m => heard.Add("issued1"), m => heard.Add("declined1"), m => heard.Add("withdrawn1"));
        FriendModule.FriendRequestListeners(m => heard.Add("issued2"), m => heard.Add("declined2"), m => heard.Add("withdrawn2"));
        GameServer.Push(new ChallengeIssuedMessage(Json("{}")));
        GameServer.Push(new ChallengeDeclinedMessage(Json("{}")));
        GameServer.Push(new ChallengeWithdrawnMessage(Json("{}")));
        EngineHost.Step();
        Assert.Equal(new[] { "issued1", "issued2", "declined1", "withdrawn1" }, heard);
    }

    [Fact]
    public void LeagueModuleStoresChallengeStandingsAndRotatesThem()
    {
        // The cloud is loaded before the module is added, so the module's start in the next step
        // finds league data.
        PlayerCloud.Load(Json(League));
        new GameObject("league").AddComponent<LeagueModule>();
        int updates = 0;
        LeagueModule.leagueChallengeUpdate = () => updates++;
        EngineHost.Step();

        // Bo's score arrives under entry-SUM and is still stored as entry 30. The third row has
        // only a userId and is expected to become default:0:0.
        GameServer.Push(new ChallengeChangedMessage(Json("{'challenge':{'challengeId':'c1'},'leaderboardData':["
            + "{'userId':'a','userName':'Ann','entry':50,'rank':1},{'userId':'b','userName':'Bo','entry-SUM':30,'rank':2},{'userId':'c'}]}")));
        EngineHost.Step();
        // The callback is static, so it is cleared to keep the counter from leaking into other
        // tests.
        LeagueModule.leagueChallengeUpdate = null;

        var current = PlayerCloud.GetCurrentLeagueListByType("prestige25");
        Assert.Equal(1, updates);
        Assert.Equal(new[] { "a:50:1", "b:30:2", "default:0:0" }, current.ConvertAll(r => r.userId + ":" + r.entry + ":" + r.rank));

        // An unknown league type yields "0". L1 is restored afterwards so that the rotation below
        // sends it.
        LeagueModule.SetLeagueIdbyType("L2", "prestige25");
        Assert.Equal("L2", LeagueModule.GetLeagueIdbyType("prestige25"));
        Assert.Equal("0", LeagueModule.GetLeagueIdbyType("elite"));
        LeagueModule.SetLeagueIdbyType("L1", "prestige25");

        // With a null list, the current list object itself becomes the old list. The rotation also
        // sends updatePlayerLeagues carrying the league id and the old list as JSON.
        LeagueModule.RotateLeagueStatsbyType("prestige25", null);
        Assert.Same(current, PlayerCloud.GetOldLeagueListByType("prestige25"));
        var sent = Sent("LeagueBoards_updatePlayerLeagues");
        Assert.Equal("L1", sent.GetString("leagueId"));
        Assert.Contains("\"userName\":\"Bo\"", sent.GetString("jsonOldLeague"));

        // When a list is passed in, that list becomes the old list in place of the current one.
        var viewed = new List<LeagueModule.LBData> { new LeagueModule.LBData("z", "Zed", 1, 1) };
        LeagueModule.RotateLeagueStatsbyType("prestige25", viewed);
        Assert.Same(viewed, PlayerCloud.GetOldLeagueListByType("prestige25"));
    }

    [Fact]
    public void BulletinModuleTakesTheServersPosts()
    {
        new GameObject("net").AddComponent<GSGANet>();
        new GameObject("bulletin").AddComponent<BulletinModule>();
        int updates = 0;
        BulletinModule.updateCallback = () => updates++;
        EngineHost.Step();
        // The local post "old" is dropped by the update that follows; only the server's post "a"
        // remains.
        BulletinModule.AddPost(new BulletinPost("old", 0, "news"));

        // The bulletin update arrives as a script message whose extCode names the event and whose
        // data carries the posts.
        GameServer.Push(new ScriptMessage(Json("{'extCode':'event_bulletin_update','data':{'posts':[{'postId':'a','postType':1,'category':'news'}]}}")));
        EngineHost.Step();
        BulletinModule.updateCallback = null;

        Assert.Equal(1, updates);
        Assert.Equal(new[] { "a" }, BulletinModule.Posts.ConvertAll(p => p.postId));
        // A post whose id already exists is not added again, and the first copy keeps its postType
        // of 1. A new id such as "b" is appended.
        BulletinModule.AddPost(new BulletinPost("a", 0, "other"));
        BulletinModule.AddPost(new BulletinPost("b", 0, "other"));
        Assert.Equal(new[] { "a", "b" }, BulletinModule.Posts.ConvertAll(p => p.postId));
        Assert.Equal(1, BulletinModule.Posts[0].postType);
    }

    [Fact]
    public void BackendStartSignsInLoadsThePlayerAndHandsOnScriptMessages()
    {
        GameServer.Handle("DeviceAuthenticationRequest", request => Json("{'userId':'u1','displayName':'Ann'}"));
        // Both event replies are scripted before GSGANet exists, because it starts signing in as
        // soon as it runs.
        Reply("retrieve_player_bundle", "{'scriptData':{'playerId':'p1','currency':{'Gold':120,'Gems':7}}}");
        Reply("retrieve_meta_data", "{'scriptData':{}}");
        var ready = Listen("CONNECT_LOGINSUCCESS");
        var listeners = Listen("SET_GAMESPARKS_LISTENERS");
        var friendStatus = Listen("social_friend_status");

        new GameObject("net").AddComponent<GSGANet>();
        // Half a second of simulated frames is enough for sign-in, player bundle and metadata
        // requests to complete in turn.
        EngineHost.Run(0.5f);

        Assert.Equal("u1", GSAccount.GetUserID());
        Assert.Equal("Ann", GSAccount.GetDisplayName());
        Assert.Equal("p1", PlayerCloud.GetPlayerID());
        Assert.Equal(120, PlayerCloud.GetCurrency(CurrencyType.Gold));
        Assert.Equal(7, PlayerCloud.GetCurrency(CurrencyType.Gems));
        Assert.NotNull(Sent("retrieve_meta_data"));
        // Each of the login and listener events is posted exactly once.
        Assert.Single(ready);
        Assert.Single(listeners);

        GameServer.Push(new ScriptMessage(Json("{'extCode':'social_friend_status','data':{'list':[]}}")));
        EngineHost.Step();
        // The script message is reposted as a notification named by its extCode, with its data
        // serialised to a JSON string as the first argument.
        Assert.Equal("{\"list\":[]}", friendStatus[0].Get<string>(0));
    }
}
