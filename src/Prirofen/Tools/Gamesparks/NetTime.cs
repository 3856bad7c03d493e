using System;

namespace Prirofen.Tools.Gamesparks
{
    /// <summary>
    /// The backend's times: milliseconds since the Unix epoch.
    /// </summary>
    public static class NetTime
    {
        /// <summary>
        /// Seconds from now until that time; negative once it has passed.
        /// </summary>
        public static float NextTimeSeconds(long endTime)
        {
            return (endTime - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) / 1000f;
        }
    }
}
