/*
 * Declares the serializable analytics records: events sent to the backend, models of the match
 * result JSON, and the events for Unity Analytics. AnalyticManager.SendAnalyticMessage turns a
 * record into request data by reflecting over its public instance fields, so each field's name is
 * its data key. Ints and longs become integer numbers, floats and doubles decimal numbers, and
 * bools booleans. Any other non-null value goes as its ToString text, and null fields are left
 * out. The match-end models are filled by JsonUtility, which reads public fields of [Serializable]
 * classes by name.
 */
using System;
using UnityEngine;

/// <summary>
/// The analytics records. The match-end models are read by JsonUtility from the match result JSON,
/// so their field names are that JSON's.
/// </summary>
public class AnalyticObjects
{
    #region Backend events

    /// <summary>
    /// With no fields, this record sends only the playerId that SendAnalyticMessage adds to every
    /// event.
    /// </summary>
    [Serializable]
    public class Install { }

    [Serializable]
    public class session_start
    {
        /// <summary>
        /// A null version is left out of the sent data rather than sent as an empty value.
        /// </summary>
        public string version;
        public int number_of_mounts;
        public int gold_balance;
        public int gem_balance;
        public string mount_id;
        public int max_prestige;
        public int prestige;
    }

    [Serializable]
    public class profile
    {
        public int player_gender;
        public string player_name;
        public string player_skincolor;
    }

    [Serializable]
    public class match_begin
    {
        public string match_type;
        public string match_id;
        public int prestige;
        public string arena_id;
    }

    [Serializable]
    public class ScreenChange
    {
        public string screen_id;
    }

    [Serializable]
    public class TutorialComplete
    {
        public string step_id;
        /// <summary>
        /// Sent as a decimal number, since AnalyticManager converts floats to double.
        /// </summary>
        public float time_elapsed;
    }

    [Serializable]
    public class Upgrade
    {
        public string item_id;
        public int gold_spent;
        public int number_of_items_combined;
        public int item_level;
        public string prestige_type;
        public int prestige;
        public int gem_balance;
        public int gold_balance;
    }

    [Serializable]
    public class StorePurchaseCash
    {
        public string package_id;
        public int quantity;
        public string prestige_type;
        public int prestige;
        public int gem_balance;
        public int gold_balance;
    }

    [Serializable]
    public class StorePurchaseGame
    {
        public string flow;
        public int quantity_gold;
        public int quantity_gems;
        public string source;
        public int player_level;
        public string sink_id;
        public string prestige_type;
        public int prestige;
        public int gem_balance;
        public int gold_balance;
    }

    [Serializable]
    public class ChestCaptured
    {
        /// <summary>
        /// The field name is the data key, so renaming gatcha_id changes the key the backend
        /// receives.
        /// </summary>
        public string gatcha_id;
        public int prestige;
        public string source;
        public int gem_balance;
        public int gold_balance;
    }

    [Serializable]
    public class ChestSpeedOpen
    {
        public string gatcha_id;
        public string source;
        public int cost_gems;
        /// <summary>
        /// A long, sent through Convert.ToInt64 like the int fields.
        /// </summary>
        public long time_left;
        public int prestige;
        public int gem_balance;
        public int gold_balance;
    }

    [Serializable]
    public class ChestClaim
    {
        public string gatcha_id;
        public string source;
        public int gold_acquired;
        public int gems_acquired;
        public string mountid_acquired;
        public int prestige;
        public int gem_balance;
        public int gold_balance;
    }

    [Serializable]
    public class chest_cancel
    {
        public string gatcha_id;
        public string source;
        public long time_left;
        public int prestige;
        public int gem_balance;
        public int gold_balance;
    }

    [Serializable]
    public class MatchSearchCanceled
    {
        public float cancel_time;
    }

    [Serializable]
    public class VideoWatched
    {
        /// <summary>
        /// Mixed-case names such as videoId and displayName go out exactly as written.
        /// </summary>
        public int videoId;
        public string displayName;
        public int prestige;
        public float score;
    }

    [Serializable]
    public class Ping
    {
        public string match_id;
        public float ping_avg;
        public float ping_low;
        public float ping_high;
    }

    #endregion

    #region Match end models

    /// <summary>
    /// Read from the player_stats object nested in the match result JSON.
    /// </summary>
    [Serializable]
    public class MatchEndPlayerStats
    {
        public int kills;
        public int death;
    }

    /// <summary>
    /// ToString appends a comma so records can be joined by concatenation: kills at mount levels 3
    /// and 5 give
    /// {"mount_level":3,"opp_mount_index_id":0},{"mount_level":5,"opp_mount_index_id":0}, ending in
    /// a comma.
    /// </summary>
    [Serializable]
    public class MatchEndKill
    {
        public int mount_level;
        public int opp_mount_index_id;

        /// <summary>The record as JSON, ended by its list separator.</summary>
        public override string ToString() { return JsonUtility.ToJson(this) + ","; }
    }

    [Serializable]
    public class MatchEndMountResults
    {
        public int mount_id;
        public int kills;

        /// <summary>
        /// Same comma-ended JSON form as MatchEndKill.
        /// </summary>
        public override string ToString() { return JsonUtility.ToJson(this) + ","; }
    }

    [Serializable]
    public class MountInstanceUse
    {
        public int mount_index_id;
        public int equipped_potion;
        public int equipped_potion_use_count;

        /// <summary>
        /// Same comma-ended JSON form, with the potion fields included.
        /// </summary>
        public override string ToString() { return JsonUtility.ToJson(this) + ","; }
    }

