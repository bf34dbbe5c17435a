// Stand-in for Unity's Application, Time, Input, PlayerPrefs, Debug, WWW, GUI and the coroutine
// yield instructions. Input is set by the start program (the stand-in's own SetAxis and
// SetMouse* members); PlayerPrefs are kept in a file in the working directory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isWebPlayer { get { return false; } }
        public static int loadedLevel { get { return 0; } }

        // The frame loop ends after the current frame; OnApplicationQuit is then sent.
        public static void Quit() { EngineLoop.QuitRequested = true; }

        public static void OpenURL(string url) { Debug.Log("[OpenURL] " + url); }

        public static void LoadLevel(int index) { Debug.LogWarning("LoadLevel(" + index + "): the stand-in holds one scene only"); }
    }

    public static class Time
    {
        public const float Step = 1 / 60f;

        /// <summary>
        /// Always one sixtieth of a second in this stub, as is fixedDeltaTime, where Unity reports
        /// the measured length of the last frame; so time grows by exactly Step each frame.
        /// </summary>
        public static float deltaTime { get { return Step; } }
        public static float fixedDeltaTime { get { return Step; } }
        public static float time { get; internal set; }
        /// <summary>
        /// Gives the game clock in this stub, unlike Unity, whose realtimeSinceStartup is real
        /// elapsed time that timeScale does not slow.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        private static readonly string[] AxisNames = { "Horizontal", "Vertical", "Action", "Cancel", "Shrink", "Slow", "Bomb" };
        private static readonly Dictionary<string, float> Axes = AxisNames.ToDictionary(n => n, n => 0f);
        private static readonly bool[] Buttons = new bool[3];
        private static readonly bool[] ButtonsLastFrame = new bool[3];

        public static Vector3 mousePosition { get; private set; }

        public static IEnumerable<string> axisNames { get { return AxisNames; } }

        public static float GetAxisRaw(string axisName)
        {
            float value;
            if (!Axes.TryGetValue(axisName, out value)) throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            return value;
        }

        /// <summary>
        /// Unity moves GetAxis towards the raw key value over a few frames; this stub returns the
        /// raw value at once.
        /// </summary>
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

        public static bool GetMouseButton(int button) { return Buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return Buttons[button] && !ButtonsLastFrame[button]; }
        public static bool GetMouseButtonUp(int button) { return !Buttons[button] && ButtonsLastFrame[button]; }

        // Stand-in members: the start program plays the keyboard and the mouse through them.
        public static void SetAxis(string axisName, float value)
        {
            GetAxisRaw(axisName);
            Axes[axisName] = Mathf.Clamp(value, -1, 1);
        }

        public static void SetMousePosition(float x, float y) { mousePosition = new Vector3(x, y, 0); }

        public static void SetMouseButton(int button, bool down) { Buttons[button] = down; }

        internal static void EndFrame() { Array.Copy(Buttons, ButtonsLastFrame, Buttons.Length); }
    }

    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FileName))
                {
                    foreach (var line in File.ReadAllLines(FileName))
                    {
                        var i = line.IndexOf('=');
                        if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string s;
            int i;
            return Values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
            Save();
        }

        public static void Save() { File.WriteAllLines(FileName, Values.Select(kv => kv.Key + "=" + kv.Value)); }
    }

    public static class Debug
    {
        // Where the log goes; the start program may point it elsewhere.
        public static TextWriter Out = Console.Out;

        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }

        private static void Write(string kind, object message)
        {
            Out.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }
    }

    public static class WWW
    {
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and takes no typing in this stub, only cutting text to maxLength, where
        /// Unity shows an editable field and returns what the player typed.
        /// </summary>
        public static string TextField(Rect position, string text, int maxLength)
        {
            return text != null && text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }
}
