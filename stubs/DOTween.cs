// Stand-in for DOTween (DG.Tweening): the tweens, sequences, settings and shortcut extensions the scripts call, advancing with the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>Ease curves. Unset (the default value of a field) means the default ease, OutQuad.</summary>
    public enum Ease
    {
        /// <summary>
        /// Only these values exist here; DOTween's Ease also has the Flash eases and its internal
        /// values.
        /// </summary>
        Unset,
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    /// <summary>
    /// A tween or a sequence. Created tweens start on the next frame tick (autoplay): the delay runs
    /// first, then the start values are captured and OnStart is raised.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool relative;
        internal TweenCallback onStart, onUpdate, onComplete;
        internal Sequence parent;
        internal bool started, completed, killed;
        internal float delayElapsed, elapsed;

        internal Tween()
        {
            TweenRunner.Add(this);
        }

        /// <summary>Length of one loop.</summary>
        internal virtual float Duration { get { return duration; } }

        /// <summary>Length of all loops; an infinite tween counts one loop (inside a sequence).</summary>
        internal float FiniteFullDuration { get { return Duration * (loops < 1 ? 1 : loops); } }

        /// <summary>Captures the start values (end values too when relative).</summary>
        internal abstract void Startup();

        /// <summary>Sets the values for time t (0..Duration) inside loop number loop.</summary>
        internal abstract void Goto(int loop, float t);

        internal abstract bool HasTarget(object o);

        internal virtual bool IsTargetGone()
        {
            UnityEngine.Object uo = target as UnityEngine.Object;
            return !ReferenceEquals(uo, null) && uo == null;
        }

        internal int LastLoop { get { return loops < 1 ? 0 : loops - 1; } }

        internal void Split(float position, out int loop, out float t)
        {
            float d = Duration;
            if (d <= 0)
            {
                loop = loops < 0 ? 0 : LastLoop;
                t = 0;
                return;
            }
            loop = (int)Math.Floor(position / d);
            if (loops >= 0 && loop > LastLoop)
            {
                loop = LastLoop;
                t = d;
                return;
            }
            t = position - loop * d;
            if (t > d) t = d;
            if (t < 0) t = 0;
        }

        /// <summary>Sets the values for a position (time since the start, after the delay).</summary>
        internal void GotoPosition(float position)
        {
            int loop;
            float t;
            Split(position, out loop, out t);
            Goto(loop, t);
        }

        internal void Begin()
        {
            started = true;
            Startup();
            if (onStart != null) onStart();
        }

        /// <summary>One frame of a top-level tween.</summary>
        internal void Tick(float dt)
        {
            if (IsTargetGone())
            {
                killed = true;
                return;
            }
            if (!started)
            {
                if (delay > 0)
                {
                    delayElapsed += dt;
                    if (delayElapsed < delay) return;
                    dt = delayElapsed - delay;
                }
                Begin();
                if (killed) return;
            }

            float full = loops < 0 ? float.PositiveInfinity : FiniteFullDuration;
            int prevLoop;
            float prevT;
            Split(elapsed, out prevLoop, out prevT);
            elapsed += dt;
            bool done = elapsed >= full;
            if (done) elapsed = full;
            int loop;
            float t;
            Split(elapsed, out loop, out t);
            if (loop != prevLoop && Duration > 0)
            {
                // The loop that was running is finished at its end before the new one is set.
                Goto(prevLoop, Duration);
                if (killed) return;
            }
            Goto(loop, t);
            if (killed) return;
            if (onUpdate != null) onUpdate();
            if (done && !killed && !completed)
            {
                completed = true;
                if (onComplete != null) onComplete();
            }
        }

        internal void DoKill(bool complete)
        {
            if (killed) return;
            if (complete && !completed)
            {
                if (!started) Begin();
                if (!killed)
                {
                    elapsed = FiniteFullDuration;
                    GotoPosition(elapsed);
                    completed = true;
                    if (onComplete != null) onComplete();
                }
            }
            killed = true;
        }

        internal static float Evaluate(Ease e, float t)
        {
            double x = t;
            const double c1 = 1.70158, c2 = c1 * 1.525, c3 = c1 + 1;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return (float)(1 - Math.Cos(x * Math.PI / 2));
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * x) - 1) / 2);
                case Ease.InQuad: return (float)(x * x);
                case Ease.InOutQuad: return (float)(x < 0.5 ? 2 * x * x : 1 - Math.Pow(-2 * x + 2, 2) / 2);
                case Ease.InCubic: return (float)(x * x * x);
                case Ease.OutCubic: return (float)(1 - Math.Pow(1 - x, 3));
                case Ease.InOutCubic: return (float)(x < 0.5 ? 4 * x * x * x : 1 - Math.Pow(-2 * x + 2, 3) / 2);
                case Ease.InQuart: return (float)Math.Pow(x, 4);
                case Ease.OutQuart: return (float)(1 - Math.Pow(1 - x, 4));
                case Ease.InOutQuart: return (float)(x < 0.5 ? 8 * Math.Pow(x, 4) : 1 - Math.Pow(-2 * x + 2, 4) / 2);
                case Ease.InQuint: return (float)Math.Pow(x, 5);
                case Ease.OutQuint: return (float)(1 - Math.Pow(1 - x, 5));
                case Ease.InOutQuint: return (float)(x < 0.5 ? 16 * Math.Pow(x, 5) : 1 - Math.Pow(-2 * x + 2, 5) / 2);
                case Ease.InExpo: return (float)(x <= 0 ? 0 : Math.Pow(2, 10 * x - 10));
                case Ease.OutExpo: return (float)(x >= 1 ? 1 : 1 - Math.Pow(2, -10 * x));
                case Ease.InOutExpo:
                    if (x <= 0) return 0;
                    if (x >= 1) return 1;
                    return (float)(x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2);
                case Ease.InCirc: return (float)(1 - Math.Sqrt(Math.Max(0, 1 - x * x)));
                case Ease.OutCirc: return (float)Math.Sqrt(Math.Max(0, 1 - (x - 1) * (x - 1)));
                case Ease.InOutCirc:
                    return (float)(x < 0.5
                        ? (1 - Math.Sqrt(Math.Max(0, 1 - 4 * x * x))) / 2
                        : (Math.Sqrt(Math.Max(0, 1 - Math.Pow(-2 * x + 2, 2))) + 1) / 2);
                case Ease.InElastic: return 1 - OutElastic(1 - x);
                case Ease.OutElastic: return OutElastic(x);
                case Ease.InOutElastic: return x < 0.5 ? (1 - OutElastic(1 - 2 * x)) / 2 : (1 + OutElastic(2 * x - 1)) / 2;
                case Ease.InBack: return (float)(c3 * x * x * x - c1 * x * x);
                case Ease.OutBack: return (float)(1 + c3 * Math.Pow(x - 1, 3) + c1 * Math.Pow(x - 1, 2));
                case Ease.InOutBack:
                    return (float)(x < 0.5
                        ? (Math.Pow(2 * x, 2) * ((c2 + 1) * 2 * x - c2)) / 2
                        : (Math.Pow(2 * x - 2, 2) * ((c2 + 1) * (x * 2 - 2) + c2) + 2) / 2);
                case Ease.InBounce: return 1 - OutBounce(1 - x);
                case Ease.OutBounce: return OutBounce(x);
                case Ease.InOutBounce: return x < 0.5 ? (1 - OutBounce(1 - 2 * x)) / 2 : (1 + OutBounce(2 * x - 1)) / 2;
                default: return (float)(1 - (1 - x) * (1 - x)); // OutQuad, the default
            }
        }

        static float OutElastic(double x)
        {
            if (x <= 0) return 0;
            if (x >= 1) return 1;
            return (float)(Math.Pow(2, -10 * x) * Math.Sin((x * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
        }

        static float OutBounce(double x)
        {
            const double n1 = 7.5625, d1 = 2.75;
            if (x < 1 / d1) return (float)(n1 * x * x);
            if (x < 2 / d1) { x -= 1.5 / d1; return (float)(n1 * x * x + 0.75); }
            if (x < 2.5 / d1) { x -= 2.25 / d1; return (float)(n1 * x * x + 0.9375); }
            x -= 2.625 / d1;
            return (float)(n1 * x * x + 0.984375);
        }
    }

    /// <summary>A tween of one value: start values are captured when it starts, then it is eased to the end.</summary>
    public class Tweener : Tween
    {
        readonly Action<bool> m_setup;
        readonly Action<float, int> m_apply;

        /// <param name="setup">captures the start value; the argument says whether the end is relative</param>
        /// <param name="apply">sets the value for an eased fraction and a count of incremental loops</param>
        internal Tweener(object target, float duration, Action<bool> setup, Action<float, int> apply)
        {
            this.target = target;
            this.duration = duration;
            m_setup = setup;
            m_apply = apply;
        }

        internal override void Startup()
        {
            m_setup(relative);
        }

        internal override void Goto(int loop, float t)
        {
            float d = Duration;
            float f = d > 0 ? t / d : 1;
            if (f > 1) f = 1;
            if (f < 0) f = 0;
            if (loopType == LoopType.Yoyo && (loop & 1) == 1) f = 1 - f;
            float eased = f <= 0 ? 0 : f >= 1 ? 1 : Evaluate(ease, f);
            m_apply(eased, loopType == LoopType.Incremental ? loop : 0);
        }

        internal override bool HasTarget(object o)
        {
            return SameTarget(target, o);
        }

        internal static bool SameTarget(object a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a == null || b == null || a is UnityEngine.Object || b is UnityEngine.Object) return false;
            return a.Equals(b);
        }
    }

    /// <summary>Tweens played one after the other; appended tweens are driven by the sequence only.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<Tween> m_children = new List<Tween>();
        int m_lastLoop;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override float Duration
        {
            get
            {
                float d = 0;
                for (int i = 0; i < m_children.Count; i++)
                {
                    d += m_children[i].delay + m_children[i].FiniteFullDuration;
                }
                return d;
            }
        }

        /// <summary>Adds the tween at the end of the sequence (after its own delay).</summary>
        public Sequence Append(Tween t)
        {
            if (t == null || t == this || t.parent != null || t.killed) return this;
            t.parent = this;
            m_children.Add(t);
            return this;
        }

        internal override void Startup()
        {
            m_lastLoop = 0;
        }

        internal override bool IsTargetGone()
        {
            // A child whose target was destroyed is dropped; the sequence goes on.
            for (int i = 0; i < m_children.Count; i++)
            {
                Tween c = m_children[i];
                if (!c.killed && c.IsTargetGone()) c.killed = true;
            }
            return false;
        }

        internal override bool HasTarget(object o)
        {
            if (Tweener.SameTarget(target, o)) return true;
            for (int i = 0; i < m_children.Count; i++)
            {
                if (m_children[i].HasTarget(o)) return true;
            }
            return false;
        }

        internal override void Goto(int loop, float t)
        {
            IsTargetGone();
            bool backwards = loopType == LoopType.Yoyo && (loop & 1) == 1;
            if (backwards) t = Duration - t;

            if (loop != m_lastLoop && !backwards && loopType != LoopType.Yoyo)
            {
                // A new loop: the children are rewound, the last one first.
                for (int i = m_children.Count - 1; i >= 0; i--)
                {
                    Tween c = m_children[i];
                    if (c.killed || !c.started) continue;
                    c.GotoPosition(0);
                    c.completed = false;
                }
            }
            m_lastLoop = loop;

            float pos = 0;
            if (backwards)
            {
                float[] starts = new float[m_children.Count];
                for (int i = 0; i < m_children.Count; i++)
                {
                    starts[i] = pos + m_children[i].delay;
                    pos = starts[i] + m_children[i].FiniteFullDuration;
                }
                for (int i = m_children.Count - 1; i >= 0; i--)
                {
                    Tween c = m_children[i];
                    if (c.killed || !c.started) continue;
                    float local = Math.Min(Math.Max(t - starts[i], 0), c.FiniteFullDuration);
                    c.completed = false;
                    c.GotoPosition(local);
                    if (c.onUpdate != null) c.onUpdate();
                }
                return;
            }

            for (int i = 0; i < m_children.Count; i++)
            {
                Tween c = m_children[i];
                float start = pos + c.delay;
                float full = c.FiniteFullDuration;
                pos = start + full;
                if (c.killed || t < start) continue;
                if (!c.started) c.Begin();
                if (c.killed || c.completed) continue;
                float local = Math.Min(t - start, full);
                c.GotoPosition(local);
                if (c.onUpdate != null) c.onUpdate();
                if (local >= full && !c.killed && !c.completed)
                {
                    c.completed = true;
                    if (c.onComplete != null) c.onComplete();
                }
            }
        }
    }

    /// <summary>Keeps the live tweens and advances them on the engine's frame tick.</summary>
    internal static class TweenRunner
    {
        static readonly List<Tween> s_active = new List<Tween>();
        static readonly List<Tween> s_pending = new List<Tween>();

        static TweenRunner()
        {
            Host.FrameTick += Tick;
            Host.Resetting += Clear;
        }

        internal static void Add(Tween t)
        {
            s_pending.Add(t);
        }

        static void Tick(float dt)
        {
            // Tweens created before this tick start now; those created during it start on the next.
            s_active.AddRange(s_pending);
            s_pending.Clear();
            for (int i = 0; i < s_active.Count; i++)
            {
                Tween t = s_active[i];
                if (t.killed || t.completed || t.parent != null) continue;
                try
                {
                    t.Tick(dt);
                }
                catch (Exception e)
                {
                    // As DOTween's safe mode: the failing tween is killed and the others go on.
                    t.killed = true;
                    Debug.LogError("[tween] " + e);
                }
            }
            s_active.RemoveAll(t => t.killed || t.completed || t.parent != null);
        }

        static void Clear()
        {
            foreach (Tween t in s_active) t.killed = true;
            foreach (Tween t in s_pending) t.killed = true;
            s_active.Clear();
            s_pending.Clear();
        }

        /// <summary>The top-level tweens still alive (a sequence stands for its children).</summary>
        internal static List<Tween> Live()
        {
            List<Tween> list = new List<Tween>();
            foreach (Tween t in s_active)
            {
                if (!t.killed && !t.completed && t.parent == null) list.Add(t);
            }
            foreach (Tween t in s_pending)
            {
                if (!t.killed && !t.completed && t.parent == null) list.Add(t);
            }
            return list;
        }
    }

    internal sealed class TweenCompletionWait : CustomYieldInstruction
    {
        readonly Tween m_tween;

        internal TweenCompletionWait(Tween tween)
        {
            m_tween = tween;
        }

        public override bool keepWaiting
        {
            get { return !m_tween.killed && !m_tween.completed; }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float s = 0, e = endValue;
            return new Tweener(null, duration,
                rel => { s = getter(); e = rel ? s + endValue : endValue; },
                (f, n) => setter(s + (e - s) * (f + n)));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int s = 0, e = endValue;
            return new Tweener(null, duration,
                rel => { s = getter(); e = rel ? s + endValue : endValue; },
                (f, n) => setter((int)Math.Round(s + (double)(e - s) * (f + n))));
        }

        /// <summary>Kills the live tweens whose target is targetOrId, and the sequences holding one.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int n = 0;
            foreach (Tween t in TweenRunner.Live())
            {
                // HasTarget also matches a sequence through its children, so a sequence holding a
                // tween on the target is killed whole; DOTween's Kill matches only a tween's own
                // target or id.
                if (t.killed || t.completed || !t.HasTarget(targetOrId)) continue;
                t.DoKill(complete);
                n++;
            }
            return n;
        }
    }

    /// <summary>Settings and control, in the generic form that returns the receiver's own type.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.SetLoops(loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.relative = isRelative;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Tweens play on their own; Play only returns the tween.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            // DOTween's Play also resumes a paused tween; this stub has no paused state, so there
            // is nothing to resume.
            return t;
        }

        /// <summary>A yield instruction that keeps waiting until the tween completes or is killed.</summary>
        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenCompletionWait(t);
        }
    }

    /// <summary>The shortcut extensions on engine objects; each tween's target is its receiver.</summary>
    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 s, Vector3 e, float k)
        {
            return new Vector3(s.x + (e.x - s.x) * k, s.y + (e.y - s.y) * k, s.z + (e.z - s.z) * k);
        }

        static Vector3 Add(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        static Tweener V3(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            Vector3 s = new Vector3(0, 0, 0), e = end;
            return new Tweener(target, duration,
                rel => { s = get(); e = rel ? Add(s, end) : end; },
                (f, n) => set(Lerp(s, e, f + n)));
        }

        static Tweener F(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            float s = 0, e = end;
            return new Tweener(target, duration,
                rel => { s = get(); e = rel ? s + end : end; },
                (f, n) => set(s + (e - s) * (f + n)));
        }

        // Transform

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return V3(t, () => t.position, v => t.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            return F(t, () => t.position.x, x => { Vector3 p = t.position; t.position = new Vector3(x, p.y, p.z); }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return V3(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return F(t, () => t.localPosition.x, x => { Vector3 p = t.localPosition; t.localPosition = new Vector3(x, p.y, p.z); }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return F(t, () => t.localPosition.y, y => { Vector3 p = t.localPosition; t.localPosition = new Vector3(p.x, y, p.z); }, endValue, duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return V3(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return V3(t, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return F(t, () => t.localScale.y, y => { Vector3 s = t.localScale; t.localScale = new Vector3(s.x, y, s.z); }, endValue, duration);
        }

        /// <summary>Euler angles; an absolute end takes the short way round on each axis.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 s = new Vector3(0, 0, 0), e = endValue;
            return new Tweener(t, duration,
                rel =>
                {
                    s = t.localEulerAngles;
                    e = rel
                        ? Add(s, endValue)
                        : new Vector3(s.x + DeltaAngle(s.x, endValue.x), s.y + DeltaAngle(s.y, endValue.y), s.z + DeltaAngle(s.z, endValue.z));
                },
                (f, n) => t.localEulerAngles = Lerp(s, e, f + n));
        }

        static float DeltaAngle(float from, float to)
        {
            double d = (to - from) % 360.0;
            if (d > 180) d -= 360;
            if (d <= -180) d += 360;
            return (float)d;
        }

        /// <summary>Shakes the local rotation around its start, dying out, and ends at the start.</summary>
        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10)
        {
            Vector3 s = new Vector3(0, 0, 0);
            return new Tweener(t, duration,
                rel => { s = t.localEulerAngles; },
                (f, n) =>
                {
                    if (f < 0) f = 0;
                    if (f > 1) f = 1;
                    // A fixed sine that fades with (1 - f) and is the same on every run; DOTween's
                    // shake picks random directions and has randomness and fade-out options.
                    float k = (float)(Math.Sin(f * Math.Max(vibrato, 1) * Math.PI) * (1 - f));
                    t.localEulerAngles = new Vector3(s.x + strength.x * k, s.y + strength.y * k, s.z + strength.z * k);
                });
        }

        // RectTransform

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
        {
            Vector2 s = new Vector2(0, 0), e = endValue;
            return new Tweener(t, duration,
                rel => { s = t.anchoredPosition; e = rel ? new Vector2(s.x + endValue.x, s.y + endValue.y) : endValue; },
                (f, n) => t.anchoredPosition = new Vector2(s.x + (e.x - s.x) * (f + n), s.y + (e.y - s.y) * (f + n)));
        }

        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration)
        {
            return V3(t,
                () => { Vector2 a = t.anchoredPosition; return new Vector3(a.x, a.y, t.localPosition.z); },
                v =>
                {
                    t.anchoredPosition = new Vector2(v.x, v.y);
                    Vector3 p = t.localPosition;
                    t.localPosition = new Vector3(p.x, p.y, v.z);
                },
                endValue, duration);
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration)
        {
            return F(t, () => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y), endValue, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration)
        {
            return F(t, () => t.anchoredPosition.y, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y), endValue, duration);
        }

        // Camera, Graphic, SpriteRenderer, Text

        public static Tweener DOOrthoSize(this Camera c, float endValue, float duration)
        {
            return F(c, () => c.orthographicSize, v => c.orthographicSize = v, endValue, duration);
        }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return F(g, () => g.color.a, a => { Color c = g.color; g.color = new Color(c.r, c.g, c.b, a); }, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
        {
            return F(r, () => r.color.a, a => { Color c = r.color; r.color = new Color(c.r, c.g, c.b, a); }, endValue, duration);
        }

        /// <summary>Types endValue out over the duration.</summary>
        public static Tweener DOText(this Text text, string endValue, float duration)
        {
            string end = endValue ?? string.Empty;
            // The setup ignores the relative flag and never reads the old text, so each update
            // shows a prefix of endValue; DOTween's relative DOText adds endValue after the
            // current text instead.
            return new Tweener(text, duration,
                rel => { },
                (f, n) =>
                {
                    int k = f >= 1 ? end.Length : (int)Math.Floor(Math.Max(f, 0) * end.Length);
                    if (k > end.Length) k = end.Length;
                    text.text = end.Substring(0, k);
                });
        }

        /// <summary>Kills the tweens whose target is this component (and sequences holding one).</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
