using System.Collections.Generic;
using GameSparks.Core;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: the engine stand-in starts from an empty scene.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        EngineHost.Reset();
        GameServer.Reset();
    }

    /// <summary>A document from JSON text (single quotes allowed).</summary>
    protected static GSData Json(string json)
    {
        return GSData.FromJson(json);
    }

    /// <summary>The stand-in server answers the event with this document.</summary>
    protected static void Reply(string eventKey, string json, string requestType = "LogEventRequest")
    {
        GameServer.Handle(requestType, eventKey, request => Json(json));
    }

    /// <summary>The last request the game sent with this event key.</summary>
    protected static GSData Sent(string eventKey)
    {
        return GameServer.Received.FindLast(r => r.GetString("eventKey") == eventKey);
    }

    /// <summary>A prefab registered at the Resources path, with the given components.</summary>
    protected static GameObject Prefab(string path, params System.Type[] components)
    {
        GameObject go = EngineHost.NewPrefab(path.Substring(path.LastIndexOf('/') + 1));
        foreach (var type in components) go.AddComponent(type);
        EngineHost.RegisterResource(path, go);
        return go;
    }

    /// <summary>Records the arguments of every post of the event.</summary>
    protected static List<EventInfo> Listen(string eventName)
    {
        var posts = new List<EventInfo>();
        GlobalEvent.AddListener(eventName, posts.Add);
        return posts;
    }

    protected static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
