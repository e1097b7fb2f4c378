// Stand-in for DOTween (namespace DG.Tweening): tweens that really run over time on the engine
// loop. A hidden "[DOTween]" runner (DontDestroyOnLoad) is created on first use and advances every
// tween in its Update by Time.deltaTime; when the engine has destroyed it (EngineLoop.Reset), the
// next tween made drops the old tweens and makes a new runner. Tweeners capture their start value
// when they start (after their delay), then apply eased values; OnComplete fires when the time is
// up. Sequences place tweens and intervals on a timeline (Append, Join, AppendInterval).
// DOTween.Kill(obj) kills the running tweens whose target or id is obj; a GameObject also matches
// tweens on its components, and a sequence matches when one of its tweens does. A tween whose
// target has been destroyed, or whose getter/setter throws, is killed silently (DOTween's safe
// mode).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// This stub's Ease has no Flash, InFlash, OutFlash or InOutFlash, which DOTween's own Ease
    /// enum offers, and it also lacks that enum's internal values.
    /// </summary>
    public enum Ease
    {
        Unset, Linear,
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
    /// This stub's RotateMode has no FastBeyond360, which DOTween's RotateMode includes between
    /// Fast and WorldAxisAdd.
    /// </summary>
    public enum RotateMode { Fast, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        public object target;
        public object id;
        public float timeScale = 1f;

        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;
        internal bool isRelative;
        internal bool autoKill = true;

        internal bool active = true;
        internal bool playing = true;
        internal bool started;
        internal bool completed;
        internal Sequence parent;
        internal float delayElapsed;
        internal float position; // time into the loops, delay excluded

        internal TweenCallback onComplete;

        internal float Total { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }
        /// <summary>Delay plus all loops: the span a tween takes inside a sequence.</summary>
        internal float Span { get { return delay + Total; } }

        // Capture start values; false if the target is gone.
        internal abstract bool Startup();
        // Apply the state at eased progress t (0..1) of loop number loopIndex.
        internal abstract void Apply(float t, int loopIndex, float loopTime);

        internal bool TargetDestroyed
        {
            get { var o = target as UnityEngine.Object; return !ReferenceEquals(o, null) && o == null; }
        }

        // Advance a root tween by dt seconds.
        internal void Advance(float dt)
        {
            if (!active || !playing) return;
            dt *= timeScale;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            GoTo(position + dt);
        }

        // Move to a time into the loops (delay excluded), applying values and firing callbacks.
        internal void GoTo(float pos)
        {
            if (!active) return;
            if (!started)
            {
                started = true;
                if (!Startup()) { TweenManager.KillSilently(this); return; }
            }
            float total = Total;
            if (pos > total) pos = total;
            if (pos < 0) pos = 0;
            position = pos;
            int loopIndex;
            float loopTime;
            if (duration <= 0f)
            {
                loopIndex = Math.Max(0, loops - 1);
                loopTime = 0f;
            }
            else if (loops >= 0 && pos >= total)
            {
                loopIndex = loops - 1;
                loopTime = duration;
            }
            else
            {
                loopIndex = (int)(pos / duration);
                loopTime = pos - loopIndex * duration;
            }
            float raw = duration <= 0f ? 1f : loopTime / duration;
            if (loopType == LoopType.Yoyo && (loopIndex & 1) == 1) raw = 1f - raw;
            Apply(EaseManager.Evaluate(ease, raw), loopIndex, loopTime);
            if (!active) return;
            if (!completed && loops >= 0 && pos >= total)
            {
                completed = true;
                playing = false;
                TweenManager.Call(onComplete);
                if (parent == null && autoKill) TweenManager.Kill(this, false);
            }
        }

        internal virtual void MarkKilled()
        {
            active = false;
            playing = false;
        }
    }

    public abstract class Tweener : Tween { }

    internal interface IValueOps<T>
    {
        T Add(T a, T b);
        T Sub(T a, T b);
        T Scale(T a, float t);
    }

    internal sealed class Ops : IValueOps<float>, IValueOps<int>, IValueOps<Vector3>
    {
        public static readonly Ops I = new Ops();
        public float Add(float a, float b) { return a + b; }
        public float Sub(float a, float b) { return a - b; }
        public float Scale(float a, float t) { return a * t; }
        public int Add(int a, int b) { return a + b; }
        public int Sub(int a, int b) { return a - b; }
        public int Scale(int a, float t) { return (int)Math.Round(a * (double)t); }
        public Vector3 Add(Vector3 a, Vector3 b) { return a + b; }
        public Vector3 Sub(Vector3 a, Vector3 b) { return a - b; }
        public Vector3 Scale(Vector3 a, float t) { return a * t; }
    }

    // A tween from the getter's value (read at start) to endValue.
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly IValueOps<T> ops;
        readonly T endValue;
        T startValue, changeValue;

        public TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, IValueOps<T> ops)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.ops = ops;
        }

        internal override bool Startup()
        {
            if (TargetDestroyed) return false;
            startValue = getter();
            T end = isRelative ? ops.Add(startValue, endValue) : endValue;
            changeValue = ops.Sub(end, startValue);
            return true;
        }

        internal override void Apply(float t, int loopIndex, float loopTime)
        {
            T v = ops.Add(startValue, ops.Scale(changeValue, t));
            if (loopType == LoopType.Incremental && loopIndex > 0) v = ops.Add(v, ops.Scale(changeValue, loopIndex));
            setter(v);
        }
    }

    // Oscillates around the start value along direction and settles back on it.
    internal sealed class PunchTweener : Tweener
    {
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        readonly Vector3 direction;
        readonly int vibrato;
        readonly float elasticity;
        Vector3 startValue;

        public PunchTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 direction, float duration, int vibrato, float elasticity)
        {
            this.getter = getter;
            this.setter = setter;
            this.direction = direction;
            this.duration = duration;
            this.vibrato = Math.Max(1, vibrato);
            this.elasticity = Mathf.Clamp01(elasticity);
            ease = Ease.Linear;
        }

        internal override bool Startup()
        {
            if (TargetDestroyed) return false;
            startValue = getter();
            return true;
        }

        internal override void Apply(float t, int loopIndex, float loopTime)
        {
            float wave = Mathf.Sin(t * Mathf.PI * vibrato);
            if (wave < 0) wave *= elasticity;
            float k = t >= 1f ? 0f : wave * (1f - t);
            setter(startValue + direction * k);
        }
    }

    // Rotation of a transform (world or local) with DOTween's rotate modes.
    internal sealed class RotateTweener : Tweener
    {
        readonly Transform transform;
        readonly bool local;
        readonly Vector3 endValue;
        readonly RotateMode mode;
        Quaternion startRot;
        Vector3 startEuler, change;

        public RotateTweener(Transform transform, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            this.transform = transform;
            this.local = local;
            this.endValue = endValue;
            this.duration = duration;
            this.mode = mode;
            target = transform;
        }

        internal override bool Startup()
        {
            if (TargetDestroyed) return false;
            startRot = local ? transform.localRotation : transform.rotation;
            startEuler = local ? transform.localEulerAngles : transform.eulerAngles;
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) change = endValue;
            else
            {
                Vector3 end = isRelative ? startEuler + endValue : endValue;
                change = end - startEuler;
                if (mode == RotateMode.Fast && !isRelative)
                    change = new Vector3(Mathf.DeltaAngle(startEuler.x, end.x), Mathf.DeltaAngle(startEuler.y, end.y), Mathf.DeltaAngle(startEuler.z, end.z));
            }
            return true;
        }

        internal override void Apply(float t, int loopIndex, float loopTime)
        {
            float k = loopType == LoopType.Incremental ? t + loopIndex : t;
            Quaternion r;
            if (mode == RotateMode.WorldAxisAdd) r = Quaternion.Euler(change * k) * startRot;
            else if (mode == RotateMode.LocalAxisAdd) r = startRot * Quaternion.Euler(change * k);
            else r = Quaternion.Euler(startEuler + change * k);
            if (local) transform.localRotation = r;
            else transform.rotation = r;
        }
    }

    public sealed class Sequence : Tween
    {
        internal struct Item
        {
            public float at;
            public Tween tween;
        }

        internal readonly List<Item> items = new List<Item>();
        internal float lastInsertTime;
        int lastLoop = -1;

        internal Sequence() { ease = Ease.Linear; }

        internal override bool Startup() { return true; }

        internal override void Apply(float t, int loopIndex, float loopTime)
        {
            float time = duration * t;
            if (loopIndex != lastLoop)
            {
                // a new loop: the timeline plays again
                if (lastLoop >= 0)
                    for (int i = 0; i < items.Count; i++)
                    {
                        var it = items[i];
                        if (it.tween != null) it.tween.completed = false;
                        items[i] = it;
                    }
                lastLoop = loopIndex;
            }
            for (int i = 0; i < items.Count && active; i++)
            {
                var it = items[i];
                float local = time - it.at;
                var tw = it.tween;
                if (local < 0f || !tw.active) continue;
                if (tw.TargetDestroyed) continue;
                if (local < tw.delay) continue;
                if (tw.completed && local >= tw.Span) continue;
                tw.GoTo(local - tw.delay);
            }
        }

        internal override void MarkKilled()
        {
            base.MarkKilled();
            foreach (var it in items) if (it.tween != null) it.tween.MarkKilled();
        }

        internal bool Contains(Func<Tween, bool> match)
        {
            foreach (var it in items)
            {
                if (it.tween == null) continue;
                if (match(it.tween)) return true;
                var s = it.tween as Sequence;
                if (s != null && s.Contains(match)) return true;
            }
            return false;
        }

        internal void Insert(float at, Tween t)
        {
            if (t == null || t.parent != null || t.started || t.loops < 0) return;
            TweenManager.Remove(t);
            t.parent = this;
            items.Add(new Item { at = at, tween = t });
            duration = Math.Max(duration, at + t.Span);
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        void Update() { TweenManager.Update(Time.deltaTime); }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;
        static bool hadRunner;

        internal static void EnsureRunner()
        {
            if (runner != null) return;
            if (hadRunner)
            {
                // The engine destroyed the runner (a reset): the old tweens belong to a gone world.
                foreach (var t in tweens) t.MarkKilled();
                tweens.Clear();
            }
            var go = new GameObject("[DOTween]");
            // The runner here is hidden with HideAndDontSave, while DOTween's own "[DOTween]"
            // object stays visible in the hierarchy during play.
            go.hideFlags = HideFlags.HideAndDontSave;
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<DOTweenComponent>();
            hadRunner = true;
        }

        internal static void Add(Tween t)
        {
            EnsureRunner();
            t.ease = t.ease == Ease.Unset ? DOTween.defaultEaseType : t.ease;
            tweens.Add(t);
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        internal static void Update(float dt)
        {
            var list = tweens.ToArray();
            foreach (var t in list)
            {
                if (!t.active) continue;
                if (t.TargetDestroyed) { KillSilently(t); continue; }
                try { t.Advance(dt); }
                catch (Exception e)
                {
                    Debug.LogWarning("[DOTween] tween killed: " + e.Message);
                    KillSilently(t);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { Debug.LogError("[DOTween] error in a tween callback: " + e); }
        }

        static Tween Root(Tween t) { while (t.parent != null) t = t.parent; return t; }

        internal static void KillSilently(Tween t)
        {
            t = Root(t);
            t.MarkKilled();
            tweens.Remove(t);
        }

        internal static void Kill(Tween t, bool complete)
        {
            t = Root(t);
            if (!t.active) return;
            if (complete && !t.completed && t.loops >= 0)
            {
                t.autoKill = false;
                t.delayElapsed = t.delay;
                t.GoTo(t.Total);
            }
            if (!t.active) return;
            t.MarkKilled();
            tweens.Remove(t);
        }

        internal static bool Matches(Tween t, object obj)
        {
            if (Equals(t.id, obj)) return true;
            if (t.target == null) return false;
            if (ReferenceEquals(t.target, obj)) return true;
            var go = obj as GameObject;
            var c = t.target as Component;
            // In DOTween, Kill compares each tween's target and id with the given object directly,
            // so a tween on a Transform is not killed by passing its GameObject; this stub's extra
            // component-to-GameObject match kills more tweens than DOTween would.
            return !ReferenceEquals(go, null) && !ReferenceEquals(c, null) && c != null && c.gameObject == go;
        }

        internal static int KillWhere(Func<Tween, bool> match, bool complete)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                var s = t as Sequence;
                if (match(t) || (s != null && s.Contains(match))) { Kill(t, complete); n++; }
            }
            return n;
        }
    }

    internal static class EaseManager
    {
        const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1f;
        const float c4 = 2f * Mathf.PI / 3f, c5 = 2f * Mathf.PI / 4.5f;

        public static float Evaluate(Ease e, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            return EvaluateRaw(e, t);
        }

        static float Bounce(float t)
        {
            const float n1 = 7.5625f, d1 = 2.75f;
            if (t < 1f / d1) return n1 * t * t;
            if (t < 2f / d1) { t -= 1.5f / d1; return n1 * t * t + 0.75f; }
            if (t < 2.5f / d1) { t -= 2.25f / d1; return n1 * t * t + 0.9375f; }
            t -= 2.625f / d1;
            return n1 * t * t + 0.984375f;
        }

        static float Pow(float a, float b) { return Mathf.Pow(a, b); }

        static float EvaluateRaw(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Unset:
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Pow(-2f * t + 2f, 2f) / 2f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - Pow(1f - t, 3f);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Pow(-2f * t + 2f, 3f) / 2f;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1f - Pow(1f - t, 4f);
                case Ease.InOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - Pow(-2f * t + 2f, 4f) / 2f;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return 1f - Pow(1f - t, 5f);
                case Ease.InOutQuint: return t < 0.5f ? 16f * t * t * t * t * t : 1f - Pow(-2f * t + 2f, 5f) / 2f;
                case Ease.InExpo: return t == 0f ? 0f : Pow(2f, 10f * t - 10f);
                case Ease.OutExpo: return 1f - Pow(2f, -10f * t);
                case Ease.InOutExpo: return t < 0.5f ? Pow(2f, 20f * t - 10f) / 2f : (2f - Pow(2f, -20f * t + 10f)) / 2f;
                case Ease.InCirc: return 1f - Mathf.Sqrt(1f - t * t);
                case Ease.OutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc: return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Pow(-2f * t + 2f, 2f)) + 1f) / 2f;
                case Ease.InElastic: return t == 0f ? 0f : -Pow(2f, 10f * t - 10f) * Mathf.Sin((t * 10f - 10.75f) * c4);
                case Ease.OutElastic: return Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * c4) + 1f;
                case Ease.InOutElastic:
                    return t < 0.5f
                        ? -(Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * c5)) / 2f
                        : Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * c5) / 2f + 1f;
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1f + c3 * Pow(t - 1f, 3f) + c1 * Pow(t - 1f, 2f);
                case Ease.InOutBack:
                    return t < 0.5f
                        ? Pow(2f * t, 2f) * ((c2 + 1f) * 2f * t - c2) / 2f
                        : (Pow(2f * t - 2f, 2f) * ((c2 + 1f) * (t * 2f - 2f) + c2) + 2f) / 2f;
                case Ease.InBounce: return 1f - Bounce(1f - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
            }
            return t;
        }
    }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;

        static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, IValueOps<T> ops)
        {
            var t = new TweenerCore<T>(getter, setter, endValue, Math.Max(0f, duration), ops);
            TweenManager.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) { return Make(getter, setter, endValue, duration, Ops.I); }
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) { return Make(getter, setter, endValue, duration, Ops.I); }
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) { return Make(getter, setter, endValue, duration, Ops.I); }

        /// <summary>Shakes the value along direction (vibrato swings) and brings it back to its start.</summary>
        public static Tweener Punch(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 direction, float duration, int vibrato = 10, float elasticity = 1f)
        {
            var t = new PunchTweener(getter, setter, direction, Math.Max(0f, duration), vibrato, elasticity);
            TweenManager.Add(t);
            return t;
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        /// <summary>Kills the tweens whose target or id is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            return TweenManager.KillWhere(t => TweenManager.Matches(t, targetOrId), complete);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.ease = ease == Ease.Unset ? DOTween.defaultEaseType : ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null && !t.started) t.delay = Math.Max(0f, delay); return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (t != null && !t.started) t.isRelative = isRelative; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s == null || s.started) return s;
            s.lastInsertTime = s.duration;
            s.Insert(s.duration, t);
            return s;
        }
        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s == null || s.started) return s;
            s.Insert(s.lastInsertTime, t);
            return s;
        }
        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s == null || s.started) return s;
            s.lastInsertTime = s.duration;
            s.duration += Math.Max(0f, interval);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { if (t != null) TweenManager.Kill(t, complete); }
    }

    public static class ShortcutExtensions
    {
        static Tweener On(Tweener t, object target) { t.target = target; return t; }

        /// <summary>
        /// This shortcut and DOMoveY, DOLocalMove and DOLocalMoveX take a snapping argument but
        /// ignore it, so values stay fractional; DOTween rounds the tweened values to whole numbers
        /// when snapping is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        { return On(DOTween.To(() => target.position, x => target.position = x, endValue, duration), target); }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        { return On(DOTween.To(() => target.position.y, y => { var p = target.position; p.y = y; target.position = p; }, endValue, duration), target); }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        { return On(DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration), target); }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        { return On(DOTween.To(() => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration), target); }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        { return On(DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration), target); }
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = new RotateTweener(target, true, endValue, Math.Max(0f, duration), mode);
            TweenManager.Add(t);
            return t;
        }
    }
}
