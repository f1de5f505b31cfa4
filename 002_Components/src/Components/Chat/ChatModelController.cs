using System;
using System.Linq;
using System.Collections.Generic;

using GameBase;
using Common;

namespace Components.Chat
{
    public class ChatModelController : GameModelControllerBase
    {
        List<ChatMessage> m_chatList = new List<ChatMessage>();
        SortedDictionary<string, OnlineUserInfo> friends = new SortedDictionary<string, OnlineUserInfo>();
        SortedDictionary<string, OnlineUserInfo> teamMembers = new SortedDictionary<string, OnlineUserInfo>();

        string m_roomName;
        string m_userName;

        const string m_selfCall = "你";

        /// <summary>
        /// Chat is enabled only on PC for the 3DPDK game in ghost or speed-mode rooms.
        /// </summary>
        public static bool IsSupport(string game, RoomType roomType)
        {
            return (FeatureConfig.IsPC
                && game == "3DPDK"
                && (roomType == RoomType.GHOST || roomType == RoomType.SPEED_MODE));
        }

        public override void RegisterCommMsg(Action<Type> register)
        {
            base.RegisterCommMsg(register);
            CommHelper.ForeachResponse<Responses>(register);
        }

        public void Receive(Responses.ChatInHall msg, long ticks)
        {
            didReceiveChat(msg.info, ticks);
        }

        public void Receive(Responses.ConsortiaChat msg, long ticks)
        {
            didReceiveChat(msg.info, ticks);
        }

        public void Receive(Responses.ChannelChat msg, long ticks)
        {
            didReceiveChat(msg.info, ticks);
        }

        /// <summary>
        /// Only sender-less, target-less notices are presence updates. Returns true only when the
        /// notice concerns the local user, in which case the caller suppresses the message.
        /// </summary>
        bool UpdateOnlineInfo(TChatInfo info)
        {
            if (!String.IsNullOrEmpty(info.m_SrcName) || !String.IsNullOrEmpty(info.m_DestName))
            {
                return false;
            }
            var users = friends;
            Func<string, bool> join;
            Func<string, bool> exit;
            switch (info.m_Type)
            {
                case TChatType.ctCommon:
                    {
                        users = friends;
                        // The leading space distinguishes these common-channel phrasings from the
                        // bare team-channel ones below.
                        join = text => text.Contains(" 上线了") || text.Contains(" 在线");
                        exit = text => text.Contains(" 下线了");
                    }
                    break;
                case TChatType.ctConsortia:
                    {
                        users = teamMembers;
                        join = text => text.Contains("上线了");
                        exit = text => text.Contains("离开了");
                    }
                    break;
                default:
                    {
                        return false;
                    }
            }
            // Without a playername property the notice is treated as ordinary chat.
            var username = TGameChat.ParseProperty(info.m_Content, "playername");
            if (username == null)
            {
                return false;
            }

            if (join(info.m_Content))
            {
                // Indexer assignment makes a repeated join a no-op instead of throwing.
                users[username] = new OnlineUserInfo { Name = username };
            }
            else if (exit(info.m_Content))
            {
                users.Remove(username);
            }
            return username.strIsEqualIgnoreCase(m_userName);
        }

        public void didReceiveChat(TChatInfo info, long receiveTimeTicks)
        {
            if (info.m_Type == TChatType.ctSystem)
            {
                return;
            }
            var msg = new ChatMessage
            {
                Type = info.m_Type,
                FromUser = info.m_SrcName,
                ToUser = info.m_DestName,
                Content = info.m_Content,
            };
            // Sender-less world chat is reclassified as system, so ChatList shows it without a
            // bubble.
            if (msg.Type == TChatType.ctWorld && String.IsNullOrEmpty(msg.FromUser))
            {
                msg.Type = TChatType.ctSystem;
            }
            if (!UpdateOnlineInfo(info))
            {
                NewMsg(msg);
            }
        }

