/*
 * Replays a stored game record in real time as one persistent scene object. SetRecord sorts the
 * messages, fixes the start tick and length, and merges server and user messages by time into a
 * MessageDispatcher, each paired with its handler. Play rewinds the dispatcher and starts the
 * clock. Each Update advances the clock by scaled frame time and runs every message now due:
 * server messages go to the DispatchMessage from SetDispatcher, and both kinds raise events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameBase;
using UnityEngine;

namespace Components.GameRecord
{
    public class GameRecordPlayer : MonoBehaviour
    {
        DispatchMessage m_dispatcher;

        float m_passedTimeSeconds = 0f;
        long m_msgStartTime = 0;
        float m_speed = 1f;
        public GameRecord Record { get; private set; }

        /// <summary>
        /// Also sets the global Time.timeScale, which scales the frame time Update adds, so 2 plays
        /// twice as fast.
        /// </summary>
        public float Speed
        {
            get => m_speed;
            set
            {
                m_speed = value;
                Time.timeScale = value;
            }
        }

        public bool Running { get; set; }

        public float TimeLengthSeconds { get; private set; }
        public float Progress { get; private set; }

        public static GameRecordPlayer Instance { get; private set; }

        /// <summary>
        /// A second instance destroys its own GameObject; the first one survives scene loads.
        /// </summary>
        void Awake()
        {
            if (Instance != null)
            {
                DebugWrapper.LogErrorFormat("Do Not Instnatite Multi Instance For GameRecordPlayer!");
                Destroy(this.gameObject);
                return;
            }
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

        /// <summary>
        /// 设置要播放的牌局
        /// </summary>
        /// <param name="record"></param>
        public void SetRecord(GameRecord record)
        {
            this.Record = record;
            this.Record.Messages.Sort((a, b) => a.TimeTicks.CompareTo(b.TimeTicks));
            var startMsg = findByHeader("<sg_Qiju_Start>");
            if (startMsg.Data != null)
                m_msgStartTime = startMsg.TimeTicks;
            else
            {
                // Without a start message, the earlier of the first server message and the first
                // user message is time zero. Messages must not be empty here or below.
                m_msgStartTime = Record.Messages[0].TimeTicks;
                //old data, there is no start message
                if(this.Record.UserMessages != null && this.Record.UserMessages.Count >0 
                && Record.UserMessages[0].TimeTicks < m_msgStartTime)
                {
                    m_msgStartTime = Record.UserMessages[0].TimeTicks;
                    DebugWrapper.LogError("funny, user message become earlier than server message.");
                }
            }
            var lastTick = Record.Messages.Last().TimeTicks;

            // Ticks are 10,000,000 per second, so a last tick 300,000,000 after the start gives 30
            // seconds.
            TimeLengthSeconds = (lastTick - m_msgStartTime) / (float)TimeSpan.TicksPerSecond;
            Action<Message> servMsgHandler = HandleServerMessage;
            Action<Message> userMsgHandler = HandleUserMessage;
            var arr = Record.Messages.Select(m => (m, servMsgHandler))
            .Concat((Record.UserMessages?.Select(m => (m, userMsgHandler))) ?? new (Message, Action<Message>)[] { })
            .OrderBy(m => m.m.TimeTicks).ToArray();
            // A message is due once its offset from the start is at most the played ticks. One
            // 5,000,000 ticks in fires after 0.5 s, and messages before the start fire on the
            // first frame.
            this._messageDispatcher = new MessageDispatcher<(Message, Action<Message>)>(arr,
                    m_msgStartTime,
                    (msg, begin, now) => msg.Item1.TimeTicks - begin <= now);
        }

        /// <summary>
        /// 回显牌桌需要设置分发者，用于回显
        /// </summary>
        /// <param name="dispatcher"></param>
        public void SetDispatcher(DispatchMessage dispatcher)
        {
            m_dispatcher = dispatcher;
        }

        /// <summary>
        /// 播放接口，当更改设置后需要调用
        /// </summary>
        public void Play()
        {
            // SetRecord must run first, since it creates the dispatcher.
            _messageDispatcher.Reset();
            m_passedTimeSeconds = 0f;
            Running = true;
        }

        private MessageDispatcher<(Message, Action<Message>)> _messageDispatcher;

        void Update()
        {
            if (!Running) return;

            if (_messageDispatcher.Finished())
            {
                Running = false;
                return;
            }
            m_passedTimeSeconds += Time.smoothDeltaTime;
            Progress = m_passedTimeSeconds / TimeLengthSeconds;
            long t = (long)(m_passedTimeSeconds * TimeSpan.TicksPerSecond);
            // Runs every message due this frame, so a long frame can dispatch several at once.
            while (_messageDispatcher.TryDispatch(t, out var m))
                m.Item2.Invoke(m.Item1);
        }
        /// <summary>
        /// server 发送的消息
        /// </summary>
        public event Action<Message> OnServerMessage;
        /// <summary>
        /// data[0] is the header. Ignored headers are not pushed to the table, but OnServerMessage
        /// still fires for them. The push passes the current wall-clock ticks, not the recorded
        /// tick.
        /// </summary>
        public void HandleServerMessage(Message message)
        {
            var data = message.Data;
            if (!IgnoreHeaders.Contains(data[0]))
                m_dispatcher.pushMessage(data, DateTime.Now.Ticks);
            OnServerMessage?.Invoke(message);
        }
        /// <summary>
        /// 用户操作事件
        /// </summary>
        public event Action<Message> OnUserMessage;
        void HandleUserMessage(Message message)
        {
            OnUserMessage?.Invoke(message);
        }

        /// <summary>
        /// Matches the first data string case-insensitively.
        /// </summary>
        Message findByHeader(string header) => Record.Messages.FirstOrDefault(m => String.Equals(m.Data[0], header, StringComparison.OrdinalIgnoreCase));

        public HashSet<string> IgnoreHeaders = new HashSet<string>();

        /// <summary>
        /// Holds the next undelivered message as the enumerator's Current and tests only that one,
        /// so messages always leave in order.
        /// </summary>
        class MessageDispatcher<T>
        {
            readonly IEnumerable<T> _messages;
            IEnumerator<T> _enumerator;
            bool _finished;
            long _beginTicks;
            Func<T, long, long, bool> _canDispatch;

            public MessageDispatcher(IEnumerable<T> messages, long beginTicks, Func<T, long, long, bool> canDispatch)
            {
                _messages = messages ?? Enumerable.Empty<T>();
                _beginTicks = beginTicks;
                _enumerator = _messages.GetEnumerator();
                // Priming the enumerator makes an empty list finished at once.
                _finished = !_enumerator.MoveNext();
                _canDispatch = canDispatch;
            }

            public bool Finished()
            {
                return _finished;
            }

            public bool TryDispatch(long nowTicks, out T msg)
            {
                msg = default;
                if (Finished())
                    return false;

                var m = _enumerator.Current;
                if (_canDispatch(m, _beginTicks, nowTicks))
                {
                    _finished = !_enumerator.MoveNext();
                    msg = m;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                // Needs an enumerator that supports Reset; the array the player passes has one.
                _enumerator.Reset();
                _finished = !_enumerator.MoveNext();
            }
        }
        
    }


}
