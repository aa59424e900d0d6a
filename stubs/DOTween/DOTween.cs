// Stand-in for DOTween (DG.Tweening), the tween library: the tweens the scripts start, moved each frame by a hidden runner behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only these four eases exist here, and an unset ease falls back to OutQuad, which is also
    /// DOTween's default ease; DOTween's own enum has many more values and begins with Unset.
    /// </summary>
    public enum Ease { OutQuad, Linear, InBack, OutBack }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal object target;
        readonly Func<Action<float>> begin; // reads the start value when the tween starts, gives the setter for progress 0..1
        Action<float> apply;
        float duration, delay, elapsed;
        bool unscaled;
        Ease ease;
        TweenCallback onComplete;

        internal Tweener(object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            TweenRunner.Add(this);
        }

        public Tweener SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        // Advances the tween; true when it has finished.
        internal bool Step()
        {
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (elapsed < delay) return false;
            if (apply == null) apply = begin();
            float t = duration <= 0f ? 1f : Mathf.Min(1f, (elapsed - delay) / duration);
            apply(Evaluate(t));
            if (t < 1f) return false;
            if (onComplete != null) onComplete();
            return true;
        }

        float Evaluate(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                default: return -t * (t - 2f);
            }
        }
    }

    // Hidden behaviour (on its own DontDestroyOnLoad object) that moves the running tweens every frame.
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            tweens.Add(tween);
        }

        internal static int Kill(object target)
        {
            return tweens.RemoveAll(t => t.target == target);
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) continue;
                UnityEngine.Object o = t.target as UnityEngine.Object;
                if (o == null || t.Step()) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        // A tween of one float from its value when the tween starts to endValue.
        static Tweener To(object target, Func<float> get, Action<float> set, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float a = get();
                return p => set(a + (endValue - a) * p);
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return To(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return To(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 a = target.localScale;
                return p => target.localScale = a + (new Vector3(endValue, endValue, endValue) - a) * p;
            });
        }

        // Stops the target's tweens where they are; returns how many were stopped.
        public static int DOKill(this Component target)
        {
            // DOTween's DOKill also takes a complete flag, false by default, that jumps the killed
            // tweens to their end values; this stub has no such flag and always leaves them where
            // they are.
            return TweenRunner.Kill(target);
        }
    }
}
