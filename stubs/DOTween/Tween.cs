// Small working replacement of the DOTween tween library: tweens move values over frame time, linearly.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only Yoyo is defined here. DOTween's LoopType also has Restart and Incremental, so code that
    /// names those will not compile against this stub.
    /// </summary>
    public enum LoopType { Yoyo }

    public enum Ease { Linear }

    public class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, started;
        internal Action onComplete;

        internal float Total { get { return loops < 0 ? float.MaxValue : duration * loops; } }

        internal virtual void Begin() { }
        internal virtual void Apply(float k) { }

        /// <summary>Puts the tween at that time since its start; a Yoyo loop runs backwards on odd loops.</summary>
        internal void Goto(float time)
        {
            if (!started) { started = true; Begin(); }
            time = Math.Min(time, Total);
            int loop = duration > 0 ? (int)(time / duration) : 0;
            float k = duration > 0 ? time / duration - loop : 1;
            if (time >= Total) { loop = loops - 1; k = 1; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) k = 1 - k;
            Apply(k);
        }

        /// <summary>Advances by dt; true when the tween has completed.</summary>
        internal bool Step(float dt)
        {
            elapsed += dt;
            Goto(elapsed);
            if (elapsed < Total) return false;
            if (onComplete != null) onComplete();
            return true;
        }

        public void Kill(bool complete = false)
        {
            TweenRunner.Remove(this);
            if (!complete) return;
            Goto(Total);
            if (onComplete != null) onComplete();
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        Vector3 from, to;

        internal Tweener(Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            this.get = get;
            this.set = set;
            this.to = to;
            this.duration = duration;
        }

        internal override void Begin()
        {
            from = get();
            if (relative) to = from + to;
        }

        /// <summary>
        /// This is always linear. DOTween eases tweens with OutQuad unless told otherwise, so
        /// motion here keeps an even speed where DOTween slows near the end.
        /// </summary>
        internal override void Apply(float k) { set(from + (to - from) * k); }
    }

    /// <summary>Tweens played one after another; a joined tween starts with the last appended one.</summary>
    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float lastStart;

        public Sequence Append(Tween t)
        {
            lastStart = duration;
            return Join(t);
        }

        public Sequence Join(Tween t)
        {
            TweenRunner.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(lastStart, t));
            duration = Math.Max(duration, lastStart + t.Total);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override void Apply(float k)
        {
            // Nested tweens are only moved with Goto, never Step, so an OnComplete set on a tween
            // inside a sequence never runs here. DOTween calls it when that tween finishes within
            // the sequence.
            foreach (KeyValuePair<float, Tween> item in items)
                if (k * duration >= item.Key) item.Value.Goto(k * duration - item.Key);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return TweenRunner.Add(new Sequence()); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>Linear is the only ease here.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.relative = isRelative;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return TweenRunner.Add(new Tweener(() => new Vector3(target.localPosition.y, 0, 0),
                v => target.localPosition = new Vector3(target.localPosition.x, v.x, target.localPosition.z),
                new Vector3(endValue, 0, 0), duration));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenRunner.Add(new Tweener(() => target.localScale, v => target.localScale = v, endValue, duration));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenRunner.Add(new Tweener(() => new Vector3(target.alpha, 0, 0), v => target.alpha = v.x,
                new Vector3(endValue, 0, 0), duration));
        }
    }

    /// <summary>The hidden object whose Update ticks every playing tween.</summary>
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween
        {
            if (!runner) runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            runner.tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            if (runner) runner.tweens.Remove(t);
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
                if (tweens.Contains(t) && t.Step(Time.deltaTime)) tweens.Remove(t);
        }
    }
}
