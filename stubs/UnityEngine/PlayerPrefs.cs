// Stand-in for Unity's PlayerPrefs (UnityEngine): key/value settings kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine {
    public static class PlayerPrefs {
        /// <summary>Environment variable naming the file; default &lt;persistentDataPath&gt;/playerprefs.txt.</summary>
        public const string PATH_ENV = "CASUALPOKER_PLAYERPREFS";

        /// <summary>The file's content: one map per value kind, as Unity keeps int, float and string apart.</summary>
        private sealed class Store {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static readonly object s_lock = new object();
        private static Store s_store;

        /// <summary>
        /// Unity keeps PlayerPrefs in a store that depends on the platform, such as the registry on
        /// Windows; this stub uses a JSON file chosen by PATH_ENV.
        /// </summary>
        internal static string filePath {
            get {
                var path = Environment.GetEnvironmentVariable(PATH_ENV);
                return string.IsNullOrEmpty(path) ? Path.Combine(Application.persistentDataPath, "playerprefs.txt") : path;
            }
        }

        private static Store Data {
            get {
                if (s_store == null) {
                    var path = filePath;
                    s_store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) : null;
                    if (s_store == null) { s_store = new Store(); }
                }
                return s_store;
            }
        }

        public static void SetInt(string key, int value) {
            lock (s_lock) { Remove(key); Data.ints[key] = value; }
        }

        public static void SetString(string key, string value) {
            lock (s_lock) { Remove(key); Data.strings[key] = value ?? string.Empty; }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue) {
            lock (s_lock) {
                int v;
                return Data.ints.TryGetValue(key, out v) ? v : defaultValue;
            }
        }

        public static string GetString(string key) { return GetString(key, string.Empty); }

        public static string GetString(string key, string defaultValue) {
            lock (s_lock) {
                string v;
                return Data.strings.TryGetValue(key, out v) ? v : defaultValue;
            }
        }

        public static bool HasKey(string key) {
            lock (s_lock) {
                var d = Data;
                return d.ints.ContainsKey(key) || d.floats.ContainsKey(key) || d.strings.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key) {
            lock (s_lock) { Remove(key); }
        }

        /// <summary>Writes every value to the file.</summary>
        public static void Save() {
            lock (s_lock) {
                var path = filePath;
                var dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir)) { Directory.CreateDirectory(dir); }
                File.WriteAllText(path, JsonConvert.SerializeObject(Data, Formatting.Indented));
            }
        }

        /// <summary>Drops the values in memory; the next call reads the file again (EngineHost.Reset).</summary>
        internal static void Reload() {
            lock (s_lock) { s_store = null; }
        }

        private static void Remove(string key) {
            var d = Data;
            d.ints.Remove(key);
            d.floats.Remove(key);
            d.strings.Remove(key);
        }
    }
}
