// Stand-in for Unity's sub-namespaces that the game's files name: UnityEvent, the event system,
// assertions and the networking base class.
using System;

namespace UnityEngine.Events
{
    /// <summary>Listeners added in code or by a run playing the editor's wiring.</summary>
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action call) { listeners += call; }
        public void Invoke() { if (listeners != null) listeners(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition) { if (!condition) throw new Exception("Assertion failed"); }
    }
}

namespace UnityEngine.Networking
{
    public class NetworkWriter { }

    public class NetworkReader { }

    public class NetworkBehaviour : MonoBehaviour
    {
        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
    }
}
