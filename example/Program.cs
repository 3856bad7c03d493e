/*
 * Starts the game without an editor: it registers the server's replies, builds the scene's
 * persistent objects, then drives the frame loop in three stretches. Between the stretches it
 * pushes three server messages and loads the MainMenu scene. The backend link signs in and loads
 * player and meta data through the registered replies. The pushed messages reach the event bus
 * through that same link. The closing logs read back what the components gathered, showing how far
 * the sign-in chain and the message handling got.
 */
using System;
using System.IO;
using GA;
using GA.Analytic;
using GA.Modules.Assets.Icon;
using GA.Modules.Mount;
using GA.Modules.SideNotification;
using GameSparks.Api.Messages;
using GameSparks.Core;
using Prirofen.Core;
using Prirofen.Framework;
using Prirofen.Gamesparks.Modules.Bulletin;
using Prirofen.Gamesparks.Modules.League;
using Prirofen.Social.Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's start: plays the host's part. It builds the scene's persistent objects as the Unity
/// editor would have, gives the stand-in servers their data, and runs the engine stand-in's frame
/// loop for a few seconds of game time.
/// </summary>
public static class Program
{
    public static void Main()
    {
        EngineHost.Reset();
        // Replies are registered before any component exists, so the requests the backend link
        // sends as it starts already find an answer.
        ServeBackend();
        BuildFramework();
        BuildBackend();
        BuildIcons();
        BuildSocial();
        BuildGame();
        BuildAnalytics();
        // The three Run calls total 3.5 seconds of game time, and the pushes fall after the first
        // second.
        EngineHost.Run(1f);
        // Each push wraps a data file in a script message; GSGANet posts it on the event bus under
        // its ext code, with the file's JSON as the event's argument.
        Push("event_bulletin_update", "bulletin");
        Push("social_friend_status", "friends");
        Push("NOTIFICATION_MESSAGE", "notice");
        EngineHost.Run(0.5f);
        // MainMenu is in both scene lists given to the notification module in BuildGame.
        SceneManager.LoadScene("MainMenu");
        EngineHost.Run(2f);
        // Analytics events are counted by filtering everything the server received for requests
        // whose @class is .AnalyticsRequest.
        Debug.Log("Signed in as " + GSAccount.GetDisplayName() + " with " + PlayerCloud.GetCurrency(CurrencyType.Gems) + " gems; "
            + BulletinModule.Posts.Count + " bulletin post(s), " + SocialManager.GetFriends().Count + " friend(s), "
            + GA.Modules.Store.StoreModule.GetStoreData().items.Count + " store item(s), "
            + DoozyUI.UIManager.Notifications.Count + " notice(s) shown in " + SceneManager.GetActiveScene().name + ", "
            + GameServer.Received.FindAll(r => r.GetString("@class") == ".AnalyticsRequest").Count + " analytics event(s) sent");
        Debug.Log("Game ran for " + Time.time.ToString("F1") + " s over " + Time.frameCount + " frames");
    }

    static string Data(string name)
    {
        // Reads data/<name>.json under the program's base directory, e.g. Data("meta") reads
        // <base>/data/meta.json; a missing file makes File.ReadAllText throw.
        return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", name + ".json"));
    }

    static void Push(string extCode, string dataFile)
    {
        // The file's text is spliced in unchanged as the data value, so it must itself be valid
        // JSON; Push("NOTIFICATION_MESSAGE", "notice") gives
        // {"extCode":"NOTIFICATION_MESSAGE","data":<contents of notice.json>}.
        GameServer.Push(new ScriptMessage(GSData.FromJson("{\"extCode\":\"" + extCode + "\",\"data\":" + Data(dataFile) + "}")));
    }

    /// <summary>The stand-in server's answers to the game's start.</summary>
    static void ServeBackend()
    {
        // The reply's display name is built from the device id the request carries.
        GameServer.Handle("DeviceAuthenticationRequest", request =>
            GSData.FromJson("{\"userId\":\"p-1001\",\"displayName\":\"Brawler " + request.GetString("deviceId") + "\"}"));
        // LogEventRequest handlers are matched by event key as well as request type; each replies
        // with one data file as its scriptData.
        GameServer.Handle("LogEventRequest", "retrieve_player_bundle", request => GSData.FromJson("{\"scriptData\":" + Data("player") + "}"));
        GameServer.Handle("LogEventRequest", "retrieve_meta_data", request => GSData.FromJson("{\"scriptData\":" + Data("meta") + "}"));
        GameServer.Handle("LogEventRequest", "store_retrieve_listing", request => GSData.FromJson("{\"scriptData\":" + Data("store") + "}"));
        // Analytics requests get an empty reply; Main counts them afterwards from
        // GameServer.Received.
        GameServer.Handle("AnalyticsRequest", request => new GSData());
        GameServer.Handle("LogEventRequest", "retrieve_api_keys", request => GSData.FromJson("{\"scriptData\":" + Data("keys") + "}"));
    }

