using System.Collections.Generic;

namespace GA.Systems.Video
{
    /// <summary>
    /// A match replay video and what is known about it.
    /// </summary>
    public class VideoModel
    {
        public int id;
        public Dictionary<string, object> metadata = new Dictionary<string, object>();
    }
}
