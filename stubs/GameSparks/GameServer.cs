// Stand-in for the game's GameSparks server (not GameSparks API). A sent request reaches it and is
// answered through the request's callback on the next frame of the engine loop, by the handler a
// run registered for its request type and event key; a request with no handler gets an error
// reply. It keeps what it was sent, and pushes messages to their class's static Listener.
using System;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using UnityEngine;

namespace GameSparks.Core
{
    public static class GameServer
    {
        static readonly Dictionary<string, Func<GSData, GSData>> handlers = new Dictionary<string, Func<GSData, GSData>>();

        /// <summary>Every request the game sent, oldest first.</summary>
        public static readonly List<GSData> Received = new List<GSData>();

        static string Key(string requestType, string eventKey) { return requestType + "/" + eventKey; }

        /// <summary>The handler computes the reply document from the request.</summary>
        public static void Handle(string requestType, string eventKey, Func<GSData, GSData> handler)
        {
            handlers[Key(requestType, eventKey)] = handler;
        }

        public static void Handle(string requestType, Func<GSData, GSData> handler) { Handle(requestType, null, handler); }

        internal static void Receive(GSRequestData request, Action<GSObject> reply)
        {
            Received.Add(request);
            string type = request.GetString("@class").TrimStart('.');
            string eventKey = request.GetString("eventKey");
            EngineHost.Schedule(() =>
            {
                Func<GSData, GSData> handler;
                GSData answer = handlers.TryGetValue(Key(type, eventKey), out handler)
                    ? handler(request)
                    : GSData.FromJson("{\"error\":{\"request\":\"no handler for " + type + " " + eventKey + "\"}}");
                reply(new GSObject(answer.BaseData));
            });
        }

        /// <summary>The message reaches its Listener on the next frame.</summary>
        public static void Push(GSMessage message) { EngineHost.Schedule(message.Deliver); }

        public static void Reset()
        {
            handlers.Clear();
            Received.Clear();
            GSMessage.ClearListeners();
        }
    }
}
