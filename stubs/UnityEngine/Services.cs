// Unity engine stand-in: Time, Input, Debug, PlayerPrefs (in memory), Application, Screen, Handheld,
// Resources (text assets from src/Assets/Resources; everything else is a blank placeholder), assets
// and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = time = realtimeSinceStartup = 0;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Moved, Ended }

    public struct Touch
    {
        public Vector2 deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape = 27, Home = 278 }

    /// <summary>What the host sets for the current frame; cleared after each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        private static bool mouseDown;
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly List<Touch> touchList = new List<Touch>();

        /// <summary>
        /// Only button 0 can be pressed here; Unity reports other mouse buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        // host side
        public static void PressMouse(Vector3 at) { mousePosition = at; mouseDown = true; }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void AddTouch(Touch t) { touchList.Add(t); }

        internal static void EndFrame()
        {
            mouseDown = false;
            keysDown.Clear();
            touchList.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log: " + message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    /// <summary>In memory for the life of the process; an absent key reads as 0, 0f or "".</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Nothing is written to disk, unlike Unity, which keeps prefs across runs.
        /// </summary>
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        /// <summary>Every key with its value, for the host's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All() { return values.OrderBy(p => p.Key, StringComparer.Ordinal).ToArray(); }
    }

    public enum RuntimePlatform { Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        /// <summary>
        /// Only prints; Unity closes the player.
        /// </summary>
        public static void Quit() { Console.WriteLine("application: Quit"); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720; in Unity these report the actual screen.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public enum FullScreenMovieControlMode { Hidden = 3 }

    public static class Handheld
    {
        /// <summary>The movie is missing art: it returns at once.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
        {
            // Unity plays the movie full screen before returning.
            Console.WriteLine("movie: " + path);
            return true;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        public Rect rect = new Rect(0, 0, 100, 100);
    }

    public static class Resources
    {
        private static string root;
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The folder that holds the game's Resources (the build copies src/Assets/Resources).</summary>
        private static string Root
        {
            get
            {
                if (root != null) return root;
                string dir = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
                if (!Directory.Exists(dir)) dir = FindUp(Directory.GetCurrentDirectory()) ?? dir;
                return root = dir;
            }
        }

        private static string FindUp(string start)
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "src", "Assets", "Resources");
                if (Directory.Exists(p)) return p;
            }
            return null;
        }

        internal static void ClearCache() { cache.Clear(); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset)) return LoadText(path);
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (!cache.TryGetValue("prefab:" + path, out Object p)) cache["prefab:" + path] = p = Engine.Placeholder(name, true);
                GameObject prefab = (GameObject)p;
                if (type == typeof(GameObject)) return prefab;
                return prefab.GetComponent(type);
            }
            // Other asset types, present or not, yield a blank cached instance (abstract types as
            // Texture2D), whereas Unity returns null for a missing asset.
            string key = type.FullName + ":" + path;
            if (!cache.TryGetValue(key, out Object o))
            {
                if (type.IsAbstract) type = typeof(Texture2D);
                o = (Object)Activator.CreateInstance(type);
                o.name = name;
                cache[key] = o;
            }
            return o;
        }

        private static TextAsset LoadText(string path)
        {
            foreach (string ext in new[] { "", ".xml", ".json", ".txt", ".bytes" })
            {
                string file = Path.Combine(Root, path + ext);
                if (File.Exists(file))
                    return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
            }
            return null;
        }

    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }}
