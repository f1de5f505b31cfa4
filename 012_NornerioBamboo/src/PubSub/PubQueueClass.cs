using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nornerio.Bamboo.PubSub
{
    /// <summary>
    /// Publishes queued topics through the pub one at a time, each after the previous one's
    /// handlers finished. A disabled queue holds its topics until it is enabled again.
    /// </summary>
    public class PubQueue : IPubQueue
    {
        private readonly IPub _pub;
        private readonly LinkedList<(object Topic, TaskCompletionSource<bool> Done)> _queue =
            new LinkedList<(object Topic, TaskCompletionSource<bool> Done)>();
        private bool _enabled = true;
        private bool _draining;
        private bool _disposed;

        public PubQueue(IPub pub)
        {
            _pub = pub;
        }

        /// <summary>
        /// The task completes once this topic has been published.
        /// </summary>
        public Task AddToTail(object topic)
        {
            return Add(topic, false);
        }

        public Task AddToHead(object topic)
        {
            return Add(topic, true);
        }

        public void SetEnable(bool enable)
        {
            _enabled = enable;
            _ = Drain();
        }

        /// <summary>
        /// Topics still queued are dropped and their tasks cancelled.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
            foreach (var (_, done) in _queue)
            {
                done.TrySetCanceled();
            }
            _queue.Clear();
        }

        private Task Add(object topic, bool toHead)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(PubQueue));
            }

            var item = (topic, new TaskCompletionSource<bool>());
            if (toHead) _queue.AddFirst(item);
            else _queue.AddLast(item);
            _ = Drain();
            return item.Item2.Task;
        }

        private async Task Drain()
        {
            if (_draining)
            {
                return;
            }

            _draining = true;
            while (_enabled && !_disposed && _queue.Count > 0)
            {
                var (topic, done) = _queue.First.Value;
                _queue.RemoveFirst();
                try
                {
                    await _pub.Publish(topic);
                    done.TrySetResult(true);
                }
                catch (Exception e)
                {
                    done.TrySetException(e);
                }
            }
            _draining = false;
        }
    }
}
