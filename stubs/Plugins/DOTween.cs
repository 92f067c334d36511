// Stand-in for DOTween (DG.Tweening, by Demigiant): only what the scripts in src/ call. Tweens run on a
// hidden DontDestroyOnLoad driver in scaled time; HOTween.cs and iTween.cs reuse this driver.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T value);
    public delegate void TweenCallback();

    public enum Ease { Linear, InSine, OutSine, InOutSine, InOutQuad, OutCubic, OutBack, InOutBack, OutBounce, OutElastic }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal object id;
        internal UnityEngine.Object target;
        internal TweenCallback onComplete;
        internal Func<float, float> ease = p => p * (2 - p);
        internal LoopType loopType;
        internal int loops = 1;
        internal float dur, start, elapsed, last = -1;
        internal bool dead;

        internal float Full { get { return loops < 0 ? float.PositiveInfinity : dur * loops; } }

        // Plays one loop up to local time p (0..dur).
        internal abstract void Run(float p);

        // Goes to time t of the whole timeline, loops included.
        internal void Goto(float t)
        {
            last = t;
            int n = dur > 0 ? (int)(t / dur) : 0;
            float p = t - n * dur;
            if (loops > 0 && t >= Full)
            {
                n = loops - 1;
                p = dur;
            }
            Run(loopType == LoopType.Yoyo && n % 2 == 1 ? dur - p : p);
        }

        internal void Tick(float dt)
        {
            var c = target as Component;
            if ((object)target != null && (target == null || (object)c != null && c.gameObject == null))
            {
                dead = true;
                return;
            }
            elapsed += dt;
            if (loops < 0 && dur > 0)
                elapsed %= 2 * dur;
            bool done = elapsed >= Full - 1e-4f;
            Goto(done ? Full : elapsed);
            if (done)
            {
                dead = true;
                if (onComplete != null)
                    onComplete();
            }
        }
    }

    public sealed class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> apply;
        bool begun;

        internal override void Run(float p)
        {
            if (!begun)
            {
                begun = true;
                begin();
            }
            apply(p >= dur ? 1 : p <= 0 ? 0 : ease(p / dur));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> kids = new List<Tween>();
        float at;

        public Sequence Append(Tween t)
        {
            DOTween.all.Remove(t);
            t.start = dur;
            dur += t.Full;
            kids.Add(t);
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            foreach (var k in kids)
                k.start += interval;
            dur += interval;
            return this;
        }

        internal override void Run(float t)
        {
            // Going backwards (Yoyo, or a new loop) rewinds later tweens first, so the earliest one writes last.
            bool back = t < at;
            at = t;
            for (int n = kids.Count, i = 0; i < n; i++)
            {
                var k = kids[back ? n - 1 - i : i];
                float lt = Math.Clamp(t - k.start, 0, k.Full);
                if (lt != k.last && (k.last >= 0 || t >= k.start))
                    k.Goto(lt);
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> all = new List<Tween>();
        // Id of HOTween and iTween tweens, which DOTween.Kill leaves alone.
        internal static readonly object Foreign = new object();
        static Driver driver;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, a => endValue, duration, (a, b, e) => a + (b - a) * e);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make(getter, setter, a => endValue, duration, Vector2.LerpUnclamped);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, a => endValue, duration, Vector3.LerpUnclamped);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(getter, setter, a => endValue, duration, Color.LerpUnclamped);
        }

        // Tweens the euler angles, each axis the short way round.
        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            Func<float, float, float> turn = (a, b) => ((b - a) % 360 + 540) % 360 - 180;
            return Make<Vector3>(() => getter().eulerAngles, v => setter(Quaternion.Euler(v)),
                a => a + new Vector3(turn(a.x, endValue.x), turn(a.y, endValue.y), turn(a.z, endValue.z)), duration, Vector3.LerpUnclamped);
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Make(getter, setter, a => new Color(a.r, a.g, a.b, endValue), duration, Color.LerpUnclamped);
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // Kills the tweens with this id, or every tween when no id is given; OnComplete is not called.
        public static void Kill(object id = null)
        {
            // This stub matches only a tween's id. DOTween's Kill also accepts a target and kills
            // the tweens on it, which this stub never does.
            foreach (var t in all)
                if (t.id != Foreign && (id == null || Equals(id, t.id)))
                    t.dead = true;
        }

        // The start value is read, and the end value worked out from it, when the tween starts.
        static Tweener Make<T>(DOGetter<T> g, DOSetter<T> s, Func<T, T> end, float d, Func<T, T, float, T> lerp)
        {
            T a = default(T), b = a;
            return Add(new Tweener { dur = d, begin = () => b = end(a = g()), apply = e => s(e == 0 ? a : e == 1 ? b : lerp(a, b, e)) });
        }

        static T Add<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                // No driver, or Host.Reset destroyed it: tweens left from before are dropped.
                all.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<Driver>();
            }
            all.Add(t);
            return t;
        }

        class Driver : MonoBehaviour
        {
            void Update()
            {
                foreach (var t in all.ToArray())
                {
                    try
                    {
                        if (!t.dead)
                            t.Tick(Time.deltaTime);
                    }
                    catch (Exception e)
                    {
                        t.dead = true;
                        Debug.LogWarning("DOTween: tween killed, its target or callback threw: " + e.Message);
                    }
                }
                all.RemoveAll(t => t.dead);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = p => Curve(ease, p);
            return t;
        }

        // loops -1 loops for ever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        // Robert Penner's easing curves, t in 0..1.
        static float Curve(Ease e, float t)
        {
            const float c1 = 1.70158f, c2 = c1 * 1.525f, pi = MathF.PI;
            switch (e)
            {
                case Ease.InSine: return 1 - MathF.Cos(t * pi / 2);
                case Ease.OutSine: return MathF.Sin(t * pi / 2);
                case Ease.InOutSine: return (1 - MathF.Cos(t * pi)) / 2;
                case Ease.InOutQuad: return t < .5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.OutCubic: t = 1 - t; return 1 - t * t * t;
                case Ease.OutBack: t -= 1; return 1 + t * t * ((c1 + 1) * t + c1);
                case Ease.InOutBack:
                    t *= 2;
                    if (t < 1)
                        return t * t * ((c2 + 1) * t - c2) / 2;
                    t -= 2;
                    return (t * t * ((c2 + 1) * t + c2) + 2) / 2;
                case Ease.OutBounce:
                    const float n = 7.5625f, d = 2.75f;
                    if (t < 1 / d)
                        return n * t * t;
                    if (t < 2 / d)
                        return n * (t -= 1.5f / d) * t + .75f;
                    if (t < 2.5f / d)
                        return n * (t -= 2.25f / d) * t + .9375f;
                    return n * (t -= 2.625f / d) * t + .984375f;
                case Ease.OutElastic: return MathF.Pow(2, -10 * t) * MathF.Sin((10 * t - .75f) * 2 * pi / 3) + 1;
                default: return t;
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return On(g, DOTween.ToAlpha(() => g.color, c => g.color = c, endValue, duration));
        }

        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        {
            return On(g, DOTween.To(() => g.color, c => g.color = c, endValue, duration));
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return On(t, DOTween.To(() => t.localScale, v => t.localScale = v, endValue, duration));
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return On(t, DOTween.To(() => t.position, v => t.position = v, endValue, duration));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return On(t, DOTween.To(() => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), endValue, duration));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return On(t, DOTween.To(() => t.localPosition, v => t.localPosition = v, endValue, duration));
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return On(t, DOTween.To(() => t.rotation, q => t.rotation = q, endValue, duration));
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
        {
            return On(t, DOTween.To(() => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration));
        }

        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength)
        {
            // DOTween's shake moves in random directions, shaped by its vibrato and randomness
            // settings. This stub uses fixed sine waves of about 60 radians per second on x, with
            // x 1.3 and x 1.7 on the other axes, so every shake with the same duration and
            // strength follows the same path.
            return Wave(t, duration, () => t.localPosition, v => t.localPosition = v, p =>
            {
                float k = p * duration * 60;
                return Vector3.Scale(strength, new Vector3(Mathf.Sin(k), Mathf.Sin(k * 1.3f + 1), Mathf.Sin(k * 1.7f + 2)));
            });
        }

        /// <summary>
        /// This stub's punch is a sine of vibrato half-waves whose negative swings are scaled by
        /// elasticity, not DOTween's own punch shape.
        /// </summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return Wave(t, duration, () => t.localScale, v => t.localScale = v, p =>
            {
                float s = Mathf.Sin(p * vibrato * Mathf.PI);
                return punch * (s < 0 ? s * elasticity : s);
            });
        }

        // Offsets the start value by f(p), fading out linearly so it ends back on the start value.
        static Tweener Wave(Transform t, float duration, DOGetter<Vector3> g, DOSetter<Vector3> s, Func<float, Vector3> f)
        {
            Vector3 o = default(Vector3);
            return On(t, DOTween.To(() => { o = g(); return 0f; }, p => s(o + f(p) * (1 - p)), 1, duration).SetEase(Ease.Linear));
        }

        // The tween dies quietly once its target is destroyed.
        static Tweener On(UnityEngine.Object target, Tweener t)
        {
            t.target = target;
            return t;
        }
    }
}
