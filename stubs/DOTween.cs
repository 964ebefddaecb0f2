// Stand-in for DOTween: the shortcuts that the game calls and SetEase. A tween starts from the
// value at the call, moves each frame, ends exactly on the target and stops when its target is
// destroyed.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only four of DOTween's many eases. Evaluate gives OutQuad, and any ease it does not list,
    /// the OutQuad curve.
    /// </summary>
    public enum Ease { OutQuad, OutQuart, InQuart, InOutQuad }

    public struct Color2
    {
        public Color ca, cb;

        public Color2(Color ca, Color cb)
        {
            this.ca = ca;
            this.cb = cb;
        }
    }

    /// <summary>
    /// Holds only what this stub needs; real DOTween tweens also offer delays, loops, callbacks and
    /// Kill.
    /// </summary>
    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Ease ease;
        internal Action<float> apply;

        /// Moves the tween on; true once it has ended.
        internal bool Tick(float deltaTime)
        {
            if (target == null) return true;
            elapsed += deltaTime;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(Evaluate(ease, t));
            return t >= 1;
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.InQuart: return (float)Math.Pow(t, 4);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        internal static Tween Start(UnityEngine.Object target, float duration, Action<float> apply)
        {
            Tween tween = new Tween { target = target, duration = duration, apply = apply };
            Engine.tweens.Add(tween);
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 from, Vector3 to, float e) { return e >= 1 ? to : from + (to - from) * e; }
        static Color Lerp(Color from, Color to, float e) { return e >= 1 ? to : from + (to - from) * e; }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return Tween.Start(target, duration, e => target.position = Lerp(from, endValue, e));
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return Tween.Start(target, duration, e => target.localScale = Lerp(from, endValue, e));
        }

        public static Tween DOScaleX(this Transform target, float endValue, float duration)
        {
            float from = target.localScale.x;
            return Tween.Start(target, duration, e => target.localScale.x = e >= 1 ? endValue : from + (endValue - from) * e);
        }

        public static Tween DOColor(this LineRenderer target, Color2 startValue, Color2 endValue, float duration)
        {
            return Tween.Start(target, duration, e =>
            {
                target.startColor = Lerp(startValue.ca, endValue.ca, e);
                target.endColor = Lerp(startValue.cb, endValue.cb, e);
            });
        }
    }
}
