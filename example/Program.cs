using System;
using System.IO;
using GA;
using GameSparks.Api.Messages;
using GameSparks.Core;
using Prirofen.Core;
using Prirofen.Gamesparks.Modules.Bulletin;
using Prirofen.Gamesparks.Modules.League;
using Prirofen.Framework;
using UnityEngine;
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
        ServeBackend();
        BuildFramework();
        BuildBackend();
        EngineHost.Run(1f);
        GameServer.Push(new ScriptMessage(GSData.FromJson("{\"extCode\":\"event_bulletin_update\",\"data\":" + Data("bulletin") + "}")));
        EngineHost.Run(2f);
        Debug.Log("Signed in as " + GSAccount.GetDisplayName() + " with " + PlayerCloud.GetCurrency(CurrencyType.Gems) + " gems; "
            + BulletinModule.Posts.Count + " bulletin post(s)");
        Debug.Log("Game ran for " + Time.time.ToString("F1") + " s over " + Time.frameCount + " frames");
    }

    static string Data(string name)
    {
        return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", name + ".json"));
    }

    /// <summary>The stand-in server's answers to the game's start.</summary>
    static void ServeBackend()
    {
        GameServer.Handle("DeviceAuthenticationRequest", request =>
            GSData.FromJson("{\"userId\":\"p-1001\",\"displayName\":\"Brawler " + request.GetString("deviceId") + "\"}"));
        GameServer.Handle("LogEventRequest", "retrieve_player_bundle", request => GSData.FromJson("{\"scriptData\":" + Data("player") + "}"));
        GameServer.Handle("LogEventRequest", "retrieve_meta_data", request => GSData.FromJson("{\"scriptData\":" + Data("meta") + "}"));
    }

    /// <summary>The backend's persistent objects: the link to the server and its data modules.</summary>
    static void BuildBackend()
    {
        var backend = new GameObject("Backend");
        UnityEngine.Object.DontDestroyOnLoad(backend);
        backend.AddComponent<GSGANet>();
        backend.AddComponent<LeagueModule>();
        backend.AddComponent<BulletinModule>();
    }

    /// <summary>The V2Game object with its screens, pop-ups and effect pool.</summary>
    static void BuildFramework()
    {
        GameObject block = EngineHost.NewPrefab("uiBlock");
        block.AddComponent<UiBlock>().GetComponent<Image>().color = new Color(0, 0, 0, 0.6f);
        EngineHost.RegisterResource("core/uiBlock", block);

        var root = new GameObject("V2Game");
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
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
