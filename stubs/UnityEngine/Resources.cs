// Stand-in for Unity's engine (UnityEngine): Resources.Load over a Resources folder beside the game's assembly,
// and TextAsset; written from the game's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }

        public string text
        {
            get { using var r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true); return r.ReadToEnd(); }
        }
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly string[] extensions = { ".xml", ".txt", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml", ".yml" };
        static readonly Dictionary<string, TextAsset> loaded = new Dictionary<string, TextAsset>();

        /// <summary>Resources/&lt;path&gt;.xml (or .txt, .json, .bytes...) beside the assembly, as a TextAsset; null if missing.</summary>
        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (loaded.TryGetValue(path, out var cached) && cached) return cached;
            var root = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (var ext in extensions)
            {
                var file = Path.Combine(root, path + ext);
                if (File.Exists(file)) return loaded[path] = new TextAsset(File.ReadAllBytes(file), Path.GetFileName(path));
            }
            var exact = Path.Combine(root, path);
            if (File.Exists(exact)) return loaded[path] = new TextAsset(File.ReadAllBytes(exact), Path.GetFileNameWithoutExtension(path));
            return null;
        }

        internal static void Reset() => loaded.Clear();
    }
}
