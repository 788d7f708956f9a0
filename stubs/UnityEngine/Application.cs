// Stand-in for Unity's engine (UnityEngine): Application, written from the game's callers.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string persistent;

        /// <summary>Settable by the host or a test; by default a folder under the system temp dir, created on demand.</summary>
        public static string persistentDataPath
        {
            get
            {
                persistent ??= Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
                Directory.CreateDirectory(persistent);
                return persistent;
            }
            set => persistent = value;
        }

        /// <summary>Every address passed to OpenURL (cleared by Host.Reset).</summary>
        public static readonly List<string> openedUrls = new List<string>();

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("OpenURL: " + url);
        }
    }
}
