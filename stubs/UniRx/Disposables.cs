// Stand-in for UniRx: its subject and disposable types, over System.Reactive's.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public interface ISubject<T> : IObserver<T>, IObservable<T> { }

    public sealed class Subject<T> : ISubject<T>, IDisposable
    {
        readonly System.Reactive.Subjects.Subject<T> inner = new System.Reactive.Subjects.Subject<T>();

        public void OnNext(T value) => inner.OnNext(value);
        public void OnError(Exception error) => inner.OnError(error);
        public void OnCompleted() => inner.OnCompleted();
        public IDisposable Subscribe(IObserver<T> observer) => inner.Subscribe(observer);
        public void Dispose() => inner.Dispose();
    }

    /// <summary>Disposables disposed together; one added after Dispose is disposed at once.</summary>
    public sealed class CompositeDisposable : ICollection<IDisposable>, IDisposable
    {
        readonly System.Reactive.Disposables.CompositeDisposable inner;

        public CompositeDisposable() { inner = new System.Reactive.Disposables.CompositeDisposable(); }
        public CompositeDisposable(params IDisposable[] disposables) { inner = new System.Reactive.Disposables.CompositeDisposable(disposables); }

        public int Count => inner.Count;
        public bool IsReadOnly => false;
        public bool IsDisposed => inner.IsDisposed;
        public void Add(IDisposable item) => inner.Add(item);
        public bool Remove(IDisposable item) => inner.Remove(item);
        public void Clear() => inner.Clear();
        public bool Contains(IDisposable item) => inner.Contains(item);
        public void CopyTo(IDisposable[] array, int arrayIndex) => inner.CopyTo(array, arrayIndex);
        public IEnumerator<IDisposable> GetEnumerator() => inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() => inner.Dispose();
    }

    public static class Disposable
    {
        public static IDisposable Empty => System.Reactive.Disposables.Disposable.Empty;

        public static IDisposable Create(Action dispose) => System.Reactive.Disposables.Disposable.Create(dispose);
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, ICollection<IDisposable> container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        /// <summary>Disposes it when the component's object is destroyed.</summary>
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            // A null component throws on its gameObject here, unlike UniRx, which disposes the
            // disposable at once and returns it. This stub also keeps adding to the trigger after
            // its object is destroyed, where UniRx disposes a late addition at once.
            var go = component.gameObject;
            var trigger = go.GetComponent<Triggers.ObservableDestroyTrigger>() ?? go.AddComponent<Triggers.ObservableDestroyTrigger>();
            trigger.disposables.Add(disposable);
            return disposable;
        }
    }
}

namespace UniRx.Triggers
{
    /// <summary>Disposes what AddTo gave it when its object is destroyed.</summary>
    public class ObservableDestroyTrigger : MonoBehaviour
    {
        internal readonly List<IDisposable> disposables = new List<IDisposable>();

        void OnDestroy()
        {
            foreach (var d in disposables) d.Dispose();
            disposables.Clear();
        }
    }
}
