// Stand-in for Unity's Application (UnityEngine): level loading through host-registered scene builders, paths, language.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> levels = new List<string>();

        public static string loadedLevelName { get; private set; } = "";
        public static int loadedLevel { get { return levels.IndexOf(loadedLevelName); } }

        // Host/tests: the builder creates the scene's objects when the level is loaded.
        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
            Level(name);
        }

        public static void LoadLevel(string name) { PlayerLoop.RequestLoad(Level(name), false); }
        public static void LoadLevelAdditive(string name) { PlayerLoop.RequestLoad(Level(name), true); }

        static string Level(string name)
        {
            if (!levels.Contains(name)) levels.Add(name);
            return name;
        }

        internal static void SetLoaded(string name) { loadedLevelName = name; }
        internal static Action SceneBuilder(string name) { return scenes.TryGetValue(name, out Action a) ? a : null; }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                // Unity on Linux uses a folder under ~/.config/unity3d, while here the path comes
                // from GAME_DATA or a fixed folder and is created on every read.
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "unity3d", "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("it", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Italian : SystemLanguage.English;
            }
        }

        /// <summary>
        /// This only logs the URL, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL(" + url + ")"); }

        internal static void ResetState()
        {
            scenes.Clear();
            levels.Clear();
            loadedLevelName = "";
        }
    }
}
