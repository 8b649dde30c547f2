// Stand-in for the DOTween library (namespace DG.Tweening): the tweens the game's scripts start.
// Tweens advance only in the engine's frames; the start value is read at a tween's first frame and
// the value moves linearly to the end value, where OnComplete runs once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public class Tween
    {
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        Action onComplete;
        bool independentUpdate;
        float elapsed;
        internal bool done;

        internal Tween(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
            DOTween.tweens.Add(this);
        }

        public Tween SetEase(Ease ease) => this;

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>True: the tween runs on unscaled time, so also while Time.timeScale is 0.</summary>
        public Tween SetUpdate(bool isIndependentUpdate)
        {
            independentUpdate = isIndependentUpdate;
            return this;
        }

        internal void Step(float scaledDelta, float unscaledDelta)
        {
            apply ??= begin();
            elapsed += independentUpdate ? unscaledDelta : scaledDelta;
            done = elapsed >= duration - 1e-6f;
            apply(done ? 1f : elapsed / duration);
            if (done)
            {
                onComplete?.Invoke();
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>One frame for the tweens that exist at its start; tweens on one target run side by side.</summary>
        internal static void Step(float scaledDelta, float unscaledDelta)
        {
            foreach (var tween in tweens.ToList())
            {
                tween.Step(scaledDelta, unscaledDelta);
            }
            tweens.RemoveAll(t => t.done);
        }
    }

    public static class TweenShortcuts
    {
        public static Tween DOFillAmount(this Image target, float endValue, float duration) =>
            new Tween(duration, () =>
            {
                float from = target.fillAmount;
                return p => target.fillAmount = Lerp(from, endValue, p);
            });

        public static Tween DOFade(this Image target, float endValue, float duration) =>
            new Tween(duration, () =>
            {
                float from = target.color.a;
                return p =>
                {
                    var color = target.color;
                    color.a = Lerp(from, endValue, p);
                    target.color = color;
                };
            });

        /// <summary>Types the new text: the first part of it in proportion to the elapsed time.</summary>
        public static Tween DOText(this Text target, string endValue, float duration) =>
            new Tween(duration, () => p => target.text = endValue.Substring(0, (int)(endValue.Length * p)));

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping) =>
            new Tween(duration, () =>
            {
                var from = target.position;
                return p => target.position = Lerp(from, endValue, p);
            });

        /// <summary>Turns by the shortest way to the end angles.</summary>
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration) =>
            new Tween(duration, () =>
            {
                var from = target.eulerAngles;
                var to = new Vector3(Nearest(from.x, endValue.x), Nearest(from.y, endValue.y), Nearest(from.z, endValue.z));
                return p => target.eulerAngles = Lerp(from, to, p);
            });

        static float Lerp(float from, float to, float p) => from * (1 - p) + to * p;
        static Vector3 Lerp(Vector3 from, Vector3 to, float p) => from * (1 - p) + to * p;
        static float Nearest(float from, float to) => from + ((to - from) % 360f + 540f) % 360f - 180f;
    }
}
