using System;
using System.Collections.Generic;
using System.Reflection;

namespace GameBase.EventQueue
{
    /// <summary>A message of a queue and the ticks it was pushed at.</summary>
    public class Event
    {
        public object Msg;
        public long ReceivedTimeTicks;
    }

    /// <summary>
    /// A queue of messages between the comms, the models and the views. Messages are pushed from any thread and
    /// delivered by Update, in order: each to the attached handlers, then to every public method
    /// (message, long ticks) of the registered objects whose first parameter takes the message.
    /// </summary>
    public class EventQueue : IWritableEventQueue, IReadableEventQueue
    {
        public string Name { get; }

        readonly Queue<Event> m_Events = new Queue<Event>();
        readonly List<Action<Event>> m_Handlers = new List<Action<Event>>();
        readonly List<(object receiver, MethodInfo method)> m_Receivers = new List<(object, MethodInfo)>();

        public EventQueue(string name)
        {
            Name = name;
        }

        public bool PushMsg(object msg)
        {
            lock (m_Events)
            {
                m_Events.Enqueue(new Event { Msg = msg, ReceivedTimeTicks = DateTime.Now.Ticks });
            }
            return true;
        }

        public void AttachHandler(Action<Event> handler)
        {
            m_Handlers.Add(handler);
        }

        public void DetachHandler(Action<Event> handler)
        {
            m_Handlers.Remove(handler);
        }

        public void Register(object receiver)
        {
            foreach (var method in receiver.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                var ps = method.GetParameters();
                if (ps.Length == 2 && ps[1].ParameterType == typeof(long) && !ps[0].ParameterType.IsByRef)
                {
                    m_Receivers.Add((receiver, method));
                }
            }
        }

        public void Unregister(object receiver)
        {
            m_Receivers.RemoveAll(r => ReferenceEquals(r.receiver, receiver));
        }

        /// <summary>Delivers the messages queued so far.</summary>
        public void Update()
        {
            Event[] events;
            lock (m_Events)
            {
                events = m_Events.ToArray();
                m_Events.Clear();
            }
            foreach (var e in events)
            {
                foreach (var handler in m_Handlers.ToArray())
                {
                    handler(e);
                }
                foreach (var (receiver, method) in m_Receivers.ToArray())
                {
                    if (e.Msg != null && method.GetParameters()[0].ParameterType.IsInstanceOfType(e.Msg))
                    {
                        method.Invoke(receiver, new[] { e.Msg, e.ReceivedTimeTicks });
                    }
                }
            }
        }
    }
}
