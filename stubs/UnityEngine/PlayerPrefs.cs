// Stand-in for the Unity engine (not to be had here): PlayerPrefs, kept in memory and written to
// PlayerPrefs.json under Application.persistentDataPath on Save, read back from there.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        static Dictionary<string, string> strings = new Dictionary<string, string>();
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        /// <summary>Reads the saved file again whenever persistentDataPath names another folder.</summary>
        static void Load()
        {
            if (loadedFrom == Application.persistentDataPath) return;
            loadedFrom = Application.persistentDataPath;
            ints = new Dictionary<string, int>();
            strings = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return;
            var saved = JsonSerializer.Deserialize<Saved>(File.ReadAllText(FilePath));
            ints = saved.ints;
            strings = saved.strings;
        }

        class Saved
        {
            public Dictionary<string, int> ints { get; set; }
            public Dictionary<string, string> strings { get; set; }
        }

        /// <summary>Drops what is in memory, so the next call reads the saved file: a new run.</summary>
        internal static void Forget() { loadedFrom = null; }

        public static bool HasKey(string key) { Load(); return ints.ContainsKey(key) || strings.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { Load(); return ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { Load(); return strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Load(); strings.Remove(key); ints[key] = value; }
        public static void SetString(string key, string value) { Load(); ints.Remove(key); strings[key] = value; }
        public static void DeleteKey(string key) { Load(); ints.Remove(key); strings.Remove(key); }

        public static void Save()
        {
            Load();
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(new Saved { ints = ints, strings = strings }));
        }

        /// <summary>Every key with its value, sorted by key: for the host to show.</summary>
        public static IEnumerable<string> Entries()
        {
            Load();
            return ints.Select(p => p.Key + "=" + p.Value).Concat(strings.Select(p => p.Key + "=\"" + p.Value + "\"")).OrderBy(s => s, System.StringComparer.Ordinal);
        }
    }
}
