// Stands in for Unity's player services (UnityEngine: Time, Input, KeyCode, Touch, Screen, Application,
// PlayerPrefs kept in a file, QualitySettings, SystemInfo, WWW's URL escaping, Debug to standard error,
// GUI labels kept for `show`). Input sees only the host's `key` command; the screen is a fixed resolution.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static float s_deltaTime;
        internal static float s_time;
        internal static float s_levelLoadTime;
        internal static int s_frameCount;

        /// <summary>
        /// Both are fixed here. In Unity, maximumDeltaTime and fixedDeltaTime are settable
        /// properties.
        /// </summary>
        public const float maximumDeltaTime = 1f / 3f;
        public const float fixedDeltaTime = 0.02f;

        public static float deltaTime { get { return s_deltaTime; } }
        public static float time { get { return s_time; } }
        public static float timeSinceLevelLoad { get { return s_time - s_levelLoadTime; } }
        public static float realtimeSinceStartup { get { return EngineHost.RealTime; } }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get { return Vector2.zero; } }
        public Vector2 deltaPosition { get { return Vector2.zero; } }
        public TouchPhase phase { get { return TouchPhase.Began; } }
    }

    // A key given by the host's `key` command is down for one frame (GetKeyDown, GetKey) and up the next (GetKeyUp).
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_up = new HashSet<KeyCode>();

        internal static void Press(KeyCode key) { s_pending.Add(key); }

        internal static void BeginFrame()
        {
            HashSet<KeyCode> held = new HashSet<KeyCode>(s_pending);
            s_pending.Clear();
            s_up = new HashSet<KeyCode>(s_held);
            s_up.ExceptWith(held);
            s_held = held;
        }

        internal static void Reset()
        {
            s_pending.Clear();
            s_held.Clear();
            s_up.Clear();
        }

        public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
        /// <summary>
        /// Always 0 here. Unity reads the axis from the input settings and reports an error for a
        /// name that is not defined.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }
        // the pointer stays where the host's last click pressed it
        public static Vector3 mousePosition { get { return new Vector3(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y, 0f); } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        private static int s_width = 1024;
        private static int s_height = 768;

        public static int width { get { return s_width; } }
        public static int height { get { return s_height; } }
        public static bool fullScreen { get; set; }

        /// <summary>
        /// These two modes are fixed. Unity lists the modes the display supports.
        /// </summary>
        public static Resolution[] resolutions
        {
            get
            {
                Resolution small = new Resolution();
                small.width = 800;
                small.height = 600;
                Resolution r = new Resolution();
                r.width = 1024;
                r.height = 768;
                return new Resolution[] { small, r };
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_width = width;
            s_height = height;
            fullScreen = fullscreen;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        // At the end of the frame, the objects not kept by DontDestroyOnLoad go and the builder that the
        // game's start registered for that name runs; then the operation is done.
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return EngineHost.QueueLoad(levelName);
        }

        // The desktop player the game knows (never Android, so no Android plug-in is created).
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

        // A folder "PersistentData" beside the exe, created on first use.
        public static string persistentDataPath
        {
            get
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static int targetFrameRate { get; set; }

        /// <summary>
        /// This only logs the URL. Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            EngineHost.Quit();
        }
    }

    // Kept in PlayerPrefs.txt in Application.persistentDataPath, written at each change.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_prefs;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (s_prefs != null)
                    return s_prefs;
                s_prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3)
                            continue;
                        string key = Unescape(p[1]), val = Unescape(p[2]);
                        if (p[0] == "i")
                            s_prefs[key] = int.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
                        else if (p[0] == "f")
                            s_prefs[key] = float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
                        else
                            s_prefs[key] = val;
                    }
                return s_prefs;
            }
        }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        private static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> e in Prefs)
            {
                string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
                string val = e.Value is float ? ((float)e.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture)
                    : Convert.ToString(e.Value, System.Globalization.CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Prefs.Remove(key))
                Save();
        }

        public static int GetInt(string key) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static float GetFloat(string key) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
        public static string GetString(string key) { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }

        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Prefs[key] = value; Save(); }
        public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Save(); }
    }

    public static class QualitySettings
    {
        private static int s_level = 3;

        public static int GetQualityLevel() { return s_level; }
        public static void SetQualityLevel(int index) { s_level = index; }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public class WWW
    {
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }

        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace('+', ' ')); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
        /// <summary>
        /// These draw nothing here. In Unity they draw in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // The labels drawn by this frame's OnGUI calls, each with the object whose script drew it (shown by `show`).
    public static class GUI
    {
        internal static GameObject s_drawer;
        internal static readonly List<KeyValuePair<GameObject, string>> s_labels = new List<KeyValuePair<GameObject, string>>();

        public static Color color { get; set; }
        public static void Label(Rect position, string text) { s_labels.Add(new KeyValuePair<GameObject, string>(s_drawer, text)); }
    }
}
