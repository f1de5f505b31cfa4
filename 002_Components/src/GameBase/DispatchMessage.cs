using System;
using System.Collections.Generic;

namespace GameBase
{
    /// <summary>A handler of one message: its fields (the header first) and the ticks it was received at.</summary>
    public delegate void TMessageProc(List<string> strList, long receivedTimeTicks);

    /// <summary>The slots a header's handlers sit in: one handler per slot, the slots run in this order.</summary>
    public enum TChannel
    {
        chDefault,
        ch1,
    }

    /// <summary>A received message as the dispatcher keeps it.</summary>
    public struct TReceivedMessage
    {
        public List<string> data;
        public long receivedTimeTicks;
    }

    /// <summary>
    /// The queue between the connection and the comms: received messages wait here until a comm's update
    /// dispatches them, one at a time, to the handlers registered for their header (the first field). Net state
    /// changes of the connection travel in the same queue, so they reach the comms in order with the messages.
    /// A message dispatched as a network message is announced through OnNewMessageReceived and kept in the
    /// current super block (getCachedMessage) until retainSuperBlockCount starts the next block, so that a game
    /// recorder started late can read the round's messages.
    /// </summary>
    public class DispatchMessage
    {
        public event TMessageProc OnNewMessageReceived;

        /// <summary>Raised, as the queue reaches them, for the connection's net state changes.</summary>
        public event Action<TNetStateInfo> OnNetState;

        readonly Queue<object> m_Queue = new Queue<object>();
        readonly Dictionary<string, SortedDictionary<TChannel, TMessageProc>> m_Procs = new Dictionary<string, SortedDictionary<TChannel, TMessageProc>>();
        readonly List<TReceivedMessage> m_SuperBlock = new List<TReceivedMessage>();

        /// <summary>Queues a message; safe from the connection's thread.</summary>
        public void pushMessage(List<string> data, long receivedTimeTicks)
        {
            lock (m_Queue)
            {
                m_Queue.Enqueue(new TReceivedMessage { data = data, receivedTimeTicks = receivedTimeTicks });
            }
        }

        /// <summary>Queues a net state change of the connection; safe from the connection's thread.</summary>
        public void pushNetState(TNetStateInfo info)
        {
            lock (m_Queue)
            {
                m_Queue.Enqueue(info);
            }
        }

        /// <summary>Sets the handler of a header in a channel, replacing the one registered there before.</summary>
        public void registerMsgProc(string header, TMessageProc proc, TChannel channel)
        {
            if (!m_Procs.TryGetValue(header, out var procs))
            {
                m_Procs[header] = procs = new SortedDictionary<TChannel, TMessageProc>();
            }
            procs[channel] = proc;
        }

        /// <summary>
        /// Dispatches the next queued message to its header's handlers, channel by channel, after raising the
        /// net state changes queued before it. False when no message is left. A message whose header has no
        /// handler is taken from the queue all the same.
        /// </summary>
        public bool dispatchMessage(bool isNetMessage, out List<string> data)
        {
            while (true)
            {
                object next;
                lock (m_Queue)
                {
                    if (m_Queue.Count == 0)
                    {
                        data = null;
                        return false;
                    }
                    next = m_Queue.Dequeue();
                }

                if (next is TNetStateInfo state)
                {
                    OnNetState?.Invoke(state);
                    continue;
                }

                var msg = (TReceivedMessage)next;
                data = msg.data;
                if (isNetMessage)
                {
                    m_SuperBlock.Add(msg);
                    OnNewMessageReceived?.Invoke(msg.data, msg.receivedTimeTicks);
                }
                if (data.Count > 0 && m_Procs.TryGetValue(data[0], out var procs))
                {
                    foreach (var proc in new List<TMessageProc>(procs.Values))
                    {
                        proc(data, msg.receivedTimeTicks);
                    }
                }
                return true;
            }
        }

        /// <summary>The network messages dispatched in the current super block, in order.</summary>
        public IEnumerable<TReceivedMessage> getCachedMessage()
        {
            return m_SuperBlock.ToArray();
        }

        /// <summary>Starts the next super block: the messages kept so far are dropped.</summary>
        public void retainSuperBlockCount()
        {
            m_SuperBlock.Clear();
        }
    }
}
