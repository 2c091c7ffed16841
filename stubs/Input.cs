// Stand-in for Unity's Input (driven by the host), KeyCode, Time, Debug, PlayerPrefs (kept in memory
// for the run), Application (no browser; Quit ends the host) and Resources (what the host registers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Delete, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        static bool mouseDown;
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.ContainsKey(key);
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow)
            : axisName == "Vertical" ? Axis(KeyCode.UpArrow, KeyCode.DownArrow) : 0;
        static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);

        /// <summary>The host presses the left button at a screen point for the next frame.</summary>
        public static void Tap(float x, float y)
        {
            mouseDown = true;
            mousePosition = new Vector3(x, y, 0);
        }
        /// <summary>The host presses a key: down for the next frame, held for that many frames.</summary>
        public static void Press(KeyCode key, int frames)
        {
            down.Add(key);
            held[key] = frames;
        }
        internal static void EndFrame()
        {
            mouseDown = false;
            down.Clear();
            foreach (KeyCode key in held.Keys.ToList())
                if (--held[key] <= 0) held.Remove(key);
        }
        internal static void Reset()
        {
            EndFrame();
            held.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static string GetString(string key) => prefs.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends after that frame.</summary>
        public static bool quitRequested;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => quitRequested = true;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> items = new Dictionary<string, Object>();
        public static T Load<T>(string path) where T : Object => items.TryGetValue(path, out Object o) ? o as T : null;
        /// <summary>The host registers an asset under a path.</summary>
        public static void Add(string path, Object asset) => items[path] = asset;
    }
}
