// Replacement for DOTween's transform tweens: the value moves from where it was to the end value
// over the duration, each frame, on scaled time unless SetUpdate(true) puts it on unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        readonly Transform target;
        readonly Action<float> apply;
        readonly float duration;
        float elapsed;
        internal bool unscaled;

        internal Tween(Transform target, float duration, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.apply = apply;
            running.Add(this);
        }

        public void Kill() => running.Remove(this);

        internal static void UpdateAll()
        {
            foreach (var tween in running.ToArray())
            {
                if (tween.target == null) { tween.Kill(); continue; }
                tween.elapsed += tween.unscaled ? Time.FrameTime : Time.deltaTime;
                float done = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
                tween.apply(done);
                if (done >= 1) tween.Kill();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.position;
            return new Tween(target, duration, t => target.position = start + (endValue - start) * t);
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.localEulerAngles;
            return new Tween(target, duration, t => target.localEulerAngles = start + (endValue - start) * t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.unscaled = isIndependentUpdate;
            return tween;
        }
    }
}
