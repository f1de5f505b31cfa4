using System.Collections.Generic;

namespace GameBase.EventQueue
{
    /// <summary>The app's event queues by name.</summary>
    public class EventDispatcher
    {
        public static EventDispatcher Instance { get; } = new EventDispatcher();

        readonly Dictionary<string, EventQueue> m_Queues = new Dictionary<string, EventQueue>();

        /// <summary>The queue of that name, made on first use.</summary>
        public EventQueue RegisterQueue(string name)
        {
            lock (m_Queues)
            {
                if (!m_Queues.TryGetValue(name, out var queue))
                {
                    m_Queues[name] = queue = new EventQueue(name);
                }
                return queue;
            }
        }
    }
}
