// Small working replacement for the Uween plug-in, written from the calls in src/: TweenA fades the
// UIPanel or UIWidget on an object, TweenSXYZ scales it; Delay, EaseOutBack, EaseInBack and Then
// chain. Uween runs on unscaled time, so windows still animate while the game is paused.
using System;
using UnityEngine;

namespace Uween
{
    public abstract class Tween<T> : MonoBehaviour where T : Tween<T>
    {
        float duration, delay, elapsed;
        Func<float, float> easing;
        Action then;

        /// <summary>Starts (or restarts, dropping the old chain) the object's tween of this kind.</summary>
        protected static T Begin(GameObject g, float duration)
        {
            T t = g.GetComponent<T>() ?? g.AddComponent<T>();
            t.duration = duration;
            t.delay = t.elapsed = 0;
            t.easing = f => f;
            t.then = null;
            t.enabled = true;
            return t;
        }

        public T Delay(float delay) { this.delay = delay; return (T)this; }
        public T Then(Action callback) { then = callback; return (T)this; }

        public T EaseOutBack()
        {
            easing = f => { f -= 1; return f * f * (2.70158f * f + 1.70158f) + 1; };
            return (T)this;
        }

        public T EaseInBack()
        {
            easing = f => f * f * (2.70158f * f - 1.70158f);
            return (T)this;
        }

        void Update()
        {
            float dt = Time.unscaledDeltaTime;
            delay -= dt;
            if (delay > 0) return;
            elapsed += dt;
            float f = Math.Min(1f, elapsed / duration);
            Apply(easing(f));
            if (f < 1) return;
            enabled = false;
            Action callback = then;
            then = null;
            if (callback != null) callback();
        }

        protected abstract void Apply(float f);
    }

    public class TweenA : Tween<TweenA>
    {
        float from, to;

        public static TweenA Add(GameObject g, float duration, float to)
        {
            TweenA t = Begin(g, duration);
            t.from = t.Alpha;
            t.to = to;
            return t;
        }

        float Alpha
        {
            get
            {
                UIPanel panel = GetComponent<UIPanel>();
                UIWidget widget = GetComponent<UIWidget>();
                return panel != null ? panel.alpha : widget != null ? widget.alpha : 1f;
            }
            set
            {
                UIPanel panel = GetComponent<UIPanel>();
                UIWidget widget = GetComponent<UIWidget>();
                if (panel != null) panel.alpha = value;
                else if (widget != null) widget.alpha = value;
            }
        }

        protected override void Apply(float f) { Alpha = from + (to - from) * f; }
    }

    public class TweenSXYZ : Tween<TweenSXYZ>
    {
        Vector3 from, to;

        public static TweenSXYZ Add(GameObject g, float duration, Vector3 to)
        {
            TweenSXYZ t = Begin(g, duration);
            t.from = g.transform.localScale;
            t.to = to;
            return t;
        }

        protected override void Apply(float f) { transform.localScale = from + (to - from) * f; }
    }
}
