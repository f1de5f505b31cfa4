// Stand-in for UniRx: a thin layer over System.Reactive. The frame sources and the main-thread scheduler run on
// the stand-in player's frames; the operators are System.Reactive's. Subscribe(Action...) comes from
// System.Reactive's System.ObservableExtensions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static class Observable
    {
        public static IObservable<T> Return<T>(T value) => Rx.Return(value, ImmediateScheduler.Instance);

        public static IObservable<T> Throw<T>(Exception error) => Rx.Throw<T>(error, ImmediateScheduler.Instance);

        public static IObservable<T> Empty<T>() => Rx.Empty<T>(ImmediateScheduler.Instance);

        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe) => Rx.Create(subscribe);

        /// <summary>The source the factory makes anew for each subscription.</summary>
        public static IObservable<T> Defer<T>(Func<IObservable<T>> observableFactory) => Rx.Defer(observableFactory);

        /// <summary>The task's result, once, or its failure.</summary>
        public static IObservable<T> ToObservable<T>(this System.Threading.Tasks.Task<T> task) =>
            System.Reactive.Threading.Tasks.TaskObservableExtensions.ToObservable(task);

        /// <summary>The frame count since subscribing (from 0), once each frame after the behaviours' Update.</summary>
        public static IObservable<long> EveryUpdate() => EveryFrame(false, 1);

        /// <summary>As EveryUpdate, after the behaviours' LateUpdate.</summary>
        public static IObservable<long> EveryLateUpdate() => EveryFrame(true, 1);

        /// <summary>0, 1, 2 ... every intervalFrameCount frames.</summary>
        public static IObservable<long> IntervalFrame(int intervalFrameCount) => EveryFrame(false, intervalFrameCount);

        /// <summary>One value after dueTime, on the main-thread scheduler.</summary>
        public static IObservable<long> Timer(TimeSpan dueTime) => Rx.Timer(dueTime, Scheduler.MainThread);

        static IObservable<long> EveryFrame(bool late, int every) => Rx.Create<long>(o =>
        {
            long frames = 0, count = 0;
            Action tick = () =>
            {
                if (++frames % every == 0) o.OnNext(count++);
            };
            if (late) StandInPlayer.LateUpdated += tick;
            else StandInPlayer.Updated += tick;
            return System.Reactive.Disposables.Disposable.Create(() =>
            {
                if (late) StandInPlayer.LateUpdated -= tick;
                else StandInPlayer.Updated -= tick;
            });
        });

        /// <summary>The last value of each source, in order, once all have completed.</summary>
        public static IObservable<T[]> WhenAll<T>(params IObservable<T>[] sources) => WhenAll((IEnumerable<IObservable<T>>)sources);

        public static IObservable<T[]> WhenAll<T>(this IEnumerable<IObservable<T>> sources)
        {
            var all = sources.ToArray();
            return all.Length == 0 ? Return(new T[0]) : Rx.Select(Rx.Zip(all.Select(Rx.LastAsync)), l => l.ToArray());
        }

        public static IObservable<R> Select<T, R>(this IObservable<T> source, Func<T, R> selector) => Rx.Select(source, selector);

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.Where(source, predicate);

        public static IObservable<R> SelectMany<T, R>(this IObservable<T> source, Func<T, IObservable<R>> selector) => Rx.SelectMany(source, selector);

        public static IObservable<R> SelectMany<T, R>(this IObservable<T> source, Func<T, IEnumerable<R>> selector) => Rx.SelectMany(source, selector);

        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source) => Rx.DistinctUntilChanged(source);

        public static IObservable<T> Share<T>(this IObservable<T> source) => Rx.RefCount(Rx.Publish(source));

        public static IConnectableObservable<T> Publish<T>(this IObservable<T> source) => Rx.Publish(source);

        public static IObservable<T> Merge<T>(this IObservable<T> source, params IObservable<T>[] others) => Rx.Merge(new[] { source }.Concat(others));

        public static IObservable<A> Scan<T, A>(this IObservable<T> source, A seed, Func<A, T, A> accumulator) => Rx.Scan(source, seed, accumulator);

        public static IObservable<T> Throttle<T>(this IObservable<T> source, TimeSpan dueTime, IScheduler scheduler) => Rx.Throttle(source, dueTime, scheduler);

        public static IObservable<T> Throttle<T>(this IObservable<T> source, TimeSpan dueTime) => Rx.Throttle(source, dueTime, Scheduler.MainThread);

        public static IObservable<T> Timeout<T>(this IObservable<T> source, TimeSpan dueTime, IScheduler scheduler) => Rx.Timeout(source, dueTime, scheduler);

        public static IObservable<T> Timeout<T>(this IObservable<T> source, TimeSpan dueTime) => Rx.Timeout(source, dueTime, Scheduler.MainThread);

        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime) => Rx.Delay(source, dueTime, Scheduler.MainThread);

        public static IObservable<T> Catch<T, TException>(this IObservable<T> source, Func<TException, IObservable<T>> errorHandler)
            where TException : Exception => Rx.Catch(source, errorHandler);

        /// <summary>Ends the sequence quietly on an error.</summary>
        public static IObservable<T> CatchIgnore<T>(this IObservable<T> source) => Rx.Catch(source, Rx.Empty<T>());

        public static IObservable<T> SkipWhile<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.SkipWhile(source, predicate);

        public static IObservable<T> Skip<T>(this IObservable<T> source, int count) => Rx.Skip(source, count);

        public static IObservable<T> Take<T>(this IObservable<T> source, int count) => Rx.Take(source, count);

        /// <summary>The first value, then completion (an operator, as UniRx's; it does not block).</summary>
        public static IObservable<T> First<T>(this IObservable<T> source) => Rx.FirstAsync(source);

        public static IObservable<T> FirstOrDefault<T>(this IObservable<T> source) => Rx.FirstOrDefaultAsync(source);

        /// <summary>The last value, once the source completes.</summary>
        public static System.Threading.Tasks.Task<T> ToTask<T>(this IObservable<T> source) =>
            System.Reactive.Threading.Tasks.TaskObservableExtensions.ToTask(source);

        public static IObservable<T> First<T>(this IObservable<T> source, Func<T, bool> predicate) => Rx.FirstAsync(source, predicate);

        /// <summary>Delivers the values on the frame thread, at the next frame.</summary>
        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source) => Rx.ObserveOn(source, Scheduler.MainThread);
    }

    public static class Scheduler
    {
        /// <summary>Runs work on the stand-in player's frames, by frame time.</summary>
        public static IScheduler MainThread { get; } = new FrameScheduler();

        /// <summary>The same as MainThread here: the stand-in's frame time has no scale.</summary>
        public static IScheduler MainThreadIgnoreTimeScale => MainThread;
    }

    /// <summary>A scheduler whose clock is the frame time and whose work runs at the start of the first frame
    /// at or past its due time.</summary>
    sealed class FrameScheduler : LocalScheduler
    {
        static readonly DateTimeOffset Start = DateTimeOffset.UtcNow;
        readonly List<(float due, Action run)> queue = new List<(float, Action)>();
        bool hooked;

        public override DateTimeOffset Now => Start + TimeSpan.FromSeconds(Time.unscaledTime);

        public override IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            if (!hooked)
            {
                hooked = true;
                StandInPlayer.Updated += RunDue;
            }
            var d = new System.Reactive.Disposables.SingleAssignmentDisposable();
            var cancelled = new System.Reactive.Disposables.BooleanDisposable();
            queue.Add((Time.unscaledTime + (float)Math.Max(0, dueTime.TotalSeconds), () =>
            {
                if (!cancelled.IsDisposed) d.Disposable = action(this, state);
            }));
            return new System.Reactive.Disposables.CompositeDisposable(cancelled, d);
        }

        void RunDue()
        {
            var now = Time.unscaledTime;
            var due = queue.Where(q => q.due <= now).ToList();
            queue.RemoveAll(q => q.due <= now);
            foreach (var q in due) q.run();
        }
    }
}
