// Stand-in for DOTween (DG.Tweening): the few tweens the project starts, played linearly on the engine's game clock.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Called when a tween has played all its loops.
    /// </summary>
    public delegate void TweenCallback();

    /// <summary>
    /// How a tween plays its loops after the first.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    /// <summary>
    /// How a rotation tween reaches its end angles.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    /// <summary>
    /// A running tween: it plays from its start value to its end value in Duration seconds of game time,
    /// ticking once a frame on EngineHost.TweenUpdate.
    /// </summary>
    public abstract class Tween
    {
        private static readonly List<Tween> running = new List<Tween>();

        internal UnityEngine.Object Target;
        internal float Duration;
        internal int Loops = 1;
        internal LoopType LoopType = LoopType.Restart;
        internal TweenCallback OnCompleteCallback;
        internal bool IsKilled;
        private double elapsed;

        static Tween()
        {
            EngineHost.TweenUpdate += UpdateAll;
        }

        internal Tween(UnityEngine.Object target, float duration)
        {
            Target = target;
            Duration = duration;
            running.Add(this);
        }

        /// <summary>
        /// Sets the target to the value at position t, where 0 is the start value, 1 the end value, and values
        /// beyond 1 continue the change (incremental loops).
        /// </summary>
        internal abstract void Apply(float t);

        internal static void UpdateAll()
        {
            float deltaTime = Time.deltaTime;
            foreach (Tween tween in running.ToArray())
            {
                if (tween.IsKilled)
                {
                    continue;
                }
                // A tween whose target was destroyed is dropped without completing.
                if (tween.Target == null)
                {
                    tween.Remove();
                    continue;
                }
                tween.Advance(deltaTime);
            }
        }

        internal static int KillTweensOf(UnityEngine.Object target, bool complete)
        {
            int count = 0;
            foreach (Tween tween in running.ToArray())
            {
                if (tween.IsKilled || !ReferenceEquals(tween.Target, target))
                {
                    continue;
                }
                count++;
                if (complete)
                {
                    tween.Complete();
                }
                else
                {
                    tween.Remove();
                }
            }
            return count;
        }

        private void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            if (Duration <= 0f)
            {
                // Nothing to play: the end of the first loop, and done unless it loops forever.
                Apply(Position(0, 1f));
                if (Loops >= 0)
                {
                    Complete();
                }
                return;
            }
            int loop = (int)Math.Min(elapsed / Duration, int.MaxValue);
            if (Loops >= 0 && loop >= Loops)
            {
                Complete();
                return;
            }
            float fraction = (float)((elapsed - (double)loop * Duration) / Duration);
            Apply(Position(loop, fraction));
        }

        /// <summary>
        /// Jumps to the end of the last loop (of the current one when it loops forever), removes the tween and
        /// calls OnComplete.
        /// </summary>
        private void Complete()
        {
            int lastLoop = Loops >= 0 ? Math.Max(Loops, 1) - 1 : CurrentLoop();
            Apply(Position(lastLoop, 1f));
            Remove();
            if (OnCompleteCallback != null)
            {
                try
                {
                    OnCompleteCallback();
                }
                catch (Exception e)
                {
                    EngineHost.ReportException(e);
                }
            }
        }

        private int CurrentLoop()
        {
            return Duration > 0f ? (int)Math.Min(elapsed / Duration, int.MaxValue) : 0;
        }

        private float Position(int loop, float fraction)
        {
            switch (LoopType)
            {
                case LoopType.Yoyo:
                    return loop % 2 == 0 ? fraction : 1f - fraction;
                case LoopType.Incremental:
                    return loop + fraction;
                default:
                    return fraction;
            }
        }

        private void Remove()
        {
            IsKilled = true;
            running.Remove(this);
        }
    }

    /// <summary>
    /// A tween of one value of its target, set through a function of the play position.
    /// </summary>
    public sealed class Tweener : Tween
    {
        private readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
            : base(target, duration)
        {
            this.apply = apply;
        }

        internal override void Apply(float t)
        {
            apply(t);
        }
    }

    /// <summary>
    /// The DO... shortcuts that start a tween on a transform, material or UI graphic, and DOKill.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = target.position;
            return new Tweener(target, duration, t => target.position = Snap(Lerp(start, endValue, t), snapping));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = target.localPosition;
            return new Tweener(target, duration, t => target.localPosition = Snap(Lerp(start, endValue, t), snapping));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = target.rotation.eulerAngles;
            Vector3 end = EndAngles(start, endValue, mode);
            return new Tweener(target, duration, t => target.rotation = Quaternion.Euler(Lerp(start, end, t)));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = target.localRotation.eulerAngles;
            Vector3 end = EndAngles(start, endValue, mode);
            return new Tweener(target, duration, t => target.localRotation = Quaternion.Euler(Lerp(start, end, t)));
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color start = target.color;
            return new Tweener(target, duration, t => target.color = Lerp(start, endValue, t));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color start = target.color;
            return new Tweener(target, duration, t => target.color = Lerp(start, endValue, t));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = target.color.a;
            return new Tweener(target, duration, t =>
            {
                // Only the alpha is tweened; the colour keeps whatever it has now.
                Color color = target.color;
                target.color = new Color(color.r, color.g, color.b, start + (endValue - start) * t);
            });
        }

        /// <summary>
        /// Stops the tweens on target (with complete, they jump to their end and call OnComplete first) and
        /// returns how many there were.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return Tween.KillTweensOf(target, complete);
        }

        /// <summary>
        /// Fast turns each angle the short way round; FastBeyond360 turns by the difference as given.
        /// </summary>
        private static Vector3 EndAngles(Vector3 start, Vector3 end, RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360)
            {
                return end;
            }
            return new Vector3(start.x + ShortAngle(end.x - start.x), start.y + ShortAngle(end.y - start.y),
                start.z + ShortAngle(end.z - start.z));
        }

        private static float ShortAngle(float difference)
        {
            float angle = difference % 360f;
            if (angle > 180f)
            {
                angle -= 360f;
            }
            else if (angle < -180f)
            {
                angle += 360f;
            }
            return angle;
        }

        private static Vector3 Lerp(Vector3 start, Vector3 end, float t)
        {
            return new Vector3(start.x + (end.x - start.x) * t, start.y + (end.y - start.y) * t,
                start.z + (end.z - start.z) * t);
        }

        private static Color Lerp(Color start, Color end, float t)
        {
            return new Color(start.r + (end.r - start.r) * t, start.g + (end.g - start.g) * t,
                start.b + (end.b - start.b) * t, start.a + (end.a - start.a) * t);
        }

        private static Vector3 Snap(Vector3 value, bool snapping)
        {
            if (!snapping)
            {
                return value;
            }
            return new Vector3((float)Math.Round(value.x), (float)Math.Round(value.y), (float)Math.Round(value.z));
        }
    }

    /// <summary>
    /// Settings chained onto a tween after it starts.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Plays the tween loops times (-1: forever) in the given way.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.Loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.LoopType = loopType;
            return t;
        }

        /// <summary>
        /// Calls action once, when the tween has played all its loops.
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnCompleteCallback = action;
            return t;
        }
    }
}
