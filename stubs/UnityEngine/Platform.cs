// Stand-in for Unity's engine (not the real engine): Time, Input, PlayerPrefs, Application, Debug, SceneManagement.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Each Advance moves a fixed 1/60 s step, scaled by timeScale into deltaTime and time,
        /// unlike Unity, which measures real elapsed frame time; at timeScale 0.5, deltaTime is
        /// about 0.00833.
        /// </summary>
        internal const double Step = 1.0 / 60.0;
        internal static double scaledNow, unscaledNow;
        static float scale = 1f, dt = (float)Step;
        public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }
        public static float deltaTime { get { return dt; } }
        public static float unscaledDeltaTime { get { return (float)Step; } }
        public static float time { get { return (float)scaledNow; } }
        public static float unscaledTime { get { return (float)unscaledNow; } }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            dt = (float)(Step * scale);
            scaledNow += Step * scale;
            unscaledNow += Step;
        }
        internal static void Reset()
        {
            scale = 1f; dt = (float)Step; scaledNow = 0; unscaledNow = 0; frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class PlayerPrefs
    {
        sealed class Entry { public string type { get; set; } public string value { get; set; } }
        static Dictionary<string, Entry> data;

        static string FilePath()
        {
            var p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
            if (string.IsNullOrEmpty(p))
                p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "playerprefs");
            return p;
        }

        internal static void Reload() { data = null; }

        static Dictionary<string, Entry> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, Entry>();
                try
                {
                    var p = FilePath();
                    if (File.Exists(p)) data = JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(p)) ?? data;
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not read the file: " + e.Message); }
                return data;
            }
        }

        static void Write()
        {
            var p = FilePath();
            var dir = Path.GetDirectoryName(Path.GetFullPath(p));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            var tmp = p + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(tmp, p, true);
        }

        /// <summary>
        /// Every set writes the whole file at once, unlike Unity, which holds changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string key, string type, string value) { Data[key] = new Entry { type = type, value = value }; Write(); }
        static string Get(string key, string type) { return Data.TryGetValue(key, out var e) && e.type == type ? e.value : null; }

        public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { var v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { var v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Data.Remove(key)) Write(); }
        public static void DeleteAll() { Data.Clear(); Write(); }
        public static void Save() { if (Data != null) Write(); }
    }

    public enum SystemLanguage { English, Korean, Chinese, ChineseSimplified, ChineseTraditional, Russian, Unknown }
    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always LinuxPlayer in this stub, whatever the host.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "ru": return SystemLanguage.Russian;
                    case "zh":
                        var n = c.Name;
                        return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO")
                            ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    default: return SystemLanguage.English;
                }
            }
        }
        /// <summary>
        /// Only prints and sets StandIn.QuitRequested, where Unity would close the player.
        /// </summary>
        public static void Quit() { StandIn.Output.WriteLine("Application.Quit"); StandIn.QuitRequested = true; }
        /// <summary>
        /// Prints the link instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) { StandIn.Output.WriteLine("OpenURL: " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only so the namespace exists; the stand-in has one scene, rebuilt by StandIn.NewScene.</summary>
    public static class SceneManager
    {
        public static int sceneCount { get { return 1; } }
    }
}
