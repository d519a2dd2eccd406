// Stand-in for DOTween (DG.Tweening): tweens, sequences and their settings, driven on the engine's
// frames by one hidden runner (scaled time, or unscaled with SetUpdate(true)).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    /// <summary>
    /// Only these eases exist in this stub; DOTween has many more, such as InOutSine and the Bounce
    /// and Elastic families.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutCubic, InQuart, OutQuart, OutExpo, OutCirc, InBack, OutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    /// <summary>
    /// Only Fast exists here; DOTween also offers FastBeyond360, WorldAxisAdd and LocalAxisAdd.
    /// </summary>
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1, loop;
        internal LoopType loopType;
        internal bool autoKill = true, unscaled, playing = true, active = true, started, completed;
        internal float elapsed;
        internal Sequence parent;
        internal TweenCallback onComplete;

        internal const float Eps = 1e-4f; // float sums of frame times count as reaching a time this close
        internal float Full => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal Tween() => TweenRunner.Add(this);

        internal abstract void Startup();
        // Shows the state at cyclePos (0..duration) of cycle number cycle; increments come from Incremental loops above.
        internal abstract void Render(float cyclePos, int cycle, int increments);

        internal void Goto(float t, int increments)
        {
            int li = 0; float cp = 0;
            if (duration > 0)
            {
                li = (int)(t / duration); cp = t - li * duration;
                if (loops >= 0 && li >= loops) { li = loops - 1; cp = duration; }
            }
            if (!started) { started = true; Startup(); }
            else if (li > loop) Render(duration, loop, increments);
            if (!active) return;
            loop = li; elapsed = t;
            Render(cp, li, increments);
        }

        internal virtual void Rewind() { loop = 0; elapsed = 0; completed = false; }

        // Advances a top-level tween by the frame's time.
        internal void Update()
        {
            if (!active || !playing || completed || parent != null) return;
            float t = elapsed + (unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            if (t > Full - Eps) t = Full;
            Goto(t, 0);
            if (active && t >= Full) Finish();
        }

        internal void Finish()
        {
            completed = true;
            Call(onComplete);
            if (autoKill && parent == null) KillNow();
        }

        internal void CompleteNow()
        {
            if (!active || completed || loops < 0 || parent != null) return;
            Goto(Full, 0);
            if (active) Finish();
        }

        internal virtual void KillNow() { active = false; playing = false; }

        internal static void Call(TweenCallback c)
        {
            try { c?.Invoke(); }
            catch (Exception e) { Debug.LogError("Error in a tween callback: " + e); }
        }
    }

    public class Tweener : Tween
    {
        internal Func<float[]> getter;
        internal Action<float[]> setter;
        internal float[] start, end;
        internal bool hasFrom, wrapAngles;
        internal Func<float, float> shape; // punch: end is an offset scaled by shape(t)
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal AnimationCurve curve;

        internal Tweener(object target, Func<float[]> getter, Action<float[]> setter, float[] end, float duration)
        {
            this.target = target; this.getter = getter; this.setter = setter; this.end = end; this.duration = duration;
        }

        internal override void Startup()
        {
            if (!hasFrom && !Dead()) start = getter();
            if (start == null) start = (float[])end.Clone();
            if (wrapAngles)
                for (int i = 0; i < end.Length; i++)
                    end[i] = start[i] + ((end[i] - start[i]) % 360f + 540f) % 360f - 180f;
        }

        internal override void Render(float cyclePos, int cycle, int increments)
        {
            float r = duration > 0 ? cyclePos / duration : 1f;
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) r = 1f - r;
            float e = shape != null ? shape(r) : curve != null ? curve.Evaluate(r) : Evaluate(ease, r, overshoot);
            if (loopType == LoopType.Incremental) increments += cycle;
            var v = new float[end.Length];
            for (int i = 0; i < v.Length; i++)
                v[i] = shape != null ? start[i] + end[i] * e : start[i] + (end[i] - start[i]) * (e + increments);
            Apply(v);
        }

        internal void Apply(float[] v)
        {
            if (Dead()) { KillNow(); return; }
            try { setter(v); }
            catch (Exception e) { Debug.LogWarning("A tween was killed: its target failed (" + e.Message + ")"); KillNow(); }
        }

        // DOTween's safe mode: a tween whose target object was destroyed dies quietly.
        internal bool Dead() => target is UnityEngine.Object o && o == null;

        internal static float Evaluate(Ease ease, float t, float s)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutCubic: return (t - 1) * (t - 1) * (t - 1) + 1;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - (t - 1) * (t - 1) * (t - 1) * (t - 1);
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
                case Ease.OutCirc: return MathF.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                default: return -t * (t - 2);
            }
        }
    }

    public class Sequence : Tween
    {
        private class Item { internal float at; internal Tween tween; internal TweenCallback callback; internal bool done; }
        private readonly List<Item> items = new List<Item>();
        private float lastInsert;
        private int shownCycle = -1;

        internal Sequence() { }

        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence Join(Tween t) => Insert(lastInsert, t);
        public Sequence AppendInterval(float interval) { if (Open()) { lastInsert = duration; duration += interval; } return this; }
        public Sequence AppendCallback(TweenCallback callback)
        {
            if (Open()) { lastInsert = duration; items.Add(new Item { at = duration, callback = callback }); }
            return this;
        }

        // A sequence takes items until it starts; a tween added to it is driven by it, not on its own.
        private Sequence Insert(float at, Tween t)
        {
            if (!Open() || t == null || !t.active || t.parent != null || t == this) return this;
            t.parent = this;
            items.Add(new Item { at = at, tween = t });
            lastInsert = at;
            duration = Math.Max(duration, at + t.Full);
            return this;
        }

        private bool Open() => active && !started;

        internal override void Startup() { }

        internal override void Render(float cyclePos, int cycle, int increments)
        {
            if (cycle != shownCycle) { if (shownCycle >= 0) ResetItems(); shownCycle = cycle; }
            if (loopType == LoopType.Incremental) increments += cycle;
            foreach (var it in items.ToArray())
            {
                if (!active) return;
                if (it.done || cyclePos < it.at - Eps) continue;
                if (it.tween == null) { it.done = true; Call(it.callback); continue; }
                if (!it.tween.active) continue;
                float local = Math.Max(0, cyclePos - it.at);
                if (local > it.tween.Full - Eps) local = it.tween.Full;
                it.tween.Goto(local, increments);
                if (local >= it.tween.Full && it.tween.active) { it.done = true; it.tween.Finish(); }
            }
        }

        internal override void Rewind() { base.Rewind(); ResetItems(); shownCycle = -1; }

        private void ResetItems() { foreach (var it in items) { it.done = false; it.tween?.Rewind(); } }

        internal override void KillNow()
        {
            base.KillNow();
            foreach (var it in items) it.tween?.KillNow();
        }
    }

    // Keeps waiting while the tween is alive and not complete.
    internal sealed class WaitForTween : CustomYieldInstruction
    {
        private readonly Tween tween;
        internal WaitForTween(Tween t) { tween = t; }
        public override bool keepWaiting => tween.active && !tween.completed;
    }

    // The hidden runner on a DontDestroyOnLoad object; its Update advances every top-level tween.
    internal sealed class TweenRunner : MonoBehaviour
    {
        private static TweenRunner runner;
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            tweens.Add(t);
        }

        internal static IEnumerable<Tween> ByTarget(object target) => tweens.FindAll(t => t.active && t.parent == null && t.target == target);

        private void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (t is Tweener tw && t.parent == null && t.active && tw.Dead()) t.KillNow();
                t.Update();
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }

    /// <summary>
    /// Only Sequence() is offered here; DOTween's static class also has members such as Init,
    /// KillAll and To.
    /// </summary>
    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
            => new Tweener(null, null, v => onVirtualUpdate(v[0]), new[] { to }, duration) { start = new[] { from }, hasFrom = true };

        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var s = new Sequence().AppendInterval(delay).AppendCallback(callback);
            s.unscaled = ignoreTimeScale;
            return s;
        }
    }

    /// <summary>
    /// Only these settings exist in this stub; DOTween also has SetDelay, SetId, SetRelative,
    /// OnStart, OnUpdate and more.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t is Tweener tw) { tw.ease = ease; tw.curve = null; } return t; }
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { if (t is Tweener tw) tw.overshoot = overshoot; return t.SetEase(ease); }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { if (t is Tweener tw) tw.curve = curve; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, t.loopType);
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t.started) return t;
            t.loops = loops == 0 ? 1 : loops; t.loopType = loopType;
            return t;
        }
        /// <summary>
        /// Only the bool form exists here; DOTween also takes an UpdateType, to run tweens on
        /// LateUpdate, on FixedUpdate or by hand.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        // Starts from fromValue (set on the target at once) instead of the target's value; a single
        // value on a vector or colour tween fills every component.
        public static Tweener From(this Tweener t, float fromValue)
        {
            t.start = new float[t.end.Length];
            Array.Fill(t.start, fromValue);
            t.hasFrom = true;
            t.Apply(t.start);
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { if (t != null && t.active) t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null && t.active) t.playing = false; return t; }
        public static void Restart(this Tween t)
        {
            if (t == null || !t.active || t.parent != null) return;
            t.Rewind();
            t.playing = true;
            t.Goto(0, 0);
        }
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active || t.parent != null) return;
            if (complete) t.CompleteNow();
            t.KillNow();
        }
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsComplete(this Tween t) => t != null && t.active && t.completed;
        public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitForTween(t);
    }
}
