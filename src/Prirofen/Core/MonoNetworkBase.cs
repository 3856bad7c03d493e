/*
 * Base class for NetworkBehaviour objects that registers GlobalEvent listeners and removes them
 * when the object dies. It does this by queuing each removal on OnDestroyObject, which OnDestroy
 * raises once and then clears.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;

namespace Prirofen.Core
{
    public class MonoNetworkBase : NetworkBehaviour
    {
        public event Action<MonoBehaviour> OnDestroyObject;

        protected virtual void Awake() { }
        protected virtual void Start() { }

        protected void AddListener(string eventName, Action<EventInfo> evt)
        {
            GlobalEvent.AddListener(eventName, evt);

            // Subclasses that override OnDestroy must call base.OnDestroy, or these removals never
            // run.
            OnDestroyObject += (obj) =>
            {
                GlobalEvent.RemoveListener(eventName, evt);
            };
        }

        protected virtual void OnDestroy()
        {
            if (OnDestroyObject != null)
            {
                OnDestroyObject(this);
                OnDestroyObject = null;
            }
        }

       void UNetVersion() { }

       /// <summary>
       /// Returning false reports that nothing was written, so this behaviour sends no sync state.
       /// </summary>
       public override bool OnSerialize(NetworkWriter writer, bool forceAll)
       {
           return false;
       }

       public override void OnDeserialize(NetworkReader reader, bool initialState)
       {
       }
    }
}