        public void didReceiveTrashTalk(TTrashTalkInfo info, long receiveTimeTicks)
        {
            if (!TrashTalkManager.HasInstance)
            {
                return;
            }
            // The taunt is resolved by id to local text, so the display follows the local table.
            var data = TrashTalkManager.Instance.FindById(info.content);
            var msg = new ChatMessage
            {
                Type = TChatType.ctTrashTalk,
                FromUser = info.srcName,
                Content = data.text,
            };
            NewMsg(msg);
        }

        /// <summary>
        /// Every message is kept for history and also pushed alone as a live update.
        /// </summary>
        void NewMsg(ChatMessage msg)
        {
            msg.SelfName = m_userName;
            m_chatList.Add(msg);
            var model = new ChatListModel();
            model.MessageList = new[] { msg };
            SafePush(model, true);
        }

        void OnSendChatRequest(ChatRequest request)
        {
            // A friend message with no target is not sent; a local prompt is shown instead.
            if (request.Type == TChatType.ctFriend && string.IsNullOrEmpty(request.ToUser))
            {
                var model = new ChatListModel();
                model.MessageList = new[] {
                    new ChatMessage
                    {
                        Type = TChatType.ctFriend,
                        Content = "请先选择要发送信息的好友",
                    }
                };
                SafePush(model, true);
                return;
            }
            SendCommData(Requests.buildChatMsg(request.Type, request.ToUser, request.Content, m_roomName));
        }

        IEnumerable<OnlineUserInfo> GetUserList(TChatType channel)
        {
            if (channel == TChatType.ctConsortia)
            {
                return teamMembers.Values;
            }
            if (channel == TChatType.ctFriend)
            {
                return friends.Values;
            }
            if (channel == TChatType.ctWorld)
            {
                return RoomData.m_UserList.m_List.ConvertAll(u => new OnlineUserInfo(u.m_Name));
            }
            return new OnlineUserInfo[0];
        }

        /// <summary>
        /// History goes out before the input model, so the list fills before input appears.
        /// </summary>
        public void InitChatView(bool sendHistory, bool minimizable)
        {
            if (sendHistory)
            {
                SafePush(new ChatListModel
                {
                    MessageList = m_chatList.ToArray(),
                    IsHistory = true,
                });
            }
            SafePush(new ChatInputModel(true, minimizable, GetUserList, OnSendChatRequest));
        }

        public override void EnterHall(GameModelEvents.EnterHall cmd, long receiveTimeTicks)
        {
            m_userName = AppController.Instance.getUserLoginInfo().userName;
        }

        public override void ExitHall(GameModelEvents.ExitHall cmd, long receiveTimeTicks)
        {
        }

        public override void EnterRoom(GameModelEvents.EnterRoom cmd, long receiveTimeTicks)
        {
            m_roomName = cmd.RoomName;
            // Returning from the balance screen keeps the existing views instead of recreating
            // them.
            if (!cmd.IsBackFromBalance)
            {
                // The team chat view is placed only when the player belongs to a team.
                if (!string.IsNullOrEmpty(RoomData.self.m_Consortia.Name))
                {
                    SafePush(new ModelingViewPlacer.Model
                    {
                        id = "team_chat_view",
                        instantiate = true,
                        active = true,
                    });
                }
                InitChatView(true, minimizable: true);
            }
        }

        public override void StartGame(TGameStartViewCmd cmd, long receiveTimeTicks)
        {
        }

        public override void EnterBalance(GameModelEvents.EnterBalance cmd, long receiveTimeTicks)
        {
        }
    }
    [EventQueueMessage(Channel = "game.chat")]
    public class ChatMessage
    {
        public TChatType Type;
        public string FromUser;
        public string ToUser;
        public string Content;
        public string SelfName;
    }
    [EventQueueMessage(Channel = "game.chat")]
    public class ChatRequest : ChatMessage
    {
    }

    [EventQueueMessage(Channel = "game.chat")]
    public class ChatListModel
    {
        public bool Reset;
        public ChatMessage[] MessageList;
        public bool IsHistory;
    }
}
