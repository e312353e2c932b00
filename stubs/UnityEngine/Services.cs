// Stand-in for the Unity engine's services (UnityEngine): Time, Input, Screen, Application, Debug,
// PlayerPrefs and the inspector attributes. The host program sets the input, the frame time and the
// screen; PlayerPrefs keeps its keys in memory and in a file that the host names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>The physics runs in steps of this length, however long the frames are.</summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Vector3 mousePosition => Vector3.zero;

        public static bool GetMouseButton(int button) => false;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>For the host: a finger held at a screen point until Release.</summary>
        public static void Hold(Vector2 screenPoint) => touches = new[] { new Touch { position = screenPoint } };

        public static void Release() => touches = new Touch[0];

        /// <summary>For the host: the key reads as pressed down during the next frame only.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void EndFrame() => keysDown.Clear();
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
    }

    public enum SystemLanguage { English, Italian, Unknown }

    public static class Application
    {
        /// <summary>For the host: set once a script has called Quit.</summary>
        public static bool quitRequested { get; set; }

        public static void Quit() => quitRequested = true;

        /// <summary>The language of the process's culture (LANG).</summary>
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "it" => SystemLanguage.Italian,
            "en" => SystemLanguage.English,
            _ => SystemLanguage.Unknown,
        };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        /// <summary>For the host: the file that Load reads and Save writes; none keeps the keys in memory only.</summary>
        public static string path;

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static string GetString(string key, string defaultValue = "") => strings.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => strings[key] = value;

        public static void DeleteAll()
        {
            ints.Clear();
            strings.Clear();
        }

        /// <summary>One key a line: its kind, its name and its value, split by tabs.</summary>
        public static void Save()
        {
            if (path == null) return;
            List<string> lines = new List<string>();
            foreach (var pair in ints) lines.Add("int\t" + pair.Key + "\t" + pair.Value);
            foreach (var pair in strings) lines.Add("string\t" + pair.Key + "\t" + pair.Value);
            File.WriteAllLines(path, lines);
        }

        public static void Load()
        {
            DeleteAll();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t', 3);
                if (parts[0] == "int") ints[parts[1]] = int.Parse(parts[2]);
                else strings[parts[1]] = parts[2];
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
