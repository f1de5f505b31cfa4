using System;

namespace GameBase
{
    /// <summary>
    /// Keeps a connection's liveness, driven by the comm's update: after intervalMs without a received message
    /// (Reset) it sends a probe; when no message follows within timeoutMs it reports Status.Timeout and sends the
    /// next probe after another interval. Asleep, it does nothing.
    /// </summary>
    public class HeartBeat : IDisposable
    {
        public enum Status
        {
            Timeout,
        }

        public bool isSleep;

        readonly Action m_Send;
        readonly Action<Status> m_OnTimeout;
        readonly string m_Name;
        readonly long m_IntervalMs;
        readonly long m_TimeoutMs;
        long m_SilentMs;
        long m_WaitingMs = -1;
        bool m_Disposed;

        public HeartBeat(Action send, Action<Status> onTimeout, string name, long intervalMs, long timeoutMs)
        {
            m_Send = send;
            m_OnTimeout = onTimeout;
            m_Name = name;
            m_IntervalMs = intervalMs;
            m_TimeoutMs = timeoutMs;
        }

        public void Update(long msElapsed)
        {
            if (m_Disposed || isSleep)
            {
                return;
            }
            if (m_WaitingMs >= 0)
            {
                m_WaitingMs += msElapsed;
                if (m_WaitingMs >= m_TimeoutMs)
                {
                    m_WaitingMs = -1;
                    m_SilentMs = 0;
                    TextLog.writeLine(TLogType.ltWarning, m_Name + " heartbeat timed out");
                    m_OnTimeout(Status.Timeout);
                }
                return;
            }
            m_SilentMs += msElapsed;
            if (m_SilentMs >= m_IntervalMs)
            {
                m_SilentMs = 0;
                m_WaitingMs = 0;
                m_Send();
            }
        }

        /// <summary>A message arrived: the connection is alive.</summary>
        public void Reset()
        {
            m_SilentMs = 0;
            m_WaitingMs = -1;
        }

        public void Dispose()
        {
            m_Disposed = true;
        }
    }
}
