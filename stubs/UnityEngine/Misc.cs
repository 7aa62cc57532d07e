// Stand-in for the Unity engine (Debug, Application, Screen, Input, SystemInfo, JsonUtility, Android bridge): not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>Logs to stderr, prefixed with the level.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("[Log] " + message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[Error] " + message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, LinuxPlayer = 13, Android = 11, IPhonePlayer = 8 }

    public static class Application
    {
        static string dataPath;

        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>Bundle id: env GAME_APP_ID, else a neutral default.</summary>
        public static string identifier { get { return Environment.GetEnvironmentVariable("GAME_APP_ID") ?? "com.example.client"; } }

        /// <summary>Env GAME_DATA_DIR, else &lt;base dir&gt;/PlayerData; SetDataPath overrides (tests).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    dataPath = string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "PlayerData") : env;
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
        }

        /// <summary>Points persistentDataPath (and so PlayerPrefs) somewhere else; prefs reload from there.</summary>
        public static void SetDataPath(string path) { dataPath = path; PlayerPrefs.Reload(); }

        /// <summary>The last URL passed to OpenURL (nothing is opened).</summary>
        public static string LastOpenedURL { get; private set; }

        /// <summary>Set by Quit; the player host decides when to stop.</summary>
        public static bool QuitRequested { get; private set; }

        public static void OpenURL(string url) { LastOpenedURL = url; Debug.Log("Application.OpenURL: " + url); }

        public static void Quit() { QuitRequested = true; PlayerPrefs.Save(); Debug.Log("Application.Quit"); }

        public static void ExternalCall(string functionName, params object[] args) { Debug.Log("Application.ExternalCall (no browser): " + functionName + " " + string.Join(" ", args)); }

        public static void ExternalEval(string script) { Debug.Log("Application.ExternalEval (no browser): " + script); }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { Return = 13, KeypadEnter = 271 }

    /// <summary>Keys pressed for one frame: PressKey (the player's `key` command) holds the key down until the end
    /// of the next frame and hands it to the selected control, as Unity's event system does.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static void PressKey(KeyCode key)
        {
            down.Add(key);
            UI.Selectable.PressKey(key);
        }

        internal static void EndFrame() { down.Clear(); }
    }

    public static class SystemInfo
    {
        /// <summary>Env GAME_DEVICE_ID, else a GUID made once and kept in PlayerPrefs.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
                if (!string.IsNullOrEmpty(env)) return env;
                string id = PlayerPrefs.GetString("__device_id", "");
                if (id.Length == 0)
                {
                    id = Guid.NewGuid().ToString("N");
                    PlayerPrefs.SetString("__device_id", id);
                    PlayerPrefs.Save();
                }
                return id;
            }
        }

        public static string deviceName { get { return Environment.GetEnvironmentVariable("GAME_DEVICE_NAME") ?? "Desktop"; } }
    }

    /// <summary>Unity's JsonUtility rules (public or [SerializeField] fields, no properties) on Newtonsoft.Json.</summary>
    public static class JsonUtility
    {
        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> list = new List<MemberInfo>();
                foreach (FieldInfo f in objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (FieldScan.IsSerialized(f)) list.Add(f);
                return list;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

        public static string ToJson(object obj) { return obj == null ? "" : JsonConvert.SerializeObject(obj, settings); }

        public static T FromJson<T>(string json) { return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json, settings); }
    }

    /// <summary>Android bridge: no Java VM here; calls do nothing and return defaults.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
        public void CallStatic(string methodName, params object[] args) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name) { return IntPtr.Zero; }
        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID) { return 0; }
    }
}
