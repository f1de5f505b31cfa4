/*
 * Tests the in-process PubSub. Subscribe registers a handler for a topic type and returns a
 * disposable handle, and Publish is awaited until delivery. A subscription to a base type also
 * receives subclass topics, and handlers run in the order they subscribed. A publish queue
 * attached by name can hold topics while disabled and publish them in order once enabled.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nornerio.Bamboo.PubSub;
using Xunit;

namespace IntegratedClient.Tests.Libraries
{
    // In-process publish/subscribe.
    public class PubSubTests
    {
        private class Topic { public int N; }
        private class LoginTopic : Topic { }
        private class OtherTopic { }

        [Fact]
        public async Task Topics_reach_typed_subscribers_in_order_until_disposed()
        {
            var topics = new PubSub();
            var seen = new List<string>();
            // Subscribed first, so for a LoginTopic this handler runs before both LoginTopic
            // handlers.
            var any = topics.Subscribe<Topic>(t => seen.Add("topic" + t.N));
            var login = topics.Subscribe<LoginTopic>(t => seen.Add("login" + t.N));
            // Parameterless overload; it is never disposed, so it fires for N = 3 and N = 4 as
            // well.
            topics.Subscribe<LoginTopic>(() => seen.Add("login!"));
            // OtherTopic is never published and does not derive from Topic, so "other" never
            // appears.
            topics.Subscribe<OtherTopic>(_ => seen.Add("other"));
            var observed = new List<int>();
            var observation = topics.ToObservable<Topic>().Subscribe(t => observed.Add(t.N));

            await topics.Publish(new LoginTopic {N = 1});
            await topics.Publish(new Topic {N = 2});
            login.Dispose();
            observation.Dispose();
            await topics.Publish(new LoginTopic {N = 3});
            any.Dispose();
            await topics.Publish(new LoginTopic {N = 4});

            Assert.Equal(new[] {"topic1", "login1", "login!", "topic2", "topic3", "login!", "login!"}, seen);
            Assert.Equal(new[] {1, 2}, observed);
        }

        [Fact]
        public void A_disabled_queue_holds_topics_and_publishes_them_in_order_when_enabled()
        {
            var topics = new PubSub();
            var seen = new List<int>();
            topics.Subscribe<Topic>(t => seen.Add(t.N));
            // Attaching the same name twice returns the same queue instance.
            var queue = topics.AttachPubQueue("test");
            Assert.Same(queue, topics.AttachPubQueue("test"));

            queue.SetEnable(false);
            var first = queue.AddToTail(new Topic {N = 1});
            queue.AddToTail(new Topic {N = 2});
            // AddToHead puts this topic ahead of those already held, so enabling the queue
            // delivers 0, 1, 2.
            queue.AddToHead(new Topic {N = 0});
            Assert.Empty(seen);
            queue.SetEnable(true);
            // The task returned by AddToTail completes once its topic has been published.
            Assert.True(first.IsCompleted);
            Assert.Equal(new[] {0, 1, 2}, seen);

            queue.SetEnable(false);
            var dropped = queue.AddToTail(new Topic {N = 3});
            topics.DetachPubQueue("test");
            // Detaching a queue that still holds topics cancels their tasks without publishing
            // them.
            Assert.True(dropped.IsCanceled);
            Assert.Equal(new[] {0, 1, 2}, seen);
        }
    }
}
