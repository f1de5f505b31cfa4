/*
 * Captures network messages into a GameRecord for one game and passes the record to
 * GameRecordHelper for saving. Create builds the record, the constructor subscribes to received
 * messages, and SetSendEvent subscribes to outgoing ones. Nothing is stored until Start sets
 * Running, and Start also replays the dispatcher's cached messages. A received game-start header
 * marks the record dirty. The end header marks it dirty too and, when AutoSave is on, saves and
 * clears the record so the next round starts fresh. Dispose removes both subscriptions.
 */
using System;
using System.Collections.Generic;
using Common;
using GameBase;

namespace Components.GameRecord
{
    public class GameRecorder
    {
        public static GameRecorder Current { get; private set; }
        
        private DispatchMessage m_MsgDispatcher;
        private INetworkSendEvent m_sendEvent;

        private GameRecord m_Record;

        public static GameRecorder Create(string userName, string gameSign, RoomType roomType, string serverName,
            long multiply, object field, DispatchMessage msgDispatcher)
        {
            var instance = new GameRecorder(msgDispatcher);
            instance.m_Record = new GameRecord
            {
                Header = new GameRecordHeader
                {
                    UserName = userName,
                    AppVersion = Configs.AppVersion,
                    GameVersion = Configs.GetGameConfig(gameSign).Version,
                    GameSign = gameSign,
                    RoomType = roomType,
                    SaveTime = DateTime.Now,
                    ServerName = serverName,
                    Multiply = multiply,
                },
                Messages = new List<Message>(),
                UserMessages = new List<Message>(),
                Field = field
            };

            // Each call replaces Current with the new instance.
            Current = instance;
            
            return instance;
        }

        /// <summary> 是否自动按照头部信息进行保存 </summary>
        public bool AutoSave { get; set; }
        public bool Running { get; private set; }
        
        /// <summary> 是否有需要充分保存的游戏内容 </summary>
        public bool IsDirty { get; private set; }
        
        /// <summary> 上次生成的record的路径 </summary>
        public string LastSaveRec { get; private set; }

        /// <summary> 以头部信息判断保存记录 </summary>
        public string LastHeader = "<sg_Win_Balance>";

        /// <summary> 游戏开始头部信息 </summary>
        public string gameStartHeader = "<sg_Begin_Play>";
        
        public HashSet<string> IgnoreHeaders = new HashSet<string>();

        public GameRecorder(DispatchMessage dispatcher)
        {
            m_MsgDispatcher = dispatcher;
            m_MsgDispatcher.OnNewMessageReceived += OnMessageReceived;
        }

        public void Dispose()
        {
            m_MsgDispatcher.OnNewMessageReceived -= OnMessageReceived;
            if (m_sendEvent != null)
            {
                m_sendEvent.OnSendMessage -= OnMessageSend;
                m_sendEvent = null;
            }
        }
        
        public void SetSendEvent(INetworkSendEvent sendEvent)
        {
            // Setting the same source again returns early, so the handler is never added twice.
            if (m_sendEvent == sendEvent)
            {
                return;
            }
            
            if (m_sendEvent != null)
            {
                m_sendEvent.OnSendMessage -= OnMessageSend;
            }
            m_sendEvent = sendEvent;
            if (m_sendEvent != null)
            {
                m_sendEvent.OnSendMessage += OnMessageSend;
            }
        }

        public void Start()
        {
            Running = true;
            // Messages the dispatcher cached before Start are replayed through the normal filter,
            // now that Running is true.
            HandleCache();
        }

        public string Save()
        {
            // If neither a start header nor an end header has arrived since the last Clear, there
            // is nothing worth saving and null is returned.
            if (!IsDirty)
            {
                return null;
            }

            // record保存在文件前会根据存档内的存档时间算出一个时长(单位s)
            m_Record.Header.LengthSeconds = (float)(DateTime.Now - m_Record.Header.SaveTime).TotalSeconds;
            // Example: a round cleared at 10:00:00 and saved at 10:02:30 stores LengthSeconds 150
            // before the file is written. The returned path is kept in LastSaveRec.
            LastSaveRec = GameRecordHelper.SaveRecord(m_Record);
            return LastSaveRec;
        }

        public void Clear()
        {
            // Resetting SaveTime makes the next round's timestamp and length count from now.
            m_Record.Header.SaveTime = DateTime.Now;
            m_Record.Messages.Clear();
            m_Record.UserMessages.Clear();
            IsDirty = false;
        }

        public void SetRoomSeat(string room, int seatIndex)
        {
            m_Record.RoomName = room;
            m_Record.SeatIndex = seatIndex;
        }

        public void SetCharacter(TCharacterBase chr)
        {
            // A deep copy keeps later changes to the live character out of the record.
            m_Record.Character = chr.deepCopy();
        }
        
        public void SetGameResult(long score)
        {
            m_Record.Header.Score = score;
        }

        private void OnMessageSend(List<string> data, long timeTicks)
        {
            if (!Running)
            {
                return;
            }

            // Outgoing messages never set IsDirty, so user input alone doesn't make a record
            // saveable.
            m_Record.UserMessages.Add(new Message
            {
                TimeTicks = timeTicks,
                Data = data
            });
        }
        
        private void OnMessageReceived(List<string> msg, long timeTicks)
        {
            if (!Running)
            {
                return;
            }

            // The first string is the message header. Ignored headers are neither stored nor
            // checked against the start and end headers.
            if (IgnoreHeaders.Contains(msg[0]))
                return;

            m_Record.Messages.Add(new Message
            {
                TimeTicks = timeTicks,
                Data = msg
            });

            if (msg[0].Equals(gameStartHeader))
            {
                IsDirty = true; // 收到游戏开始的标识，表明这份记录存在可看性，标识为已更新
            }
            
            // The end header marks the record for saving even when no start header was seen; in
            // that case an error is logged first.
            if (msg[0].Equals(LastHeader))
            {
                if (!IsDirty)
                {
                    DebugWrapper.LogErrorFormat("#GameRecord#No [game start message] received, maybe something wrong! Game:{0}", m_Record.Header.GameSign);
                }
                
                IsDirty = true;
                if (AutoSave)
                {
                    // Save runs before Clear, so the round's messages are written before the lists
                    // are emptied.
                    Save();
                    Clear();
                }
            }
        }

        public void HandleCache()
        {
            // Each cached message goes through OnMessageReceived, so the Running check and the
            // header rules apply to it as well.
            foreach (var data in m_MsgDispatcher.getCachedMessage())
            {
                OnMessageReceived(data.data, data.receivedTimeTicks);
            }
        }
    }
}
