using System;
using UnityEngine;

/// <summary>
/// Base of most scripts, the twin of Prirofen.Core.MonoNetworkBase: event listeners added here stop
/// when the object is destroyed, and prefabs load from Resources.
/// </summary>
public class MonoBase : MonoBehaviour
{
    public event Action<MonoBase> OnDestroyObject;

    protected virtual void Awake() { }
    protected virtual void Start() { }
    protected virtual void OnEnable() { }
    protected virtual void OnDisable() { }

    /// <summary>
    /// Raises OnDestroyObject once; handlers are then cleared.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (OnDestroyObject != null)
        {
            OnDestroyObject(this);
            OnDestroyObject = null;
        }
    }

    protected void AddListener(string eventName, Action<EventInfo> evt)
    {
        GlobalEvent.AddListener(eventName, evt);
        OnDestroyObject += (obj) => GlobalEvent.RemoveListener(eventName, evt);
    }

    /// <summary>
    /// Instantiates the prefab at the Resources path, under this object when asked, and returns its T.
    /// </summary>
    protected T LoadRes<T>(string path, bool asChild)
    {
        GameObject instance = Instantiate(Resources.Load<GameObject>(path));
        if (asChild)
        {
            instance.transform.SetParent(transform, false);
        }
        return instance.GetComponent<T>();
    }
}
