// Small working replacement for the DOTween plug-in, written from the calls in src/: DOTween.To
// for any value with + - and * float, eases, delays, targets, completion callbacks, Kill and a
// global time scale. Tweens advance on scaled time, frame by frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    public enum Ease { Linear, InSine, OutSine, InQuart }

    public class Tweener
    {
        internal object target;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        readonly float duration;
        float delay, elapsed;
        Ease ease = Ease.Linear;
        TweenCallback onComplete;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener SetTarget(object target) { this.target = target; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        /// <summary>Advances by dt; false once finished.</summary>
        internal bool Step(float dt)
        {
            delay -= dt;
            if (delay > 0) return true;
            if (apply == null) apply = begin();
            elapsed += dt;
            float t = Math.Min(1f, elapsed / duration);
            apply(Evaluate(t));
            if (t < 1) return true;
            if (onComplete != null) onComplete();
            return false;
        }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InQuart: return t * t * t * t;
                default: return t;
            }
        }
    }

    public static class DOTween
    {
        public static float timeScale = 1f;
        static DOTweenRunner runner;

        static List<Tweener> Tweens
        {
            get
            {
                if (runner == null) runner = new GameObject("[DOTween]").AddComponent<DOTweenRunner>();
                return runner.tweens;
            }
        }

        /// <summary>Tweens from the getter's value when it starts (after any delay) to endValue.</summary>
        public static Tweener To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration)
        {
            Tweener t = new Tweener(duration, () =>
            {
                dynamic start = getter(), change = (dynamic)endValue - start;
                return f => setter((T)(start + change * f));
            });
            Tweens.Add(t);
            return t;
        }

        public static void Kill(object target) { Tweens.RemoveAll(t => t.target == target); }
    }

    class DOTweenRunner : MonoBehaviour
    {
        internal readonly List<Tweener> tweens = new List<Tweener>();

        void Update()
        {
            float dt = Time.deltaTime * DOTween.timeScale;
            foreach (Tweener t in tweens.ToArray())
                if (tweens.Contains(t) && !t.Step(dt)) tweens.Remove(t);
        }
    }
}