    [Serializable]
    public class MatchEndPhoton
    {
        public string match_id;
        public int prestige;
        public int position_acquired;
        public float total_cheer_points;
        /// <summary>
        /// Read as text here, unlike the int mount_level of MatchEndKill.
        /// </summary>
        public string mount_level;
        public MatchEndPlayerStats player_stats;
        /// <summary>
        /// JsonUtility reads these arrays from JSON arrays of objects shaped like the records
        /// above.
        /// </summary>
        public MatchEndMountResults[] mount_stats;
        public MountInstanceUse[] mount_instance_use;
        public MatchEndKill[] total_kill_list;
        public float searchTime;
    }

    [Serializable]
    public class MatchEndSubmission
    {
        /// <summary>
        /// These list fields are strings, not arrays, so a sent record carries them as plain text
        /// rather than as nested data.
        /// </summary>
        public string player_stats;
        public string mount_stats;
        public string mount_instance_use;
        public string total_kill_list;
        public int number_of_mounts;
        public float searchTime;
        public float ping_avg;
        public float ping_low;
        public float ping_high;
    }

    [Serializable]
    public class MatchEndBasic
    {
        public string prestige_type;
        public string DateTime;
        public float match_search_time;
    }

    [Serializable]
    public class MatchEndFight
    {
        public string player_stats;
    }

    [Serializable]
    public class MatchEndMisc
    {
        public int number_of_mounts;
    }

    #endregion

    #region Unity Analytics events

    /// <summary>
    /// Each ua_ record pairs its event's own fields with the player's current gold, gems and
    /// prestige where it has them.
    /// </summary>
    [Serializable]
    public class ua_currencyflow
    {
        public int quantity_potions;
        public int quantity_mounts;
        public int quantity_gold;
        public int quantity_gems;
        public string source;
        public string flow;
        public int current_gold;
        public int current_gems;
        public int current_prestige;
    }

    [Serializable]
    public class ua_chestCapture
    {
        public string flow;
        public string source;
        public int current_gold;
        public int current_gems;
        public int current_prestige;
    }

    [Serializable]
    public class ua_ad
    {
        public string ad_ticket;
        public string source;
        public int current_gold;
        public int current_gems;
        public int current_prestige;
    }

    [Serializable]
    public class ua_tutorial
    {
        public string step_id;
    }

    [Serializable]
    public class ua_screen
    {
        public string screen_id;
        public int current_gold;
        public int current_gems;
        public int current_prestige;
    }

    [Serializable]
    public class ua_upgrade
    {
        public string mount_id;
        public int mount_level;
        public int gold_spent;
        public int current_gold;
        public int current_gems;
        public int current_prestige;
    }

    /// <summary>Sent when the player logged in with Facebook.</summary>
    [Serializable]
    public class ua_logged_in_with_FB
    {
        /// <summary>
        /// Starts as true, so a new record reports true unless changed; the bool goes out through
        /// AddBoolean.
        /// </summary>
        public bool loggedIN = true;
    }

    [Serializable]
    public class ua_FriendRequestSent
    {
        public string source;
        public string action;
        public int current_gold;
        public int current_gems;
        public int current_prestige;
    }

    [Serializable]
    public class ua_FriendBattle
    {
        public string action;
        public int current_gold;
        public int current_gems;
        public int current_prestige;
    }

    [Serializable]
    public class ua_match_end1
    {
        public int kills;
        public int max_kills;
        public string max_kills_mount;
        public int deaths;
        public int max_deaths;
        public string max_deaths_mount;
        public int position;
        public int time_for_battle;
        public string match_id;
        public string match_type;
    }

    [Serializable]
    public class ua_match_end2
    {
        /// <summary>
        /// Nine fields in one declaration; each is its own serialized field and data key, from
        /// mount_item_1 to mount_item_9.
        /// </summary>
        public string mount_item_1, mount_item_2, mount_item_3, mount_item_4, mount_item_5, mount_item_6, mount_item_7, mount_item_8, mount_item_9;
        public string match_id;
    }

    [Serializable]
    public class ua_match_end3
    {
        /// <summary>
        /// Numbered 1 to 9 like the slots of ua_match_end2; every record in this group also carries
        /// match_id.
        /// </summary>
        public int mount_item_1_freq, mount_item_2_freq, mount_item_3_freq, mount_item_4_freq, mount_item_5_freq,
            mount_item_6_freq, mount_item_7_freq, mount_item_8_freq, mount_item_9_freq;
        public string match_id;
    }

    [Serializable]
    public class ua_match_end4
    {
        public int mount_level_1, mount_level_2, mount_level_3, mount_level_4, mount_level_5, mount_level_6, mount_level_7, mount_level_8, mount_level_9;
        public string match_id;
    }

    [Serializable]
    public class ua_match_end5
    {
        public int item_use_mount1, item_use_mount2, item_use_mount3, item_use_mount4, item_use_mount5,
            item_use_mount6, item_use_mount7, item_use_mount8, item_use_mount9;
        public string match_id;
    }

    [Serializable]
    public class ua_match_end6
    {
        /// <summary>
        /// From mount1_used to mount9_used; MountType lists nine mounts after None, Mount1 to
        /// Mount9.
        /// </summary>
        public int mount1_used, mount2_used, mount3_used, mount4_used, mount5_used, mount6_used, mount7_used, mount8_used, mount9_used;
        public string match_id;
    }

    #endregion
}
