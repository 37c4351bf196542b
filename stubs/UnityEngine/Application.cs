// Stand-in for Unity's Application, PlayerPrefs (kept in memory), Resources (read from the
// Resources folder beside the build), AsyncOperation and the asset types TextAsset, Sprite, Font.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string productName = "TrainGame";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath
        {
            // Unlike Unity's per-platform user-data folder, this is a PersistentData folder beside
            // the build, which is created on each read if it is missing.
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName; }
        }

        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>Swaps the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }

        /// <summary>Progress rises over a few frames, then the scene swaps.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            EngineHost.loading.Add(op);
            return op;
        }

        /// <summary>
        /// Both only log, where Unity would open the address in the system's handler and close the
        /// player.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
        internal void Finish() { progress = 1; isDone = true; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        /// <summary>Host-side: every stored pair, for printing.</summary>
        public static IEnumerable<KeyValuePair<string, object>> Entries { get { return values.OrderBy(p => p.Key); } }
    }

    public static class Resources
    {
        /// <summary>A TextAsset for a text file, a Sprite for an image; null where there is none.</summary>
        public static Object Load(string path)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            var ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".png" || ext == ".jpg") return new Sprite { name = path };
            return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }
    public class Font : Object { }
}
