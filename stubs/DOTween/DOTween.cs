// Stand-in for DOTween (DG.Tweening), the tween library: the tweens the scripts start, moved each frame by a hidden runner behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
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
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float a = target.color.a;
                return p => { Color c = target.color; c.a = a + (endValue - a) * p; target.color = c; };
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float a = target.alpha;
                return p => target.alpha = a + (endValue - a) * p;
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float a = target.anchoredPosition.x;
                return p => { Vector2 v = target.anchoredPosition; v.x = a + (endValue - a) * p; target.anchoredPosition = v; };
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float a = target.anchoredPosition.y;
                return p => { Vector2 v = target.anchoredPosition; v.y = a + (endValue - a) * p; target.anchoredPosition = v; };
            });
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
            return TweenRunner.Kill(target);
        }
    }
}
