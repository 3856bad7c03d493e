/*
 * Converts typed analytics objects into Unity Analytics custom events, one dictionary of named
 * parameters per call, and records verified store purchases as transactions. Most event methods
 * copy the payload fields straight into parameter names that the analytics dashboard will see. A
 * few shape the data first. FriendRequest rewrites the source. ChestCaptureEvent and ScreenEvent
 * drop certain source or screen values without sending anything. The six match-end methods are
 * called by the JSON parser, and each carries match_id so the events of one match can be joined.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsManager : MonoSingleton<UnityAnalyticsManager>
{
	#region public_variables
    public bool DebugMode = true;
	#endregion
	#region Custom Analytics
   
    public void FriendBattle(string eventName, AnalyticObjects.ua_FriendBattle data)
    {

        Debug.Log(string.Format("Friend Battle: action: {0}, current_gems:{1}, current_prestige:{2}, current_gold{3}", data.action, data.current_gems, data.current_prestige, data.current_gold));
        // The dictionary keys become the event's parameter names, so renaming a key changes what
        // reports see.
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
            {
                { "action" , data.action},
                { "current_gold", data.current_gold },
                { "current_gems",data.current_gems},
                { "current_prestige", data.current_prestige},
            });
    }

    public void FriendRequest(string eventName, AnalyticObjects.ua_FriendRequestSent data)
    {
        // The source is rewritten in the data argument itself before sending.
        if (data.source == "mainmenu_battle")
            data.source = "podium";
        // Any action other than "sent" replaces the source with the literal string "null". For
        // example, action "accepted" from "mainmenu_battle" ends up with source "null", not
        // "podium".
        if (data.action != "sent")
            data.source = "null";
        Debug.Log(string.Format("source: {0}, current_gems:{1}, current_prestige:{2}, current_gold{3}, action{4}", data.source , data.current_gems, data.current_prestige, data.current_gold, data.action));
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
            {
                { "source" , data.source},
                { "action" , data.action},
                { "current_gold", data.current_gold },
                { "current_gems",data.current_gems},
                { "current_prestige", data.current_prestige},
            });
    }

    public void ChestCaptureEvent(string eventName, AnalyticObjects.ua_chestCapture data)
    {
        // Chest captures from "league_-1" or "league_None" are dropped without logging or sending.
        // Every other source is sent.
        switch (data.source)
        {
            case "league_-1": break;
            case "league_None": break;
            default:
                {
                    Debug.Log(string.Format("flow: {0}, source: {1}, current_gems:{2}, current_prestige:{3}, current_gold{4}", data.flow, data.source, data.current_gems, data.current_prestige, data.current_gold));
                    Analytics.CustomEvent(eventName, new Dictionary<string, object>
                {
                    { "flow" , data.flow},
                    { "source" , data.source},
                    { "current_gold", data.current_gold },
                    { "current_gems",data.current_gems},
                    { "current_prestige", data.current_prestige},
                });
                }
                break;
        }
    }

    public void AdEvent(string eventName, AnalyticObjects.ua_ad data)
    {
        Debug.Log(string.Format("UA-AdEvent: adticket: {0}, source: {1}, current_gems:{2}, current_prestige:{3}, current_gold{4}", data.ad_ticket, data.source, data.current_gems, data.current_prestige, data.current_gold));

        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            { "ad_ticket" , data.ad_ticket},
            { "current_gold", data.current_gold },
            { "current_gems",data.current_gems},
            { "current_prestige", data.current_prestige},
            { "source", data.source}
        });

    }

    public void TutorialEvent(string eventName, AnalyticObjects.ua_tutorial data)
    {
        // Only step_id is sent. Unlike the other events, no currency balances go with it.
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            { "step_id" , data.step_id},
        });
    }

    public void ScreenEvent(string eventName, AnalyticObjects.ua_screen data)
    {
        // The six listed screen ids produce no event at all. Every other screen id is logged and
        // sent with the current balances.
        switch (data.screen_id)
        {
            case "screen_battle_show": break;
            case "mainmenu_battle": break;
            case "screen_collection_show": break;
            case "screen_chat_show": break;
            case "screen_league_show": break;
            case "screen_league_shop": break;
            default:
                {
                    Debug.Log(string.Format("screeen_id {0}, curren_gold{1}, current_gems{2}, current_prestige{3}", data.screen_id, data.current_gold, data.current_gems, data.current_prestige));
                    Analytics.CustomEvent(eventName, new Dictionary<string, object>
                {
                    { "screen_id" , data.screen_id},
                    { "current_gold", data.current_gold },
                    { "current_gems",data.current_gems},
                    { "current_prestige", data.current_prestige},
                });
                }
                break;
        }
    }
    
    public void UpgradeEvent(string eventName, AnalyticObjects.ua_upgrade data)
    {
        // Sends the upgraded mount's id and level together with the balances at that moment.
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            { "mount_id" , data.mount_id},
            { "mount_level" , data.mount_level},
            { "current_gold", data.current_gold },
            { "current_gems",data.current_gems},
            { "current_prestige", data.current_prestige},
        });
    }

    public void FBLoggedINEvent(string eventName, AnalyticObjects.ua_logged_in_with_FB data)
    {
        // The field loggedIN is sent under the key "has_logged_in".
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            { "has_logged_in", data.loggedIN}
        });
    }

    public void CurrencyflowEvent(string eventName, AnalyticObjects.ua_currencyflow data)
    {
        // Sends quantities of each currency kind together with flow and source, plus the running
        // balances.
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            { "quantity_potions" , data.quantity_potions},
            { "quantity_mounts" , data.quantity_mounts},
            { "quantity_gold", data.quantity_gold },
            { "quantity_gems",data.quantity_gems},
            { "source", data.source },
            {"flow", data.flow },
            { "current_gold", data.current_gold },
            { "current_gems",data.current_gems},
            { "current_prestige", data.current_prestige},
        });
    }

    #endregion

    #region Match_endEvents

    /**
     * Used for match_end1
     */
    public void MatchEndEvent1(string eventName, AnalyticObjects.ua_match_end1 data)
    {
        // Takes the payload that UnityAnalyticsJsonParser sends from calculateDeaths. Here
        // max_kills_mount and max_deaths_mount are "mount:potion" strings, and time_for_battle is
        // whole seconds.
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            { "kills" , data.kills},
            { "max_kills",data.max_kills},
            { "max_kills_mount",data.max_kills_mount},
            { "deaths" , data.deaths},
            { "max_deaths", data.max_deaths},
            { "max_deaths_mount", data.max_deaths_mount},
            { "position" , data.position},
			{ "time_for_battle", data.time_for_battle},
            { "match_id", data.match_id},
            { "match_type", data.match_type}
        });
    }

    /*
    * Used for match_end2
    */
    public void MatchEndEvent2(string eventName, AnalyticObjects.ua_match_end2 data)
    {
        // Each mount_item_N value is a "mount:potion" string for mount N. Mounts that were not
        // used keep whatever default the payload type gives.
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            { "mount_item_1" , data.mount_item_1},
            { "mount_item_2",data.mount_item_2},
            { "mount_item_3",data.mount_item_3},
            { "mount_item_4",data.mount_item_4},
            { "mount_item_5",data.mount_item_5},
            { "mount_item_6",data.mount_item_6},
            { "mount_item_7",data.mount_item_7},
            { "mount_item_8",data.mount_item_8},
            { "mount_item_9",data.mount_item_9},
            { "match_id", data.match_id}
        });
    }

    /*
    * Used for match_end3
    */
    public void MatchEndEvent3(string eventName, AnalyticObjects.ua_match_end3 data)
    {
        // Each value is the number of lives on mount N in this match.
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            { "mount_item_1_freq" , data.mount_item_1_freq},
            { "mount_item_2_freq",data.mount_item_2_freq},
            { "mount_item_3_freq",data.mount_item_3_freq},
            { "mount_item_4_freq",data.mount_item_4_freq},
            { "mount_item_5_freq",data.mount_item_5_freq},
            { "mount_item_6_freq",data.mount_item_6_freq},
            { "mount_item_7_freq",data.mount_item_7_freq},
            { "mount_item_8_freq",data.mount_item_8_freq},
            { "mount_item_9_freq",data.mount_item_9_freq},
            { "match_id", data.match_id}
        });
    }

    /*
    * Used for match_end4
    */
    public void MatchEndEvent4(string eventName, AnalyticObjects.ua_match_end4 data)
    {
        // Levels come from the comma-separated mount_level field. Missing positions are 0.
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            { "mount_level_1" , data.mount_level_1},
            { "mount_level_2" , data.mount_level_2},
            { "mount_level_3" , data.mount_level_3},
            { "mount_level_4" , data.mount_level_4},
            { "mount_level_5" , data.mount_level_5},
            { "mount_level_6" , data.mount_level_6},
            { "mount_level_7" , data.mount_level_7},
            { "mount_level_8" , data.mount_level_8},
            { "mount_level_9" , data.mount_level_9},
            { "match_id", data.match_id}
        });
    }

    /*
   * Used for match_end5
   */
    public void MatchEndEvent5(string eventName, AnalyticObjects.ua_match_end5 data)
    {
        // Each value is the total equipped-potion uses across all lives on mount N.
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            { "item_use_mount1" , data.item_use_mount1},
            { "item_use_mount2" , data.item_use_mount2},
            { "item_use_mount3" , data.item_use_mount3},
            { "item_use_mount4" , data.item_use_mount4},
            { "item_use_mount5" , data.item_use_mount5},
            { "item_use_mount6" , data.item_use_mount6},
            { "item_use_mount7" , data.item_use_mount7},
            { "item_use_mount8" , data.item_use_mount8},
            { "item_use_mount9" , data.item_use_mount9},
            { "match_id", data.match_id}
        });
    }

    /*
   * Used for match_end6
   */
    public void MatchEndEvent6(string eventName, AnalyticObjects.ua_match_end6 data)
    {
        // The slots hold mount ids in first-use order, not per-mount flags. A 0 means no further
        // mount was used.
        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            { "mount1_used" , data.mount1_used},
            { "mount2_used" , data.mount2_used},
            { "mount3_used" , data.mount3_used},
            { "mount4_used" , data.mount4_used},
            { "mount5_used" , data.mount5_used},
            { "mount6_used" , data.mount6_used},
            { "mount7_used" , data.mount7_used},
            { "mount8_used" , data.mount8_used},
            { "mount9_used" , data.mount9_used},
            { "match_id", data.match_id}
        });
    }

    #endregion

    #region public_IAPEvents

    /**
    * Sends a verified store purchase as an analytics transaction
    */
    public void UnityIAPVerifiedEvent(GA.StoreItemModel item, string reciept)
    {
        // The receipt is parsed twice. The outer JSON has a Payload field that is itself a JSON
        // string, and it is parsed again to get the inner json and signature.
        GoogleUnityIAPReceipt unityIAPReceipt = JsonUtility.FromJson<GoogleUnityIAPReceipt>(reciept);
        GoogleUnityIAPPayload unityIAPPayload = JsonUtility.FromJson<GoogleUnityIAPPayload>(unityIAPReceipt.Payload);

        // item.cost is converted to decimal because Analytics.Transaction takes the price as a
        // decimal. The inner json and signature are passed as the receipt and its signature.
        Analytics.Transaction(item.id, (decimal)item.cost, item.currency_type, unityIAPPayload.json, unityIAPPayload.signature);
    }
    #endregion

    #region private_classes

    /// <summary>
    /// JsonUtility maps fields by exact name, so these field names must match the payload's keys. A
    /// key that is absent leaves the empty-string default.
    /// </summary>
    private class GoogleUnityIAPPayload
    {
        //Analytics Transaction attributes
        public string json = string.Empty;
        public string signature = string.Empty;
    }

    /// <summary>
    /// The field names, including their capital letters, must match the keys of the outer receipt
    /// JSON for JsonUtility to fill them. Only Payload is read in the shown code.
    /// </summary>
    private class GoogleUnityIAPReceipt
    {
        //Analytics Transaction attributes
        public string Store = string.Empty;
        public string TransactionID = string.Empty;
        public string Payload = string.Empty;
    }

    #endregion

}
