/*
 * Drives the league leaderboard screen and its row component through scripted server replies, then
 * reads back texts, shown children, sent requests and cloud data. Board builds the scene in a
 * fixed order: it loads MainMenu, adds a division icon and signs in as "me". It seeds player and
 * meta data and registers replies for the leaderboard data and end-time events. It then builds an
 * inactive board, wires it and activates it. Entry builds one fully wired row, used both as the
 * board's row prefab and standalone. Each test registers its leagueChecker reply before calling
 * Board and then runs frames before asserting.
 */
using System;
using System.Linq;
using DoozyUI;
using GA;
using GA.Analytic;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using Prirofen.Gamesparks.Modules.Bulletin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LeagueTests : EngineTest
{
    /// <summary>
    /// Reward table for prestige25/bronze: rank 1 gets ChestGold, 500 gold and 20 gems; ranks 2–3
    /// get chest "0", 100 gold and 0 gems. The first test expects chest "0" to show the wood chest
    /// and 0 gems to hide the gem text on row 2.
    /// </summary>
    const string Rewards = "{'leagues':[{'type':'prestige25','divisions':[{'divName':'bronze','rewardList':["
        + "{'rewardRange':{'top':1,'bottom':1},'reward':[{'name':'chest','value':'ChestGold'},{'name':'gold','value':'500'},{'name':'gems','value':'20'}]},"
        + "{'rewardRange':{'top':2,'bottom':3},'reward':[{'name':'chest','value':'0'},{'name':'gold','value':'100'},{'name':'gems','value':'0'}]}]}]}]}";

    /// <summary>
    /// Milliseconds since the Unix epoch in UTC, the unit the endTime and startTime replies are
    /// built in.
    /// </summary>
    static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); } }

    /// <summary>
    /// Each UI reference gets its own named child, so the assertions can check every chest, arrow
    /// and text independently.
    /// </summary>
    static leaderboardEntry Entry(GameObject parent)
    {
        var go = Child(parent, "entry");
        var entry = go.AddComponent<leaderboardEntry>();
        entry.rank = Part<Text>(go, "rank");
        entry.username = Part<Text>(go, "name");
        entry.score = Part<Text>(go, "score");
        entry.GemImage = Part<Image>(go, "gem");
        entry.GemText = Part<Text>(go, "gemText");
        entry.GoldImage = Part<Image>(go, "gold");
        entry.GoldText = Part<Text>(go, "goldText");
        entry.ChestWood = Child(go, "wood");
        entry.ChestSilver = Child(go, "silver");
        entry.ChestGold = Child(go, "gold");
        entry.ChestPlatinum = Child(go, "platinum");
        entry.PlayerArrow = Child(go, "arrow");
        entry.PositionUp = Child(go, "up");
        entry.PositionDown = Child(go, "down");
        entry.PositionSame = Child(go, "same");
        entry.PositionText = Part<Text>(go, "change");
        return entry;
    }

    /// <summary>
    /// The board stays inactive while its references are assigned and is only activated at the end,
    /// so Unity runs its Awake and OnEnable with every field already set.
    /// </summary>
    static Leaderboard Board(string endTimeReply)
    {
        // LoadScene takes effect on the next frame, so a frame is stepped before anything else is
        // created; objects made earlier would be removed by the load.
        SceneManager.LoadScene("MainMenu");
        EngineHost.Step();
        Icons("division_2");
        GSAccount.SetAuthentication(new AuthenticationResponse(Json("{'userId':'me','displayName':'Me'}")));
        // The old list has "me" at rank 4 and "bo" at rank 1. The leaderboard reply puts "me" at
        // rank 2, so that row's expected change is 4 − 2 = "+2", while "bo" stays at 1 and shows
        // no change text.
        PlayerCloud.Load(Json("{'playerId':'me','leagueModule':{'leagueData':[{'leagueId':'L1','leagueType':'prestige25','divName':'bronze',"
            + "'currentLeagueList':[],'oldLeagueList':[{'userId':'me','rank':4,'entry':1,'userName':'Me'},{'userId':'bo','rank':1,'entry':1,'userName':'Bo'}]}]}}"));
        MetaCloud.Load(Json(Rewards));
        GameServer.Handle("LeaderboardDataRequest", request => Json("{'data':[{'userId':'bo','userName':'Bo','rank':1,'entry':90},"
            + "{'userId':'me','userName':'Me','rank':2,'entry':70},{'userId':'cy','userName':'Cy','rank':3,'entry':50}]}"));
        Reply("LeagueBoards_leagueEndTime", endTimeReply);
        var go = new GameObject("board");
        go.SetActive(false);
        var board = go.AddComponent<Leaderboard>();
        // The entry built under the board becomes the row prefab; the first test expects it to be
        // inactive once the real rows are spawned.
        board.leaderboardEntryPrefab = Entry(go).gameObject;
        board.leaderboardGrid = Part<GridLayoutGroup>(go, "grid");
        board.element = go.AddComponent<UIElement>();
        board.divisionIcon = Part<IconImage>(go, "division");
        board.LeagueTimerScript = Part<ChestTimer>(go, "timer");
        board.leagueTimerObject = board.LeagueTimerScript.gameObject;
        board.LeagueName = Part<Text>(go, "league");
        go.SetActive(true);
        return board;
    }

    [Fact]
    public void LeaderboardShowsTheLeagueRowsRewardsAndTimer()
    {
        // The checker reply names the same league and division as the seeded data, so nothing is
        // switched here.
        Reply("LeagueBoards_leagueChecker", "{'scriptData':{'leagueId':'L1','leagueState':'RUNNING','divName':'bronze'}}");
        // The end time is 3,600,000 ms (one hour) ahead. After 0.5 s of frames the timer is
        // expected at 00:59:5x, or 01:00:00 if it rounds up. divNumber 2 matches the "division_2"
        // icon registered by Board.
        var board = Board("{'scriptData':{'endTime':" + (Now + 3600_000) + ",'leagueDiv':'bronze','divNumber':2}}");
        EngineHost.Run(0.5f);

        // The league id reaches the leaderboard request as its challengeInstanceId.
        Assert.Equal("L1", GameServer.Received.Find(r => r.GetString("@class") == ".LeaderboardDataRequest").GetString("challengeInstanceId"));
        Assert.Equal(3, PlayerCloud.GetCurrentLeagueListByType("prestige25").Count);
        var rows = board.entries.Select(e => e.GetComponent<leaderboardEntry>()).ToArray();
        Assert.Equal(new[] { "1 Bo 90", "2 Me 70", "3 Cy 50" }, rows.Select(r => r.rank.text + " " + r.username.text + " " + r.score.text));
        Assert.Equal(new[] { false, true, false }, rows.Select(r => r.PlayerArrow.activeSelf));
        Assert.True(rows[0].ChestGold.activeSelf);
        Assert.Equal("500", rows[0].GoldText.text);
        Assert.Equal("20", rows[0].GemText.text);
        Assert.True(rows[1].ChestWood.activeSelf);
        Assert.False(rows[1].GemText.gameObject.activeSelf);
        // A hidden change text counts as "", so only the "me" row, which moved from old rank 4 to
        // rank 2, yields a visible "+2".
        Assert.Equal(new[] { "", "+2", "" }, rows.Select(r => r.PositionText.gameObject.activeSelf ? r.PositionText.text : ""));
        Assert.False(board.leaderboardEntryPrefab.activeSelf);
        Assert.Equal("RANKING/BRONZE", board.LeagueName.text);
        Assert.Equal("division_2", board.divisionIcon.GetComponent<Image>().sprite.name);
        Assert.Matches("^(00:59:5\\d|01:00:00)$", board.LeagueTimerScript.GetComponent<Text>().text);
    }

    [Fact]
    public void LeaderboardFollowsTheLeagueStateAndChallenges()
    {
        // The checker now reports L2, WAITING, silver. The test expects the league id, division
        // name and leaderboard request to follow this reply instead of the seeded L1/bronze data.
        Reply("LeagueBoards_leagueChecker", "{'scriptData':{'leagueId':'L2','leagueState':'WAITING','divName':'silver'}}");
        // An endTime of 0 with a start 90,000 ms ahead is expected to show "League ended", hide
        // the division icon and count down to the start. After 0.5 s that is 00:01:29, or 00:01:30
        // if rounded up.
        var board = Board("{'scriptData':{'endTime':0,'leagueDiv':'bronze','startTime':" + (Now + 90_000) + "}}");
        new GameObject("tracker").AddComponent<ScreenTracker>();
        // Opening the board through UI_OPEN is expected to turn this league reward post's postType
        // to 1.
        BulletinModule.AddPost(new BulletinPost("reward", 0, "league_reward") { category = "leagueRewardPopup" });
        EngineHost.Run(0.5f);

        Assert.Equal("L2", Prirofen.Gamesparks.Modules.League.LeagueModule.GetLeagueIdbyType("prestige25"));
        Assert.Equal("silver", PlayerCloud.GetLeagueDivisionNameByType("prestige25"));
        Assert.Equal("L2", GameServer.Received.FindLast(r => r.GetString("@class") == ".LeaderboardDataRequest").GetString("challengeInstanceId"));
        Assert.Equal("League ended", board.LeagueName.text);
        Assert.False(board.divisionIcon.gameObject.activeSelf);
        Assert.Matches("^00:01:(29|30)$", board.LeagueTimerScript.GetComponent<Text>().text);

        Notification.Post("UI_OPEN", "mainmenu_leagueboard");
        EngineHost.Run(2f);
        Assert.Equal(1, BulletinModule.Posts[0].postType);

        // Each of the four challenge messages is expected to send one more leagueChecker event, so
        // the count rises by exactly 4.
        int checks = GameServer.Received.Count(r => r.GetString("eventKey") == "LeagueBoards_leagueChecker");
        GameServer.Push(new ChallengeWonMessage(Json("{}")));
        GameServer.Push(new ChallengeLostMessage(Json("{}")));
        GameServer.Push(new ChallengeDrawnMessage(Json("{}")));
        GameServer.Push(new ChallengeStartedMessage(Json("{}")));
        EngineHost.Step();
        Assert.Equal(checks + 4, GameServer.Received.Count(r => r.GetString("eventKey") == "LeagueBoards_leagueChecker"));

        // After quit and destroy, the test expects two updatePlayerLeagues sends in total and the
        // ChallengeWonMessage listener cleared.
        EngineHost.SendApplicationQuit();
        UnityEngine.Object.Destroy(board.gameObject);
        EngineHost.Step();
        Assert.Equal(2, GameServer.Received.Count(r => r.GetString("eventKey") == "LeagueBoards_updatePlayerLeagues"));
        Assert.Null(ChallengeWonMessage.Listener);
    }

    [Fact]
    public void LeaderboardEntryShowsItsRankRewardsAndChange()
    {
        // The strings are set before a frame is stepped, because the texts are only expected to be
        // filled after that frame.
        var entry = Entry(new GameObject("list"));
        entry.rankString = "7";
        entry.usernameString = "Ann";
        entry.scoreString = "42";
        // The second argument of each chest_capture post is "league_" followed by the chest name.
        var captures = Listen("chest_capture");
        EngineHost.Step();
        Assert.Equal("7 Ann 42", entry.rank.text + " " + entry.username.text + " " + entry.score.text);

        entry.SetChestReward("ChestSilver");
        Assert.True(entry.ChestSilver.activeSelf && !entry.ChestGold.activeSelf);
        Assert.Equal("league_ChestSilver", captures.Single().Get(1));
        // "0" switches to the wood chest, and null hides every chest.
        entry.SetChestReward("0");
        Assert.True(entry.ChestWood.activeSelf && !entry.ChestSilver.activeSelf);
        entry.SetChestReward(null);
        Assert.False(entry.ChestWood.activeSelf);

        entry.SetGemReward("15");
        Assert.Equal("15", entry.GemText.text);
        Assert.True(entry.GemImage.gameObject.activeSelf);
        // "0" hides both gem image and text. "-1" and the non-numeric "lots" both show "---", and
        // the gold image is hidden for the latter.
        entry.SetGemReward("0");
        Assert.False(entry.GemImage.gameObject.activeSelf || entry.GemText.gameObject.activeSelf);
        entry.SetGemReward("-1");
        Assert.Equal("---", entry.GemText.text);
        entry.SetGoldReward("lots");
        Assert.Equal("---", entry.GoldText.text);
        Assert.False(entry.GoldImage.gameObject.activeSelf);

        // The sign of the change picks the up, down or same child; the text carries an explicit
        // "+" for gains. Zero hides the text.
        entry.SetPositionChange(3);
        Assert.True(entry.PositionUp.activeSelf && !entry.PositionSame.activeSelf);
        Assert.Equal("+3", entry.PositionText.text);
        entry.SetPositionChange(-2);
        Assert.True(entry.PositionDown.activeSelf && !entry.PositionUp.activeSelf);
        Assert.Equal("-2", entry.PositionText.text);
        entry.SetPositionChange(0);
        Assert.True(entry.PositionSame.activeSelf && !entry.PositionText.gameObject.activeSelf);
    }
}
