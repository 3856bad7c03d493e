// Stand-in for UnityEngine.SceneManagement: LoadScene takes effect at the end of the frame,
// destroys what is not kept, names the active scene and sends OnLevelWasLoaded.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; private set; }
        public int buildIndex { get; private set; }
    }

    public static class SceneManager
    {
        static readonly List<string> loaded = new List<string> { "Main" };
        internal static Scene active = new Scene("Main", 0);

        internal static int BuildIndex(string name)
        {
            if (!loaded.Contains(name)) loaded.Add(name);
            return loaded.IndexOf(name);
        }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
    }
}
