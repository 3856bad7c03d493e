using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Core;

/// <summary>
/// The keys the server gives the game by name, loaded once the backend is ready.
/// </summary>
public class ApiKeyLibrary : MonoSingleton<ApiKeyLibrary>
{
    private readonly Dictionary<string, string> keys = new Dictionary<string, string>();

    protected override void Start()
    {
        base.Start();
        AddListener("CONNECT_LOGINSUCCESS", info => LoadKeys());
    }

    private void LoadKeys()
    {
        new LogEventRequest_retrieve_api_keys().Send(response =>
        {
            if (response.HasErrors) return;
            GSData list = response.ScriptData.GetGSData("keys");
            foreach (string name in list.BaseData.Keys)
            {
                keys[name] = list.GetString(name);
            }
        });
    }

    /// <summary>
    /// Null for a key the server has not given.
    /// </summary>
    public string GetKey(string name)
    {
        string key;
        return keys.TryGetValue(name, out key) ? key : null;
    }
}
