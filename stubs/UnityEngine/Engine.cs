// Stand-in for Unity's player loop: live objects, Awake/OnEnable/Start/Update/LateUpdate/OnDisable,
// coroutines, Invoke, destroys at the end of the frame and scene loads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A built-in component that the engine moves on each frame (animators, particles, sounds).
    internal interface IEngineUpdate { void EngineUpdate(); }

    internal static class Engine
    {
        internal enum Phase { Fixed, Update, EndOfFrame }
        internal class Invocation { public string method; public float at, repeat; }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static int buildingAsset, buildingScene;
        static readonly List<MonoBehaviour> awakePending = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> destroyPending = new List<(Object, float)>();
        internal static string pendingLevel;

        internal static void Register(GameObject go) { if (!go.isAsset) Objects.Add(go); }

        internal static void Report(Exception e)
        {
            Host.Exceptions.Add(e);
            Debug.LogError(e.ToString());
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour b) || c.gameObject.isAsset) return;
            if (buildingScene > 0) awakePending.Add(b);
            else if (c.gameObject.activeInHierarchy) Wake(b);
        }

        // Awake, then OnEnable, as a component comes alive in an active object.
        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || b.go.destroyed || !b.go.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Invoke(b, "Awake");
            }
            if (b.enabled && !b.enableCalled && b.go.activeInHierarchy)
            {
                b.enableCalled = true;
                Messages.Invoke(b, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            Messages.Invoke(b, "OnDisable");
        }

        // Runs a build (a scene or a test's objects): Awake and OnEnable wait until every field is set.
        internal static void Build(Action build)
        {
            buildingScene++;
            try { build(); }
            finally { buildingScene--; }
            if (buildingScene == 0)
            {
                var list = awakePending.ToList();
                awakePending.Clear();
                foreach (MonoBehaviour b in list) Wake(b);
            }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset) return;
            var behaviours = go.GetComponentsInChildren<MonoBehaviour>(true)
                .Where(b => b.go.activeInHierarchy == nowActive).ToList();
            foreach (MonoBehaviour b in behaviours)
            {
                if (buildingScene > 0 && !b.awoken) continue;
                if (nowActive) Wake(b);
                else
                {
                    Disable(b);
                    foreach (Coroutine c in b.coroutines.ToList()) c.Stop();
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour b, bool enabled)
        {
            if (!b.awoken || !b.go.activeInHierarchy) return;
            if (enabled) Wake(b); else Disable(b);
        }

        internal static void ScheduleDestroy(Object obj, float t) { destroyPending.Add((obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.Where(c => !(c is Transform)).ToList()) DestroyNow(c);
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                Objects.Remove(go);
                go.destroyed = go.transform.destroyed = true;
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.go.activeInHierarchy && b.awoken) Disable(b);
                    foreach (Coroutine co in b.coroutines.ToList()) co.Stop();
                    b.invokes.Clear();
                    if (b.awoken) Messages.Invoke(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()
                .Where(b => !b.destroyed && b.awoken && b.go.activeInHierarchy);
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour b in Live()) if (b.enabled && b.started) Messages.Invoke(b, name);
        }

        static void RunCoroutines(Phase phase)
        {
            foreach (MonoBehaviour b in Live().ToList())
                foreach (Coroutine c in b.coroutines.ToList())
                    if (!c.done && c.Ready(phase)) c.Advance();
        }

        internal static void Step(float dt)
        {
            Time.unscaledDeltaTime = dt;
            // Unity caps Time.deltaTime at Time.maximumDeltaTime; here it is dt times
            // Time.timeScale with no cap.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.frameCount++;

            foreach (MonoBehaviour b in Live())
                if (b.enabled && !b.started)
                {
                    b.started = true;
                    Messages.Invoke(b, "Start");
                }
            // FixedUpdate runs exactly once per Step whatever dt is; Unity runs it zero or more
            // times per frame at its fixed timestep.
            Message("FixedUpdate");
            Physics.Step();
            RunCoroutines(Phase.Fixed);
            Message("Update");
            foreach (MonoBehaviour b in Live().ToList())
                foreach (Invocation i in b.invokes.ToList())
                    if (Time.time >= i.at && b.invokes.Contains(i))
                    {
                        if (i.repeat > 0) i.at += i.repeat; else b.invokes.Remove(i);
                        Messages.Invoke(b, i.method);
                    }
            RunCoroutines(Phase.Update);
            foreach (IEngineUpdate u in Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<IEngineUpdate>()).ToList())
                u.EngineUpdate();
            Message("LateUpdate");
            foreach (Renderer r in Objects.SelectMany(g => g.components.OfType<Renderer>()).ToList()) r.CheckVisible();
            RunCoroutines(Phase.EndOfFrame);

            foreach (var d in destroyPending.ToList())
                if (Time.time >= d.at) { destroyPending.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
            if (pendingLevel != null) LoadNow();
        }

        static void LoadNow()
        {
            string level = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in Objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(go);
            destroyPending.RemoveAll(d => d.obj == null);
            Application.loadedLevelName = level;
            Time.timeSinceLevelLoad = 0;
            Host.LoadedLevels.Add(level);
            Action builder = Host.SceneBuilder(level);
            if (builder != null) Build(builder);
            // Only objects kept with keepOnLoad receive OnLevelWasLoaded here; in Unity the new
            // scene's scripts receive it too.
            foreach (GameObject go in Objects.Where(g => g.keepOnLoad).ToList())
                Messages.Call(go, "OnLevelWasLoaded", Application.loadedLevel);
        }

        internal static void Reset()
        {
            foreach (GameObject go in Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            Objects.Clear();
            awakePending.Clear();
            destroyPending.Clear();
            pendingLevel = null;
            buildingAsset = buildingScene = 0;
        }
    }
}
