// Stand-in for the Unity engine (UnityEngine): Debug (to standard output), Application, Screen,
// PlayerPrefs (a JSON file under persistentDataPath), Input (driven by the start through the
// stand-in-only Press/Hold/Release methods), KeyCode, SystemLanguage and Gizmos.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        static string Text(object m) => m?.ToString() ?? "Null";
        public static void Log(object message) => Console.WriteLine(Text(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e)
        {
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum SystemLanguage { English = 10, Korean = 23, Unknown = 43 }

    public static class Application
    {
        static string s_Made;
        // PERSISTENT_DATA_PATH, read each time, else persistent/ in the working folder; made if missing.
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                if (p != s_Made || !Directory.Exists(p)) { Directory.CreateDirectory(p); s_Made = p; }
                return p;
            }
        }
        // Data/ under persistentDataPath, so each data folder keeps its own game files.
        public static string dataPath
        {
            get { var p = Path.Combine(persistentDataPath, "Data"); Directory.CreateDirectory(p); return p; }
        }
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch { "ko" => SystemLanguage.Korean, "en" => SystemLanguage.English, _ => SystemLanguage.Unknown };
        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() => Engine.Quit();
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public static class PlayerPrefs
    {
        static string s_Folder;
        static Dictionary<string, int> s_Ints = new Dictionary<string, int>();
        static Dictionary<string, float> s_Floats = new Dictionary<string, float>();
        static Dictionary<string, string> s_Strings = new Dictionary<string, string>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        internal static void Reload() => s_Folder = null;
        static void Load()
        {
            var folder = Application.persistentDataPath;
            if (folder == s_Folder) return;
            s_Folder = folder;
            s_Ints = new Dictionary<string, int>(); s_Floats = new Dictionary<string, float>(); s_Strings = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(FilePath));
            var root = doc.RootElement;
            if (root.TryGetProperty("ints", out var i)) foreach (var p in i.EnumerateObject()) s_Ints[p.Name] = p.Value.GetInt32();
            if (root.TryGetProperty("floats", out var f)) foreach (var p in f.EnumerateObject()) s_Floats[p.Name] = p.Value.GetSingle();
            if (root.TryGetProperty("strings", out var s)) foreach (var p in s.EnumerateObject()) s_Strings[p.Name] = p.Value.GetString();
        }
        public static void Save()
        {
            Load();
            File.WriteAllText(FilePath, JsonSerializer.Serialize(new { ints = s_Ints, floats = s_Floats, strings = s_Strings }));
        }
        static void Remove(string key) { s_Ints.Remove(key); s_Floats.Remove(key); s_Strings.Remove(key); }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { Load(); return s_Ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) { Load(); return s_Floats.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { Load(); return s_Strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Load(); Remove(key); s_Ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Load(); Remove(key); s_Floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Load(); Remove(key); s_Strings[key] = value; Save(); }
        public static bool HasKey(string key) { Load(); return s_Ints.ContainsKey(key) || s_Floats.ContainsKey(key) || s_Strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Load(); Remove(key); Save(); }
        public static void DeleteAll() { Load(); s_Ints.Clear(); s_Floats.Clear(); s_Strings.Clear(); Save(); }
    }

    public static partial class Input
    {
        static HashSet<KeyCode> s_Prev = new HashSet<KeyCode>(), s_Now = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Once = new HashSet<KeyCode>();

        static float s_Scroll, s_NextScroll;
        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta => new Vector2(0, s_Scroll);
        // Axes: "Horizontal"/"Vertical" from the arrow and WASD keys, "Mouse ScrollWheel" 0.1 a notch.
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Dir(KeyCode.D, KeyCode.RightArrow) - Dir(KeyCode.A, KeyCode.LeftArrow),
            "Vertical" => Dir(KeyCode.W, KeyCode.UpArrow) - Dir(KeyCode.S, KeyCode.DownArrow),
            "Mouse ScrollWheel" => s_Scroll * 0.1f,
            _ => throw new ArgumentException("Input Axis " + axisName + " is not setup."),
        };
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        static float Dir(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1f : 0f;
        public static bool GetKey(KeyCode key) => s_Now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Now.Contains(key) && !s_Prev.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Prev.Contains(key) && !s_Now.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static bool anyKey => s_Now.Count > 0;
        public static bool anyKeyDown => s_Now.Any(k => !s_Prev.Contains(k));

        // Stand-in only: the start and the tests press keys for the frames that follow.
        public static void Press(KeyCode key) => s_Once.Add(key);
        public static void Hold(KeyCode key) => s_Held.Add(key);
        public static void Release(KeyCode key) { s_Held.Remove(key); s_Once.Remove(key); }
        public static void PressMouse(int button) => Press(KeyCode.Mouse0 + button);
        public static void HoldMouse(int button) => Hold(KeyCode.Mouse0 + button);
        public static void ReleaseMouse(int button) => Release(KeyCode.Mouse0 + button);
        public static void SetMousePosition(Vector3 p) => mousePosition = p;
        public static void SetScroll(float delta) => s_NextScroll = delta;

        internal static void NextFrame()
        {
            s_Prev = s_Now;
            s_Now = new HashSet<KeyCode>(s_Held.Concat(s_Once));
            s_Once.Clear();
            s_Scroll = s_NextScroll; s_NextScroll = 0;
        }
        internal static void Clear()
        {
            s_Prev.Clear(); s_Now.Clear(); s_Held.Clear(); s_Once.Clear();
            mousePosition = Vector3.zero; s_Scroll = s_NextScroll = 0;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
