// Stand-in for the GameSparks client's messages, each with its static Listener. The stand-in
// server (GameServer.Push) delivers them.
using System;
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
    public abstract class GSMessage
    {
        protected GSMessage(GSData data) { BaseData = data; }

        public GSData BaseData { get; private set; }

        internal abstract void Deliver();

        /// <summary>
        /// This is not GameSparks API: GameServer.Reset calls it, so that listeners set in one run
        /// don't receive messages pushed in the next.
        /// </summary>
        internal static void ClearListeners()
        {
            ScriptMessage.Listener = null;
            ChallengeChangedMessage.Listener = null;
            ChallengeIssuedMessage.Listener = null;
            ChallengeDeclinedMessage.Listener = null;
            ChallengeWithdrawnMessage.Listener = null;
            ChallengeStartedMessage.Listener = null;
            ChallengeWonMessage.Listener = null;
            ChallengeLostMessage.Listener = null;
            ChallengeDrawnMessage.Listener = null;
        }
    }

    public class ScriptMessage : GSMessage
    {
        public static Action<ScriptMessage> Listener;
        public ScriptMessage(GSData data) : base(data) { }
        public string ExtCode { get { return BaseData.GetString("extCode"); } }
        public GSData Data { get { return BaseData.GetGSData("data"); } }
        internal override void Deliver() { if (Listener != null) Listener(this); }
    }

    public class ChallengeChangedMessage : GSMessage
    {
        public static Action<ChallengeChangedMessage> Listener;
        public ChallengeChangedMessage(GSData data) : base(data) { }
        internal override void Deliver() { if (Listener != null) Listener(this); }
    }

    public class ChallengeIssuedMessage : GSMessage
    {
        public static Action<ChallengeIssuedMessage> Listener;
        public ChallengeIssuedMessage(GSData data) : base(data) { }
        internal override void Deliver() { if (Listener != null) Listener(this); }
    }

    public class ChallengeDeclinedMessage : GSMessage
    {
        public static Action<ChallengeDeclinedMessage> Listener;
        public ChallengeDeclinedMessage(GSData data) : base(data) { }
        internal override void Deliver() { if (Listener != null) Listener(this); }
    }

    public class ChallengeWithdrawnMessage : GSMessage
    {
        public static Action<ChallengeWithdrawnMessage> Listener;
        public ChallengeWithdrawnMessage(GSData data) : base(data) { }
        internal override void Deliver() { if (Listener != null) Listener(this); }
    }

    public class ChallengeStartedMessage : GSMessage
    {
        public static Action<ChallengeStartedMessage> Listener;
        public ChallengeStartedMessage(GSData data) : base(data) { }
        internal override void Deliver() { if (Listener != null) Listener(this); }
    }

    public class ChallengeWonMessage : GSMessage
    {
        public static Action<ChallengeWonMessage> Listener;
        public ChallengeWonMessage(GSData data) : base(data) { }
        internal override void Deliver() { if (Listener != null) Listener(this); }
    }

    public class ChallengeLostMessage : GSMessage
    {
        public static Action<ChallengeLostMessage> Listener;
        public ChallengeLostMessage(GSData data) : base(data) { }
        internal override void Deliver() { if (Listener != null) Listener(this); }
    }

    public class ChallengeDrawnMessage : GSMessage
    {
        public static Action<ChallengeDrawnMessage> Listener;
        public ChallengeDrawnMessage(GSData data) : base(data) { }
        internal override void Deliver() { if (Listener != null) Listener(this); }
    }
}
