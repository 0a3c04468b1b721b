// Stand-in for the game engine's input, time, screen, application and saved-settings services,
// written for this project from what its scripts call. It is not the engine: the host (see Host)
// feeds input and steps time; settings are kept in a plain file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, LeftControl }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android, IPhonePlayer }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>Input as the host fed it this frame; positions have their origin at the bottom left.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), taps = new HashSet<KeyCode>();
        internal static readonly HashSet<int> buttons = new HashSet<int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Touch> touchList = new List<Touch>();
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetMouseButton(int button) => buttons.Contains(button);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];

        /// <summary>After a frame: key presses stop being new, began touches become stationary, ended ones go.</summary>
        internal static void EndFrame()
        {
            down.Clear();
            held.ExceptWith(taps);
            taps.Clear();
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
            {
                Touch t = touchList[i];
                if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved) { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; }
                touchList[i] = t;
            }
        }
        internal static void Reset()
        {
            held.Clear(); down.Clear(); taps.Clear(); buttons.Clear(); axes.Clear(); touchList.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class Application
    {
        /// <summary>Scene names in build order; the host may change them.</summary>
        public static readonly List<string> levels = new List<string> { "MainMenu", "scene1", "scene2", "scene3", "scene4" };
        public static string loadedLevelName { get; internal set; } = "MainMenu";
        public static int loadedLevel => levels.IndexOf(loadedLevelName);
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
        public static bool isPlaying => !Host.quit;
        internal static string pending;

        /// <summary>Loads the scene at the end of this frame; the caller's code after this still runs.</summary>
        public static void LoadLevel(string name) => pending = name;
        public static void LoadLevel(int index) => pending = index >= 0 && index < levels.Count ? levels[index] : "#" + index;
        /// <summary>Saves PlayerPrefs, as the engine does on quit, and records the quit.</summary>
        public static void Quit() { PlayerPrefs.Save(); Host.quit = true; }
        public static void OpenURL(string url) => Host.urls.Add(url);

        internal static void FinishLoad()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            Engine.DestroyAll();
            loadedLevelName = name;
            Host.loads.Add(name);
            if (Host.scenes.TryGetValue(name, out var build)) build();
        }
    }

    /// <summary>Saved settings by key, each an int or a string; Save writes them to a plain file.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        /// <summary>The file behind Save: PLAYERPREFS_PATH, or playerprefs.txt beside the build.</summary>
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");

        static Dictionary<string, object> Values => values ??= Read();

        static T Get<T>(string key, T fallback) => Values.TryGetValue(key, out var v) && v is T t ? t : fallback;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();

        /// <summary>Writes one line a key: its type letter, the key and the value (URL-escaped), separated by tabs.</summary>
        public static void Save()
        {
            var lines = Values.Select(p => (p.Value is int ? "i" : "s") + "\t" + Escape(p.Key) + "\t" +
                Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            File.WriteAllLines(path, lines);
        }

        static Dictionary<string, object> Read()
        {
            var read = new Dictionary<string, object>();
            if (!File.Exists(path)) return read;
            foreach (var line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), text = Unescape(parts[2]);
                read[key] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : (object)text;
            }
            return read;
        }
        static string Escape(string s) => Uri.EscapeDataString(s);
        static string Unescape(string s) => Uri.UnescapeDataString(s);

        /// <summary>Forgets what is in memory, so the next read comes from the file, as after a restart.</summary>
        internal static void Reload() => values = null;
    }
}
