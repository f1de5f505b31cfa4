/*
 * Subscription contracts: ISub adds, removes and lists subscribers, and each subscriber handles
 * topics asynchronously, optionally typed, and names the topic types it supports.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Nornerio.Bamboo.PubSub
{
	public interface ISub
	{
		void Subscribe(ISubscriber subscriber);
		void UnSubscribe(ISubscriber subscriber);
		IEnumerable<ISubscriber> GetAllHandler();
	}

	public interface ISubscriber
	{
		Task HandleTopic(object topic);
		IEnumerable<Type> GetSupportTopics();
	}

	public interface ISubscriber<in T> : ISubscriber
	{
		Task HandleTopic(T topic);
	}
}
