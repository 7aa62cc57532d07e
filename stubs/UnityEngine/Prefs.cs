// Stand-in for the Unity engine (PlayerPrefs): not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>Key/value prefs in memory, written to &lt;persistentDataPath&gt;/PlayerPrefs.json on every change and on Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, object>();
                loadedFrom = path;
                if (File.Exists(path))
                {
                    try
                    {
                        foreach (KeyValuePair<string, JToken> p in JObject.Parse(File.ReadAllText(path)))
                        {
                            if (p.Value.Type == JTokenType.Integer) values[p.Key] = p.Value.Value<int>();
                            else if (p.Value.Type == JTokenType.Float) values[p.Key] = p.Value.Value<float>();
                            else values[p.Key] = p.Value.Value<string>();
                        }
                    }
                    catch (Exception e) { Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message); }
                }
                return values;
            }
        }

        /// <summary>Drops the in-memory copy; the next access reads the file again (used when the data path changes).</summary>
        internal static void Reload() { values = null; loadedFrom = null; }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        /// <summary>
        /// Each Set writes the whole file at once through Save, unlike Unity, which keeps changes
        /// in memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }

        public static void Save()
        {
            try { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented)); }
            catch (Exception e) { Debug.LogError("PlayerPrefs: cannot write " + FilePath + ": " + e.Message); }
        }
    }
}
