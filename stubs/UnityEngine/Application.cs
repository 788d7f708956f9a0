// Stand-in for Unity's engine (UnityEngine): Application, written from the game's callers.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }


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

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying => true;

        /// <summary>Every address passed to OpenURL (cleared by Host.Reset).</summary>
        public static readonly List<string> openedUrls = new List<string>();

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit() => Host.Quit();
    }
}
