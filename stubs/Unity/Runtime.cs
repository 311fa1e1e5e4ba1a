// Stands in for Unity's runtime services: Time, Input (set by the host), PlayerPrefs (in memory), Debug (to the console only when
// the environment variable UNITY_LOG=1), Screen, Application, Physics.gravity, KeyCode, ForceMode and the attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float dt;
        internal static int frames;
        internal static double timeD, unscaledTimeD;
        static float scale = 1f;

        public static float time => (float)timeD;
        public static float deltaTime => dt;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }

        internal static void Advance(float step)
        {
            frames++;
            dt = step * scale;
            timeD += dt;
            unscaledTimeD += step;
        }
        internal static void Reset()
        {
            timeD = unscaledTimeD = 0;
            dt = 0f; frames = 0; scale = 1f; fixedDeltaTime = 0.02f;
        }
    }

    public static class Input
    {
        static Vector3 mouse;
        static readonly bool[] buttons = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static readonly HashSet<string> vbuttons = new HashSet<string>(), vDown = new HashSet<string>(), vUp = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get => mouse; set => mouse = value; }
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetButtonDown(string buttonName) => vDown.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => vUp.Contains(buttonName);
        /// <summary>
        /// An axis never set gives 0 here, and the set value comes back unsmoothed; Unity throws an
        /// ArgumentException for an axis name not set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

        // Host: press/release; the Down/Up flags last until the end of the next frame.
        public static void SetMouseButton(int button, bool isDown)
        {
            if (buttons[button] == isDown) return;
            buttons[button] = isDown;
            if (isDown) down[button] = true; else up[button] = true;
        }
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown ? !keys.Add(key) : !keys.Remove(key)) return;
            if (isDown) keysDown.Add(key);
        }
        public static void SetButton(string name, bool isDown)
        {
            if (isDown ? !vbuttons.Add(name) : !vbuttons.Remove(name)) return;
            (isDown ? vDown : vUp).Add(name);
        }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) down[i] = up[i] = false;
            keysDown.Clear(); vDown.Clear(); vUp.Clear();
        }
        internal static void Reset()
        {
            EndFrame();
            for (int i = 0; i < 3; i++) buttons[i] = false;
            keys.Clear(); vbuttons.Clear(); axes.Clear(); mouse = Vector3.zero;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> data = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { data[key] = value; }
        public static void SetString(string key, string value) { data[key] = value ?? ""; }
        public static int GetInt(string key) => data.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => data.TryGetValue(key, out var v) && v is string s ? s : "";
        public static bool HasKey(string key) => data.ContainsKey(key);
        public static void DeleteKey(string key) { data.Remove(key); }
        public static void DeleteAll() { data.Clear(); }
        /// <summary>
        /// Does nothing here, and nothing outlives the process; Unity writes the preferences to
        /// disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        static bool On => Environment.GetEnvironmentVariable("UNITY_LOG") == "1";
        static void Write(string kind, object message) { if (On) Console.WriteLine(kind + (message ?? "Null")); }
        public static void Log(object message) => Write("", message);
        public static void LogError(object message) => Write("Error: ", message);
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values here; Unity gives the current window or screen size in pixels.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Application
    {
        public static void Quit() { }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    /// <summary>
    /// Only Space is defined here; Unity's KeyCode has a member for every key, Space among them
    /// with the same value.
    /// </summary>
    public enum KeyCode { Space = 32 }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    // AddComponent adds the required components first.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        /// <summary>
        /// Only the one-type constructor exists here, so m_Type1 and m_Type2 stay null; Unity also
        /// has two- and three-type constructors.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
