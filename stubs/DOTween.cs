// Small working replacement for DOTween (DG.Tweening): not DOTween's code. Real tweens over time, of
// the kinds the scripts use, advanced every frame by Time.deltaTime from a component of their own in
// the scene. Each takes its start value at its first update; OnComplete runs once, at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InExpo, InCubic, OutQuad }

    public delegate void TweenCallback();

    public class Tween
    {
        internal Component target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool paused, killed;
        internal TweenCallback onComplete;
        internal Func<Action<float>> begin;
        Action<float> apply;

        internal void Step()
        {
            if (paused || killed) return;
            apply ??= begin();
            elapsed += Time.deltaTime;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(ease switch {
                Ease.Linear => t,
                Ease.InExpo => t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1)),
                Ease.InCubic => t * t * t,
                _ => t * (2 - t)
            });
            if (t < 1) return;
            killed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { }
    public class Sequence : Tween { }

    /// <summary>Runs the tweens; a tween whose target was destroyed is dropped.</summary>
    class DOTweenComponent : MonoBehaviour
    {
        internal static DOTweenComponent runner;
        internal static readonly List<Tween> tweens = new List<Tween>();

        void Awake() => DontDestroyOnLoad(gameObject);

        void Update()
        {
            tweens.RemoveAll(t => t.killed || !t.target);
            foreach (var t in tweens.ToArray()) t.Step();
        }
    }

    public static class TweenExtensions
    {
        static Tweener To(Component target, float duration, Func<Action<float>> begin)
        {
            if (!DOTweenComponent.runner)
                DOTweenComponent.runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            var tween = new Tweener { target = target, duration = duration, begin = begin };
            DOTweenComponent.tweens.Add(tween);
            return tween;
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            To(target, duration, () => {
                float a = target.color.a;
                return k => { var c = target.color; c.a = a + (endValue - a) * k; target.color = c; };
            });

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => {
                var p = target.position;
                return k => target.position = p + (endValue - p) * k;
            });

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            To(target, duration, () => {
                float x = target.position.x;
                return k => target.position = new Vector3(x + (endValue - x) * k, target.position.y, target.position.z);
            });

        /// <summary>Turns the shortest way to the end angle.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            To(target, duration, () => {
                float z = target.localEulerAngles.z, d = ((endValue.z - z) % 360 + 540) % 360 - 180;
                return k => target.localEulerAngles = new Vector3(0, 0, z + d * k);
            });

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            To(target, duration, () => {
                var s = target.localScale;
                return k => target.localScale = s + (new Vector3(endValue, endValue, endValue) - s) * k;
            });

        /// <summary>Pauses the tweens on this target.</summary>
        public static void DOPause(this Component target)
        {
            foreach (var t in DOTweenComponent.tweens) if (t.target == target) t.paused = true;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>Safe on a null tween.</summary>
        public static void Kill(this Tween t)
        {
            if (t != null) t.killed = true;
        }
    }
}
