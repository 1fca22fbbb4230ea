// Stand-in for Unity's platform services: PlayerPrefs (a JSON file on disk), Application, SystemInfo, Input
// (set each frame by the console start) and Resources (assets the start registered, text files, or blank placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using StandIn;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;

        /// <summary>GAME_DATA_DIR, else ./.gamedata; created when asked for. Stand-in: settable (tests).</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = dataPath;
                if (string.IsNullOrEmpty(path)) path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), ".gamedata");
                Directory.CreateDirectory(path);
                return path;
            }
            set => dataPath = value;
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Stand-in: set by Quit(); the console start ends when it sees it.</summary>
        public static bool QuitRequested { get; set; }
        public static void Quit() => QuitRequested = true;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        // read again whenever the data directory changes
        static Dictionary<string, string> Values
        {
            get
            {
                var path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    values = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : null;
                    values ??= new Dictionary<string, string>();
                    loadedFrom = path;
                }
                return values;
            }
        }

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        // every change is written at once, so a killed process keeps it
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
    }

    public static class SystemInfo
    {
        /// <summary>Made once per data directory and kept there.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "device-id.txt");
                if (File.Exists(path)) return File.ReadAllText(path).Trim();
                var id = Guid.NewGuid().ToString("N");
                File.WriteAllText(path, id);
                return id;
            }
        }
    }

    public enum KeyCode { A = 97, D = 100, W = 119 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        // a phone has no keyboard: the keys the game also reads are never down
        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        /// <summary>Stand-in: settable by the start; it stays where it was put.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Stand-in: the touches of the coming frame.</summary>
        public static void SetTouches(params Touch[] frameTouches) => touches = frameTouches ?? new Touch[0];
        /// <summary>Stand-in: the start calls it after each Engine.Step; touches last one frame.</summary>
        public static void EndFrame() => touches = new Touch[0];
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { this.bytes = bytes; }

        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public byte[] bytes { get; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();
        static readonly string[] textExtensions = { ".txt", ".json", ".csv", ".bytes" };

        /// <summary>Stand-in: where text assets are read from (a path "a/b" is the file Root/a/b.txt, .json, .csv or .bytes).</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Stand-in: the asset that Load returns for that path.</summary>
        public static void Register(string path, Object asset)
        {
            if (!assets.TryGetValue(path, out var list)) assets[path] = list = new List<Object>();
            list.Insert(0, asset);
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>A registered asset; else a text file for a TextAsset (null when there is none);
        /// else a blank asset of the type (a GameObject for Object), made once per path.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance;
            if (assets.TryGetValue(path, out var list))
            {
                var found = list.FirstOrDefault(a => a != null && type.IsInstanceOfType(a));
                if (found != null) return found;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                var file = textExtensions.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
                if (type == typeof(TextAsset)) return null;
            }
            var blank = Blank(type == typeof(Object) ? typeof(GameObject) : type, path.Split('/').Last());
            Register(path, blank);
            return blank;
        }

        /// <summary>A new, empty asset of that type and name (a GameObject is made a prefab).</summary>
        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject)) return Engine.MakeAsset(new GameObject(name));
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var ctor = type.GetConstructor(any, null, Type.EmptyTypes, null) ?? type.GetConstructors(any)[0];
            var args = ctor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null);
            var asset = (Object)ctor.Invoke(args.ToArray());
            asset.name = name;
            return asset;
        }
    }
}
