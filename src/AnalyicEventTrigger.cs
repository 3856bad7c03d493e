/*
 * Turns game events into analytics records and sends them to two sinks: the game manager's
 * analytic manager and the Unity analytics manager singleton. Start registers one handler per
 * event name. Each handler reads positional arguments from the EventInfo, fills one or more record
 * objects, and adds the current "free_for_all" prestige and the gem and gold balances. Match
 * search timing is kept in PlayerPrefs between the search handlers and the match-end handler. Ping
 * samples are kept in instance fields until MatchEndEvent reports them and resets them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GA.Analytic;

/// <summary>
/// The handlers reach GameManager, UnityAnalyticsManager and PlayerCloud at the moment an event
/// arrives, so those must already be available by then.
/// </summary>
public class AnalyicEventTrigger : MonoBase
{
	/// <summary>
	/// Holds the last positive average reported through MatchPingAvg, not a mean computed here;
	/// reset to 0 after each match end.
	/// </summary>
	private	float avgPing = 0;
	/// <summary>
	/// Highest ping sample seen this match; starts at 0 so the first positive sample replaces it.
	/// </summary>
	private float highPing = 0;
	/// <summary>
	/// Lowest positive ping this match; starts at 1000 so any positive sample below 1000 replaces
	/// it, e.g. samples 80 then 60 leave 60.
	/// </summary>
	private float lowPing = 1000;

	public const string UA_CURRENCY_FLOW = "currency_flow";
	public const string UA_TUTORIAL = "tutorial";
	public const string UA_SCREEN = "screen";
	public const string UA_UPGRADE = "upgrade";
	public const string UA_AD = "ad";
	public const string UA_CHEST_CAPTURE = "chest_capture";
	public const string UA_FB_LOGGED_IN = "logged_in_facebook";
	public const string UA_FRIEND_REQUEST = "friend_request";
	public const string UA_FRIEND_BATTLE = "friend_battle";
	public const string Home_Screen_Battle = "Home Screen - Battle";
	public const string Home_Screen_Beast_Log = "Home Screen - Beast Log";
	public const string Home_Screen_Chat = "Home Screen - Chat";
	public const string Home_Screen_Store = "Home Screen - Store";
	public const string Home_Screen_Leagues = "Home Screen - Leagues";
	public const string Settings_Screen = "Settings Screen";
	public const string Video_Share = "Video Share";
	public const string Arena_Information = "Arena Information";
	public const string Invite_Friends = "Invite Friends";

	// ****** EVENT TYPES
	public const string EVENT_TEMPLATE = "template";

	public const string EVENT_INSTALL = "install";
	public const string EVENT_PROFILE = "profile";
	public const string EVENT_SESSION_START = "session_start";
	public const string EVENT_MATCH_BEGIN = "match_begin";
	public const string EVENT_MATCH_END = "match_end";
	public const string EVENT_MATCH_END_BASIC = "match_end_basic";
	public const string EVENT_MATCH_END_FIGHT = "match_end_fight";
	public const string EVENT_MATCH_END_MISC = "match_end_misc";
	public const string EVENT_MATCH_END_PING = "match_end_ping";
	public const string EVENT_PURCHASE_CASH = "store_purchase_cash";
	public const string EVENT_PURCHASE_GAME = "store_purchase_game";
	public const string EVENT_REWARD = "reward";
	public const string EVENT_UPGRADE = "upgrade";
	public const string EVENT_TUTORIAL = "tutorial";
	public const string EVENT_CHEST_OPEN = "chest_open";
	public const string EVENT_CHEST_SPEED = "chest_speed";
	public const string EVENT_CHEST_CAPTURE = "chest_capture";
	public const string EVENT_CHEST_CLAIM = "chest_claim";
	public const string EVENT_CHEST_CANCEL = "chest_cancel";
	public const string EVENT_SCREEN_CHANGE = "screen_change";
	public const string EVENT_SCREEN_FIRST = "screen_first";
	public const string EVENT_MATCH_SEARCH_CANCEL = "match_search_canceled";
	public const string EVENT_REPLAY_WATCHED = "replay_watched";
	public const string EVENT_REPLAY_SHARED = "replay_shared";

	string PlayerID{ get{ return GA.PlayerCloud.GetPlayerID(); } }
	string Version{ get{return Application.version;} }
	string Timestamp{get{return DateTime.UtcNow.ToString(); } }
	int Test{ get{ return ReleaseState; }}

	/// <summary>
	/// Maps the GameManager dev mode to a number: Normal gives 0, Beta gives 1 and any other mode
	/// gives 2. The mode is read again for the second comparison.
	/// </summary>
	public static int ReleaseState{ 
		get
		{
			if( MonoSingleton<GameManager>.Get.GetDevMode() == ProductionInfo.DevMode.Normal)
				return 0;
			else if( MonoSingleton<GameManager>.Get.GetDevMode() == ProductionInfo.DevMode.Beta )
				return 1;
			return 2;
		}
	}

	class MountStatContainer
	{
		public List<string> mounts = new List<string>();
	}

	/// <summary>
	/// base.Start runs before the listeners are added. Each AddListener ties an event name to its
	/// handler. Most names are literals; the chest capture and currency flow events use the UA_
	/// constants, so those names must match whatever raises them.
	/// </summary>
	protected override void Start ()
	{
		base.Start ();
		AddListener("INSTALL", InstallEvent);
		AddListener("STORE_PURCHASE_GEMS", store_purchase_cashEvent);
		AddListener("STORE_PURCHASE_ITEM", store_purchase_gameEvent);
		AddListener("UPGRADE", UpgradeEvent);
		AddListener("TUTORIAL_STEP", TutorialEvent);
		AddListener("WINDOW_OPEN", ScreenChangeEvent);
		AddListener("CONNECT_LOGINSUCCESS", LoginEvent);
		AddListener("CHEST_EARNED", ChestEarnedEvent);
		AddListener("CHEST_OPEN", ChestOpenEvent);
		AddListener("CHEST_CLAIM", ChestClaimEvent);
		AddListener("CHEST_CANCEL", ChestCancelEvent);
		AddListener(UA_CHEST_CAPTURE, ChestCaptureEvent);
		AddListener(UA_CURRENCY_FLOW, CurrencyFlow);
		AddListener("MATCH_END", MatchEndEvent);
		AddListener("MATCH_SEARCH_START", MatchSearchStart);
		AddListener("MATCH_SEARCH_FOUND", MatchSearchEnd);
		AddListener("MATCH_SEARCH_CANCEL", MatchSearchCancel);
		AddListener("VIDEO_WATCH", VideoReplayWatched);
		AddListener("VIDEO_SHARED", VideoReplayShared);
		AddListener("MATCH_PING", MatchPing);
		AddListener("MATCH_PING_AVG", MatchPingAvg);
		AddListener("AD", ADWatchedEvent);
		AddListener("logged_with_fb", LoginWithFB);
		AddListener("friend_request", FriendRequest);
		AddListener("friend_battle", FriendBattle);
	}

	/// <summary>
	/// Argument 0 is the action string. The prestige and balance fields are read when the event
	/// arrives, so they show the state after whatever raised it. This record goes only to the Unity
	/// analytics manager.
	/// </summary>
	void FriendBattle(EventInfo info)
	{
		AnalyticObjects.ua_FriendBattle FBData = new AnalyticObjects.ua_FriendBattle();
		FBData.action = info.Get<string>(0);
		Debug.Log("action: " + FBData.action);
		FBData.current_prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		FBData.current_gems = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		FBData.current_gold = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);
		MonoSingleton<UnityAnalyticsManager>.Get.FriendBattle(UA_FRIEND_BATTLE, FBData);
	}

	/// <summary>
	/// Argument 0 is the source and argument 1 the action; both must be present because Get is
	/// called without a Count check.
	/// </summary>
	void FriendRequest(EventInfo info)
	{
		AnalyticObjects.ua_FriendRequestSent FRData = new AnalyticObjects.ua_FriendRequestSent();
		FRData.source = info.Get<string>(0);
		FRData.action = info.Get<string>(1);
		Debug.Log("source: " + FRData.source);
		Debug.Log("action: " + FRData.action);
		FRData.current_prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		FRData.current_gems = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		FRData.current_gold = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);
		MonoSingleton<UnityAnalyticsManager>.Get.FriendRequest(UA_FRIEND_REQUEST, FRData);
	}

	/// <summary>
	/// Sends an empty record; the event name alone carries the information.
	/// </summary>
	void LoginWithFB(EventInfo info)
	{
		AnalyticObjects.ua_logged_in_with_FB logged_with_FB = new AnalyticObjects.ua_logged_in_with_FB();
		MonoSingleton<UnityAnalyticsManager>.Get.FBLoggedINEvent(UA_FB_LOGGED_IN, logged_with_FB);
	}

	/// <summary>
	/// Argument 1 is read as a double and truncated to int, so 2.9 becomes 2. Argument 0 is the
	/// source.
	/// </summary>
	void CurrencyFlow(EventInfo info)
	{
		AnalyticObjects.ua_currencyflow ua_CurrencyFlow = new AnalyticObjects.ua_currencyflow();
		ua_CurrencyFlow.quantity_gems = (int)info.Get<double>(1);
		ua_CurrencyFlow.source = info.Get<string>(0);

		// A zero amount is reported as 50 gems earned with the caller's source. Any other amount,
		// including a negative one, is reported as used, and the source is replaced with
		// "CHEST-SPEED-UP".
		if (ua_CurrencyFlow.quantity_gems == 0)
		{
			ua_CurrencyFlow.quantity_gems = 50;
			ua_CurrencyFlow.flow = "earned";
		}
		else
		{
			Debug.Log("used");
			ua_CurrencyFlow.flow = "used";
			ua_CurrencyFlow.source = "CHEST-SPEED-UP";
		}
		Debug.LogFormat("flow:{0}, source{1}", ua_CurrencyFlow.flow, ua_CurrencyFlow.source);
		ua_CurrencyFlow.current_prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		ua_CurrencyFlow.current_gems = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		ua_CurrencyFlow.current_gold = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);
		// The same record is sent to both sinks, the Unity one first.
		MonoSingleton<UnityAnalyticsManager>.Get.CurrencyflowEvent(UA_CURRENCY_FLOW, ua_CurrencyFlow);
		MonoSingleton<GameManager>.Get.analyticManager.SendAnalyticMessage(UA_CURRENCY_FLOW, ua_CurrencyFlow);
	}

	/// <summary>
	/// Argument 0 is the flow and argument 1 the source.
	/// </summary>
	void ChestCaptureEvent(EventInfo info)
	{
		AnalyticObjects.ua_chestCapture ua_ChestCapture = new AnalyticObjects.ua_chestCapture();
		ua_ChestCapture.flow = info.Get<string>(0);
		ua_ChestCapture.source = info.Get<string>(1);
		ua_ChestCapture.current_prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		ua_ChestCapture.current_gems = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		ua_ChestCapture.current_gold = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);

		// The record is fully built before this check, but a "league_none" source stops it from
		// being sent at all.
		if (ua_ChestCapture.source == "league_none")
		{
			return;
		}

		MonoSingleton<UnityAnalyticsManager>.Get.ChestCaptureEvent(UA_CHEST_CAPTURE, ua_ChestCapture);
	}
	
	/// <summary>
	/// Argument 0 is stored as the ticket. Only the exact string "speed-up" gives the source
	/// "Speed-up"; every other value, including null, gives "ad-ticket".
	/// </summary>
	void ADWatchedEvent(EventInfo info)
	{
		AnalyticObjects.ua_ad ua_Ad = new AnalyticObjects.ua_ad();
	
		ua_Ad.ad_ticket = info.Get<string>(0);

		if (ua_Ad.ad_ticket == "speed-up")
		{
			ua_Ad.source = "Speed-up";
		}
		else
		{
			ua_Ad.source = "ad-ticket";
		}

		Debug.Log("source-ad: " + ua_Ad.source);
		Debug.Log("ad_ticket: " + ua_Ad.ad_ticket);
		ua_Ad.current_prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		ua_Ad.current_gems = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		ua_Ad.current_gold = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);
		MonoSingleton<UnityAnalyticsManager>.Get.AdEvent(UA_AD, ua_Ad);
		MonoSingleton<GameManager>.Get.analyticManager.SendAnalyticMessage(UA_AD, ua_Ad);
	}

	/// <summary>
	/// Stores the current unscaled time in seconds in PlayerPrefs, so the start time is kept in the
	/// player's preferences rather than in a field. MatchSearchEnd and MatchSearchCancel read it
	/// back.
	/// </summary>
	void MatchSearchStart(EventInfo info)
	{
		PlayerPrefs.SetFloat("match_search_start", Time.unscaledTime);
	}
	
	/// <summary>
	/// Stores the elapsed search time, e.g. a start at 12.5 and a find at 20.0 store 7.5 under
	/// "match_search_found". MatchEndEvent reads that value. PlayerPrefs.GetFloat returns 0 if no
	/// start was stored, so the result would then be the whole unscaled time.
	/// </summary>
	void MatchSearchEnd(EventInfo info)
	{
		float MatchSearchStart = PlayerPrefs.GetFloat("match_search_start");
		PlayerPrefs.SetFloat("match_search_found", ( Time.unscaledTime - MatchSearchStart ));
	}
	
	/// <summary>
	/// Uses the same stored start as MatchSearchEnd, so a cancel at 15.0 after a start at 12.5
	/// reports 2.5 seconds.
	/// </summary>
	void MatchSearchCancel(EventInfo info)
	{
		float MatchSearchStart = PlayerPrefs.GetFloat("match_search_start");
		AnalyticObjects.MatchSearchCanceled analytic = new AnalyticObjects.MatchSearchCanceled();
		analytic.cancel_time = Time.unscaledTime - MatchSearchStart;
		
		GameManager.Get.analyticManager.SendAnalyticMessage(AnalyicEventTrigger.EVENT_MATCH_SEARCH_CANCEL, analytic);
	}
	
	/// <summary>
	/// The model's metadata must contain "displayname", "prestige" and "score". The last two are
	/// unboxed with a direct int cast, which throws if the stored value is another numeric type
	/// such as long or double.
	/// </summary>
	void VideoReplayWatched(EventInfo info)
	{
		GA.Systems.Video.VideoModel model = info.Get<GA.Systems.Video.VideoModel>(0);
		AnalyticObjects.VideoWatched analytic = new AnalyticObjects.VideoWatched();
		analytic.videoId = model.id;
		analytic.displayName = model.metadata["displayname"].ToString();
		analytic.prestige = (int)model.metadata["prestige"];
		analytic.score = (int)model.metadata["score"];
		
		GameManager.Get.analyticManager.SendAnalyticMessage( EVENT_REPLAY_WATCHED, analytic );
	}
	
	/// <summary>
	/// Argument 0 is the match-end record and argument 1 the video id. The display name comes from
	/// the local player, not the video. The share also goes to the Unity sink as a visit to the
	/// "video share" screen.
	/// </summary>
	void VideoReplayShared(EventInfo info)
	{
		AnalyticObjects.MatchEndPhoton MatchEndModel = info.Get<AnalyticObjects.MatchEndPhoton>(0);
		int videoId = info.Get<int>(1);
		
		AnalyticObjects.VideoWatched analytic = new AnalyticObjects.VideoWatched();
		analytic.videoId = videoId;
		analytic.displayName = GA.PlayerCloud.GetInfo().name;
		analytic.prestige = MatchEndModel.prestige;
		analytic.score = MatchEndModel.total_cheer_points;
		
		GameManager.Get.analyticManager.SendAnalyticMessage( EVENT_REPLAY_SHARED, analytic );

		AnalyticObjects.ua_screen ua_Screen = new AnalyticObjects.ua_screen();
		ua_Screen.screen_id = "video share";
		ua_Screen.current_prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		ua_Screen.current_gems = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		ua_Screen.current_gold = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);
		MonoSingleton<UnityAnalyticsManager>.Get.ScreenEvent(UA_SCREEN, ua_Screen);
	}
	
	/// <summary>
	/// Only a positive value replaces the stored average; 0 or a negative value leaves the previous
	/// one.
	/// </summary>
	void MatchPingAvg(EventInfo info)
	{
		if (info.Get<float>(0) > 0)
		{
			avgPing = info.Get<float>(0);
		}
	}

	/// <summary>
	/// Every sample can raise the high mark, but only positive samples can lower the low mark. For
	/// samples 0, 45 and 30, high ends at 45 and low at 30.
	/// </summary>
	void MatchPing(EventInfo info)
	{
		float ping = info.Get<float>(0);

		if (ping > highPing)
		{
			highPing = ping;
		}

		if (ping < lowPing && ping > 0)
		{
			lowPing = ping;
		}
	}

	/// <summary>
	/// Sent under "chest_capture", the same string as EVENT_CHEST_CAPTURE. Argument 0 is the chest
	/// id. Argument 1 is the source, and when it is missing the tracked current screen is used
	/// instead.
	/// </summary>
	void ChestEarnedEvent(EventInfo info)
	{
		AnalyticObjects.ChestCaptured analytic = new AnalyticObjects.ChestCaptured();
		analytic.gatcha_id = info.Count > 0 ? info.Get<string>(0) : string.Empty;
		analytic.prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		analytic.source = info.Count > 1 ? info.Get<string>(1) : GA.Analytic.ScreenTracker.currentScreen;
		analytic.gem_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		analytic.gold_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);
		
		GameManager.Get.analyticManager.SendAnalyticMessage( UA_CHEST_CAPTURE, analytic );
	}

	/// <summary>
	/// Arguments are all optional: chest id, source, gem cost and time left, defaulting to empty,
	/// the current screen, 0 and 0.
	/// </summary>
	void ChestOpenEvent(EventInfo info)
	{
		Debug.Log("Analytic event - Chest open ");
		AnalyticObjects.ChestSpeedOpen analytic = new AnalyticObjects.ChestSpeedOpen();
		analytic.gatcha_id = info.Count > 0 ? info.Get<string>(0) : string.Empty;
		analytic.source = info.Count > 1 ? info.Get<string>(1) : GA.Analytic.ScreenTracker.currentScreen;
		analytic.cost_gems = info.Count > 2 ? info.Get<int>(2) : 0;
		analytic.time_left = info.Count > 3 ? info.Get<long>(3) : 0;
		analytic.prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		analytic.gem_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		analytic.gold_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);

		// A positive gem cost is sent as a chest open; a cost of 0 or less is sent as a chest
		// speed event.
		if (analytic.cost_gems > 0)
		{
			GameManager.Get.analyticManager.SendAnalyticMessage(EVENT_CHEST_OPEN, analytic);
		}
		else
		{
			GameManager.Get.analyticManager.SendAnalyticMessage(EVENT_CHEST_SPEED, analytic);
		}
	}
	
	/// <summary>
	/// Argument 0 is the chest id, argument 1 the reward array and argument 2 the source. If
	/// argument 1 is not a ChestRewardItem array, the as-cast gives null and the foreach throws.
	/// </summary>
	void ChestClaimEvent(EventInfo info)
	{
		AnalyticObjects.ChestClaim analytic = new AnalyticObjects.ChestClaim();
		AnalyticObjects.ua_currencyflow ua_CurrencyFlow = new AnalyticObjects.ua_currencyflow();
		GA.PopupChestUnlock.ChestRewardItem[] rewards = info.Get(1) as GA.PopupChestUnlock.ChestRewardItem[];
		int mountsnum = 0;
		int itemsnum = 0;

		// Builds a JSON-like list of mount rewards by hand, starting from the two characters "{[".
		string mountList = "{[";

		string source = string.Empty;
		string flow = string.Empty;

		foreach(GA.PopupChestUnlock.ChestRewardItem item in rewards)
		{
			switch(item.category)
			{
				// Battle item amounts are summed into the potion count for the currency flow
				// record.
				case "ConsumableBattleItem" : itemsnum = itemsnum + item.amount;  
					break;

				case "MountXP" : 

					// A mount counts as new when the player has no item for that id yet.
					bool isNew = GA.PlayerCloud.GetMountItem(item.itemId) == null;

					mountList += "{";
					// bool formats as True or False, so one new mount "m1" with amount 3 adds
					// {"id":"m1","amount":3,"new":True}, followed by a comma.
					mountList += string.Format("\"id\":\"{0}\",\"amount\":{1},\"new\":{2}", item.itemId, item.amount, isNew);
					mountList += "},";
					mountsnum = mountsnum + item.amount;

					break;

				case "Currency":

					// Assignment rather than addition: with two gold rewards of 100 and 50,
					// gold_acquired ends at 50.
					if (item.itemId == CurrencyType.Gold.ToString())
					{
						analytic.gold_acquired = item.amount;
					}
					if (item.itemId == CurrencyType.Gems.ToString())
					{
						analytic.gems_acquired = item.amount;
					}

					break;
			}

		}

		// Any entry makes the string longer than five characters, so this removes the trailing
		// comma. With no mounts, the result is just "{[]}".
		if (mountList.Length > 5)
		{
			mountList = mountList.Remove(mountList.LastIndexOf(","));
		}

		mountList += "]}";

		// The chest id and source are read only after the loop. The source falls back to the
		// current screen when argument 2 is missing.
		analytic.gatcha_id = info.Count > 0 ? info.Get<string>(0) : string.Empty;
		analytic.source = info.Count > 2 ? info.Get<string>(2) : GA.Analytic.ScreenTracker.currentScreen;
		analytic.prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		analytic.gem_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		analytic.gold_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);
		analytic.mountid_acquired = mountList;
		ua_CurrencyFlow.quantity_potions = itemsnum;
		ua_CurrencyFlow.quantity_mounts = mountsnum;
		ua_CurrencyFlow.quantity_gems = analytic.gems_acquired;
		ua_CurrencyFlow.quantity_gold = analytic.gold_acquired;
		ua_CurrencyFlow.source = analytic.source;

		// The chest id "ChestWood" is checked first and overrides any source. A "locked" source is
		// reported as "battle" earned, and "shop" keeps its source with flow "Used". Other sources
		// keep their source and leave flow unset.
		if (analytic.gatcha_id == "ChestWood")
		{
			ua_CurrencyFlow.source = "Daily-Reward";
			ua_CurrencyFlow.flow = "Earned";
		}
		else if (ua_CurrencyFlow.source == "locked")
		{
			ua_CurrencyFlow.source = "battle";
			ua_CurrencyFlow.flow = "Earned";
		}
		else if (ua_CurrencyFlow.source == "shop")
		{
			ua_CurrencyFlow.flow = "Used";
		}
		ua_CurrencyFlow.current_prestige = analytic.prestige;
		ua_CurrencyFlow.current_gems = analytic.gem_balance;
		ua_CurrencyFlow.current_gold = analytic.gold_balance;
		
		GameManager.Get.analyticManager.SendAnalyticMessage( EVENT_CHEST_CLAIM, analytic );
		MonoSingleton<UnityAnalyticsManager>.Get.CurrencyflowEvent(UA_CURRENCY_FLOW, ua_CurrencyFlow);
	}
	
	void ChestCancelEvent(EventInfo info)
	{
		Debug.Log("Analytic event - Chest Cancel ");
		AnalyticObjects.chest_cancel analytic = new AnalyticObjects.chest_cancel();
		analytic.gatcha_id = info.Count > 0 ? info.Get<string>(0) : string.Empty;
		analytic.source = info.Count > 1 ? info.Get<string>(1) : GA.Analytic.ScreenTracker.currentScreen;
		analytic.time_left = info.Count > 2 ? info.Get<long>(2) : 0;
		analytic.prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		analytic.gem_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		analytic.gold_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);



		GameManager.Get.analyticManager.SendAnalyticMessage( EVENT_CHEST_CANCEL, analytic );
	}
	
	void TutorialEvent(EventInfo info)
	{
		Debug.Log("Analytic event - Tutorial Step event ");
		AnalyticObjects.TutorialComplete analytic = new AnalyticObjects.TutorialComplete();
		AnalyticObjects.ua_tutorial UaTutorial = new AnalyticObjects.ua_tutorial();
		analytic.step_id = info.Count > 0 ? info.Get(0).ToString() : string.Empty;
		analytic.time_elapsed = info.Count > 1 ? info.Get<float>(1) : -1f;
		UaTutorial.step_id = analytic.step_id;
		GameManager.Get.analyticManager.SendAnalyticMessage( EVENT_TUTORIAL, analytic );
		MonoSingleton<UnityAnalyticsManager>.Get.TutorialEvent(UA_TUTORIAL, UaTutorial);
	}
	
	/// <summary>
	/// Optional arguments are item id, gold spent, items combined and level, defaulting to "NA", 0,
	/// 0 and 0.
	/// </summary>
	void UpgradeEvent(EventInfo info)
	{
		Debug.Log("Analytic event - upgrade event ");
		AnalyticObjects.Upgrade analytic = new AnalyticObjects.Upgrade();
		AnalyticObjects.ua_upgrade u_upgrade = new AnalyticObjects.ua_upgrade();
		AnalyticObjects.ua_currencyflow UA_CurrencyFlow = new AnalyticObjects.ua_currencyflow();
		analytic.item_id = info.Count > 0 ? info.Get<string>(0) : "NA";
		analytic.gold_spent = info.Count > 1 ? info.Get<int>(1) : 0;
		analytic.number_of_items_combined = info.Count > 2 ? info.Get<int>(2) : 0;
		analytic.item_level = info.Count > 3 ? info.Get<int>(3) : 0;
		analytic.prestige_type = "free_for_all";
		analytic.prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		analytic.gem_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		analytic.gold_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);

		// The Unity upgrade record treats the item as a mount and copies the same values. The
		// currency flow record reports the gold spent as used, with source "upgrade".
		u_upgrade.gold_spent = analytic.gold_spent;
		u_upgrade.mount_id = analytic.item_id;
		u_upgrade.mount_level = analytic.item_level;
		u_upgrade.current_prestige = analytic.prestige;
		u_upgrade.current_gems = analytic.gem_balance;
		u_upgrade.current_gold = analytic.gold_balance;
		UA_CurrencyFlow.quantity_gold = analytic.gold_spent;
		UA_CurrencyFlow.source = UA_UPGRADE;
		UA_CurrencyFlow.flow = "Used";
		UA_CurrencyFlow.current_prestige = analytic.prestige;
		UA_CurrencyFlow.current_gems = analytic.gem_balance;
		UA_CurrencyFlow.current_gold = analytic.gold_balance;
		GameManager.Get.analyticManager.SendAnalyticMessage( EVENT_UPGRADE, analytic );
		MonoSingleton<UnityAnalyticsManager>.Get.UpgradeEvent(UA_UPGRADE, u_upgrade);
		MonoSingleton<UnityAnalyticsManager>.Get.CurrencyflowEvent(UA_CURRENCY_FLOW, UA_CurrencyFlow);
	}
	
	/// <summary>
	/// The two records can carry different screen ids: the game record uses the tracked current
	/// screen, while the Unity record uses argument 0, which must be present.
	/// </summary>
	void ScreenChangeEvent(EventInfo info)
	{
		AnalyticObjects.ScreenChange analytic = new AnalyticObjects.ScreenChange();
		AnalyticObjects.ua_screen UA_Screen = new AnalyticObjects.ua_screen();
		analytic.screen_id = ScreenTracker.currentScreen;

		UA_Screen.screen_id = info.Get<string>(0);
		UA_Screen.current_prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		UA_Screen.current_gems = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		UA_Screen.current_gold = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);

		GameManager.Get.analyticManager.SendAnalyticMessage( EVENT_SCREEN_CHANGE, analytic );
		MonoSingleton<UnityAnalyticsManager>.Get.ScreenEvent(UA_SCREEN, UA_Screen);
	}
	
	/// <summary>
	/// Argument 0 is the store item and argument 1 the flow; argument 2, the sink id, is optional.
	/// The model value is counted as gold or as gems depending on its currency type, and as 0 for
	/// the other currency.
	/// </summary>
	void store_purchase_gameEvent(EventInfo info)
	{
		Debug.Log("Analytic event - store purchase in game currencies");
		AnalyticObjects.StorePurchaseGame analytic = new AnalyticObjects.StorePurchaseGame();
		AnalyticObjects.ua_currencyflow UA_CurrencyFlow = new AnalyticObjects.ua_currencyflow();

		GA.StoreItemModel model = info.Get<GA.StoreItemModel>(0);

		analytic.flow = info.Get<string>(1);
		analytic.quantity_gold = model.currency_type == CurrencyType.Gold.ToString() ? (int)model.value : 0;
		analytic.quantity_gems = model.currency_type == CurrencyType.Gems.ToString() ? (int)model.value : 0;
		analytic.source = ScreenTracker.currentScreen;
		analytic.player_level = 0;
		analytic.sink_id = info.Count > 2 ? info.Get<string>(2) : string.Empty;
		analytic.prestige_type = "free_for_all";
		analytic.prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		analytic.gem_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		analytic.gold_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);
		Debug.Log(string.Format("source {0}, flow{1}, gems{2}, gold{3}, purchase{4}",analytic.source, analytic.flow, analytic.quantity_gems, analytic.quantity_gold, model.value));

		UA_CurrencyFlow.quantity_gems = analytic.quantity_gems;
		UA_CurrencyFlow.quantity_gold = analytic.quantity_gold;
		UA_CurrencyFlow.source = "shop";
		UA_CurrencyFlow.flow = analytic.flow;
		UA_CurrencyFlow.current_gold = analytic.gold_balance;
		UA_CurrencyFlow.current_gems = analytic.gem_balance;
		UA_CurrencyFlow.current_prestige = analytic.prestige;

		// The Unity record maps a gem quantity of 1, 3, 4 or 5 to 5, 150, 450 or 2200
		// respectively. The game record keeps the raw quantity.
		if (analytic.quantity_gems == 1)
		{
			UA_CurrencyFlow.quantity_gems = 5;
		}
		else if(analytic.quantity_gems == 3)
		{
			UA_CurrencyFlow.quantity_gems = 150;
		}
		else if(analytic.quantity_gems == 4)
		{
			UA_CurrencyFlow.quantity_gems = 450;
		}
		else if(analytic.quantity_gems == 5)
		{
			UA_CurrencyFlow.quantity_gems = 2200;
		}

		// Gem quantities of exactly 1000, 10000 or 100000 are relabeled as a gems-to-gold
		// conversion with fixed amounts. For example, a value of 10000 gives 500 gems and 10000
		// gold in the Unity record, while the game record still shows 10000 gems.
		if(analytic.quantity_gems == 1000 || analytic.quantity_gems == 10000 || analytic.quantity_gems == 100000)
		{
			Debug.Log("1");
			UA_CurrencyFlow.source = "Gems to Gold";
			UA_CurrencyFlow.flow = "Convert";
			
			switch(analytic.quantity_gems)
			{
				case 1000:
					UA_CurrencyFlow.quantity_gems = 60;
					UA_CurrencyFlow.quantity_gold = 1000;
					break;
				case 10000:
					UA_CurrencyFlow.quantity_gems = 500;
					UA_CurrencyFlow.quantity_gold = 10000;
					break;
				case 100000:
					UA_CurrencyFlow.quantity_gems = 4500;
					UA_CurrencyFlow.quantity_gold = 100000;
					break;
			}
		}

		Debug.Log(string.Format("after source {0}, flow{1}, gems{2}, gold{3}",UA_CurrencyFlow.source, UA_CurrencyFlow.flow, UA_CurrencyFlow.quantity_gems, UA_CurrencyFlow.quantity_gold));

		GameManager.Get.analyticManager.SendAnalyticMessage(EVENT_PURCHASE_GAME, analytic);
		MonoSingleton<UnityAnalyticsManager>.Get.CurrencyflowEvent(UA_CURRENCY_FLOW, UA_CurrencyFlow);
		
	}
	
	/// <summary>
	/// The store item's value is truncated to int. It is reported to the Unity sink as gems bought
	/// through "IAP", with 0 gold.
	/// </summary>
	void store_purchase_cashEvent(EventInfo info)
	{
		Debug.Log("Analytic event - RealCash");
		AnalyticObjects.StorePurchaseCash analytic = new AnalyticObjects.StorePurchaseCash();
		AnalyticObjects.ua_currencyflow UA_CurrencyFlow = new AnalyticObjects.ua_currencyflow();
		
		GA.StoreItemModel model = info.Get<GA.StoreItemModel>(0);
		analytic.package_id = model.id;
		analytic.quantity = (int)model.value;
		analytic.prestige_type = "free_for_all";
		analytic.prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		analytic.gem_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		analytic.gold_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);

		UA_CurrencyFlow.quantity_gems = analytic.quantity;
		UA_CurrencyFlow.quantity_gold = 0;
		UA_CurrencyFlow.flow = "bought";
		UA_CurrencyFlow.source = "IAP";
		UA_CurrencyFlow.current_prestige = analytic.prestige;
		UA_CurrencyFlow.current_gems = analytic.gem_balance;
		UA_CurrencyFlow.current_gold = analytic.gold_balance;
		
		GameManager.Get.analyticManager.SendAnalyticMessage(EVENT_PURCHASE_CASH, analytic);
		MonoSingleton<UnityAnalyticsManager>.Get.CurrencyflowEvent(UA_CURRENCY_FLOW, UA_CurrencyFlow);
		
	}
	
	/// <summary>
	/// Argument 0 is the match-end JSON text.
	/// </summary>
	void MatchEndEvent(EventInfo info)
	{
		Debug.Log("Analytic event - match_end ");
		
		string rawJson = info.Get<string>(0);
		// All spaces and newlines are removed, including those inside string values, so a value
		// like "a b" is parsed as "ab".
		string newRaw = rawJson.Replace(" ", string.Empty).Replace("\n", string.Empty);

		// The same text is parsed into five record types; JsonUtility fills only the fields each
		// type declares and leaves the rest at their defaults.
		AnalyticObjects.MatchEndPhoton piggyBacked = UnityEngine.JsonUtility.FromJson<AnalyticObjects.MatchEndPhoton>(newRaw);
		AnalyticObjects.MatchEndSubmission submission = UnityEngine.JsonUtility.FromJson<AnalyticObjects.MatchEndSubmission>(newRaw);
		AnalyticObjects.MatchEndBasic basic = UnityEngine.JsonUtility.FromJson<AnalyticObjects.MatchEndBasic>(newRaw);
		AnalyticObjects.MatchEndFight fight = UnityEngine.JsonUtility.FromJson<AnalyticObjects.MatchEndFight>(newRaw);
		AnalyticObjects.MatchEndMisc misc = UnityEngine.JsonUtility.FromJson<AnalyticObjects.MatchEndMisc>(newRaw);

		basic.prestige_type = "free_for_all";
		basic.DateTime = DateTime.Now.ToString();

		UnityAnalyticsJsonParser.Get.parseJson(newRaw);


		// The player stats are serialized back to JSON and stripped of quotes and braces, so
		// {"a":1,"b":2} becomes a:1,b:2.
		submission.player_stats = UnityEngine.JsonUtility.ToJson(piggyBacked.player_stats).Replace("\"",String.Empty).Replace("{", String.Empty).Replace("}", String.Empty);
		fight.player_stats = UnityEngine.JsonUtility.ToJson(piggyBacked.player_stats).Replace("\"",String.Empty).Replace("{", String.Empty).Replace("}", String.Empty);
		// The entries are joined with no separator, and everything from the last comma onward is
		// cut. This needs at least one comma in the joined text, because Remove(-1) throws.
		submission.mount_stats = string.Concat(piggyBacked.mount_stats);
		submission.mount_stats = submission.mount_stats.Remove(submission.mount_stats.LastIndexOf(","));
		submission.mount_instance_use = string.Concat(piggyBacked.mount_instance_use);
		// Unlike mount_stats, this list is cut only when a comma is found.
		if(submission.mount_instance_use.LastIndexOf(",") >= 0)
		{
			submission.mount_instance_use = submission.mount_instance_use.Remove(submission.mount_instance_use.LastIndexOf(","));
		}
		submission.total_kill_list = string.Concat(piggyBacked.total_kill_list);
		// Here the guard checks that the array has entries, not that the joined text contains a
		// comma.
		if(piggyBacked.total_kill_list.Length > 0)
		{
			submission.total_kill_list = submission.total_kill_list.Remove(submission.total_kill_list.LastIndexOf(","));
		}



		// The mount count is filled only when the dictionary exists; otherwise the parsed value
		// stays.
		if (GA.PlayerCloud.GetMountsDictionary() != null)
		{
			submission.number_of_mounts = GA.PlayerCloud.GetMountsDictionary().Count;
			misc.number_of_mounts = GA.PlayerCloud.GetMountsDictionary().Count;
		}

		// This reads the value MatchSearchEnd stored, or 0 if no search was timed.
		piggyBacked.searchTime = PlayerPrefs.GetFloat("match_search_found");
		submission.searchTime = PlayerPrefs.GetFloat("match_search_found");
		basic.match_search_time = PlayerPrefs.GetFloat("match_search_found");
		// The ping figures cover this match only: they are reset once the ping event is sent.
		// Low stays at its initial 1000 and high stays at 0 if no positive sample arrived.
		submission.ping_avg = avgPing;
		submission.ping_low = lowPing;
		submission.ping_high = highPing;

		// Three of the records are sent to the game manager's analytic manager.
		GameManager.Get.analyticManager.SendAnalyticMessage(EVENT_MATCH_END_BASIC, basic);
		GameManager.Get.analyticManager.SendAnalyticMessage(EVENT_MATCH_END_FIGHT, fight);
		GameManager.Get.analyticManager.SendAnalyticMessage(EVENT_MATCH_END_MISC, misc);


		// The ping record is sent before the fields are reset, so it carries this match's values.
		AnalyticObjects.Ping ping = new AnalyticObjects.Ping();
		ping.match_id = piggyBacked.match_id;
		ping.ping_avg = avgPing;
		ping.ping_low = lowPing;
		ping.ping_high = highPing;
		GameManager.Get.analyticManager.SendAnalyticMessage(EVENT_MATCH_END_PING, ping);
		avgPing = 0;
		highPing = 0;
		lowPing = 1000;
	}
	
	/// <summary>
	/// Arguments 0, 1 and 2 are the match type, match id and arena id, converted with ToString. All
	/// three must be present and non-null.
	/// </summary>
	void MatchBeginEvent(EventInfo info)
	{
		Debug.Log("Analytic event -  ");
		AnalyticObjects.match_begin analytic = new AnalyticObjects.match_begin();
		analytic.match_type = info.Get(0).ToString();
		analytic.match_id = info.Get(1).ToString();
		analytic.prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		analytic.arena_id = info.Get(2).ToString();
		GameManager.Get.analyticManager.SendAnalyticMessage( EVENT_MATCH_BEGIN, analytic );
	}
	
	/// <summary>
	/// The gender field is 0 for exactly "female" and 1 for any other value.
	/// </summary>
	void ProfileEvent(EventInfo info)
	{
		Debug.Log("Analytic event -  ");
		AnalyticObjects.profile analytic = new AnalyticObjects.profile();
		analytic.player_gender = GA.PlayerCloud.GetAvatar().gender == "female" ? 0 : 1;
		analytic.player_name = GA.PlayerCloud.GetInfo().name;
		analytic.player_skincolor = GA.PlayerCloud.GetAvatar().skinColour;

		GameManager.Get.analyticManager.SendAnalyticMessage( EVENT_PROFILE, analytic );
	}
	
	void InstallEvent(EventInfo info)
	{
		Debug.Log("Install event analytic");
		AnalyticObjects.Install analytic = new AnalyticObjects.Install();
		string os = SystemInfo.operatingSystem;
		string osVersion = SystemInfo.operatingSystem;
		os = "Android";
		osVersion =  System.Text.RegularExpressions.Regex.Replace(osVersion, "[^0-9.]", string.Empty);
		// The install record is sent as newly constructed, with no fields set here.
		GameManager.Get.analyticManager.SendAnalyticMessage( EVENT_INSTALL, analytic );
	}
	
	/// <summary>
	/// The analytic manager is initialized with the player id before the session record is sent
	/// through it.
	/// </summary>
	void LoginEvent( EventInfo info )
	{
		string playerId = GA.PlayerCloud.GetPlayerID();
		MonoSingleton<GameManager>.Get.analyticManager.Init( playerId );
		
		AnalyticObjects.session_start analytic = new AnalyticObjects.session_start();
		
		GA.PlayerInfoItem playerInfo = GA.PlayerCloud.GetInfo();
		// Unlike MatchEndEvent, this handler uses the mounts dictionary without a null check.
		Dictionary<string, object> mounts = GA.PlayerCloud.GetMountsDictionary();
		string[] MountIds = new string[mounts.Count];

		mounts.Keys.CopyTo(MountIds, 0);

		analytic.version = Application.version;
		analytic.number_of_mounts = mounts.Count;
		analytic.gold_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gold);
		analytic.gem_balance = GA.PlayerCloud.GetCurrency(CurrencyType.Gems);
		// Mount ids are joined with commas in key order, e.g. keys "m1" and "m2" give "m1,m2".
		analytic.mount_id = string.Join(",", MountIds);
		// The session carries both the highest prestige reached and the current prestige for
		// "free_for_all".
		analytic.max_prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").highestValue;
		analytic.prestige = GA.Modules.Prestige.PrestigeWalletModule.GetPrestigeItem("free_for_all").prestige;
		
		GameManager.Get.analyticManager.SendAnalyticMessage( EVENT_SESSION_START, analytic );
	}

}
