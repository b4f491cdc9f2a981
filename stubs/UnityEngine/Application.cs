// Stand-in for the Unity engine: Application (level loads, log events), AsyncOperation, Debug,
// Time, Input and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static string loadedLevelName { get; internal set; } = "";

        // Takes effect at the end of the current frame.
        public static void LoadLevel(string name) => EngineHost.pendingLevel = name;

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { level = name };
            EngineHost.asyncOps.Add(op);
            return op;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(condition, stackTrace, type);
    }

    // progress rises over frames to 0.9 and holds there until allowSceneActivation is true.
    public class AsyncOperation : YieldInstruction
    {
        internal string level;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, Str(message));
        public static void LogWarning(object message) => Write(LogType.Warning, Str(message));
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, Str(message));
        public static void LogException(Exception exception) =>
            Write(LogType.Exception, $"{exception.GetType().FullName}: {exception.Message}", exception.StackTrace ?? "");

        static string Str(object message) => message is null ? "Null" : message.ToString();
        static string Format(string format, object[] args) => string.Format(CultureInfo.InvariantCulture, format, args);

        static void Write(LogType type, string message, string stackTrace = "")
        {
            switch (type)
            {
                case LogType.Log: Console.Out.WriteLine(message); break;
                case LogType.Warning: Console.Out.WriteLine("Warning: " + message); break;
                default: Console.Error.WriteLine(type + ": " + message + (stackTrace.Length > 0 ? "\n" + stackTrace : "")); break;
            }
            Application.RaiseLog(message, stackTrace, type);
        }
    }

    public static class Time
    {
        internal static double timeAcc;
        /// <summary>
        /// Each Step sets this once per frame, so FixedUpdate reads the same value as Update in
        /// this stub; in Unity, deltaTime read inside FixedUpdate gives the fixed timestep.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float time => (float)timeAcc;
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Only a few of Unity's key codes are defined in this stub, which has no letter, digit or
    /// function keys.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    // The host sets the pointer and presses/releases keys; key sets last one frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Keys here come only from the host's PressKey and ReleaseKey calls, not from a device as
        /// in Unity, and there is no query for a key held over several frames.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static void PressKey(KeyCode key) => down.Add(key);
        public static void ReleaseKey(KeyCode key) => up.Add(key);
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { EndFrame(); mousePosition = Vector3.zero; }
    }

    // Returns what the host registered under the path.
    public static class Resources
    {
        static Object Load(string path) =>
            EngineHost.resources.TryGetValue(path, out var o) && !(o is null) && !o.destroyed ? o : null;

        public static T Load<T>(string path) where T : Object
        {
            var o = Load(path);
            if (o is T t) return t;
            if (o is GameObject g && typeof(Component).IsAssignableFrom(typeof(T))) return g.GetComponent(typeof(T)) as T;
            if (o is Component c && typeof(T) == typeof(GameObject)) return c.go as T;
            return null;
        }
    }
}
