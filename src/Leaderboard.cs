/*
 * Shows the league leaderboard for the fixed league type "prestige25" and keeps the cached league
 * list in step with the GameSparks server. leagueChecker asks the server for the current league
 * id, state and division and stores them. For WAITING, ISSUED or ended leagues it empties the
 * cached list, and for every non-null league id it then calls getLeaderboard. getLeaderboard
 * destroys the old rows and reads the cache. If the cache is empty, fillLeaderboard requests the
 * top 25 entries, caches them and builds rows; otherwise it builds rows straight from the cache.
 * Each row gets its rank change against the old list and the rewards of the rank range it falls
 * in. setLBTimer fills in the countdown and the division name. GameSparks challenge messages
 * re-run leagueChecker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DoozyUI;
using GA;
using GA.Server;
using Analytics = UnityEngine.Analytics.Analytics;
using Prirofen.Gamesparks.Modules.League;
using Prirofen.Gamesparks.Modules.Bulletin;
using IconResource = GA.Modules.Assets.Icon.IconResource;
using GA.Analytic;

using MyPlayer = GA.PlayerCloud;

public class Leaderboard : MonoBase
{

    /// <summary>
    /// This is the scene's template row. It is made active while clones are created so that they
    /// start active, then hidden again so the template itself never shows.
    /// </summary>
    public GameObject leaderboardEntryPrefab;
    /// <summary>
    /// Holds the rows cloned by this board. Every getLeaderboard call destroys and clears them.
    /// </summary>
    public List<GameObject> entries = new List<GameObject>();
    public GridLayoutGroup leaderboardGrid;
	public UIElement element;
	public IconImage divisionIcon;
    public ChestTimer LeagueTimerScript;
	public TimerUpdate LeagueTimerUpdate;
    public GameObject leagueTimerObject;
    /// <summary>
    /// This is the key used for every league lookup and stored value on this board.
    /// </summary>
    private string leagueType = "prestige25";
    public UnityEngine.UI.Text LeagueName;
    bool wasThisLookedAt;
    /// <summary>
    /// Set in getLeaderboard from the cache as it stood before any server fetch. It is handed to
    /// RotateLeagueStatsbyType on destroy and on quit, and it is null if getLeaderboard never ran.
    /// </summary>
    List<LeagueModule.LBData> lastViewedLeagueList;
    bool leagueEnded;

    /// <summary>
    /// This is the key inside a leaderboard entry's JSONData that holds the score.
    /// </summary>
    private string LEADERBOARD_ENTRY = "entry";
    private string LEADERBOARD_SUM_ENTRY = "SUM-entry";
    // Use this for initialization
    protected override void Start () {
        //load current league (there shouldn't be one, but doesn't hurt to be safe)
        leagueChecker ();
		
		if (element == null)
		{
			// When none is assigned in the inspector, the first UIElement found among the children
			// is used.
			element = this.GetComponentInChildren<UIElement>();
		}
        // The coroutine loops forever, so it runs for as long as this component is enabled.
        StartCoroutine(RewardPopupChecking());

        //these messages aren't failing outside of needing to send a new offer, but they should always 
        //  have a listener because the league is essential. 
        if (GameSparks.Api.Messages.ChallengeStartedMessage.Listener == null){
            GameSparks.Api.Messages.ChallengeStartedMessage.Listener = ChallengeStart;
        }

        if (GameSparks.Api.Messages.ChallengeDrawnMessage.Listener == null){
        GameSparks.Api.Messages.ChallengeDrawnMessage.Listener = ChallengeDrawn;
        }
        if (GameSparks.Api.Messages.ChallengeWonMessage.Listener == null){
        GameSparks.Api.Messages.ChallengeWonMessage.Listener = ChallengeWon;
        }
        if (GameSparks.Api.Messages.ChallengeLostMessage.Listener == null){
        GameSparks.Api.Messages.ChallengeLostMessage.Listener = ChallengeLost;
        }
	}



    /// <summary>
    /// Every 2 seconds while the league board screen is current, bulletin posts in the
    /// "leagueRewardPopup" category are set to the popup type. Posts that are already popups are
    /// set again on each pass.
    /// </summary>
    IEnumerator RewardPopupChecking()
    {
        while (true)
        {
            yield return new WaitForSeconds(2.0f);

            if (ScreenTracker.currentScreen == "mainmenu_leagueboard"){
                var posts = BulletinModule.Posts.FindAll(x => x.category.Equals("leagueRewardPopup"));
                for (int i = 0; i < posts.Count; i++)
                {
                    posts[i].postType = PostTypes.Popup;
                }
            }
        }
    }

    void ClearCallback(EventInfo info)
    {
        // Assigning null drops every handler on the static delegate, not just this board's.
        LeagueModule.leagueChallengeUpdate = null;
    }

    void ChallengeStart(GameSparks.Api.Messages.ChallengeStartedMessage message){
        List<LeagueModule.LBData> newLeagueList = new List<LeagueModule.LBData>();
        // The cached stats for this league type are emptied first, so a rebuild started by the
        // server check fetches fresh entries.
        LeagueModule.SetCurrentLeagueStats(newLeagueList, leagueType);
        //the clien't no longer knows which league it was. 

        //call leagueChecker to pull new info from the server
        leagueChecker ();
    }

    void ChallengeWon(GameSparks.Api.Messages.ChallengeWonMessage message){
        // Won, lost and drawn messages only re-run the server check.
        leagueChecker ();
    }

    void ChallengeLost(GameSparks.Api.Messages.ChallengeLostMessage message){
        leagueChecker ();
    }

    void ChallengeDrawn(GameSparks.Api.Messages.ChallengeDrawnMessage message){
        leagueChecker ();
    }

    void leagueChecker()
    {
        // The reply arrives asynchronously, so everything below runs later, inside the callback.
        new GameSparks.Api.Requests.LogEventRequest().SetEventKey("LeagueBoards_leagueChecker").Send((response) => {
            if (response.HasErrors)
            {
                Debug.LogError("GameSparks Error on [LeagueBoards_leagueChecker]");
            }
            else if (response.ScriptData.GetString("leagueId") != null){
                var leagueState = response.ScriptData.GetString("leagueState"); 
                var leagueId = response.ScriptData.GetString("leagueId");
                var leagueDivName = response.ScriptData.GetString("divName");
                // The division name is stored only when present, so an absent divName keeps the
                // earlier one.
                if (leagueDivName != null){
                    MyPlayer.SetLeagueDivisionNameByType(leagueType, leagueDivName);
                }
                //This is the good case, we got a league id, and ideally we just set the new league ID in the clouds here.
                // it doesn't really matter if two leagues are running mid transition, only one will be "CurrentLeagueId".
                //Idea being that if a league fails to rotate the "Prev one" would persist so we would still have a league id 
                //      to query. 
                if (leagueState == "WAITING" || leagueState == "ISSUED")
                {
                    // A new league stores its id and an empty list under that id, so
                    // fillLeaderboard finds no cached rows and fetches from the server.
                    LeagueModule.SetLeagueIdbyType(leagueId, leagueType);
                    List<LeagueModule.LBData> currentHold = new List<LeagueModule.LBData>();
                    MyPlayer.SetCurrentLeagueListbyId(leagueId, currentHold);
                }
                else if (leagueState == "RUNNING")
                {
                    //Note that this should work and simply grabbing the ranking here anyway incase a player 
                    //    neglects the app for a period of time. 
                    LeagueModule.SetLeagueIdbyType(leagueId, leagueType);
                }
                else // LEAGUE COMPLETED, EXPIRED, etc
                {
                    Debug.Log("league state bad: " + leagueState);
                    Debug.Log("clearing current league");
                    List<LeagueModule.LBData> currentHold = new List<LeagueModule.LBData>();
                    // The list under this id is emptied, but the id is not stored as the current
                    // league.
                    MyPlayer.SetCurrentLeagueListbyId(leagueId, currentHold);
                } 
                // The rebuild runs for every non-null league id, whatever the state.
                getLeaderboard ();
            }
            else {
                Debug.Log("leagueChecker leagueId was null");
            }
        });
    }

    /// <summary>
    /// The static message listeners are cleared so GameSparks does not call into this destroyed
    /// object.
    /// </summary>
    protected override void OnDestroy() {
        base.OnDestroy();
        GameSparks.Api.Messages.ChallengeStartedMessage.Listener = null;
        GameSparks.Api.Messages.ChallengeDrawnMessage.Listener = null;
        GameSparks.Api.Messages.ChallengeWonMessage.Listener = null;
        GameSparks.Api.Messages.ChallengeLostMessage.Listener = null;

        LeagueModule.RotateLeagueStatsbyType(leagueType, lastViewedLeagueList);
    }

    /// <summary>
    /// Unity calls OnApplicationQuit before destroying objects, so on quit the rotation in
    /// OnDestroy follows this one.
    /// </summary>
    private void OnApplicationQuit() {
        LeagueModule.RotateLeagueStatsbyType(leagueType, lastViewedLeagueList);
    }

    void ChallengeCallback()
    {
        //get the new league
        getLeaderboard();
    }

    protected override void OnEnable()
    {
        // The board is rebuilt every time it is enabled.
        getLeaderboard();
        // This board subscribes only when the delegate is empty. If another handler is already
        // attached, this board's ChallengeCallback is not added.
        if (LeagueModule.leagueChallengeUpdate == null)
        {
            LeagueModule.leagueChallengeUpdate += ChallengeCallback;
        }
    }

    protected override void OnDisable()
    {
        LeagueModule.leagueChallengeUpdate -= ChallengeCallback;
    }

    public void getLeaderboard()
    {
        // The rewards are resolved from the stored division name before the old rows are
        // destroyed.
        var leagueRewards = GA.MetaCloud.getLeagueRewardsByDiv(GA.PlayerCloud.GetLeagueDivisionNameByType(leagueType));

        //Clear the old leaderboard entries
        leaderboardEntryPrefab.SetActive(true);
        for (int i = 0; i < entries.Count; i++) {
            GameObject.Destroy(entries[i]);
        }
        entries.Clear();



        string leagueId = MyPlayer.GetCurrentLeagueIDbyType(leagueType);
        // This is captured before fillLeaderboard, so it is the cache as it stood before any fetch
        // in this pass.
        lastViewedLeagueList = GA.PlayerCloud.GetCurrentLeagueListById(leagueId);


        //Pull cached data if it exists. Otherwise pull new from gs.
        fillLeaderboard(leagueType, leagueRewards);

        // The timer request is sent independently of the leaderboard fetch, so either reply may
        // arrive first.
        setLBTimer(leagueId);
    }

    /// <summary>
    /// Queries the GameSparks server for leaderboard data.
    /// </summary>
    /// <param name="leagueId">The id of the leaderboard whose entries will be displayed.</param>
    private void LeaderboardDataRequest(string leagueId)
    {
        if (SceneManager.GetActiveScene().name != "MainMenu") // Ignore this if we have since left the Leaderboard
            return;

        // Requests up to 25 entries of the challenge whose instance id is the league id. The
        // request is not durable, so the SDK does not store and resend it if the connection drops.
        new GameSparks.Api.Requests.LeaderboardDataRequest()
            .SetEntryCount(25)
            .SetChallengeInstanceId(leagueId)
            .SetDurable(false)
            .Send((response) => {
                
                if (!response.HasErrors) {
                    var newList = new List<LeagueModule.LBData>();
                    // When there is no data, no rows are built, the template is hidden, and the
                    // cache is left as it was.
                    if (response.Data == null)
                    {
                            leaderboardEntryPrefab.SetActive(false);
                            return;
                    }
                    foreach (var entry in response.Data) {
                    string entryUserId = entry.UserId.ToString();
                    string entryUserName = entry.UserName.ToString();
                    long? rank = entry.Rank;
                    string entryScore = null;
                    // Entries without an "entry" score become placeholder rows named "default"
                    // with score 0 and rank 0.
                    if (entry.JSONData != null && entry.JSONData.ContainsKey(LEADERBOARD_ENTRY))
                    {
                        entryScore = entry.JSONData[LEADERBOARD_ENTRY].ToString();
                    }
                    LeagueModule.LBData leagueEntry;
                    if (entryScore != null){
                        // Convert.ToInt32 parses the score text, so "1500" gives 1500, while a
                        // non-integer text such as "12.5" throws.
                        leagueEntry = new LeagueModule.LBData(entryUserId, entryUserName, Convert.ToInt32(entryScore), (int)rank);
                    }
                    else{
                        leagueEntry = new LeagueModule.LBData("default", "default", 0, 0);
                    }
                    
                    if (leagueEntry != null)
                        newList.Add(leagueEntry);
                    }

                    // The fetched list is cached under the league type before the rows are built,
                    // so the next open can use the cache.
                    LeagueModule.SetCurrentLeagueStats(newList, leagueType);

                    LeagueType leagueModule = MetaCloud.getLeagueModuleByType( leagueType);

                    DivisionRewards leagueRewards = GA.MetaCloud.getLeagueRewardsByDiv(GA.PlayerCloud.GetLeagueDivisionNameByType(leagueType));
                    foreach (LeagueModule.LBData entry in newList){
                        // If the scene has changed, no rows are built for any entry, but the
                        // fetched list stays cached.
                        if (SceneManager.GetActiveScene().name != "MainMenu") // Ignore this if we have since left the Leaderboard
                            continue;
                        GameObject go = GameObject.Instantiate(leaderboardEntryPrefab);
                        setLeaderboardEntryUI(go, entry);
                        string player = GSAccount.GetUserID();
                        string compare = entry.userId.ToString();
                        // Only the player's own row keeps its arrow. leaderboardEntry checks that
                        // arrow to decide whether to post a chest capture event, so the arrow must
                        // be hidden before positionalRewards runs.
                        if (compare != player)
                        {
                            go.GetComponent<leaderboardEntry>().PlayerArrow.SetActive(false);
                        }

                        positionalRewards(entry, leagueRewards, go);
                        leaderboardPositionChange(compare, entry.rank, leagueId, go);
                        entries.Add(go);
                    }

                    // Clones made while the template was active stay active after it is hidden.
                    leaderboardEntryPrefab.SetActive(false);
                }
                else {
                    Debug.Log("Error Retrieving Leaderboard Data...");
                    leaderboardEntryPrefab.SetActive(false);
                }
            });
    }

   

    /// <summary>
    /// When the cache is empty, the method returns before hiding the template, and the request
    /// callback hides it later.
    /// </summary>
    void fillLeaderboard(string leagueType, DivisionRewards leagueRewards)
    {
        leaderboardEntryPrefab.SetActive(true);
        string leagueId = LeagueModule.GetLeagueIdbyType(leagueType);
        List<LeagueModule.LBData> currentLeagueList = MyPlayer.GetCurrentLeagueListById(leagueId);

        if (currentLeagueList == null || currentLeagueList.Count == 0) // potential bug here, the league list doesn't exist, but there is a cached entry. 
        {
            Debug.Log("pulling new LB data because leaderboard leaguelist was empty");
            LeaderboardDataRequest(leagueId);
            return;
        }

        foreach (var entry in currentLeagueList)
        {
            GameObject go = GameObject.Instantiate(leaderboardEntryPrefab);
            setLeaderboardEntryUI(go, entry);
            string player = GSAccount.GetUserID();
            string compare = entry.userId.ToString();
            if (compare != player)
            {
                go.GetComponent<leaderboardEntry>().PlayerArrow.SetActive(false);
            }

            positionalRewards(entry, leagueRewards, go);
            leaderboardPositionChange(compare, entry.rank, leagueId, go);

            entries.Add(go);
        }
        leaderboardEntryPrefab.SetActive(false);
    }

    void setLeaderboardEntryUI(GameObject go, LeagueModule.LBData entry)
    {
        go.transform.SetParent(leaderboardGrid.transform);

        // SetParent keeps world scale by default, so the scale is reset to make the row match the
        // grid.
        go.transform.localScale = Vector3.one;

        // These strings are set before the row's Start copies them into its Text fields, which
        // happens after Instantiate returns.
        go.GetComponent<leaderboardEntry>().rankString = entry.rank.ToString();
        go.GetComponent<leaderboardEntry>().usernameString = entry.userName;
        go.GetComponent<leaderboardEntry>().scoreString = entry.entry.ToString();
    }

    void positionalRewards(LeagueModule.LBData entry, DivisionRewards leagueRewards, GameObject go)
    {
        if(entry == null){
            Debug.LogFormat("LeagueBoard.positionalRewards: Entry information is null");
            GA.Trace.Instance.Log(GA.traceType.kError, "league", "LeagueBoard.positionalRewards entry is null");
        }
        if(leagueRewards == null){
            Debug.LogFormat("LeagueBoard.positionalRewards: leagRewards is null");
            GA.Trace.Instance.Log(GA.traceType.kError, "league", "LeagueBoard.positionalRewards leagerewards is null");
        }
        if(go == null){
            Debug.LogFormat("LeagueBoard.positionalRewards: go is null");
            GA.Trace.Instance.Log(GA.traceType.kError, "league", "LeagueBoard.positionalRewards go is null");
        }
        // The value "-1" makes the gold and gem setters show "---" and matches no chest name, so
        // every chest is hidden.
        if(entry == null || leagueRewards == null || go==null){
            if (go != null){
                rewardCheckType("chest", "-1", go);
                rewardCheckType("gold", "-1", go);
                rewardCheckType("gems", "-1", go);
            }
            GA.Trace.Instance.SendLog();
            return;
        }
        // Each range is inclusive, from top (the better, smaller rank) to bottom. For example, top
        // 1 and bottom 3 match rank 2. Every matching range applies, and a rank outside all ranges
        // leaves the reward widgets as the template had them.
        for (int j = 0; j < leagueRewards.rewardList.Count; j++)
        {
            int rewardRangeTop = leagueRewards.rewardList[j].rewardRange.top;
            int rewardRangeBottom = leagueRewards.rewardList[j].rewardRange.bottom;
            if (entry.rank <= rewardRangeBottom && entry.rank >= rewardRangeTop)
            {
                LeagueReward currentReward = leagueRewards.rewardList[j];
                for (int k = 0; k < currentReward.reward.Count; k++)
                {
                    rewardCheckType(currentReward.reward[k].name
                                    , currentReward.reward[k].value
                                    , go);
                }
            }
        }
    }

    void leaderboardPositionChange(string entryID, int entryRank, string leagueId, GameObject go)
    {
        // Subtracts the new rank from the old one, so moving from 5 to 3 gives +2. An id not found
        // in the old list keeps 0, and with duplicate ids the last match wins.
        int change = 0;
        var oldList = MyPlayer.GetOldLeagueListById(leagueId);
        foreach (var oldEntry in oldList)
        {
            if (oldEntry.userId == entryID)
            {
                change = oldEntry.rank - entryRank;
            }
        }
        go.GetComponent<leaderboardEntry>().SetPositionChange(change);
    }

    void rewardCheckType(string name, string value, GameObject go)
    {
        // Mount and currency rewards are accepted but not shown. Any other unknown name is only
        // logged.
        switch (name)
        {
            case "chest":
                go.GetComponent<leaderboardEntry>().SetChestReward(value);
                break;

            case "gold":
                go.GetComponent<leaderboardEntry>().SetGoldReward(value);
                break;

            case "gems":
                go.GetComponent<leaderboardEntry>().SetGemReward(value);
                break;

            case "mount":
                break;
                
            case "currency":
                break;

            default:
                Debug.Log("unexpected reward type in league board population");
                break;
        }
    }

	void setLBTimer(string leagueId)
    {
        long leagueEndTime = 0;
		try{
        new GameSparks.Api.Requests.LogEventRequest().SetEventKey("LeagueBoards_leagueEndTime").SetEventAttribute("leagueId", leagueId).Send((response) => {
            if(!response.HasErrors){
                long? endTime = response.ScriptData.GetLong("endTime");
                // A missing end time is treated as 0, which is the pending-rotation case handled
                // further down.
                if (endTime == null) 
                {
                    endTime = 0;
                }

                if (leagueTimerObject != null)
                    leagueTimerObject.SetActive(true);

                if (endTime != 0 || endTime == null){
                    leagueEndTime = (long)endTime;
                
                    LeagueTimerScript.startLBTimer(leagueEndTime);
                    
                }

                // The display name is the translation of "ranking/" plus the server's division,
                // shown in upper case.
                var leagueDivisionRaw = "ranking/" + response.ScriptData.GetString("leagueDiv");
                var leagueDivision = LanguageTools.Translate(leagueDivisionRaw, true, false, true);
                LeagueName.text = leagueDivision.ToUpper();

                // The icon falls back to division 1 when the reply has no divNumber.
                string divisionNumber = "1";
                if (response.ScriptData.ContainsKey("divNumber"))
                {
                    divisionNumber = response.ScriptData.GetInt("divNumber").ToString();
                }
                
				if (divisionIcon != null){
					divisionIcon.gameObject.SetActive(true);
					divisionIcon.Init("division_" + divisionNumber, false);
				}
                
                
                
                // With no end time, the division icon is hidden, the title shows the end text, and
                // the timer counts down to startTime instead. startTime defaults to 0 when the
                // reply lacks it.
                if (endTime == 0) {
                    if (divisionIcon != null)
                        divisionIcon.gameObject.SetActive(false);

                    //the league is pending the rotation, so the timer counts down to the start time
                    if (leagueTimerObject != null)
                        leagueTimerObject.SetActive(true);
                    
                    if (LeagueName != null)
                        LeagueName.text = LanguageTools.Translate("ranking/end_text", true, false, true);

                    long? startTime = 0;
                    if (response.ScriptData.ContainsKey("startTime"))
                    {
                        startTime = response.ScriptData.GetLong("startTime");
                    }
                    
                    leagueEndTime = (long)startTime;
                    if (LeagueTimerScript != null)
                        LeagueTimerScript.startLBTimer(leagueEndTime);
                    
                }
            }
        });
		}catch{
			Debug.LogError("Leaderboard: Null referrence inside LeagueBoards_leagueEndTime");
		}
    }
}
