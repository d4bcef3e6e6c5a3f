// Stand-in for the Unity engine's services: Time, Screen, PlayerPrefs, Application, Input, Debug,
// Resources and Handheld. What a device or the OS would do is one line of the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SystemLanguage { English }
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum KeyCode { Space, UpArrow, DownArrow, RightArrow, LeftArrow, Z }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public int tapCount;
        public TouchPhase phase;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1;
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is a fixed 1280 by 720 until SetResolution is called, unlike Unity, which
        /// reports the real screen or window size.
        /// </summary>
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are stored, and only in memory for the process, unlike Unity's PlayerPrefs,
        /// which also store floats and strings and persist them between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// This is always English, unlike Unity, which reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        /// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes.</summary>
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        /// <summary>
        /// The URL is only logged, where Unity would open it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    /// <summary>Keys, touches and the mouse, as the host sets them before a frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> before = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly bool[] mouseButtons = new bool[3];
        static readonly bool[] mouseBefore = new bool[3];
        public static Vector3 mousePosition;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else held.Remove(key);
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButton(int button) { return mouseButtons[button]; }
        internal static bool MouseReleased(int button) { return mouseBefore[button] && !mouseButtons[button]; }

        internal static void BeginFrame()
        {
            pressed.Clear();
            pressed.UnionWith(held.Except(before));
        }

        internal static void EndFrame()
        {
            before.Clear();
            before.UnionWith(held);
            Array.Copy(mouseButtons, mouseBefore, 3);
        }

        internal static void Clear()
        {
            held.Clear();
            before.Clear();
            pressed.Clear();
            touches.Clear();
            Array.Clear(mouseButtons, 0, 3);
            Array.Clear(mouseBefore, 0, 3);
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>Writes each line to the console (while echo is on) and keeps it for the host.</summary>
    public static class Debug
    {
        public static readonly List<string> lines = new List<string>();
        public static bool echo = true;

        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            lines.Add(line);
            if (echo) Console.WriteLine(line);
        }

        public static void LogError(object message) { Log("Error: " + message); }
    }

    /// <summary>
    /// Each call only logs a line, where Unity vibrates the device or plays the movie.
    /// </summary>
    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }

        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie " + path + " " + controlMode);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>
    /// Reads the Resources folder beside the build. Paths are matched without their extension and without
    /// heeding case: a .png is a Texture2D (or a Sprite when asked for one), any other file a TextAsset.
    /// </summary>
    public static class Resources
    {
        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, null); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static Object Load(string path, Type type)
        {
            if (!Directory.Exists(Folder)) return null;
            string file = Directory.EnumerateFiles(Folder, "*", SearchOption.AllDirectories).FirstOrDefault(f =>
                string.Equals(Path.ChangeExtension(Path.GetRelativePath(Folder, f), null).Replace('\\', '/'), path, StringComparison.OrdinalIgnoreCase));
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            if (!file.EndsWith(".png", StringComparison.OrdinalIgnoreCase)) return new TextAsset { name = name, text = File.ReadAllText(file) };
            Texture2D texture = new Texture2D(0, 0) { name = name };
            texture.LoadImage(File.ReadAllBytes(file));
            if (type == typeof(Sprite)) return new Sprite { name = name, texture = texture };
            return texture;
        }
    }
}
