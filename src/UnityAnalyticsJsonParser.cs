/*
 * Turns one end-of-match JSON report into six Unity Analytics events, match_end1 to match_end6,
 * each tagged with the match id. parseJson reads the player stats and the list of mount lives. It
 * tallies per-mount counters in nine-slot arrays, indexed by mount id minus one. It then hands
 * those arrays to helpers that fill the ua_obj payloads and send them through
 * UnityAnalyticsManager in the order 4, 2, 5, 3, 1, 6. The two timer methods feed match_end1's
 * time_for_battle. resetValues replaces the counters and payloads at the end of each parse, so
 * state does not leak into the next match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using UnityEngine.SceneManagement;
using GameSparks.Core;
using UnityEngine.Analytics;

public class UnityAnalyticsJsonParser : MonoSingleton<UnityAnalyticsJsonParser> {

    //Match_end events
    AnalyticObjects.MatchEndMountResults[] matchEndMountResultsobjs;
    AnalyticObjects.MountInstanceUse[] mountInstanceUseObjs;
    AnalyticObjects.MatchEndPlayerStats matchEndPlayerStats;
    Dictionary<int, int> mountItemPair;//map of the usage of each mount with the mount item. this will also give the max kills potions
    Dictionary<int, int> mountFreq;//map of each mount with its frequecy of usage
    //list of various mount usage it will help to ge the max kills and its potions
	int MAXIMUM_KILLS = -1;
    /// <summary>
    /// Each of these nine-slot arrays holds one counter per mount id 1..9 at index id-1. A mount id
    /// outside 1..9 throws IndexOutOfRangeException in parseJson.
    /// </summary>
    int[] mountsUsage;
    int[] itemUsage;
    int[] mountDeaths;
    /// <summary>
    /// Distinct mount ids in the order they first appeared. Only the first numOfMounts entries are
    /// set and the rest stay 0.
    /// </summary>
    int[] mountSeq;
    /// <summary>
    /// Largest kill_list length in any single life of each mount.
    /// </summary>
    int[] killStreak;
    /// <summary>
    /// Count of distinct mounts seen so far in this match. It is also the next free slot in
    /// mountSeq.
    /// </summary>
    int numOfMounts;
    int max_kills;
    int max_kills_mount;
    int potion;
    string maxKillsMountItem;


    // Timer based on battle
    private float timeButtonPressed { get; set; }
    /// <summary>
    /// Game-time values passed in by the caller. Their difference becomes time_for_battle.
    /// </summary>
    private float timeBattleStarted{ get; set; }

    //Match end event types
    public const string UA_MATCH_END1="match_end1";
    public const string UA_MATCH_END2 = "match_end2";
    public const string UA_MATCH_END3 = "match_end3";
    public const string UA_MATCH_END4 = "match_end4";
    public const string UA_MATCH_END5 = "match_end5";
    public const string UA_MATCH_END6 = "match_end6";

    /// <summary>
    /// Read by calculateDeaths to set match_type. resetValues returns it to None, so it must be set
    /// again before each parse.
    /// </summary>
    public BattleData currentBattleType;

    /// <summary>
    /// Payloads for the six events. They are filled during parseJson and replaced with new objects
    /// by resetValues after sending.
    /// </summary>
    AnalyticObjects.ua_match_end1 ua_obj1;
    AnalyticObjects.ua_match_end2 ua_obj2;
    AnalyticObjects.ua_match_end3 ua_obj3;
    AnalyticObjects.ua_match_end4 ua_obj4;
    AnalyticObjects.ua_match_end5 ua_obj5;
    AnalyticObjects.ua_match_end6 ua_obj6;

    #region reset_values
    /// <summary>
    /// Returns every per-match value to a fresh state so that the next parseJson starts from zero;
    /// MAXIMUM_KILLS and maxKillsMountItem are not cleared here and carry into the next match.
    /// </summary>
    void resetValues()
    {
        numOfMounts = 0;
        mountItemPair = new Dictionary<int, int>();
        mountFreq = new Dictionary<int, int>();
        mountsUsage = new int[9];
        itemUsage = new int[9];
        mountDeaths = new int[9];
        mountSeq = new int[9];
        killStreak = new int[9];
        max_kills = 0;
        max_kills_mount = 0;
        potion = 0;
        currentBattleType = BattleData.None;
        ua_obj1 = new AnalyticObjects.ua_match_end1();
        ua_obj2 = new AnalyticObjects.ua_match_end2();
        ua_obj3 = new AnalyticObjects.ua_match_end3();
        ua_obj4 = new AnalyticObjects.ua_match_end4();
        ua_obj5 = new AnalyticObjects.ua_match_end5();
        ua_obj6 = new AnalyticObjects.ua_match_end6();
    }
    #endregion

    /// <summary>
    /// Does the same setup as resetValues, except the kill and potion fields, so that the first
    /// match starts from empty counters.
    /// </summary>
    void Start() 
    {
        currentBattleType = BattleData.None;
        numOfMounts = 0;
        mountItemPair = new Dictionary<int, int>();
        mountFreq = new Dictionary<int, int>();
        mountsUsage = new int[9];
        itemUsage = new int[9];
        mountDeaths = new int[9];
        mountSeq = new int[9];
        killStreak = new int[9];

        ua_obj1 = new AnalyticObjects.ua_match_end1();
        ua_obj2 = new AnalyticObjects.ua_match_end2();
        ua_obj3 = new AnalyticObjects.ua_match_end3();
        ua_obj4 = new AnalyticObjects.ua_match_end4();
        ua_obj5 = new AnalyticObjects.ua_match_end5();
        ua_obj6 = new AnalyticObjects.ua_match_end6();
    }

    public void StartTimerWhenButtonPressed(float time){

        timeButtonPressed = time;
    }

    /// <summary>
    /// Must be called after StartTimerWhenButtonPressed and before parseJson. It writes into the
    /// current ua_obj1, which resetValues replaces when a parse ends.
    /// </summary>
    public void StartTimerWhenBattleStarted(float time){

        timeBattleStarted = time;
        // The seconds are truncated, not rounded: pressed at 12.5 and started at 20.2 gives 7.7,
        // which becomes 7.
        ua_obj1.time_for_battle = (int) (timeBattleStarted - timeButtonPressed);
    }

    //Main function that parses the json and sends of the unity analytics manager to generate the events.
    public void parseJson(string json)
    {
        //Use a simpleJson and json utility to parse the json into the required endJson
  	    JSONNode Data = JSON.Parse(json);
    	// player_stats is turned back into a JSON string so that JsonUtility can map it onto
    	// MatchEndPlayerStats. The whole document is also mapped onto MatchEndPhoton for the
    	// top-level fields.
    	JSONNode playerStatj = Data ["player_stats"];
        matchEndPlayerStats = JsonUtility.FromJson<AnalyticObjects.MatchEndPlayerStats>(playerStatj.ToString());
        AnalyticObjects.MatchEndPhoton matchEndPhotonObj = JsonUtility.FromJson<AnalyticObjects.MatchEndPhoton>(json);
        ua_obj1.kills = matchEndPlayerStats.kills;
        ua_obj1.deaths = matchEndPlayerStats.death;
        ua_obj1.position = matchEndPhotonObj.position_acquired;
       
    	// Each element of mount_instance_use is one life on a mount, so this is the number of
    	// lives, not the number of distinct mounts.
    	int mount_instance_usesCount = Data ["mount_instance_use"].Count;

        ua_obj1.match_id = matchEndPhotonObj.match_id;
        ua_obj2.match_id = matchEndPhotonObj.match_id;
        ua_obj3.match_id = matchEndPhotonObj.match_id;
        ua_obj4.match_id = matchEndPhotonObj.match_id;
        ua_obj5.match_id = matchEndPhotonObj.match_id;
        ua_obj6.match_id = matchEndPhotonObj.match_id;
        // match_end4 is sent first and only needs the mount_level string, so it does not wait for
        // the loop below.
        sendForMatchEnd4(matchEndPhotonObj.mount_level);

        Debug.Log("match_id: " + ua_obj4.match_id);
    	Debug.Log("num of mounts: " + mount_instance_usesCount);

    	// On each pass, one life updates the usage, potion, kill-streak and death counters of its
    	// mount.
    	for (int i = 0; i < mount_instance_usesCount; ++i) {
    		
    		JSONNode instance = Data ["mount_instance_use"] [i];
    		JSONNode end_time = Data ["mount_instance_use"] [i] ["end_time"];
    		// The number of entries in this life's kill_list is treated as the kills scored during
    		// that life.
    		int killsInLife = Data ["mount_instance_use"] [i] ["kill_list"].Count;

    		AnalyticObjects.MountInstanceUse mountInstance = JsonUtility.FromJson<AnalyticObjects.MountInstanceUse>(instance.ToString());
    		int item;
    		//to get the mount usage which is the number of times a mount is used
    		if (mountItemPair.TryGetValue(mountInstance.mount_index_id, out item)) {
    			// A repeat mount adds to its use and potion counts and keeps the larger
    			// single-life kill count.
    			mountsUsage[mountInstance.mount_index_id-1]++;
    			itemUsage[mountInstance.mount_index_id-1] += mountInstance.equipped_potion_use_count;
    			if (killsInLife > killStreak[mountInstance.mount_index_id-1]) {
    				killStreak[mountInstance.mount_index_id-1] = killsInLife;	
    			}
    		} else {
    			// First sighting of a mount. The potion equipped in this first life is the one
    			// recorded for the mount in mountItemPair and match_end2. Later lives do not
    			// change it.
    			mountsUsage[mountInstance.mount_index_id-1] = 1;
    			itemUsage[mountInstance.mount_index_id-1] = mountInstance.equipped_potion_use_count;
    			mountItemPair.Add(mountInstance.mount_index_id, mountInstance.equipped_potion);
                SendForMatchEnd2(mountInstance.mount_index_id, mountInstance.equipped_potion);
    			// Appending here records first-use order. For example, lives on mounts 3, 1, 3
    			// give mountSeq {3, 1, 0, ...} and numOfMounts 2.
    			mountSeq[numOfMounts] = mountInstance.mount_index_id;
    			numOfMounts++;
    			killStreak[mountInstance.mount_index_id-1] = killsInLife;

    		}
    		//to get the max deaths: a life with an end time ended in a death
    		if (String.Compare((string)end_time, "0") != 0) {
    			// Every end_time other than the string "0" counts as a death on this mount.
    			mountDeaths[mountInstance.mount_index_id-1]++;
    		}

       
        }
        //match_end 2
        UnityAnalyticsManager.Get.MatchEndEvent2(UA_MATCH_END2, ua_obj2);
        //send the max_kills and max_mount_kill_item combo
        calculateKills(killStreak);
        //match_end 5
        SendForMatchEnd5(itemUsage);
        //match_end3
        sendForMatchEnd3(mountsUsage);
        //to get the max deaths and it's corresponding mount
        calculateDeaths(mountDeaths);
        //match_end 6
        mountSequence(mountSeq, numOfMounts);

        // Scans the per-mount totals to find the mount with the most kills. It compares against
        // MAXIMUM_KILLS, so only a value above every earlier match's best replaces the result.
        for (int i = 0; i < Data["mount_stats"].Count; ++i)
        {
            JSONNode instance = Data["mount_stats"][i];
            AnalyticObjects.MatchEndMountResults matchEndMountResultsObj = JsonUtility.FromJson<AnalyticObjects.MatchEndMountResults>(instance.ToString());

            int kills = matchEndMountResultsObj.kills;
            int item;
            // Mounts with no recorded life get item 0, so the combo reads like "4:0".
            if (mountItemPair.TryGetValue(matchEndMountResultsObj.mount_id, out item))
            {
            }
            else { item = 0; }

            // MAXIMUM_KILLS is never reset, so a later match only updates these values when it
            // beats the best kill count of all earlier matches.
            if (kills > MAXIMUM_KILLS)
            {
                MAXIMUM_KILLS = kills;
                max_kills = matchEndMountResultsObj.kills;
                max_kills_mount = matchEndMountResultsObj.mount_id;
                maxKillsMountItem = max_kills_mount.ToString() + ":" + item.ToString();//combo of mount and item
            }
        }
        // These assignments run after calculateDeaths has already sent match_end1, and just before
        // resetValues replaces ua_obj1.
        ua_obj1.max_kills =  max_kills;
        ua_obj1.max_kills_mount = maxKillsMountItem;

        // Must come last, after all six events are sent. It clears the counters and creates new
        // payload objects for the next match.
        resetValues();
    }
    #region uaparser_private_functions

    /**
     * Used to send the mount info by sequence
     */
    void mountSequence(int[] arr, int size) {

    	// Copies the first-use order into slots 1..9. For example, mountSeq {3, 1, 0, ...} sends
    	// mount1_used=3, mount2_used=1 and 0 for the rest.
    	for(int i=0 ; i<9 ; ++i) {
    		switch(i+1) {
    			case 1:
                    ua_obj6.mount1_used = arr[i];
                    break;
    			case 2:
    				ua_obj6.mount2_used = arr[i];
    				break;
    			case 3:
    				ua_obj6.mount3_used = arr[i];
    				break;
    			case 4:
    				ua_obj6.mount4_used = arr[i];
    				break;
    			case 5:
    				ua_obj6.mount5_used = arr[i];
    				break;
    			case 6:
    				ua_obj6.mount6_used = arr[i];
    				break;
    			case 7:
    				ua_obj6.mount7_used = arr[i];
    				break;
    			case 8:
    				ua_obj6.mount8_used = arr[i];
    				break;
    			case 9:
    				ua_obj6.mount9_used = arr[i];
    				break;
    			default:
    				break;
    		}
    	}

        UnityAnalyticsManager.Get.MatchEndEvent6(UA_MATCH_END6, ua_obj6);
    }

    /**
     * Used to calculate the max kills by using a mount. 
     */
	void calculateKills(int [] arr) {
		
		// Starting at -1 means slot 1 always wins when all counts are 0. The strict > keeps the
		// lowest mount id on ties: {0, 3, 3, ...} picks mount 2.
		int max = -1;
		int lifeMountVal = 0;
        string lifeMount = string.Empty;
		for (int i=0 ; i<9 ; i++) {
			
			int lifeKill = arr[i];
			int item;
			if (mountItemPair.TryGetValue(i + 1, out item)) {
            }
            else { item = 0; }
			if (lifeKill > max) {
				max = lifeKill;
				lifeMountVal = i+1;
                // The result is written as "mount:potion". For example, mount 2 with potion 5
                // gives "2:5".
                lifeMount = lifeMountVal.ToString() + ":" + item.ToString();
			}
			
		}
		
		Debug.Log(string.Format("max kills death {0} is {1}", lifeMountVal, max));
        // These values reach match_end1 only because calculateDeaths, which sends that event, runs
        // after this method in parseJson.
        ua_obj1.max_kills = max;
        ua_obj1.max_kills_mount = lifeMount;
	}

    /**
     * Used to calculate the max death by using a mount. 
     */
	void calculateDeaths(int [] arr) {
		
		// Uses the same rules as calculateKills: -1 start, lowest id on ties, and a "mount:potion"
		// string for the winner.
		int max = -1;
		int deathMountVal = 0;
        string deathMount = string.Empty;
        for (int i=0 ; i<9 ; i++) {
			
			int death = arr[i];
			int item;
			if (mountItemPair.TryGetValue(i + 1, out item)) {
            }
            else { item = 0; }
			if (death > max) {
				max = death;
				deathMountVal = i+1;
                deathMount = deathMountVal.ToString() + ":" + item.ToString();
			}
			
		}
        ua_obj1.max_deaths = max;
        ua_obj1.max_deaths_mount = deathMount;
		
        // "friend" is set first. The switch below replaces it with "battle" or "casual" when this
        // parser's own currentBattleType is Quick or Casual.
        if(GA.PhotonMatchmaking.Instance.currentBattleType == BattleData.Friends)
        {
            ua_obj1.match_type = "friend";
        }
        switch (currentBattleType)
        {
            case BattleData.Quick:
                ua_obj1.match_type = "battle";
                break;
            case BattleData.Casual:
                ua_obj1.match_type = "casual";
                break;
            default:
                break;
        }
		Debug.Log("type1: " + ua_obj1.match_type);
        Debug.Log("type2: " + (byte)GA.PhotonMatchmaking.Instance.currentBattleType);

        //Match_end 1
        UnityAnalyticsManager.Get.MatchEndEvent1(UA_MATCH_END1, ua_obj1);
	}

    /**
    * Used for match_end5
    **/
    void SendForMatchEnd5(int[] freq)
    {
        // Sends the summed potion uses of each mount. A mount never used reports 0.
        for (int i = 0; i < 9; ++i)
        {
            switch (i + 1)
            {
                case 1:
                    ua_obj5.item_use_mount1 = freq[i];
                    break;
                case 2:
                    ua_obj5.item_use_mount2 = freq[i];
                    break;
                case 3:
                    ua_obj5.item_use_mount3 = freq[i];
                    break;
                case 4:
                    ua_obj5.item_use_mount4 = freq[i];
                    break;
                case 5:
                    ua_obj5.item_use_mount5 = freq[i];
                    break;
                case 6:
                    ua_obj5.item_use_mount6 = freq[i];
                    break;
                case 7:
                    ua_obj5.item_use_mount7 = freq[i];
                    break;
                case 8:
                    ua_obj5.item_use_mount8 = freq[i];
                    break;
                case 9:
                    ua_obj5.item_use_mount9 = freq[i];
                    break;
                default:
                    break;
            }
        }

        UnityAnalyticsManager.Get.MatchEndEvent5(UA_MATCH_END5, ua_obj5);
    }

    /**
    * Used for match end2, which combines mount and its item pair
    **/
    void SendForMatchEnd2(int mount_id, int potion_id)
    {
        // Fills only the slot that matches the mount id. Ids outside 1..9 are ignored here. Slots
        // of unused mounts keep the payload's default value when match_end2 is sent.
        switch(mount_id){
            case 1:
                ua_obj2.mount_item_1 = mount_id.ToString() + ":" + potion_id.ToString();
                break;
            case 2:
                ua_obj2.mount_item_2 = mount_id.ToString() + ":" + potion_id.ToString();
                break;
            case 3:
                ua_obj2.mount_item_3 = mount_id.ToString() + ":" + potion_id.ToString();
                break;
            case 4:
                ua_obj2.mount_item_4 = mount_id.ToString() + ":" + potion_id.ToString();
                break;
            case 5:
                ua_obj2.mount_item_5 = mount_id.ToString() + ":" + potion_id.ToString();
                break;
            case 6:
                ua_obj2.mount_item_6 = mount_id.ToString() + ":" + potion_id.ToString();
                break;
            case 7:
                ua_obj2.mount_item_7 = mount_id.ToString() + ":" + potion_id.ToString();
                break;
            case 8:
                ua_obj2.mount_item_8 = mount_id.ToString() + ":" + potion_id.ToString();
                break;
            case 9:
                ua_obj2.mount_item_9 = mount_id.ToString() + ":" + potion_id.ToString();
                break;
            default:
                break;
        }
    }

    /**
    * Used for match end4, which sends the mount levels
    **/
    void sendForMatchEnd4(string level)
    {
        // The levels form a comma-separated list in mount order. For example, "3,5" sends levels 3
        // and 5 and zeros for mounts 3..9.
        string[] levelArray = level.Split(',');

        // Int32.Parse throws FormatException on any non-numeric entry. An empty string splits into
        // one empty entry and so also throws before the event is sent.
        ua_obj4.mount_level_1 = levelArray.Length >= 1 ? Int32.Parse(levelArray[0]) : 0;
        ua_obj4.mount_level_2 = levelArray.Length >= 2 ? Int32.Parse(levelArray[1]) : 0;
        ua_obj4.mount_level_3 = levelArray.Length >= 3 ? Int32.Parse(levelArray[2]) : 0;
        ua_obj4.mount_level_4 = levelArray.Length >= 4 ? Int32.Parse(levelArray[3]) : 0;
        ua_obj4.mount_level_5 = levelArray.Length >= 5 ? Int32.Parse(levelArray[4]) : 0;
        ua_obj4.mount_level_6 = levelArray.Length >= 6 ? Int32.Parse(levelArray[5]) : 0;
        ua_obj4.mount_level_7 = levelArray.Length >= 7 ? Int32.Parse(levelArray[6]) : 0;
        ua_obj4.mount_level_8 = levelArray.Length >= 8 ? Int32.Parse(levelArray[7]) : 0;
        ua_obj4.mount_level_9 = levelArray.Length >= 9 ? Int32.Parse(levelArray[8]) : 0;

       
        UnityAnalyticsManager.Get.MatchEndEvent4(UA_MATCH_END4, ua_obj4);
    }

    /**
    * Used for match end3 and sends the mount frequency by battle
    **/
    void sendForMatchEnd3(int[] freq)
    {
        // Sends how many lives each mount had in the match. A mount never used reports 0.
        for (int i = 0; i < 9; ++i)
        {
            switch (i + 1)
            {
                case 1:
                    ua_obj3.mount_item_1_freq = freq[i];
                    break;
                case 2:
                    ua_obj3.mount_item_2_freq = freq[i];
                    break;
                case 3:
                    ua_obj3.mount_item_3_freq = freq[i];
                    break;
                case 4:
                    ua_obj3.mount_item_4_freq = freq[i];
                    break;
                case 5:
                    ua_obj3.mount_item_5_freq = freq[i];
                    break;
                case 6:
                    ua_obj3.mount_item_6_freq = freq[i];
                    break;
                case 7:
                    ua_obj3.mount_item_7_freq = freq[i];
                    break;
                case 8:
                    ua_obj3.mount_item_8_freq = freq[i];
                    break;
                case 9:
                    ua_obj3.mount_item_9_freq = freq[i];
                    break;
                default:
                    break;
            }
        }

        UnityAnalyticsManager.Get.MatchEndEvent3(UA_MATCH_END3, ua_obj3);
    }
    #endregion
}
