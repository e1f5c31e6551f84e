// Replacement for DOTween (DG.Tweening), outside code that no registry serves: a small tween engine
// with the calls the game scripts make. Tweens advance in the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InSine, OutExpo, OutCubic }

    public enum LoopType { Restart, Incremental }

    public abstract class Tween
    {
        internal object id, target;
        internal double duration, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        /// <summary>
        /// A tween given no SetEase eases linearly in this stub, unlike DOTween, whose default ease
        /// is OutQuad.
        /// </summary>
        internal Ease ease;
        internal bool relative, autoKill = true, playing = true, started, complete;
        internal TweenCallback onComplete;

        /// <summary>Takes the start values.</summary>
        internal abstract void Begin();
        /// <summary>Sets the values at an eased share (0 to 1) of one loop.</summary>
        internal abstract void Apply(float share);
        internal virtual void NextLoop() { }
        internal abstract void Rewind();

        internal float Eased(double t) => ease switch
        {
            Ease.InSine => (float)(1 - Math.Cos(t * Math.PI / 2)),
            Ease.OutExpo => t >= 1 ? 1 : (float)(1 - Math.Pow(2, -10 * t)),
            Ease.OutCubic => (float)(1 - Math.Pow(1 - t, 3)),
            _ => (float)t,
        };

        /// <summary>Advances by dt; true when the last loop has ended.</summary>
        internal bool Step(double dt)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed += dt;
            while (elapsed + 1e-6 >= duration)
            {
                Apply(1);
                loopsDone++;
                if (loops >= 0 && loopsDone >= Math.Max(loops, 1)) return complete = true;
                elapsed = Math.Max(0, elapsed - duration);
                NextLoop();
                if (duration <= 0) return complete = true;
            }
            Apply(Eased(elapsed / duration));
            return false;
        }

        public bool IsPlaying() => playing && !complete;
        public void Pause() => playing = false;
        public void Play() => playing = true;

        public void Restart()
        {
            if (started) Rewind();
            elapsed = 0;
            loopsDone = 0;
            complete = false;
            playing = true;
        }
    }

    public class Tweener : Tween
    {
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 end, from, firstFrom, change, punch;
        internal Vector3[] path;
        internal int vibrato;

        internal override void Begin()
        {
            from = firstFrom = get();
            change = relative ? end : end - from;
        }

        internal override void Apply(float share)
        {
            if (path != null) set(PathPoint(share));
            else if (vibrato > 0) set(from + punch * ((float)Math.Sin(share * Math.PI * vibrato) * (1 - share)));
            else set(from + change * share);
        }

        internal override void NextLoop()
        {
            if (loopType == LoopType.Incremental) from += change;
        }

        internal override void Rewind()
        {
            from = firstFrom;
            Apply(0);
        }

        /// <summary>Along the straight pieces from the start through each waypoint, by length.</summary>
        Vector3 PathPoint(float share)
        {
            List<Vector3> points = new[] { from }.Concat(path).ToList();
            float total = 0;
            for (int i = 1; i < points.Count; i++) total += Vector3.Distance(points[i - 1], points[i]);
            float left = total * share;
            for (int i = 1; i < points.Count; i++)
            {
                float piece = Vector3.Distance(points[i - 1], points[i]);
                if (left <= piece && piece > 0) return points[i - 1] + (points[i] - points[i - 1]) * (left / piece);
                left -= piece;
            }
            return points[points.Count - 1];
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();

        public Sequence Append(Tween t)
        {
            DOTween.active.Remove(t);
            items.Add(t);
            duration += t.duration;
            return this;
        }

        internal override void Begin() { }

        /// <summary>Each tween starts, taking its start values, when the sequence reaches it.</summary>
        internal override void Apply(float share)
        {
            double at = share * duration;
            foreach (Tween t in items)
            {
                if (at < 0) break;
                if (!t.started)
                {
                    t.started = true;
                    t.Begin();
                }
                t.Apply(t.Eased(t.duration <= 0 ? 1 : Math.Min(at / t.duration, 1)));
                at -= t.duration;
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
                if (items[i].started) items[i].Rewind();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        static IEnumerable<Tween> Matching(object idOrTarget) =>
            active.Where(t => Equals(t.id, idOrTarget) || ReferenceEquals(t.target, idOrTarget)).ToList();

        public static bool IsTweening(object idOrTarget) => Matching(idOrTarget).Any();
        public static void Kill(object idOrTarget) => active.RemoveAll(t => Matching(idOrTarget).Contains(t));
        public static void Pause(object idOrTarget) { foreach (Tween t in Matching(idOrTarget)) t.Pause(); }
        public static void Play(object idOrTarget) { foreach (Tween t in Matching(idOrTarget)) t.Play(); }

        internal static void Tick(double dt)
        {
            foreach (Tween t in active.ToList())
            {
                if (!active.Contains(t) || !t.playing || t.complete) continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    active.Remove(t);
                    continue;
                }
                if (!t.Step(dt)) continue;
                t.onComplete?.Invoke();
                if (t.autoKill) active.Remove(t);
            }
        }

        internal static void Clear() => active.Clear();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, LoopType.Restart);
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween { t.autoKill = autoKill; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end) =>
            DOTween.Add(new Tweener { target = t, duration = duration, get = get, set = set, end = end });

        static Tweener Scale(Transform t, float duration, Action<Vector3> set, Vector3 end) =>
            To(t, duration, () => t.localScale, set, end);

        static Tweener Move(Transform t, float duration, Action<Vector3> set, Vector3 end) =>
            To(t, duration, () => t.localPosition, set, end);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            Scale(t, duration, v => t.localScale = v, Vector3.one * endValue);

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            Scale(t, duration, v => t.localScale = new Vector3(v.x, t.localScale.y, t.localScale.z), Vector3.one * endValue);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            Move(t, duration, v => t.localPosition = v, endValue);

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            Move(t, duration, v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), Vector3.one * endValue);

        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration) =>
            Move(t, duration, v => t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, v.z), Vector3.one * endValue);

        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration)
        {
            Tweener tw = Move(t, duration, v => t.localPosition = v, Vector3.zero);
            tw.path = path;
            return tw;
        }

        /// <summary>Swings the scale by punch, dying away, and ends where it started.</summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            // The elasticity argument is ignored in this stub, unlike DOTween, where it sets how
            // far the swing overshoots the start when bouncing back.
            Tweener tw = Scale(t, duration, v => t.localScale = v, Vector3.zero);
            tw.punch = punch;
            tw.vibrato = Math.Max(vibrato, 1);
            return tw;
        }
    }
}
