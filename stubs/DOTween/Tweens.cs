// Stand-in for DOTween (DG.Tweening), which no registry here serves: DOScale and DOMove move a
// transform from where it is to a target over the engine's frames, eased, and call OnComplete once
// at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only three of DOTween's eases exist here; code that names any other, such as Ease.Linear,
    /// does not compile.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        OutBack,
        OutBounce
    }

    public delegate void TweenCallback();

    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();

        readonly Transform target;
        readonly Vector3 from, to;
        readonly float duration;
        readonly Action<Vector3> apply;
        float elapsed;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        internal Tweener(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> apply)
        {
            this.target = target;
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.apply = apply;
            running.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        // Advances every tween by one frame; a tween whose target is gone stops.
        internal static void StepAll(float deltaTime)
        {
            foreach (Tweener tween in running.ToArray())
            {
                if (tween.target == null)
                {
                    running.Remove(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                float t = tween.duration > 0 ? Math.Min(1, tween.elapsed / tween.duration) : 1;
                tween.apply(tween.from + (tween.to - tween.from) * Eased(tween.ease, t));
                if (t >= 1)
                {
                    running.Remove(tween);
                    tween.onComplete?.Invoke();
                }
            }
        }

        internal static void KillAll() => running.Clear();

        static float Eased(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
                    if (t < 2 / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tweener(target, target.localScale, endValue, duration, v => target.localScale = v);

        // With snapping, the position moves in whole units.
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping) =>
            new Tweener(target, target.position, endValue, duration,
                v => target.position = snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v);
    }
}
