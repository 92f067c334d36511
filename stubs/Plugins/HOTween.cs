// Stand-in for HOTween (Holoville.HOTween): only what src/LifeController.cs calls. It tweens a float field or
// property by name, on the DOTween stand-in's driver.
using System;
using System.Collections.Generic;
using DG.Tweening;

namespace Holoville.HOTween
{
    public enum EaseType { EaseOutExpo }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, float>> props = new List<KeyValuePair<string, float>>();
        internal Func<float, float> ease;

        public TweenParms Prop(string propName, float endValue)
        {
            props.Add(new KeyValuePair<string, float>(propName, endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = t => 1 - MathF.Pow(2, -10 * t);
            return this;
        }
    }

    public static class HOTween
    {
        // A missing member makes the tween's first update throw, so it is killed with a warning.
        public static void To(object target, float duration, TweenParms parms)
        {
            foreach (var p in parms.props)
            {
                var f = target.GetType().GetField(p.Key);
                var pr = f == null ? target.GetType().GetProperty(p.Key) : null;
                var t = DOTween.To(() => Convert.ToSingle(f != null ? f.GetValue(target) : pr.GetValue(target)),
                    v => { if (f != null) f.SetValue(target, v); else pr.SetValue(target, v); }, p.Value, duration);
                t.id = DOTween.Foreign;
                t.target = target as UnityEngine.Object;
                if (parms.ease != null)
                    t.ease = parms.ease;
            }
        }
    }
}
