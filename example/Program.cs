using Prirofen.Core;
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
        BuildFramework();
        EngineHost.Run(3f);
        Debug.Log("Game ran for " + Time.time.ToString("F1") + " s over " + Time.frameCount + " frames");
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
