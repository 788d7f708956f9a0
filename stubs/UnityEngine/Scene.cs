// Stand-in for Unity's engine (UnityEngine.SceneManagement): scenes by name; a load takes effect at the end
// of the frame. Written from the game's callers; scene contents are not read.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }

        public string name => sceneName;

        public GameObject[] GetRootGameObjects()
        {
            var l = new List<GameObject>();
            foreach (var g in Engine.Objects) if (g._transform._parent == null && g.sceneName == sceneName) l.Add(g);
            return l.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a.sceneName == b.sceneName;
        public static bool operator !=(Scene a, Scene b) => a.sceneName != b.sceneName;
        public override bool Equals(object o) => o is Scene s && s.sceneName == sceneName;
        public override int GetHashCode() => sceneName?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        static readonly List<string> seen = new List<string> { "Main" };

        /// <summary>Raised at the end of the frame in which a load was requested, once the new scene is active.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene(Engine.ActiveScene);

        /// <summary>At the end of the current frame (or of the next Host.Frame): destroys every root object not kept by
        /// DontDestroyOnLoad, makes the scene active and raises sceneLoaded.</summary>
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) { IndexOf(sceneName); Engine.RequestLoad(sceneName, mode); }

        internal static int IndexOf(string name)
        {
            int i = seen.IndexOf(name);
            if (i < 0) { seen.Add(name); i = seen.Count - 1; }
            return i;
        }
        internal static void RaiseLoaded(string name, LoadSceneMode mode) => sceneLoaded?.Invoke(new Scene(name), mode);
        internal static void ClearHandlers() => sceneLoaded = null;
    }
}
