// Plain stand-in of the Unity engine (no renderer): time, logging, the device's input as the host
// sets it, PlayerPrefs kept in a file, Resources read from src/Resources, Application (scene loads,
// quit, bundle id, system language), WWW, audio and other state-keeping components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A settable field fixed at 0.02 seconds, while Unity's deltaTime is a read-only property
        /// measured each frame; any code may assign it here.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(Time.time.ToString("F2", CultureInfo.InvariantCulture).PadLeft(7) + "  " + message); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogException(Exception exception) { LogError(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }
    }

    /// <summary>
    /// Only Moved exists; Unity also has Began, Stationary, Ended and Canceled, so a touch here
    /// reads Moved even on its first frame.
    /// </summary>
    public enum TouchPhase { Moved }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch? touch;
        static bool down, up, held;

        public static Vector3 acceleration;
        public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
        /// <summary>
        /// The index is ignored, and with no touch Value throws InvalidOperationException, where
        /// Unity throws for an index out of bounds.
        /// </summary>
        public static Touch GetTouch(int index) { return touch.Value; }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        /// <summary>The host's device: an axis held at a value until changed.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>The host's device: a finger moving at the given screen pixels.</summary>
        public static void SetTouch(Vector2 position)
        {
            if (!held) down = true;
            held = true;
            touch = new Touch { position = position, phase = TouchPhase.Moved };
        }

        /// <summary>The host's device: the finger is lifted.</summary>
        public static void ReleaseTouch()
        {
            if (held) up = true;
            held = false;
            touch = null;
        }

        internal static void EndFrame() { down = up = false; }
        internal static void Clear() { axes.Clear(); touch = null; down = up = held = false; acceleration = Vector3.zero; }
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == Host.PrefsPath) return values;
                values = new Dictionary<string, string>();
                loadedFrom = Host.PrefsPath;
                if (File.Exists(loadedFrom))
                    foreach (string line in File.ReadAllLines(loadedFrom))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Writes the whole file on every set, whereas Unity writes to disk on quit or on Save.
            Save();
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> v in Values) lines.Add(v.Key + "\t" + v.Value);
            File.WriteAllLines(loadedFrom, lines);
        }

        internal static void Reload() { values = null; }

        public static int GetInt(string key, int defaultValue = 0) { string v; return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key, float defaultValue = 0f) { string v; return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue; }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue = "") { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        public override string ToString() { return content; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Host.ResourcesPath, path));
            if (!Directory.Exists(dir)) return null;
            // Any file of that name with any extension is read as text into a TextAsset, where
            // Unity returns the stored asset's own type, such as a texture.
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            return null;
        }
    }

    public enum SystemLanguage
    {
        English, Russian, Ukrainian, Unknown = 42
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
        {
            { "en", SystemLanguage.English }, { "ru", SystemLanguage.Russian }, { "uk", SystemLanguage.Ukrainian }
        };

        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static string bundleIdentifier;

        /// <summary>From the environment's locale (LC_ALL, LC_MESSAGES, LANG), else the culture; English when unset.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string locale = Environment.GetEnvironmentVariable("LC_ALL");
                if (string.IsNullOrEmpty(locale)) locale = Environment.GetEnvironmentVariable("LC_MESSAGES");
                if (string.IsNullOrEmpty(locale)) locale = Environment.GetEnvironmentVariable("LANG");
                if (string.IsNullOrEmpty(locale)) locale = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                string code = locale.Split('_', '.', '-')[0].ToLowerInvariant();
                SystemLanguage language;
                if (code == "c" || code == "posix" || code == "iv" || code.Length == 0) return SystemLanguage.English;
                return languages.TryGetValue(code, out language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void LoadLevel(string name) { Host.RequestLoad(name, null); }
        public static void LoadLevel(int index) { LoadLevel(Host.SceneName(index)); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            Host.RequestLoad(name, op);
            return op;
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Host.QuitRequested = true;
        }
    }

    /// <summary>Fetches the URL when made (over HTTP, as the device would); text is empty when it fails.</summary>
    public class WWW
    {
        static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public readonly string url;
        public string text { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            this.url = url;
            // Downloads synchronously in the constructor, so isDone is always true; Unity's WWW
            // fetches in the background, with isDone false until it finishes.
            try { text = client.GetStringAsync(url).GetAwaiter().GetResult(); }
            catch (Exception) { text = string.Empty; }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        bool muted;
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }

        public bool mute
        {
            get { return muted; }
            set
            {
                if (muted != value) Debug.Log("AudioSource " + gameObject.name + (value ? " muted" : " unmuted"));
                muted = value;
            }
        }

        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        /// <summary>
        /// Only sets the flag, which never goes back to false; Unity plays the clip and clears
        /// isPlaying when it ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Font : Object { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
