// Stand-in for the Unity engine (not Unity's code): time, input, log, prefs in memory, scene loading
// and the attributes the scripts carry. Input values and scene objects come from the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum KeyCode { None, F }

    /// <summary>Input as the host sets it: axes, mouse buttons and keys.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<int> buttons = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// An axis that was never set reads 0 in this stub, whereas Unity throws an
        /// ArgumentException for an axis missing from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static bool GetMouseButton(int button) { return buttons.Contains(button); }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void SetMouseButton(int button, bool down) { if (down) buttons.Add(button); else buttons.Remove(button); }
        public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }

        internal static void Reset()
        {
            axes.Clear();
            buttons.Clear();
            keys.Clear();
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        internal static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>PlayerPrefs in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
        /// <summary>
        /// The index looks up names in the order LoadSceneAsync first saw them, not Unity's build
        /// settings, and the load runs through the stub's deferred LoadSceneAsync, so nothing
        /// changes until SceneManager.Advance finishes it.
        /// </summary>
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadSceneAsync(SceneManagement.SceneManager.SceneName(index)); }
    }

    public static class Resources
    {
        /// <summary>
        /// Nothing is unloaded in this stub; the operation comes back already done with progress 1,
        /// while Unity's completes later.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1f, isDone = true }; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// LoadSceneAsync's progress rises over three frames, then the switch destroys what is not kept
    /// and raises sceneLoaded, where the host builds the scene's objects.
    /// </summary>
    public static class SceneManager
    {
        static readonly List<string> scenes = new List<string>();
        static Scene active;
        static AsyncOperation pending;
        static string pendingName;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = new AsyncOperation();
            pendingName = sceneName;
            // Any name is accepted and given the next index here, while Unity refuses a scene that
            // is not in the build settings.
            if (!scenes.Contains(sceneName)) scenes.Add(sceneName);
            return pending;
        }

        internal static string SceneName(int buildIndex) { return scenes[buildIndex]; }

        internal static void Advance()
        {
            if (pending == null) return;
            if (pending.progress < 0.9f)
            {
                pending.progress = Math.Min(0.9f, pending.progress + 0.3f);
                return;
            }
            AsyncOperation op = pending;
            pending = null;
            EngineHost.Unload();
            active = new Scene { name = pendingName, buildIndex = scenes.IndexOf(pendingName) };
            op.progress = 1f;
            op.isDone = true;
            if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            scenes.Clear();
            active = new Scene();
            pending = null;
            sceneLoaded = null;
        }
    }
}
