// Stand-in for UnityEngine's PlayerPrefs (engine stand-in, not the real engine).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // playerprefs.json under persistentDataPath, written on every change.
    public class PlayerPrefs
    {
        /// <summary>
        /// Only ints and strings are kept, and the stub has no float values, HasKey, DeleteKey or
        /// DeleteAll, all of which Unity's PlayerPrefs offers.
        /// </summary>
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store s_Store;
        private static string s_LoadedFile;

        private static Store Current
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (s_Store == null || file != s_LoadedFile)
                {
                    s_LoadedFile = file;
                    s_Store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
                }
                return s_Store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Current.ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Current.strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Store store = Current;
            RemoveKey(store, key);
            store.ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Store store = Current;
            RemoveKey(store, key);
            store.strings[key] = value ?? "";
            Save();
        }

        public static void Save()
        {
            Store store = Current;
            File.WriteAllText(s_LoadedFile, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
        }

        private static void RemoveKey(Store store, string key)
        {
            store.ints.Remove(key);
            store.strings.Remove(key);
        }

        internal static void DropCache()
        {
            s_Store = null;
            s_LoadedFile = null;
        }
    }
}
