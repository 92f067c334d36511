// The host's part of the Unity stand-in: what the Unity editor and player do around the scripts.
// It registers scene builders and Resources prefabs, sets the data folders, the screen and the platform, presses keys,
// sends pointer-downs, and steps frames (Update, coroutines, LateUpdate, physics, end of frame, destroys,
// a pending scene load).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Func<GameObject>> prefabMakers = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        internal static readonly List<AsyncOperation> Pending = new List<AsyncOperation>();

        public static readonly List<string> LoadedLevels = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested { get; internal set; }
        public static bool Echo { get; set; } = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";

        static Host() { SetDataFolders(null, null); }

        // Clears every object, scene, prefab, log and the clock; PlayerPrefs move to a new empty folder unless one is given.
        public static void Reset(string persistentDataPath = null)
        {
            Engine.Reset();
            scenes.Clear(); prefabMakers.Clear(); prefabs.Clear(); Pending.Clear();
            LoadedLevels.Clear(); OpenedUrls.Clear(); Exceptions.Clear(); Debug.Logs.Clear(); AudioSource.Played.Clear();
            QuitRequested = false;
            Time.time = Time.unscaledTime = Time.timeSinceLevelLoad = 0; Time.timeScale = 1; Time.frameCount = 0;
            Application.loadedLevelName = "";
            Input.EndFrame();
            SetScreen(1280, 720, 96);
            SetPlatform(RuntimePlatform.LinuxPlayer);
            SetDataFolders(persistentDataPath ?? Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N")), null);
        }

        // persistentDataPath (PlayerPrefs live there) and dataPath; null keeps the default under the user's folder.
        public static void SetDataFolders(string persistentDataPath, string dataPath)
        {
            string home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
            Application.persistentDataPath = persistentDataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA") ?? home;
            Application.dataPath = dataPath ?? Path.Combine(Application.persistentDataPath, "Data");
            Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            PlayerPrefs.Reload();
        }

        public static void SetScreen(int width, int height, float dpi = 96, params Resolution[] resolutions)
        {
            Screen.width = width; Screen.height = height; Screen.dpi = dpi;
            Screen.resolutions = resolutions.Length > 0 ? resolutions : new[] { Screen.currentResolution };
        }

        // The device the game runs on, as Application.platform reports it.
        public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        internal static Action SceneBuilder(string name) { scenes.TryGetValue(name, out Action a); return a; }

        // A prefab under a Resources path, made once when first loaded; its objects are assets and never come alive.
        public static void RegisterPrefab(string path, Func<GameObject> make) { prefabMakers[path] = make; prefabs.Remove(path); }
        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject p)) return p;
            if (!prefabMakers.TryGetValue(path, out Func<GameObject> make)) return null;
            return prefabs[path] = Asset(make);
        }

        // Makes objects as assets (a prefab that a field refers to): they are never part of a scene.
        public static GameObject Asset(Func<GameObject> make)
        {
            Engine.buildingAsset++;
            try { return make(); }
            finally { Engine.buildingAsset--; }
        }

        // Builds objects as a scene holds them: Awake and OnEnable run once the build has set every field.
        public static void Build(Action build) { Engine.Build(build); }
        public static T Build<T>(Func<T> build) { T result = default(T); Engine.Build(() => result = build()); return result; }

        public static void LoadLevel(string name) { Application.LoadLevel(name); Step(0); }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void PointerDown(GameObject target)
        {
            var data = new PointerEventData(null);
            foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>().ToList())
                if (!(h is Behaviour b) || b.isActiveAndEnabled) h.OnPointerDown(data);
        }

        public static void Step(float deltaTime = 1f / 30f)
        {
            Input.BeginFrame();
            foreach (AsyncOperation op in Pending.ToList()) { op.Tick(); if (op.isDone) Pending.Remove(op); }
            Engine.Step(deltaTime);
        }

        // Steps frames for the given game time (unscaled) or until the condition holds; true when it held.
        public static bool Run(float seconds, Func<bool> until = null, float deltaTime = 1f / 30f)
        {
            for (float t = 0; t < seconds && !QuitRequested; t += deltaTime)
            {
                if (until != null && until()) return true;
                Step(deltaTime);
            }
            return until != null && until();
        }
    }
}
