// Stand-in for DOTween (DG.Tweening): the shortcut tweens the scripts call move their value over
// their duration, one step per frame of the Engine loop, and end on the target; Sequence runs
// Append/Join/AppendInterval/AppendCallback on one timeline; OnComplete fires at the end. A tween
// whose target was destroyed is killed, as DOTween's safe mode does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InOutQuad, OutQuad, OutCubic, OutBack }
    public enum RotateMode { Fast, FastBeyond360 }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Func<Action<float>> start;
        Action<float> apply;
        internal Action onComplete;
        internal bool killed, complete, inSequence;

        /// <summary>Advances by dt; returns true once finished.</summary>
        internal virtual bool Advance(float dt)
        {
            if (killed) return true;
            if (target is UnityEngine.Object o && o == null) { killed = true; return true; }
            apply ??= start?.Invoke();
            elapsed += dt;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            apply?.Invoke(Eval(t));
            if (t >= 1) { complete = true; onComplete?.Invoke(); return true; }
            return false;
        }

        float Eval(float t)
        {
            switch (ease)
            {
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                case Ease.OutBack: { float c = 1.70158f, u = t - 1; return 1 + (c + 1) * u * u * u + c * u * u; }
                default: return t;
            }
        }
    }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        readonly List<(float at, Action cb)> callbacks = new List<(float, Action)>();
        int fired;
        float lastStart;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t)
        {
            lastStart = duration;
            Add(t, duration);
            duration += t.duration;
            return this;
        }

        public Sequence Join(Tween t)
        {
            Add(t, lastStart);
            duration = Math.Max(duration, lastStart + t.duration);
            return this;
        }

        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback cb) { callbacks.Add((duration, () => cb())); return this; }

        void Add(Tween t, float at)
        {
            t.inSequence = true;
            DOTween.running.Remove(t);
            items.Add((at, t));
        }

        internal override bool Advance(float dt)
        {
            if (killed) return true;
            elapsed += dt;
            foreach (var (at, tw) in items)
                if (!tw.complete && !tw.killed && elapsed >= at) tw.Advance(Math.Min(dt, elapsed - at));
            bool end = elapsed >= duration && items.All(i => i.tween.complete || i.tween.killed);
            while (fired < callbacks.Count && (end || callbacks[fired].at <= elapsed)) callbacks[fired++].cb();
            if (end)
            {
                complete = true;
                onComplete?.Invoke();
                return true;
            }
            return false;
        }
    }

    public delegate void TweenCallback();

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        public static Sequence Sequence() => Register(new Sequence());

        internal static T Register<T>(T t) where T : Tween
        {
            if (!hooked) { hooked = true; Engine.FrameHooks += Update; }
            running.Add(t);
            return t;
        }

        static void Update()
        {
            foreach (var t in running.ToList())
                if (t.Advance(Time.deltaTime)) running.Remove(t);
            if (running.Count == 0) { hooked = false; Engine.FrameHooks -= Update; }
        }

        /// <summary>Kills the tweens of a target (completing them first when asked).</summary>
        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (var t in running.Where(t => ReferenceEquals(t.target, target)).ToList())
            {
                if (complete) t.Advance(float.MaxValue);
                t.killed = true;
                running.Remove(t);
                n++;
            }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = () => action(); return t; }
    }

    /// <summary>The shortcuts the scripts call on transforms, rect transforms and cameras.</summary>
    public static class ShortcutExtensions
    {
        static Tweener Make(object target, float duration, Func<Action<float>> start) =>
            DOTween.Register(new Tweener { target = target, duration = duration, start = start });

        static Tweener Vec(Transform tr, float d, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end) =>
            Make(tr, d, () => { var a = get(); var b = end(a); return t => set(a + (b - a) * t); });

        /// <summary>
        /// snapping is ignored in this stub, so positions stay fractional, unlike DOTween, which
        /// rounds them to whole values when snapping is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float d, bool snapping = false) =>
            Vec(t, d, () => t.localPosition, v => t.localPosition = v, a => to);
        public static Tweener DOLocalMoveX(this Transform t, float to, float d, bool snapping = false) =>
            Vec(t, d, () => t.localPosition, v => t.localPosition = v, a => new Vector3(to, a.y, a.z));
        public static Tweener DOLocalMoveY(this Transform t, float to, float d, bool snapping = false) =>
            Vec(t, d, () => t.localPosition, v => t.localPosition = v, a => new Vector3(a.x, to, a.z));
        public static Tweener DOMoveX(this Transform t, float to, float d, bool snapping = false) =>
            Vec(t, d, () => t.position, v => t.position = v, a => new Vector3(to, a.y, a.z));
        public static Tweener DOMoveY(this Transform t, float to, float d, bool snapping = false) =>
            Vec(t, d, () => t.position, v => t.position = v, a => new Vector3(a.x, to, a.z));
        public static Tweener DOScale(this Transform t, Vector3 to, float d) =>
            Vec(t, d, () => t.localScale, v => t.localScale = v, a => to);
        public static Tweener DOScale(this Transform t, float to, float d) => t.DOScale(Vector3.one * to, d);
        /// <summary>
        /// mode is ignored, and the Euler angles are interpolated component by component, so 350 to
        /// 10 turns the long way round. DOTween's Fast mode takes the shortest rotation instead.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 to, float d, RotateMode mode = RotateMode.Fast) =>
            Vec(t, d, () => t.eulerAngles, v => t.eulerAngles = v, a => to);

        /// <summary>Rises by jumpPower at mid-way while moving to the end point.</summary>
        public static Tweener DOJump(this Transform t, Vector3 to, float jumpPower, int numJumps, float d, bool snapping = false) =>
            Make(t, d, () =>
            {
                var a = t.position;
                return k => t.position = a + (to - a) * k + Vector3.up * (jumpPower * 4 * Frac(k * numJumps) * (1 - Frac(k * numJumps)));
            });

        static float Frac(float x) => x >= 1 ? 1 : x - (float)Math.Floor(x);

        /// <summary>Shakes around the start position and ends back on it.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            Make(t, duration, () =>
            {
                var a = t.localPosition;
                return k =>
                {
                    // randomness and snapping are ignored: the offset is a fixed sine along
                    // strength, whereas DOTween shakes in random directions.
                    float s = (float)Math.Sin(k * vibrato * Math.PI) * (fadeOut ? 1 - k : 1);
                    t.localPosition = k >= 1 ? a : a + new Vector3(strength.x * s, strength.y * s, strength.z * s);
                };
            });

        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            t.DOShakePosition(duration, Vector3.one * strength, vibrato, randomness, snapping, fadeOut);

        /// <summary>
        /// This stub moves localPosition, whereas DOTween tweens the RectTransform's
        /// anchoredPosition; the two differ when the anchors are not at the pivot's parent origin.
        /// </summary>
        public static Tweener DOAnchorPosX(this RectTransform t, float to, float d, bool snapping = false) =>
            Vec(t, d, () => t.localPosition, v => t.localPosition = v, a => new Vector3(to, a.y, a.z));
        public static Tweener DOAnchorPosY(this RectTransform t, float to, float d, bool snapping = false) =>
            Vec(t, d, () => t.localPosition, v => t.localPosition = v, a => new Vector3(a.x, to, a.z));

        public static Tweener DOFieldOfView(this Camera c, float to, float d) =>
            Make(c, d, () => { var a = c.fieldOfView; return k => c.fieldOfView = a + (to - a) * k; });

        public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c, complete);
    }
}
