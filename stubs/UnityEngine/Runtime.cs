// Stand-in for the engine's runtime services: time, screen, PlayerPrefs kept in a file, scene loading
// and the application, the loading indicator, audio and the log. Sound is reported, not played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1f;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    // Kept in a file, one key and value a line, so that settings survive a restart of the program.
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key) { string v; return Values.TryGetValue(key, out v) ? v : ""; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value)); }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int loadedLevel;
        public static string loadedLevelName;

        // The scene loads at the start of the next frame.
        public static void LoadLevel(int index) { Engine.pending = index; }

        public static void LoadLevel(string name)
        {
            int index = Engine.scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.Log("Scene '" + name + "' couldn't be loaded");
            else LoadLevel(index);
        }

        public static void LoadLevelAsync(string levelName) { LoadLevel(levelName); }

        public static void Quit()
        {
            Debug.Report("Application.Quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url) { Debug.Report("Application.OpenURL: " + url); }
    }

    public enum AndroidActivityIndicatorStyle { Large = 0 }

    public static class Handheld
    {
        static AndroidActivityIndicatorStyle style;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Handheld.style = style; }
        public static void StartActivityIndicator() { Debug.Report("Handheld.StartActivityIndicator: " + style); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Report("AudioSource.PlayOneShot: " + clip); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Report("AudioSource.PlayClipAtPoint: " + clip + " at " + position); }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    // Writes to standard output; a message that the last frame already wrote is not written again.
    public static class Debug
    {
        // Every call that a stand-in reported, in order.
        public static readonly List<string> reports = new List<string>();
        static HashSet<string> lastFrame = new HashSet<string>(), thisFrame = new HashSet<string>();

        public static void Log(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (thisFrame.Add(text) && !lastFrame.Contains(text)) Console.WriteLine(text);
        }

        public static void Report(string call)
        {
            reports.Add(call);
            Log(call);
        }

        // Lines drawn in the editor's scene view: nothing to draw headless.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        internal static void EndFrame()
        {
            lastFrame = thisFrame;
            thisFrame = new HashSet<string>();
        }
    }
}
