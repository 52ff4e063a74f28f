// Plain stand-in for the Unity engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, one "key\tvalue" a line, written on every Set.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = System.IO.File.Exists(File)
                        ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                return prefs;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return int.Parse(GetString(key, defaultValue.ToString())); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        /// <summary>
        /// Every Set writes the whole file at once, where Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Save() { System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "\t" + p.Value)); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only "UI" is known here; every other name gives -1, even "Default", which Unity maps to
        /// 0.
        /// </summary>
        public static int NameToLayer(string layerName) { return layerName == "UI" ? 5 : -1; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode[] down = new KeyCode[0];
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting and the process goes on, where a Unity player would shut down.
        /// </summary>
        public static void Quit() { if (quitting != null) quitting(); }
    }

    /// <summary>Assets come from Resources/ beside the assemblies: views and text as .txt, art as any placeholder file.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string assetName = Path.GetFileName(path);
            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(TextAsset))
            {
                if (!System.IO.File.Exists(file + ".txt")) return null;
                string text = System.IO.File.ReadAllText(file + ".txt");
                if (typeof(T) == typeof(TextAsset)) return new TextAsset { name = assetName, text = text } as T;
                return new GameObject(assetName, false, false) { view = text } as T;
            }
            string folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, assetName + ".*").Length == 0) return null;
            T asset = Activator.CreateInstance<T>();
            asset.name = assetName;
            return asset;
        }
    }

    public class TextAsset : Object { public string text; }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class RenderTexture : Object { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public GameObject[] GetRootGameObjects() { return GameObject.roots.ToArray(); }
    }

    public static class SceneManager
    {
        static string activeScene = "Main";

        /// <summary>
        /// Only records the name and logs it; no objects are unloaded or loaded, unlike Unity.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            activeScene = sceneName;
            Debug.Log("LoadScene " + sceneName);
        }

        public static Scene GetActiveScene() { return new Scene { name = activeScene }; }
    }
}
