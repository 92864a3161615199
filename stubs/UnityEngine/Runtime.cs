// Stand-in for the Unity engine (not rebuilt here): time, input, PlayerPrefs kept in memory, and
// scene loading and quitting, both carried out by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    // Set by the host between frames; a press or release is seen in its own frame only.
    public static class Input
    {
        static bool held;
        static bool pressedNow, releasedNow;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && pressedNow;
        public static bool GetMouseButtonUp(int button) => button == 0 && releasedNow;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void SetPointer(Vector3 position, bool pressed)
        {
            mousePosition = position;
            pressedNow |= pressed && !held;
            releasedNow |= !pressed && held;
            held = pressed;
        }

        internal static void EndFrame()
        {
            pressedNow = releasedNow = false;
            keys.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            held = false;
            mousePosition = new Vector3();
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds int values only, kept in memory for the process and never written to disk, unlike
        /// Unity's PlayerPrefs.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        /// <summary>
        /// Always English here, whatever the system's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        public static void LoadLevel(string name) => Host.sceneToLoad = name;
        public static void Quit() => Host.quitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Host.sceneToLoad = Host.buildList[sceneBuildIndex];
    }
}
