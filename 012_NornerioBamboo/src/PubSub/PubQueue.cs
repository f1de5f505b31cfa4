/*
 * Creates publish queues over an IPub and keeps a static registry so each pairing of a pub and a
 * key shares one queue. The queue lives until it is detached or the registry is cleared, and
 * either one disposes it.
 */
using System.Collections.Generic;

namespace Nornerio.Bamboo.PubSub
{
	public static class PubSubExtension
	{
		/// <summary>
		/// Each call makes a fresh queue that is not in the registry, so the caller owns its
		/// disposal.
		/// </summary>
		public static IPubQueue AddPubQueue(this IPub pub)
		{
			return new PubQueue(pub);
		}
	}

	public static class PubQueueManager
	{
		static Dictionary<string, IPubQueue> _pubQueues = new Dictionary<string, IPubQueue>();

		/// <summary>
		/// IPubQueue的唯一性是指pub实例.hash值和key值相同
		/// </summary>
		public static IPubQueue AttachPubQueue(this IPub pub, string key)
		{
			// The registry key joins the pub's hash code and the key, such as "12345.chat", so
			// identity rests on GetHashCode rather than on the reference.
			var hash = $"{pub.GetHashCode()}.{key}";
			if(!_pubQueues.TryGetValue(hash, out var pubQueue))
			{
				pubQueue = pub.AddPubQueue();
				_pubQueues.Add(hash, pubQueue);
			}
			return pubQueue;
		}

		public static void DetachPubQueue(this IPub pub, string key)
		{
			var hash = $"{pub.GetHashCode()}.{key}";
			if (_pubQueues.TryGetValue(hash, out var pubQueue))
			{
				// Disposes the queue before dropping the entry; an unknown key does nothing.
				pubQueue.Dispose();
				_pubQueues.Remove(hash);
			}
		}

		public static void Clear()
		{
			_pubQueues.Values.ForEach(p => p.Dispose());
			_pubQueues.Clear();
		}
	}
}
