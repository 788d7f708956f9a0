// Stand-in for Unity's engine (UnityEngine.SceneManagement): scenes by name; a load takes effect at the end
// of the frame. Written from the game's callers; scene contents are not read.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }

        public string name => sceneName;

        public override bool Equals(object o) => o is Scene s && s.sceneName == sceneName;
        public override int GetHashCode() => sceneName?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";

        /// <summary>Raised at the end of the frame in which a load was requested, once the new scene is active.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene(Engine.ActiveScene);

        /// <summary>At the end of the current frame (or of the next Host.Frame): destroys every root object not kept by
        /// DontDestroyOnLoad, makes the scene active and raises sceneLoaded.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);

        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene(name), LoadSceneMode.Single);
        internal static void ClearHandlers() => sceneLoaded = null;
    }
}
