// Replacement for the DOTween tweening plug-in (DG.Tweening): the moves, scales and colour fades
// that the game's scripts start really run over game time, advanced each frame by a hidden object
// that survives scene loads; a finished tween sets its end value exactly, then calls OnComplete.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear is defined here, and SetEase ignores its argument, so every tween moves at a
    /// constant rate; in DOTween, Ease has many curves, the one asked for is applied, and the
    /// default is OutQuad.
    /// </summary>
    public enum Ease { Linear }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback on_complete;

        public Tween OnComplete(TweenCallback action) { on_complete = action; return this; }

        // Every tween here is linear.
        public Tween SetEase(Ease ease) { return this; }

        // Advances the tween; true once it has ended.
        internal bool advance(float dt)
        {
            elapsed += dt;
            bool done = elapsed >= duration - 0.0001f;
            apply(done ? 1 : elapsed / duration);
            return done;
        }
    }

    public class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        readonly List<Tween> tweens = new List<Tween>();

        internal static Tween start(UnityEngine.Object target, float duration, Action<float> apply)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            Tween t = new Tween { target = target, duration = duration, apply = apply };
            runner.tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.target == null) { tweens.Remove(t); continue; }
                if (!t.advance(Time.deltaTime)) continue;
                tweens.Remove(t);
                if (t.on_complete != null) t.on_complete();
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 lerp(Vector3 a, Vector3 b, float k) { return a + (b - a) * k; }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return TweenRunner.start(target, duration, k => target.position = lerp(from, endValue, k));
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localPosition;
            return TweenRunner.start(target, duration, k => target.localPosition = lerp(from, endValue, k));
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return TweenRunner.start(target, duration, k => target.localScale = lerp(from, endValue, k));
        }

        public static Tween DOColor(this Image target, Color endValue, float duration)
        {
            Color from = target.color;
            return TweenRunner.start(target, duration, k => target.color = new Color(
                from.r + (endValue.r - from.r) * k, from.g + (endValue.g - from.g) * k,
                from.b + (endValue.b - from.b) * k, from.a + (endValue.a - from.a) * k));
        }
    }
}
