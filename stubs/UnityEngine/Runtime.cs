// A plain stand-in for Unity: input, saved preferences, quality levels, the application, the screen,
// time and the log, each as the host sets it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Input, preferences, quality, application, screen, time and log state that the host sets and
    /// reads; TouchPhase has only Began and Ended, unlike Unity, which also has Moved, Stationary
    /// and Canceled.
    /// </summary>
    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // Set by the host for each frame.
        public static Touch[] touches = new Touch[0];
        public static bool mouseDown, mouseHeld, mouseUp;
        public static Vector3 mousePosition;

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 can read as held here, unlike Unity, which also reports buttons 1 and
            // 2.
            return button == 0 && mouseHeld;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }
    }

    /// <summary>
    /// Every value is written through to a plain text file, one "key=value" a line, read at first use.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = "playerprefs.txt";
        static Dictionary<string, string> prefs;

        /// <summary>
        /// Set by the host; the values are read from the new file at the next use.
        /// </summary>
        public static string path
        {
            get { return file; }
            set { file = value; prefs = null; }
        }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, string>();
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int i = line.IndexOf('=');
                            if (i > 0)
                                prefs[line.Substring(0, i)] = line.Substring(i + 1);
                        }
                    }
                }
                return prefs;
            }
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            Prefs.TryGetValue(key, out string text);
            int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static float GetFloat(string key)
        {
            float value;
            Prefs.TryGetValue(key, out string text);
            float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pref in Prefs)
                lines.Add(pref.Key + "=" + pref.Value);
            // The whole file is rewritten on every set, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            File.WriteAllLines(file, lines);
        }
    }

    /// <summary>
    /// Six levels, 0 to 5.
    /// </summary>
    public static class QualitySettings
    {
        internal static int level = 3;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = index;
        }

        public static void IncreaseLevel()
        {
            level = Math.Min(level + 1, 5);
        }

        public static void DecreaseLevel()
        {
            level = Math.Max(level - 1, 0);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// Set by Quit; the host ends after this frame.
        /// </summary>
        public static bool quitCalled;

        public static void Quit()
        {
            // Only sets a flag, whereas Unity closes the player.
            quitCalled = true;
        }
    }

    public static class Screen
    {
        // Set by the host.
        public static int width, height;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
