// Stand-in for Unity's static services: Time, Input, Screen, SystemInfo, Debug, PlayerPrefs (a file under
// persistentDataPath), Application (scene loads, folders, OpenURL, Quit), Resources, AsyncOperation and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        internal static void Press(KeyCode k) { next.Add(k); }
        internal static void BeginFrame() { down.Clear(); down.UnionWith(next); next.Clear(); }
        internal static void EndFrame() { down.Clear(); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// A name that does not parse as a KeyCode member gives false here, unlike Unity, which
        /// throws for an unknown key name. Unity's own names, such as "up" for the arrow key, also
        /// fail to parse.
        /// </summary>
        public static bool GetKeyDown(string key) { return Enum.TryParse(key, true, out KeyCode k) && down.Contains(k); }
        /// <summary>
        /// This is true only in the frame that a press is delivered, the same as GetKeyDown, unlike
        /// Unity, where GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static float dpi { get; internal set; } = 96;
        public static bool fullScreen { get; set; }
        public static Resolution[] resolutions { get; internal set; } = new Resolution[0];
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public static class SystemInfo
    {
        // Stable on one machine: derived from the machine's and the user's names.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] h = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(h).ToLowerInvariant();
            }
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static readonly List<(LogType type, string message)> Logs = new List<(LogType, string)>();
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Logs.Add((type, text));
            if (Logs.Count > 10000) Logs.RemoveRange(0, 5000);
            if (Host.Echo) Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        /// <summary>
        /// The context object is ignored here. Unity uses it to link the message to an object.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception e) { Write(LogType.Exception, e); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string loadedFrom;
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null || loadedFrom != File)
                {
                    loadedFrom = File;
                    values = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }
        /// <summary>
        /// Every Set writes the whole file to disk at once, unlike Unity, which keeps changes in
        /// memory until Save or until the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
        }
        internal static void Reload() { values = null; }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get { return Host.LoadedLevels.Count; } }
        public static string persistentDataPath { get; internal set; }
        public static string dataPath { get; internal set; }
        public static string streamingAssetsPath { get; internal set; }
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get { return false; } }

        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation(name); }

        /// <summary>
        /// The URL is only recorded and logged. Nothing is opened, unlike Unity, which hands it to
        /// the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            foreach (GameObject go in Engine.Objects.ToList())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    if (b.awoken) Messages.Invoke(b, "OnApplicationQuit");
            Host.QuitRequested = true;
        }
    }

    // Loads its scene a frame after it is made (a frame later it is done).
    public class AsyncOperation : YieldInstruction
    {
        readonly int frame = Time.frameCount;
        readonly string level;
        bool loaded;
        internal AsyncOperation(string level) { this.level = level; Host.Pending.Add(this); }
        internal void Tick()
        {
            if (!loaded && Time.frameCount > frame) { loaded = true; Application.LoadLevel(level); }
        }
        public bool isDone { get { return loaded; } }
        /// <summary>
        /// Progress jumps from 0 to 1 here, unlike Unity, which reports intermediate values while
        /// the scene loads.
        /// </summary>
        public float progress { get { return loaded ? 1f : 0f; } }
        /// <summary>
        /// This value is ignored here and the scene loads regardless, unlike Unity, where false
        /// holds the load back with progress at 0.9.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class WWW : IDisposable
    {
        readonly Task<byte[]> task;
        public string url { get; }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://")) 
            {
                // The http_proxy setting is read at each request, as a device's network settings would be.
                string proxy = Environment.GetEnvironmentVariable("http_proxy");
                var handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new System.Net.WebProxy(proxy) };
                task = new HttpClient(handler).GetByteArrayAsync(url);
            }
            else
            {
                string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
                task = Task.Run(() => File.ReadAllBytes(path));
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return task.IsFaulted ? task.Exception.GetBaseException().Message : null; } }
        public byte[] bytes { get { return task.Status == TaskStatus.RanToCompletion ? task.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public void Dispose() { }
    }

    public static class Resources
    {
        static readonly string[] textTypes = { ".txt", ".json", ".xml", ".bytes", ".csv" };
        static readonly string[] soundTypes = { ".wav", ".ogg", ".mp3" };

        public static Object Load(string path)
        {
            GameObject prefab = Host.Prefab(path);
            if (prefab != null) return prefab;
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            string dir = Path.GetDirectoryName(path.Replace('\\', '/')) ?? "", file = Path.GetFileName(path);
            string folder = Directory.Exists(root) ? FindDirectory(root, dir) : null;
            if (folder == null) return null;
            string found = Directory.GetFiles(folder).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase));
            if (found == null) return null;
            string ext = Path.GetExtension(found).ToLowerInvariant();
            if (textTypes.Contains(ext)) return new TextAsset(File.ReadAllBytes(found)) { name = file };
            if (soundTypes.Contains(ext)) return AudioClip.FromFile(found, file);
            // Assets other than text and sound give null here, unlike Unity, which also loads
            // textures, materials and other asset types.
            return null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }

        static string FindDirectory(string root, string relative)
        {
            string current = root;
            foreach (string part in relative.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                current = Directory.GetDirectories(current).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (current == null) return null;
            }
            return current;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text)) { }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
    }
}
