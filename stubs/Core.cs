// Stand-in for the Unity engine (UnityEngine): time, saved preferences, key input, the application,
// coroutine waits, quality and screen settings, animation curves, immediate-mode GUI buttons and the
// inspector attributes. The engine loop in Engine.cs drives them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory for this run only, unlike Unity, which saves preferences between runs.
        /// </summary>
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        /// <summary>
        /// A key name that Unity doesn't know gives false from GetKeyDown in this stub, whereas
        /// Unity throws an ArgumentException.
        /// </summary>
        internal static HashSet<string> down = new HashSet<string>(), next = new HashSet<string>();

        /// <summary>
        /// True during the one frame after the host pressed the key.
        /// </summary>
        public static bool GetKeyDown(string name) => down.Contains(name.ToLowerInvariant());
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString());
    }

    public enum SystemLanguage { English, Portuguese, Unknown }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>
        /// Follows the LANG environment variable, as a phone's language setting.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("en") ? SystemLanguage.English : lang.StartsWith("pt") ? SystemLanguage.Portuguese : SystemLanguage.Unknown;
            }
        }

        public static void Quit() => Engine.Quit?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal int resumeFrame;
        internal float resumeTime;
        internal bool done;
    }

    /// <summary>
    /// progress climbs to 0.9 over frames and stays there while allowSceneActivation is false.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int scene, steps;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : Math.Min(steps, 9) / 10f;
    }

    public static class QualitySettings
    {
        static readonly string[] levels = { "Low", "Medium", "High", "Ultra" };
        internal static int level;

        /// <summary>
        /// A fixed list of four levels, where Unity returns the project's own quality levels.
        /// </summary>
        public static string[] names => (string[])levels.Clone();
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Math.Clamp(index, 0, levels.Length - 1);
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static bool fullScreen { get; internal set; }

        /// <summary>
        /// Three fixed sizes, rather than the display's supported resolutions as in Unity.
        /// </summary>
        public static Resolution[] resolutions => new[] { (1280, 720), (1920, 1080), (2560, 1440) }
            .Select(r => new Resolution { width = r.Item1, height = r.Item2 }).ToArray();

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    /// <summary>
    /// A curve through two keys, straight between them and flat outside.
    /// </summary>
    public class AnimationCurve
    {
        float startTime, startValue, endTime, endValue;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve { startTime = timeStart, startValue = valueStart, endTime = timeEnd, endValue = valueEnd };

        public float Evaluate(float time) => Mathf.Lerp(startValue, endValue, (time - startTime) / (endTime - startTime));
    }

    public class GUIStyle
    {
        public static GUIStyle none => new GUIStyle();
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        internal static int clicked = -1, buttons;

        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();

        /// <summary>
        /// True for the button that the host clicked, counted in the order of this OnGUI pass.
        /// </summary>
        public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) => buttons++ == clicked;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is discarded, so adding a component that carries this attribute adds
        /// no other component, unlike Unity's AddComponent.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
