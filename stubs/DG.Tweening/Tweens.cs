// Stand-in for DOTween (DG.Tweening): tweens and sequences that run on the stand-in player's frames, reach their end
// values and call their callbacks.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum UpdateType { Normal, Late, Fixed, Manual }

    public abstract class Tween
    {
        public object id;
        public object target;
        public TweenCallback onComplete;
        public TweenCallback onKill;

        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool isPlaying = true;
        internal bool active = true;
        internal bool isComplete;
        internal bool started;
        internal UpdateType updateType;
        internal Sequence parent;
        internal float elapsed;
        readonly TaskCompletionSource<bool> done = new TaskCompletionSource<bool>();

        /// <summary>The length of one loop, without the delay.</summary>
        internal abstract float Duration { get; }

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : delay + Duration * Math.Max(loops, 1);

        internal Task Done => done.Task;

        /// <summary>Called when the tween starts, after its delay: a tweener reads its start value.</summary>
        internal virtual void Startup() { }

        /// <summary>Shows the state at time t of the given loop (t in [0, Duration]).</summary>
        internal abstract void RenderLoop(int loop, float t);

        /// <summary>Goes to time t from the tween's start (delay included), calling the callbacks passed.</summary>
        internal void Render(float t)
        {
            if (TargetDestroyed())
            {
                Kill(false);
                return;
            }
            if (t < delay) return;
            if (!started)
            {
                started = true;
                Startup();
            }
            var p = t - delay;
            var d = Duration;
            var finished = loops >= 0 && p >= d * Math.Max(loops, 1);
            int loop;
            float lt;
            if (finished) { loop = Math.Max(loops, 1) - 1; lt = d; }
            else if (d <= 0) { loop = 0; lt = 0; }
            else { loop = (int)(p / d); lt = p - loop * d; }
            RenderLoop(loop, lt);
            if (!finished || isComplete || !active) return;
            isComplete = true;
            onComplete?.Invoke();
            if (parent == null)
            {
                done.TrySetResult(true);
                if (autoKill) Kill(false);
            }
        }

        bool TargetDestroyed() => target is UnityEngine.Object o && o == null;

        /// <summary>Advances a playing top-level tween by the frame's time.</summary>
        internal void Update(float deltaTime)
        {
            if (!active || !isPlaying || parent != null || isComplete) return;
            elapsed += deltaTime;
            Render(elapsed);
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete && !float.IsInfinity(FullDuration)) Render(FullDuration);
            if (!active) return;
            active = false;
            TweenManager.Remove(this);
            onKill?.Invoke();
            done.TrySetResult(false);
        }

        /// <summary>Back to the start, for the next loop of the sequence that holds it.</summary>
        internal virtual void Rewind()
        {
            isComplete = false;
            if (started) RenderLoop(0, 0);
        }
    }

    /// <summary>A tween of one value from where it is when the tween starts to an end value.</summary>
    public class Tweener : Tween
    {
        readonly float duration;
        readonly Func<Action<float>> setup;
        Action<float> apply;

        /// <param name="setup">Reads the start value when the tween starts and gives the setter of the eased
        /// progress (0 at the start value, 1 at the end value).</param>
        internal Tweener(float duration, Func<Action<float>> setup)
        {
            this.duration = duration;
            this.setup = setup;
        }

        internal override float Duration => duration;

        internal override void Startup() => apply = setup();

        internal override void RenderLoop(int loop, float t)
        {
            var back = loopType == LoopType.Yoyo && loop % 2 == 1;
            var time = back ? duration - t : t;
            apply?.Invoke(duration <= 0 ? 1 : EaseManager.Evaluate(easeType, null, time, duration, 1.70158f, 0));
        }
    }

    /// <summary>Tweens, intervals and callbacks placed on one timeline.</summary>
    public class Sequence : Tween
    {
        sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Item> items = new List<Item>();
        float duration, lastStart;
        int curLoop;

        internal override float Duration => duration;

        internal Sequence Insert(float at, Tween t)
        {
            TweenManager.Remove(t);
            t.parent = this;
            items.Add(new Item { at = at, tween = t });
            lastStart = at;
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        internal Sequence InsertCallback(float at, TweenCallback callback)
        {
            items.Add(new Item { at = at, callback = callback });
            duration = Math.Max(duration, at);
            return this;
        }

        internal Sequence Append(Tween t) => Insert(duration, t);

        internal Sequence Join(Tween t) => Insert(lastStart, t);

        internal Sequence Prepend(Tween t)
        {
            var shift = t.FullDuration;
            foreach (var i in items) i.at += shift;
            duration += shift;
            lastStart += shift;
            return Insert(0, t);
        }

        internal Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override void RenderLoop(int loop, float t)
        {
            while (curLoop < loop)
            {
                Advance(duration);
                curLoop++;
                foreach (var i in items)
                {
                    i.fired = false;
                    i.tween?.Rewind();
                }
            }
            Advance(t);
        }

        internal override void Rewind()
        {
            isComplete = false;
            curLoop = 0;
            foreach (var i in items)
            {
                i.fired = false;
                i.tween?.Rewind();
            }
        }

        /// <summary>Moves the nested tweens to time t and calls the callbacks placed up to it.</summary>
        void Advance(float t)
        {
            foreach (var i in items.ToArray())
            {
                if (!active) return;
                if (i.at > t) continue;
                if (i.callback != null)
                {
                    if (i.fired) continue;
                    i.fired = true;
                    i.callback();
                }
                else if (!i.tween.isComplete && i.tween.active) i.tween.Render(t - i.at);
            }
        }
    }

    /// <summary>Runs the playing tweens on the stand-in player's frames: normal ones after Update, late ones
    /// after LateUpdate.</summary>
    static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                StandInPlayer.Updated += () => Run(UpdateType.Normal);
                StandInPlayer.LateUpdated += () => Run(UpdateType.Late);
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t) => tweens.Remove(t);

        internal static IEnumerable<Tween> All => tweens.ToArray();

        static void Run(UpdateType type)
        {
            foreach (var t in tweens.ToArray())
                if (t.updateType == type || (type == UpdateType.Normal && t.updateType == UpdateType.Fixed))
                    t.Update(Time.deltaTime);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            var s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            Start(new Tweener(duration, () => e => setter(startValue + (endValue - startValue) * e)), null);

        /// <summary>Kills the tweens whose id or target is targetOrId; with complete they reach their end first.
        /// Gives how many were killed.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            var n = 0;
            foreach (var t in TweenManager.All)
                if (Equals(t.id, targetOrId) || Equals(t.target, targetOrId))
                {
                    t.Kill(complete);
                    n++;
                }
            return n;
        }

        internal static Tweener Start(Tweener t, object target)
        {
            t.target = target;
            TweenManager.Add(t);
            return t;
        }
    }
}
