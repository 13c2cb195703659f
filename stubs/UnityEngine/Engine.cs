// Stand-in for the rest of the Unity engine that the scripts use: assets, rendering and sound
// components, input, time, the screen, logging, scene loading, resources and saved preferences.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object { public Material(string name) { this.name = name; } }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class GUISkin : Object { }

    public class Renderer : Component { public Material material; }

    public class Animator : Behaviour
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioSource : Behaviour { public float volume = 1; }

    public struct Touch { public Vector2 deltaPosition; }

    public static class Input
    {
        public static int touchCount => Host.touch.HasValue ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch { deltaPosition = Host.touch.Value };
        public static float GetAxis(string axis) => axis == "Mouse ScrollWheel" ? Host.scroll : 0;
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// This is fixed at 0.02 seconds per frame here, unlike Unity, where it is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Screen
    {
        /// <summary>
        /// Both sizes are fixed here, unlike Unity, which gives the actual screen or window size.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; }
        /// <summary>Carried out at the end of the frame.</summary>
        public static void LoadLevel(int index) => Host.pendingLevel = index;
        public static void LoadLevel(string name) => Host.pendingLevel = name;
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
        public static void UnloadUnusedAssets() { }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        /// <summary>
        /// This does nothing here, and values live only in memory, whereas Unity writes them to
        /// disk.
        /// </summary>
        public static void Save() { }
    }

    public static class SystemInfo
    {
        public static string deviceModel => "Host device";
        public static string deviceUniqueIdentifier => Host.deviceId;
        public static string operatingSystem => Environment.OSVersion.ToString();
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
