// Stand-in for Unity's built-in components: audio (nothing is heard, the play state is kept), Animator with a
// RuntimeAnimatorController of the states a scene gives it, trigger colliders, a projectile-carrying
// ParticleSystem, Camera, renderers, lights and the rendering assets the scripts hold.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public int frequency { get; set; } = 44100;
        public int samples { get { return (int)(length * frequency); } }

        // A WAV file's length from its header; other files count as one second.
        internal static AudioClip FromFile(string path, string name)
        {
            var clip = new AudioClip { name = name };
            byte[] b = File.ReadAllBytes(path);
            if (b.Length > 44 && b[0] == 'R' && b[8] == 'W')
            {
                int byteRate = BitConverter.ToInt32(b, 28);
                clip.frequency = BitConverter.ToInt32(b, 24);
                clip.length = byteRate > 0 ? (b.Length - 44) / (float)byteRate : 0;
            }
            return clip;
        }
    }

    public sealed class AudioSource : Behaviour, IEngineUpdate
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        [NonSerialized] bool playing;
        [NonSerialized] float playedTime;
        public static readonly List<string> Played = new List<string>();

        public bool isPlaying { get { return playing; } }
        public float time { get { return playedTime; } set { playedTime = value; } }
        public void Play()
        {
            if (!playing && (clip == null || playedTime >= clip.length)) playedTime = 0;
            playing = true;
            Played.Add(clip != null ? clip.name : "");
        }
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) { Played.Add(c != null ? c.name : ""); }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; playedTime = 0; }
        void IEngineUpdate.EngineUpdate()
        {
            if (!playing || !enabled) return;
            // Playback time follows Time.deltaTime, which Engine.Step scales by Time.timeScale, so
            // at a time scale of 0 a sound never ends here; Unity plays audio in real time
            // whatever the time scale.
            playedTime += Time.deltaTime * pitch;
            if (clip != null && playedTime >= clip.length)
            {
                if (loop) playedTime -= clip.length; else playing = false;
            }
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Object.Destroy(go, clip != null ? clip.length : 0f);
        }
    }

    public sealed class AudioListener : Behaviour { }

    // The states a scene gives an animator: full name ("Layer1.idle"), tag, length, looping or the next state.
    public class RuntimeAnimatorController : Object
    {
        public class State
        {
            public string fullName, tag;
            public float length = 1f;
            public bool loop;
            public string next;
            public string shortName { get { return fullName.Substring(fullName.LastIndexOf('.') + 1); } }
        }
        public readonly List<State> states = new List<State>();
        public readonly Dictionary<string, string> triggers = new Dictionary<string, string>();

        public RuntimeAnimatorController AddState(string fullName, float length = 1f, bool loop = false, string next = null, string tag = "")
        {
            states.Add(new State { fullName = fullName, length = length, loop = loop, next = next, tag = tag });
            return this;
        }
        public RuntimeAnimatorController AddTrigger(string trigger, string state) { triggers[trigger] = state; return this; }

        internal State Find(string name)
        {
            return states.FirstOrDefault(s => s.fullName == name) ?? states.FirstOrDefault(s => s.shortName == name);
        }
        internal State Find(int hash)
        {
            return states.FirstOrDefault(s => Animator.StringToHash(s.fullName) == hash || Animator.StringToHash(s.shortName) == hash);
        }
    }

    public struct AnimatorStateInfo
    {
        internal RuntimeAnimatorController.State state;
        public float normalizedTime { get; internal set; }
        public float length { get { return state != null ? state.length : 0f; } }
        public bool loop { get { return state != null && state.loop; } }
        public int nameHash { get { return state != null ? Animator.StringToHash(state.fullName) : 0; } }
        public int fullPathHash { get { return nameHash; } }
        public int shortNameHash { get { return state != null ? Animator.StringToHash(state.shortName) : 0; } }
        public bool IsName(string name) { return state != null && (state.fullName == name || state.shortName == name); }
        public bool IsTag(string tag) { return state != null && state.tag == tag; }
    }

    public sealed class Animator : Behaviour, IEngineUpdate
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        [NonSerialized] RuntimeAnimatorController.State current;
        [NonSerialized] float stateTime;
        [NonSerialized] readonly HashSet<string> pendingTriggers = new HashSet<string>();
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        RuntimeAnimatorController.State Current
        {
            get
            {
                if (current == null && runtimeAnimatorController != null) current = runtimeAnimatorController.states.FirstOrDefault();
                return current;
            }
        }

        void Enter(RuntimeAnimatorController.State s, float normalizedTime)
        {
            if (s == null) { Debug.LogWarning("Animator.GotoState: State could not be found"); return; }
            current = s;
            stateTime = normalizedTime * s.length;
        }

        /// <summary>
        /// The layer argument is ignored, as one state machine stands for every layer, unlike
        /// Unity's state machine per layer.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Enter(runtimeAnimatorController?.Find(stateName), Math.Max(0, normalizedTime)); }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { Enter(runtimeAnimatorController?.Find(stateNameHash), Math.Max(0, normalizedTime)); }
        /// <summary>
        /// Cross-fades jump straight to the state and ignore transitionDuration; Unity blends the
        /// two states over that time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) { Play(stateName, layer, normalizedTime); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer = -1, float normalizedTime = 0f) { Play(stateNameHash, layer, normalizedTime); }
        public void SetTrigger(string name) { pendingTriggers.Add(name); }
        public void ResetTrigger(string name) { pendingTriggers.Remove(name); }
        /// <summary>
        /// Bool, integer and float parameters are only stored; no state change here reads them,
        /// while Unity's transitions can be conditioned on them.
        /// </summary>
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            RuntimeAnimatorController.State s = Current;
            return new AnimatorStateInfo { state = s, normalizedTime = s == null || s.length <= 0 ? 0 : stateTime / s.length };
        }

        void IEngineUpdate.EngineUpdate()
        {
            if (!enabled || Current == null) return;
            foreach (string t in pendingTriggers.ToList())
                if (runtimeAnimatorController.triggers.TryGetValue(t, out string target))
                {
                    pendingTriggers.Remove(t);
                    Enter(runtimeAnimatorController.Find(target), 0);
                }
            stateTime += Time.deltaTime * speed;
            if (!current.loop && current.next != null && stateTime >= current.length)
                Enter(runtimeAnimatorController.Find(current.next), (stateTime - current.length) / Math.Max(current.length, 1e-4f));
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal virtual Vector3 HalfExtents { get { return Vector3.zero; } }
        public Vector3 center;
        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 HalfExtents { get { Vector3 s = transform.lossyScale; return Vector3.one * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfExtents { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) / 2; } }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // A plain step: colliders overlap as boxes around their world centres; OnTriggerEnter goes to both objects.
        internal static void Step()
        {
            var all = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            touching.RemoveWhere(p => !all.Contains(p.Item1) || !all.Contains(p.Item2));
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // A pair where either collider is a trigger reports overlap with no Rigidbody
                    // needed; Unity sends trigger messages only when one of the two objects has a
                    // Rigidbody.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    Vector3 d = a.WorldCenter - b.WorldCenter, e = a.HalfExtents + b.HalfExtents;
                    bool overlap = Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
                    // Moving apart only clears the pair, so a later overlap enters again; no
                    // OnTriggerExit or OnTriggerStay is sent, where Unity sends both.
                    if (!overlap) { touching.Remove((a, b)); continue; }
                    if (!touching.Add((a, b))) continue;
                    Messages.Call(a.gameObject, "OnTriggerEnter", b);
                    if (!b.destroyed && !a.destroyed) Messages.Call(b.gameObject, "OnTriggerEnter", a);
                }
        }
    }

    // Carries what it emits: while playing, its object moves along its own forward at startSpeed.
    public sealed class ParticleSystem : Component, IEngineUpdate
    {
        public float startSpeed;
        public bool playOnAwake = true;
        [NonSerialized] bool stopped;
        public bool isPlaying { get { return playOnAwake && !stopped; } }
        public void Play() { playOnAwake = true; stopped = false; }
        public void Stop() { stopped = true; }
        void IEngineUpdate.EngineUpdate()
        {
            if (isPlaying && startSpeed != 0) transform.position += transform.forward * startSpeed * Time.deltaTime;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public Material() { }
        public Material(Material source) { mainTexture = source.mainTexture; color = source.color; name = source.name; }
    }

    // Drawn while enabled in an active object: becoming so or ceasing to be sends OnBecameVisible or OnBecameInvisible.
    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] bool shown;
        public bool isVisible { get { return shown; } }
        internal void CheckVisible()
        {
            // Visibility ignores cameras: an enabled renderer on an active object always counts as
            // visible, whereas Unity's isVisible and OnBecameVisible depend on some camera
            // rendering it.
            bool now = enabled && gameObject.activeInHierarchy;
            if (now == shown) return;
            shown = now;
            Messages.Call(gameObject, now ? "OnBecameVisible" : "OnBecameInvisible", null);
        }
        public Material material;
        /// <summary>
        /// material and sharedMaterial are the same object here, so changing one renderer's
        /// material changes every renderer sharing it; Unity's material getter first gives the
        /// renderer its own copy.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { material = value; } }
        /// <summary>
        /// Only one material is kept: the getter returns a one-element array and the setter keeps
        /// the first entry, where Unity keeps the whole array.
        /// </summary>
        public Material[] materials { get { return new[] { material }; } set { material = value.FirstOrDefault(); } }
    }
    public sealed class MeshRenderer : Renderer { }
    public sealed class SkinnedMeshRenderer : Renderer { }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public sealed class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}