    /// <summary>The backend's persistent objects: the link to the server and its data modules.</summary>
    static void BuildBackend()
    {
        var backend = new GameObject("Backend");
        // DontDestroyOnLoad keeps this object and its components alive through the MainMenu load
        // in Main.
        UnityEngine.Object.DontDestroyOnLoad(backend);
        backend.AddComponent<GSGANet>();
        backend.AddComponent<LeagueModule>();
        backend.AddComponent<BulletinModule>();
        backend.AddComponent<ApiKeyLibrary>();
        backend.AddComponent<ScreenTracker>();
    }

    /// <summary>The game's managers: settings, side notifications, mounts and friendly matches.</summary>
    static void BuildGame()
    {
        var game = new GameObject("GameManager");
        UnityEngine.Object.DontDestroyOnLoad(game);
        // The object stays inactive while components are added, so the scene lists below are set
        // before Unity runs Awake and OnEnable at SetActive(true).
        game.SetActive(false);
        game.AddComponent<GameManager>();
        var notifications = game.AddComponent<NotificationModule>();
        notifications.lowPriorityScenes = new System.Collections.Generic.List<string> { "MainMenu" };
        notifications.highPriorityScenes = new System.Collections.Generic.List<string> { "MainMenu", "MatchLoadingScene" };
        game.AddComponent<MountModule>();
        game.AddComponent<FriendlyMatch>();
        game.AddComponent<MatchInvitation>();
        game.SetActive(true);
    }

    /// <summary>Analytics: the event trigger, Unity Analytics events and the match-end parser.</summary>
    static void BuildAnalytics()
    {
        var analytics = new GameObject("Analytics");
        UnityEngine.Object.DontDestroyOnLoad(analytics);
        analytics.AddComponent<AnalyicEventTrigger>();
        analytics.AddComponent<UnityAnalyticsManager>();
        analytics.AddComponent<UnityAnalyticsJsonParser>();
    }

    /// <summary>The social layer: the friends manager with its settings and the Facebook helper.</summary>
    static void BuildSocial()
    {
        var social = new GameObject("Social");
        UnityEngine.Object.DontDestroyOnLoad(social);
        social.SetActive(false);
        // The settings object is assigned while the object is inactive, so it is in place before
        // the manager's Awake runs.
        social.AddComponent<SocialManager>().settings = ScriptableObject.CreateInstance<PlatformSettings>();
        social.AddComponent<FacebookHelper>();
        social.SetActive(true);
    }

    /// <summary>The game's icons: blank placeholders.</summary>
    static void BuildIcons()
    {
        var icons = ScriptableObject.CreateInstance<IconResource>();
        // Each of the eight names gets an entry whose Sprite carries the same name;
        // IconResourceContainer looks entries up by that name.
        foreach (string name in new[] { "division_1", "division_2", "division_3", "division_4", "defaultfriendimage", "Facebook", "WeChat", "generic_tab" })
        {
            icons.items.Add(new IconResource.Item { name = name, image = new Sprite { name = name } });
        }
        var container = new GameObject("Icons");
        UnityEngine.Object.DontDestroyOnLoad(container);
        container.AddComponent<IconResourceContainer>().resources.Add(icons);
    }

    /// <summary>The V2Game object with its screens, pop-ups and effect pool.</summary>
    static void BuildFramework()
    {
        GameObject block = EngineHost.NewPrefab("uiBlock");
        // The block is tinted black at 60 percent opacity, then registered under the path
        // core/uiBlock.
        block.AddComponent<UiBlock>().GetComponent<Image>().color = new Color(0, 0, 0, 0.6f);
        EngineHost.RegisterResource("core/uiBlock", block);

        var root = new GameObject("V2Game");
        // The root stays inactive while EngineHost.SetField fills V2Game's fields, so the
        // references exist before its Awake runs.
        root.SetActive(false);
        var game = root.AddComponent<V2Game>();
        EngineHost.SetField(game, "uiScene", Child(root, "UiScene").AddComponent<UiManager>());
        EngineHost.SetField(game, "uiOverlay", Child(root, "UiOverlay").AddComponent<UiManager>());
        EngineHost.SetField(game, "popupManager", Child(root, "Popups").AddComponent<PopupManager>());
        EngineHost.SetField(game, "effectPool", Child(root, "Effects").AddComponent<ObjectPool>());
        root.SetActive(true);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // Passing false for worldPositionStays keeps the child's local position, rotation and
        // scale as created instead of adjusting them to the parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
