/*
 * Publishing contracts: IPub publishes a topic asynchronously, and a disposable IPubQueue queues
 * topics at its head or tail.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Nornerio.Bamboo.PubSub
{
	public interface IPub
	{
		Task Publish(object topic);
	}

	public interface IPubQueue:System.IDisposable
	{
		Task AddToTail(object topic);
		Task AddToHead(object topic);
		void SetEnable(bool enable);
	}
}
