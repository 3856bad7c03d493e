/*
 * Buffers formatted trace lines in memory until SendLog joins them with newlines into one traceLog
 * event and empties the buffer.
 */
using System.Collections.Generic;
using GameSparks.Api.Requests;

namespace GA
{
    public enum traceType
    {
        kError,
    }

    /// <summary>
    /// Collects trace lines and sends them to the backend in one log.
    /// </summary>
    public class Trace
    {
        public static readonly Trace Instance = new Trace();

        private readonly List<string> lines = new List<string>();

        public void Log(traceType type, string tag, string message)
        {
            lines.Add(string.Format("[{0}] {1}: {2}", type, tag, message));
        }

        public void SendLog()
        {
            // An empty buffer sends nothing.
            if (lines.Count == 0) return;
            new LogEventRequest_traceLog().Set_log(string.Join("\n", lines.ToArray())).Send(null);
            // The joined text was already built, so the buffer is emptied right after Send
            // whatever the reply.
            lines.Clear();
        }
    }
}
