// Stand-in for the Unity engine: PlayerPrefs kept in memory and written to a JSON file on Save.
// The file is $UNITY_PLAYERPREFS_PATH, else $HOME/.local/share/unity-stand-in/playerprefs.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get { if (values == null) Reload(); return values; }
        }

        internal static string FilePath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_PATH");
                if (!string.IsNullOrEmpty(p)) return p;
                var home = Environment.GetEnvironmentVariable("HOME");
                if (string.IsNullOrEmpty(home)) home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                return Path.Combine(home, ".local", "share", "unity-stand-in", "playerprefs.json");
            }
        }

        internal static void Reload()
        {
            values = new Dictionary<string, string>();
            var path = FilePath;
            try
            {
                if (File.Exists(path))
                    values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? values;
            }
            catch (Exception e) when (e is IOException || e is JsonException || e is UnauthorizedAccessException)
            {
                Debug.LogWarning($"PlayerPrefs: cannot read {path}: {e.Message}");
            }
        }

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static void DeleteAll() => Values.Clear();

        /// <summary>
        /// Values reach the file only through Save; Unity also writes prefs on its own when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            var path = FilePath;
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            var sorted = Values.OrderBy(kv => kv.Key, StringComparer.Ordinal).ToDictionary(kv => kv.Key, kv => kv.Value);
            File.WriteAllText(path, JsonSerializer.Serialize(sorted, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
