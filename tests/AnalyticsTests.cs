using System.Collections.Generic;
using System.Linq;
using GA;
using GA.Analytic;
using GA.PopupChestUnlock;
using GA.Systems.Video;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class AnalyticsTests : EngineTest
{
    /// <summary>
    /// One match-end payload shared by two tests: three mount uses (mount 6 twice, mount 2 once),
    /// three kills in all, and potion use counts of 1, 0 and 2. Tests replace m1 to make a second,
    /// distinct match.
    /// </summary>
    const string Match = "{\"match_id\":\"m1\",\"prestige\":140,\"position_acquired\":2,\"total_cheer_points\":300.5,\"mount_level\":\"7,5,0\","
        + "\"player_stats\":{\"kills\":3,\"buffs_captured\":1,\"death\":2},\"mount_instance_use\":["
        + "{\"mount_index_id\":6,\"end_time\":100,\"equipped_potion\":2,\"equipped_potion_use_count\":1,\"kill_list\":[{\"mount_level\":7,\"opp_mount_index_id\":1},{\"mount_level\":7,\"opp_mount_index_id\":2}]},"
        + "{\"mount_index_id\":2,\"end_time\":140,\"equipped_potion\":0,\"equipped_potion_use_count\":0,\"kill_list\":[]},"
        + "{\"mount_index_id\":6,\"end_time\":0,\"equipped_potion\":3,\"equipped_potion_use_count\":2,\"kill_list\":[{\"mount_level\":5,\"opp_mount_index_id\":4}]}],"
        + "\"mount_stats\":[{\"kills\":3,\"mount_id\":6},{\"kills\":0,\"mount_id\":2}],"
        + "\"total_kill_list\":[{\"mount_level\":7,\"opp_mount_index_id\":1},{\"mount_level\":7,\"opp_mount_index_id\":2},{\"mount_level\":5,\"opp_mount_index_id\":4}]}";

    /// <summary>
    /// Shared setup. The profile owns mounts 3 and 5, so a later reward of mount 9 counts as new
    /// and mount 3 as not. UI_OPEN is posted last, so later events that report the open screen are
    /// expected with mainmenu_store.
    /// </summary>
    static void Scene()
    {
        PlayerCloud.Load(Json("{'playerId':'me','currency':{'Gold':500,'Gems':40},'prestigeWallet':{'free_for_all':{'prestige':120,'highestValue':150}},"
            + "'mounts':{'3':{'id':'3','level':2},'5':{'id':'5','level':1}},'info':{'name':'Ann'},'avatar':{'gender':'female','skinColour':'tan'}}"));
        var go = new GameObject("analytics");
        go.AddComponent<AnalyicEventTrigger>();
        go.AddComponent<UnityAnalyticsManager>();
        go.AddComponent<UnityAnalyticsJsonParser>();
        go.AddComponent<ScreenTracker>();
        EngineHost.Step();
        Notification.Post("UI_OPEN", "mainmenu_store");
    }

    /// <summary>The data of the last analytics event of that type sent to the backend.</summary>
    static GSData Backend(string eventType)
    {
        // Null when no such request was sent, so a missing event fails where the caller
        // dereferences the result rather than here.
        return GameServer.Received.FindLast(r => r.GetString("@class") == ".AnalyticsRequest" && r.GetString("key") == eventType)?.GetGSData("data");
    }

    /// <summary>
    /// Null when Unity never received that event; the chest_capture checks rely on this to confirm
    /// a suppressed event.
    /// </summary>
    static IDictionary<string, object> Unity(string eventName)
    {
        return Analytics.CustomEvents.LastOrDefault(e => e.name == eventName)?.values;
    }

    [Fact]
    public void TriggerReportsSessionsCurrenciesAndChests()
    {
        Scene();
        Notification.Post("CONNECT_LOGINSUCCESS");
        var session = Backend("session_start");
        Assert.Equal("me", session.GetString("playerId"));
        Assert.Equal("3,5", session.GetString("mount_id"));
        // Each value traces to the profile: two mounts, Gold 500, Gems 40, highestValue 150 as
        // max_prestige and prestige 120. GetLong yields long?, hence the long?[] expectation.
        Assert.Equal(new long?[] { 2, 500, 40, 150, 120 }, new[] { "number_of_mounts", "gold_balance", "gem_balance", "max_prestige", "prestige" }.Select(session.GetLong));

        Notification.Post("currency_flow", "post1", 0.0);
        Assert.Equal(new object[] { 50, "earned", "post1", 40 }, new[] { "quantity_gems", "flow", "source", "current_gems" }.Select(k => Unity("currency_flow")[k]));
        Assert.Equal("earned", Backend("currency_flow").GetString("flow"));
        // A non-zero amount turns the flow from earned to used, with source CHEST-SPEED-UP, as the
        // next check expects.
        Notification.Post("currency_flow", "post2", 20.0);
        Assert.Equal(new object[] { 20, "used", "CHEST-SPEED-UP" }, new[] { "quantity_gems", "flow", "source" }.Select(k => Unity("currency_flow")[k]));

        Notification.Post("CHEST_EARNED", "ChestGold");
        Assert.Equal("mainmenu_store", Backend("chest_capture").GetString("source"));
        // The open with a gem cost and time left is checked as chest_open; the ChestWood post
        // without them is expected as chest_speed instead.
        Notification.Post("CHEST_OPEN", "ChestGold", "shop", 30, 100L);
        Notification.Post("CHEST_OPEN", "ChestWood", "shop");
        Assert.Equal(30, Backend("chest_open").GetLong("cost_gems"));
        Assert.Equal("ChestWood", Backend("chest_speed").GetString("gatcha_id"));
        Notification.Post("CHEST_CANCEL", "ChestSilver", "inventory", 500L);
        Assert.Equal(500, Backend("chest_cancel").GetLong("time_left"));

        var rewards = new[]
        {
            new ChestRewardItem { category = "ConsumableBattleItem", itemId = "potion", amount = 2 },
            new ChestRewardItem { category = "MountXP", itemId = "9", amount = 3 },
            new ChestRewardItem { category = "MountXP", itemId = "3", amount = 1 },
            new ChestRewardItem { category = "Currency", itemId = "Gold", amount = 100 },
            new ChestRewardItem { category = "Currency", itemId = "Gems", amount = 5 },
        };
        Notification.Post("CHEST_CLAIM", "ChestGold", rewards, "locked");
        var claim = Backend("chest_claim");
        // Mount 9 is not in the profile and mount 3 is, giving new True and False; the expected
        // string holds the booleans capitalised.
        Assert.Equal("{[{\"id\":\"9\",\"amount\":3,\"new\":True},{\"id\":\"3\",\"amount\":1,\"new\":False}]}", claim.GetString("mountid_acquired"));
        Assert.Equal(new long?[] { 100, 5 }, new[] { "gold_acquired", "gems_acquired" }.Select(claim.GetLong));
        // quantity_mounts 4 sums the two MountXP amounts, 3 plus 1, and the locked source is
        // expected as battle.
        Assert.Equal(new object[] { 2, 4, 5, 100, "battle", "Earned" },
            new[] { "quantity_potions", "quantity_mounts", "quantity_gems", "quantity_gold", "source", "flow" }.Select(k => Unity("currency_flow")[k]));
        Notification.Post("CHEST_CLAIM", "ChestWood", new ChestRewardItem[0], "shop");
        // With no rewards and source shop, Unity's currency_flow is expected from Daily-Reward,
        // and the mount list as {[]}.
        Assert.Equal("Daily-Reward", Unity("currency_flow")["source"]);
        Assert.Equal("{[]}", Backend("chest_claim").GetString("mountid_acquired"));

        Notification.Post("chest_capture", "earned", "league_none");
        // league_none is expected not to reach Unity at all, while a real chest source does.
        Assert.Null(Unity("chest_capture"));
        Notification.Post("chest_capture", "earned", "league_ChestGold");
        Assert.Equal("league_ChestGold", Unity("chest_capture")["source"]);
    }

    static StoreItemModel Item(string currency, float value)
    {
        return new StoreItemModel { id = "item", currency_type = currency, value = value };
    }

    [Fact]
    public void TriggerReportsPurchasesUpgradesScreensAdsAndFriends()
    {
        Scene();
        // A USD item counts as a cash purchase: the backend gets quantity 500 and Unity gets a
        // bought gem flow from IAP.
        Notification.Post("STORE_PURCHASE_GEMS", Item("USD", 500));
        Assert.Equal(500, Backend("store_purchase_cash").GetLong("quantity"));
        Assert.Equal(new object[] { 500, "bought", "IAP" }, new[] { "quantity_gems", "flow", "source" }.Select(k => Unity("currency_flow")[k]));

        Notification.Post("STORE_PURCHASE_ITEM", Item("Gems", 3), "Used", "shop");
        Assert.Equal(3, Backend("store_purchase_game").GetLong("quantity_gems"));
        Assert.Equal("shop", Backend("store_purchase_game").GetString("sink_id"));
        Assert.Equal(150, Unity("currency_flow")["quantity_gems"]);
        // A gem price of 10000 is expected as a conversion of 500 gems into 10000 gold; the gold
        // price that follows spends no gems.
        Notification.Post("STORE_PURCHASE_ITEM", Item("Gems", 10000), "Used");
        Assert.Equal(new object[] { 500, 10000, "Gems to Gold", "Convert" }, new[] { "quantity_gems", "quantity_gold", "source", "flow" }.Select(k => Unity("currency_flow")[k]));
        Notification.Post("STORE_PURCHASE_ITEM", Item("Gold", 700), "Used");
        Assert.Equal(new object[] { 0, 700 }, new[] { "quantity_gems", "quantity_gold" }.Select(k => Unity("currency_flow")[k]));

        // The arguments as the checks read them: mount 3, 200 gold, two items combined, level 4.
        Notification.Post("UPGRADE", "3", 200, 2, 4);
        Assert.Equal(new object[] { "3", 4 }, new[] { "mount_id", "mount_level" }.Select(k => Unity("upgrade")[k]));
        Assert.Equal(new object[] { 200, "upgrade", "Used" }, new[] { "quantity_gold", "source", "flow" }.Select(k => Unity("currency_flow")[k]));
        Assert.Equal(2, Backend("upgrade").GetLong("number_of_items_combined"));
        Notification.Post("TUTORIAL_STEP", "step3", 12.5f);
        Assert.Equal("step3", Unity("tutorial")["step_id"]);
        // The float 12.5 arrives as a double and is compared to three decimal places.
        Assert.Equal(12.5, (double)Backend("tutorial").BaseData["time_elapsed"], 3);

        Notification.Post("WINDOW_OPEN", "Invite Friends");
        Assert.Equal("Invite Friends", Unity("screen")["screen_id"]);
        // Unity records the window just opened, while the backend screen change still reports the
        // screen set by UI_OPEN in Scene.
        Assert.Equal("mainmenu_store", Backend("screen_change").GetString("screen_id"));
        Notification.Post("AD", "speed-up");
        Assert.Equal("Speed-up", Unity("ad")["source"]);
        // ticket7 is expected on the backend as ad-ticket.
        Notification.Post("AD", "ticket7");
        Assert.Equal("ad-ticket", Backend("ad").GetString("source"));
        Notification.Post("friend_request", "mainmenu_battle", "sent");
        Assert.Equal("podium", Unity("friend_request")["source"]);
        Notification.Post("friend_battle", "invite");
        // current_prestige 120 is the profile's prestige, not its 150 high.
        Assert.Equal(new object[] { "invite", 120 }, new[] { "action", "current_prestige" }.Select(k => Unity("friend_battle")[k]));
        Notification.Post("logged_with_fb");
        Assert.Equal(true, Unity("logged_in_facebook")["has_logged_in"]);
    }

    [Fact]
    public void TriggerReportsMatchSearchesVideosAndMatchEnds()
    {
        Scene();
        PhotonMatchmaking.Instance.currentBattleType = BattleData.None;
        Notification.Post("MATCH_SEARCH_START");
        EngineHost.Run(2f);
        Notification.Post("MATCH_SEARCH_FOUND");
        EngineHost.Run(1f);
        Notification.Post("MATCH_SEARCH_CANCEL");
        // Two seconds to finding plus one more to cancelling give a cancel time of 3;
        // match_end_basic later expects only the 2 seconds up to MATCH_SEARCH_FOUND as search
        // time.
        Assert.Equal(3, (double)Backend("match_search_canceled").BaseData["cancel_time"], 2);

        Notification.Post("VIDEO_WATCH", new VideoModel { id = 7, metadata = { { "displayname", "Rex" }, { "prestige", 100 }, { "score", 42 } } });
        // BaseData keeps each number's stored type: the id as long and the score as double.
        Assert.Equal(new object[] { 7L, "Rex", 42.0 }, new[] { "videoId", "displayName", "score" }.Select(k => Backend("replay_watched").BaseData[k]));
        Notification.Post("VIDEO_SHARED", new AnalyticObjects.MatchEndPhoton { prestige = 140, total_cheer_points = 305.5f }, 9);
        // displayName comes from the profile's info name; prestige and score come from the posted
        // match.
        Assert.Equal(new object[] { 9L, "Ann", 140L, 305.5 }, new[] { "videoId", "displayName", "prestige", "score" }.Select(k => Backend("replay_shared").BaseData[k]));
        Assert.Equal("video share", Unity("screen")["screen_id"]);

        Notification.Post("MATCH_PING", 50f);
        Notification.Post("MATCH_PING", 0f);
        Notification.Post("MATCH_PING", 120f);
        Notification.Post("MATCH_PING_AVG", 80f);
        // The posted match id holds a space that match_end_ping is expected to drop, reporting m1.
        Notification.Post("MATCH_END", Match.Replace("\"m1\"", "\"m 1\""));
        var ping = Backend("match_end_ping");
        // ping_avg is the MATCH_PING_AVG value; low and high come from the pings 50 and 120, with
        // the 0 reading left out of the low.
        Assert.Equal(new object[] { "m1", 80.0, 50.0, 120.0 }, new[] { "match_id", "ping_avg", "ping_low", "ping_high" }.Select(k => ping.BaseData[k]));
        Assert.Equal("free_for_all", Backend("match_end_basic").GetString("prestige_type"));
        Assert.Equal(2, (double)Backend("match_end_basic").BaseData["match_search_time"], 2);
        Assert.Equal("kills:3,death:2", Backend("match_end_fight").GetString("player_stats"));
        Assert.Equal(2, Backend("match_end_misc").GetLong("number_of_mounts"));
        // Six Unity events whose names start with match_end, one for each kind the parser sends.
        Assert.Equal(6, Analytics.CustomEvents.Count(e => e.name.StartsWith("match_end")));
        Notification.Post("MATCH_PING", 200f);
        Notification.Post("MATCH_END", Match.Replace("m1", "m2"));
        // Only the 200 reading counts for m2 and no average was posted for it, so the ping figures
        // are expected to start afresh after each match end.
        Assert.Equal(new object[] { "m2", 0.0, 200.0, 200.0 }, new[] { "match_id", "ping_avg", "ping_low", "ping_high" }.Select(k => Backend("match_end_ping").BaseData[k]));
    }

    [Fact]
    public void UnityAnalyticsManagerAppliesItsReportingRules()
    {
        var manager = new GameObject("ua").AddComponent<UnityAnalyticsManager>();
        manager.FriendRequest("friend_request", new AnalyticObjects.ua_FriendRequestSent { source = "mainmenu_battle", action = "delete" });
        // A delete action is expected to report its source as the string null.
        Assert.Equal("null", Unity("friend_request")["source"]);
        manager.ChestCaptureEvent("chest_capture", new AnalyticObjects.ua_chestCapture { source = "league_-1" });
        manager.ChestCaptureEvent("chest_capture", new AnalyticObjects.ua_chestCapture { source = "league_None" });
        foreach (var screen in new[] { "screen_battle_show", "mainmenu_battle", "screen_collection_show", "screen_chat_show", "screen_league_show", "screen_league_shop" })
        {
            manager.ScreenEvent("screen", new AnalyticObjects.ua_screen { screen_id = screen });
        }
        // Of the eight calls, only the friend request reaches Unity: the -1 and None leagues and
        // all six listed screens are dropped. This relies on CustomEvents being empty when the
        // test starts.
        Assert.Single(Analytics.CustomEvents);

        manager.UnityIAPVerifiedEvent(new StoreItemModel { id = "gems1", cost = 4.99f, currency_type = "USD" },
            "{\"Store\":\"GooglePlay\",\"TransactionID\":\"t1\",\"Payload\":\"{\\\"json\\\":\\\"purchase-data\\\",\\\"signature\\\":\\\"sig\\\"}\"}");
        var sale = Analytics.Transactions.Single();
        Assert.Equal(new object[] { "gems1", 4.99m, "USD", "purchase-data", "sig" }, new object[] { sale.productId, sale.amount, sale.currency, sale.receipt, sale.signature });
    }

    [Fact]
    public void JsonParserSendsTheSixMatchEndEvents()
    {
        var parser = new GameObject("parser").AddComponent<UnityAnalyticsJsonParser>();
        EngineHost.Step();
        PhotonMatchmaking.Instance.currentBattleType = BattleData.Friends;
        parser.StartTimerWhenButtonPressed(12.4f);
        parser.StartTimerWhenBattleStarted(15.9f);
        // The button press at 12.4 and the battle start at 15.9 are the timer inputs behind
        // time_for_battle 3.
        parser.parseJson(Match);
        PhotonMatchmaking.Instance.currentBattleType = BattleData.None;

        // The expected send order, which differs from the events' numbering.
        Assert.Equal(new[] { "match_end4", "match_end2", "match_end5", "match_end3", "match_end1", "match_end6" }, Analytics.CustomEvents.Select(e => e.name));
        Assert.Equal(new object[] { 3, 2, 2, 2, "6:2", 1, "2:0", 3, "m1", "friend" },
            new[] { "kills", "deaths", "position", "max_kills", "max_kills_mount", "max_deaths", "max_deaths_mount", "time_for_battle", "match_id", "match_type" }.Select(k => Unity("match_end1")[k]));
        // Mount 6's first use carries potion 2 and mount 2's carries potion 0; mount 1 was never
        // used, so its value is expected to be null.
        Assert.Equal(new object[] { "6:2", "2:0", null }, new[] { "mount_item_6", "mount_item_2", "mount_item_1" }.Select(k => Unity("match_end2")[k]));
        // Mount 6 appears in two uses and mount 2 in one.
        Assert.Equal(new object[] { 2, 1 }, new[] { "mount_item_6_freq", "mount_item_2_freq" }.Select(k => Unity("match_end3")[k]));
        // The levels split the payload's mount_level of 7,5,0, in order.
        Assert.Equal(new object[] { 7, 5, 0, "m1" }, new[] { "mount_level_1", "mount_level_2", "mount_level_3", "match_id" }.Select(k => Unity("match_end4")[k]));
        // Mount 6's potion use counts add up, 1 plus 2; mount 2's count is 0.
        Assert.Equal(new object[] { 3, 0, "m1" }, new[] { "item_use_mount6", "item_use_mount2", "match_id" }.Select(k => Unity("match_end5")[k]));
        Assert.Equal(new object[] { 6, 2, 0 }, new[] { "mount1_used", "mount2_used", "mount3_used" }.Select(k => Unity("match_end6")[k]));

        parser.parseJson(Match.Replace("m1", "m2"));
        Assert.Equal(new object[] { 2, "m2" }, new[] { "mount_item_6_freq", "match_id" }.Select(k => Unity("match_end3")[k]));
        // Once the battle type is back to None, match_type is expected to be null or empty.
        Assert.Equal("", Unity("match_end1")["match_type"] ?? "");
    }
}
