// Stand-in for Unity's application services: scene loading, quitting, the system language, the
// network state, PlayerPrefs kept in a file, and the Android bridge of a stand-in phone.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English = 10,
        Spanish = 34
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Host.pendingScene = name;

        public static void Quit() => Host.QuitRequested = true;

        /// <summary>
        /// Only Spanish or English can come back, taken from the process UI culture, while Unity
        /// reports the device's language from its full list.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English;

        /// <summary>
        /// The network always reads as reachable through a local network, while Unity reports the
        /// device's actual state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>Typed keys as Unity keeps them: an int and a string under one key don't mix.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        internal static void Open(string file)
        {
            path = file;
            values = file != null && File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                : new Dictionary<string, string>();
        }

        static string Get(string key, char type) =>
            values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;

        static void Set(string key, char type, string value)
        {
            values[key] = type + ":" + value;
            // Every Set writes the whole file at once, whereas Unity saves PlayerPrefs to disk
            // only on PlayerPrefs.Save or when the application quits.
            if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) =>
            Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));

        public static string GetString(string key, string defaultValue) => Get(key, 's') ?? defaultValue;

        public static void SetString(string key, string value) => Set(key, 's', value);
    }

    /// <summary>A Java object of the stand-in phone: it keeps the calls made on it.</summary>
    public class AndroidJavaObject
    {
        readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

        public AndroidJavaObject(string className, params object[] args) { }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(string)) return (T)(object)fieldName;
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            return this is T self ? self : default;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            if (methodName == "startActivity" && args.Length > 0 && args[0] is AndroidJavaObject intent)
                Host.Write("startActivity: " + string.Join(" | ",
                    intent.calls.Select(c => c.method + " " + string.Join(" = ", c.args))).Replace("\n", "\\n"));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
    }
}
