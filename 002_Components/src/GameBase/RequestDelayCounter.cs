using System;
using System.Collections.Generic;
using System.Diagnostics;
using UniRx;

namespace GameBase
{
    /// <summary>
    /// Measures how long the server takes to answer the counted requests: each sent request of a counted header
    /// waits for the first received message of its response header, and RespStream gives the delay, or a
    /// timeout once the request has waited its time unanswered.
    /// </summary>
    public class RequestDelayCounter
    {
        public struct Delay
        {
            public string ReqHead;
            public long DelayMs;
            public bool Timeout;
        }

        class Counted
        {
            public string ReqHead, RespHead;
            public int TimeoutMs;
            public bool ReportTimeout;
        }

        class Pending
        {
            public Counted Counted;
            public Stopwatch Clock;
            public IDisposable Timer;
        }

        readonly Subject<Delay> m_Resp = new Subject<Delay>();
        readonly Dictionary<string, Counted> m_Counted = new Dictionary<string, Counted>();
        readonly List<Pending> m_Pending = new List<Pending>();

        public IObservable<Delay> RespStream => m_Resp;

        /// <summary>Counts the requests of reqHead, answered by respHead; a request unanswered after timeoutMs is
        /// given up, and reported as a timeout when reportTimeout.</summary>
        public void Count(string reqHead, string respHead, int timeoutMs, bool reportTimeout)
        {
            m_Counted[reqHead] = new Counted { ReqHead = reqHead, RespHead = respHead, TimeoutMs = timeoutMs, ReportTimeout = reportTimeout };
        }

        public void Request(string reqHead)
        {
            if (!m_Counted.TryGetValue(reqHead, out var counted))
            {
                return;
            }
            var pending = new Pending { Counted = counted, Clock = Stopwatch.StartNew() };
            m_Pending.Add(pending);
            pending.Timer = Observable.Timer(TimeSpan.FromMilliseconds(counted.TimeoutMs)).Subscribe(_ =>
            {
                if (m_Pending.Remove(pending) && counted.ReportTimeout)
                {
                    m_Resp.OnNext(new Delay { ReqHead = counted.ReqHead, DelayMs = pending.Clock.ElapsedMilliseconds, Timeout = true });
                }
            });
        }

        public void Response(string respHead)
        {
            var pending = m_Pending.Find(p => p.Counted.RespHead == respHead);
            if (pending == null)
            {
                return;
            }
            m_Pending.Remove(pending);
            pending.Timer.Dispose();
            m_Resp.OnNext(new Delay { ReqHead = pending.Counted.ReqHead, DelayMs = pending.Clock.ElapsedMilliseconds });
        }

        /// <summary>Forgets the unanswered requests.</summary>
        public void Reset()
        {
            foreach (var pending in m_Pending)
            {
                pending.Timer.Dispose();
            }
            m_Pending.Clear();
        }
    }
}
