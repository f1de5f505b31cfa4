using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Nornerio.Bamboo.PubSub
{
    /// <summary>
    /// In-process topics. Publish hands a topic to each subscriber that supports one of the
    /// topic's types, in subscription order, awaiting each in turn.
    /// </summary>
    public class PubSub : IPub, ISub
    {
        private readonly List<ISubscriber> _subscribers = new List<ISubscriber>();

        /// <summary>
        /// A subscriber removed by an earlier handler of the same topic does not get it. Every
        /// subscriber runs even when one fails; the failures are thrown together at the end.
        /// </summary>
        public async Task Publish(object topic)
        {
            List<Exception> errors = null;
            foreach (var subscriber in _subscribers.ToArray())
            {
                if (!_subscribers.Contains(subscriber) ||
                    !subscriber.GetSupportTopics().Any(t => t.IsInstanceOfType(topic)))
                {
                    continue;
                }

                try
                {
                    await subscriber.HandleTopic(topic);
                }
                catch (Exception e)
                {
                    (errors ??= new List<Exception>()).Add(e);
                }
            }

            if (errors != null)
            {
                throw new AggregateException(errors);
            }
        }

        public void Subscribe(ISubscriber subscriber)
        {
            _subscribers.Add(subscriber);
        }

        public void UnSubscribe(ISubscriber subscriber)
        {
            _subscribers.Remove(subscriber);
        }

        public IEnumerable<ISubscriber> GetAllHandler()
        {
            return _subscribers.ToArray();
        }

        /// <summary>
        /// Topics of type T, or derived from it, go to the handler until the result is disposed.
        /// </summary>
        public IDisposable Subscribe<T>(Action<T> handler)
        {
            var subscriber = new ActionSubscriber<T>(handler);
            Subscribe(subscriber);
            return Disposable.Create(() => UnSubscribe(subscriber));
        }

        /// <summary>
        /// For handlers that only need to know a topic of type T arrived.
        /// </summary>
        public IDisposable Subscribe<T>(Action handler)
        {
            return Subscribe<T>(_ => handler());
        }

        /// <summary>
        /// Each observer subscription subscribes to topics of type T until it is disposed.
        /// </summary>
        public IObservable<T> ToObservable<T>()
        {
            return Observable.Create<T>(observer => Subscribe<T>(observer.OnNext));
        }

        private sealed class ActionSubscriber<T> : ISubscriber<T>
        {
            private readonly Action<T> _handler;

            public ActionSubscriber(Action<T> handler)
            {
                _handler = handler;
            }

            public Task HandleTopic(T topic)
            {
                _handler(topic);
                return Task.CompletedTask;
            }

            public Task HandleTopic(object topic)
            {
                return HandleTopic((T) topic);
            }

            public IEnumerable<Type> GetSupportTopics()
            {
                return new[] {typeof(T)};
            }
        }
    }
}
