global using GameSparks.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GA;
using GA.Modules.Assets.Icon;
using GameSparks.Core;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: the engine stand-in starts from an empty scene.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        EngineHost.Reset();
        ClearStatics();
    }

    /// <summary>A script that threw inside the frame loop fails the test.</summary>
    public void Dispose()
    {
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Empties the game's static lists, dictionaries, callbacks and loaded models, which outlive the scene.
    /// </summary>
    static void ClearStatics()
    {
        foreach (Type type in typeof(MonoBase).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsLiteral) continue;
                object value = field.GetValue(null);
                if (value is IList list && !list.IsFixedSize) list.Clear();
                else if (value is IDictionary dictionary) dictionary.Clear();
                else if ((value is Delegate || field.FieldType.Assembly == type.Assembly && field.FieldType.IsClass) && !field.IsInitOnly) field.SetValue(null, null);
            }
        }
    }

    /// <summary>Runs frames until the condition holds, waiting for background work between them.</summary>
    protected static void RunUntil(Func<bool> condition)
    {
        for (int i = 0; i < 400 && !condition(); i++)
        {
            EngineHost.Step();
            Thread.Sleep(5);
        }
        Assert.True(condition());
    }

    /// <summary>The scene's icons: a blank sprite for each name.</summary>
    protected static IconResourceContainer Icons(params string[] names)
    {
        var icons = ScriptableObject.CreateInstance<IconResource>();
        foreach (string name in names) icons.items.Add(new IconResource.Item { name = name, image = new Sprite { name = name } });
        var container = new GameObject("icons").AddComponent<IconResourceContainer>();
        UnityEngine.Object.DontDestroyOnLoad(container);
        container.resources.Add(icons);
        return container;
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

    protected static T Part<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    protected static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}

/// <summary>Serves one picture over HTTP on 127.0.0.1, at any path.</summary>
public sealed class PictureServer : IDisposable
{
    public readonly byte[] Picture = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
    public readonly string Url;
    readonly HttpListener listener = new HttpListener();

    public PictureServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                context.Response.OutputStream.Write(Picture, 0, Picture.Length);
                context.Response.Close();
            }
        });
    }

    public void Dispose() { listener.Close(); }
}
