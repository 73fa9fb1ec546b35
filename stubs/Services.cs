// Stand-in for the Unity engine's services: saved preferences, resources, the application, scenes,
// and the Google Play achievements behind Social (a sign-in service: it prints the report and
// answers success). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        // Host: names the file that Save writes, and reads the values saved in it.
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var part = line.Split('\t');
                values[part[0]] = part[1] == "int" ? int.Parse(part[2], CultureInfo.InvariantCulture) : (object)float.Parse(part[2], CultureInfo.InvariantCulture);
            }
        }

        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    // Loads the blank placeholders under src/Resources/ (copied beside the program), named after the path.
    public static class Resources
    {
        public static Object Load(string path) => Load(path, null);

        public static Object Load(string path, Type systemTypeInstance)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (found == null) return null;
            var type = systemTypeInstance ?? (found.EndsWith(".controller") ? typeof(RuntimeAnimatorController) : typeof(Sprite));
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileName(path);
            return asset;
        }

        public static void UnloadUnusedAssets() { }
    }

    public static class Application
    {
        public static int targetFrameRate;
        // Host: set by Quit; the host's loop ends.
        public static bool quitRequested;

        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void Quit() => quitRequested = true;
    }

    public static class Social
    {
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine(FormattableString.Invariant($"Social.ReportProgress {achievementID} {progress}"));
            callback(true);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static string active;
        // Host: the scene names in build order.
        public static string[] sceneNames = new string[0];
        // Raised after a load has destroyed the old scene; the host builds the new one here.
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = active };
        // The load happens at the end of the frame.
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneNames[sceneBuildIndex]);

        internal static void Loaded(string name)
        {
            active = name;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = null;
            sceneLoaded = null;
        }
    }
}
