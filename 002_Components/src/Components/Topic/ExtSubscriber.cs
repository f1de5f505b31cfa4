using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nornerio.Bamboo.PubSub;
using System.Reactive.Disposables;

namespace Components.Topic
{
    public static class ExtSubscriber
    {
        /// <summary>
        /// Topics of type T, or derived from it, go to the async handler until the result is disposed; a publish
        /// waits for the handler's task.
        /// </summary>
        public static IDisposable Subscribe<T>(PubSub topics, Func<T, Task> handler)
        {
            var subscriber = new AsyncSubscriber<T>(handler);
            topics.Subscribe(subscriber);
            return Disposable.Create(() => topics.UnSubscribe(subscriber));
        }

        sealed class AsyncSubscriber<T> : ISubscriber<T>
        {
            readonly Func<T, Task> handler;

            public AsyncSubscriber(Func<T, Task> handler)
            {
                this.handler = handler;
            }

            public Task HandleTopic(T topic) => handler(topic);

            public Task HandleTopic(object topic) => HandleTopic((T) topic);

            public IEnumerable<Type> GetSupportTopics() => new[] { typeof(T) };
        }
    }
}
