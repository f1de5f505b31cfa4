/*
 * Keeps one shared connection to the hall chat server and turns its messages into objects on an
 * event queue that a chat model controller reads. The constructor registers that queue and hooks
 * the app's update and quit events. Each update ticks the connection, then the queue, then the
 * model controller. ConnectChatServer drops any old connection and makes sure the model controller
 * exists with its push delegates cleared. It then builds a connection that sends a logon list when
 * its net state changes, registers handlers that parse headed string lists and push the results to
 * the queue, connects, and enters the hall. A failed login or app quit closes the connection.
 */
using GameBase;
using System; using System.Collections; using System.Collections.Generic;
using Common;
using GameBase.EventQueue;
using static Common.GameModelEvents;

using Components.Chat;
using static Components.Chat.Responses;

namespace Components.Team
{
    public class TeamChatController
    {
        GameBase.CommBase m_chatComm;
        ChatModelController m_chatModelController;
        /// <summary>
        /// Used twice: to pick the text encoding for the connection and as a field of the logon
        /// list.
        /// </summary>
        const string csSign = "HALL";

        /// <summary>
        /// Created on the first read of Instance, so the constructor's queue registration and event
        /// hooks run once per created instance.
        /// </summary>
        static TeamChatController s_instance = null;

        public EventQueue ModelQueue { get; private set; }

        public static TeamChatController Instance {
            get
            {
                if (s_instance == null)
                    s_instance = new TeamChatController();

                return s_instance;
            }
        }

        /// <summary>
        /// Reading this property has side effects: each read goes through
        /// CreateChatModelController, which clears the controller's three push delegates and
        /// reattaches ModelQueue.
        /// </summary>
        public ChatModelController ChatModelController { get { return CreateChatModelController(); } }

        /// <summary>
        /// True as soon as a connection object is stored, before the socket connects or the login
        /// succeeds; it is false again only after DisconnectChatServer.
        /// </summary>
        public bool IsConnected { get { return m_chatComm != null; } }

        TeamChatController()
        {
            ModelQueue = EventDispatcher.Instance.RegisterQueue("TeamHallEventQueue");
            AppController.Instance.OnUpdate += OnUpdate;
            AppController.Instance.onAppQuit += OnAppQuit;
        }

        void OnAppQuit()
        {
            DisconnectChatServer(true);
        }

        /// <summary>
        /// The connection is ticked before the queue, so any messages its handlers push during that
        /// call are already queued when ModelQueue.Update runs in the same tick.
        /// </summary>
        void OnUpdate(long msElapsed)
        {
            if (m_chatComm != null)
                m_chatComm.update(msElapsed);
            if (ModelQueue != null)
                ModelQueue.Update();
            if (m_chatModelController != null)
                m_chatModelController.update(msElapsed);
        }

        ChatModelController CreateChatModelController()
        {
            if (m_chatModelController == null)
                m_chatModelController = new ChatModelController();
            // The reset runs on every call, including when the controller already existed, so
            // earlier PushTo* assignments are lost.
            ResetChatEventQueue();
            return m_chatModelController;
        }

        /// <summary>
        /// Requires m_chatModelController to be non-null, which CreateChatModelController
        /// guarantees when it calls this.
        /// </summary>
        public void ResetChatEventQueue()
        {
            m_chatModelController.PushToComm = null;
            m_chatModelController.PushToView = null;
            m_chatModelController.PushToCtrler = null;
            m_chatModelController.ModelQueue = ModelQueue;
        }

        public void EnterGame()
        {
        }

        /// <summary>
        /// Only headers listed in csParseMap are handled here, which are ConsortiaChat and
        /// ChatInHall; any other first element is dropped without notice.
        /// </summary>
        public void didReceiveRoomMsg(CommMsg msg, long ticks)
        {
            var msgHeader = msg.data[0];
            Type csType = null;
            if (csParseMap.TryGetValue(msgHeader, out csType))
            {
                PushToModel(CommHelper.Parse(csType, msg.data, ticks));
            }
        }

        public void ConnectChatServer(TLoginInfo loginInfo, string host, int port, Action<bool> callback)
        {
            // Passing false closes only the socket, so an existing model controller and its cached
            // data are reused.
            DisconnectChatServer(false);

            CreateChatModelController();

            var comm = new CommBaseSimple();
            comm.CommunicationEncoding = SysImport.getGameServerEncoding(csSign);
            comm.initComm(null, null, true, true);

            // The logon list is sent on every net state notification, whatever st contains.
            comm.onTNetStateInfo = (TNetStateInfo st) =>
            {
                var loginData = formatLoginInfos(loginInfo);
                comm.sendData(loginData);
            };

            comm.RegisterMsg<ErrorMsg>(HandleConnectError);
            // On failure the callback runs first with false, and then the connection is closed
            // while the model controller is kept.
            comm.RegisterMsg<LoginResult>(ret =>
                {
                    bool isSucc = ret.m_LoginResult == TLoginResult.lrSuccess;
                    callback?.Invoke(isSucc);
                    if (!isSucc)
                        DisconnectChatServer(false);
                });

            // Must be assigned before the RegisterMsg calls below, because they register through
            // m_chatComm.
            m_chatComm = comm;
            m_chatModelController.SetDataSender(comm);

            RegisterMsg(typeof(ConsortiaChat));
            RegisterMsg(typeof(ChatInHall));

            RegisterMsg(typeof(TeamLeaguerInfo));

            // Connects only after all handlers are registered, so early replies already have a
            // handler.
            comm.connectComm(host, port);

            m_chatModelController.EnterHall(new EnterHall(), 0);
        }

        /// <summary>
        /// With clearCache true the controller is also detached from the queue and dropped, so the
        /// next connect builds a fresh one.
        /// </summary>
        public void DisconnectChatServer(bool clearCache)
        {
            if (m_chatComm != null)
            {
                m_chatComm.closeComm();
                m_chatComm = null;
            }

            if (clearCache && m_chatModelController != null)
            {
                m_chatModelController.ModelQueue = null;
                m_chatModelController = null;
            }
        }

        /// <summary>
        /// The reply carries the header "&lt;sh_Consortia_Leaguer&gt;", which ConnectChatServer
        /// registers to TeamLeaguerInfo. This needs an open connection, because m_chatComm is used
        /// directly.
        /// </summary>
        public void QueryOnlineInfo()
        {
            m_chatComm.sendData(new List<string>() {
                    "<ch_Consortia_Leaguer>",
                    TeamComm.SelfUserName,
                    TeamComm.SelfTeamName
                });
        }

        public void InitChatView(bool sendHistory)
        {
            if (m_chatModelController != null)
                m_chatModelController.InitChatView(sendHistory, false);
        }

        private void RegisterMsg(Type msgType)
        {
            // The lambda captures msgType, so each registered header parses into its own response
            // type before being queued.
            m_chatComm.RegisterMsgAfterInitComm(CommHelper.FetchHeader(msgType), (strlist, time) => {
                PushToModel(CommHelper.Parse(msgType, strlist, time));
            });
        }

        private void PushToModel<T>(T msg)
        {
            ModelQueue.PushMsg(msg);
        }

        private void HandleConnectError(ErrorMsg msg)
        {
            PushToModel(new ChatConnectError() { ErrorMsg = msg.info });
        }

        /// <summary>
        /// Field order is command tag, user name, password hash, "1.0", the HALL sign, device info,
        /// then "0".
        /// </summary>
        private static List<string> formatLoginInfos(TLoginInfo info)
        {
            return new List<string>() {
                    "<ch_Logon>",
                    info.userName,
                    info.PasswordMD5,
                    "1.0",
                    csSign,
                    global::SystemAPI.getDeviceInfos(),
                    "0",
                };
        }

        /// <summary>
        /// Built once per type; keys are the headers fetched from each type, so adding a type here
        /// makes didReceiveRoomMsg handle it.
        /// </summary>
        private readonly static Dictionary<string, Type> csParseMap = new Dictionary<string, Type>() {
            { CommHelper.FetchHeader(typeof(ConsortiaChat)), typeof(ConsortiaChat) },
            { CommHelper.FetchHeader(typeof(ChatInHall)), typeof(ChatInHall) },
        };
    }//end class

    [EventQueueMessage("", "game", Channel = "chat")]
    public class ChatConnectError
    {
        public string ErrorMsg;
    }

    [EventQueueMessage("", "game", Channel = "chat")]
    [CommHeader("<sh_Consortia_Leaguer>")]
    public class TeamLeaguerInfo : IResponse
    {
        public string TeamName;
        public OnlineUserInfo[] OnlineUsers;

        /// <summary>
        /// Index 2 holds the team name, and each entry from index 3 is "a,b,c". For a 5-item list,
        /// cnt is 2 and items 3 and 4 fill slots 0 and 1. An item without exactly three comma parts
        /// is logged and its slot stays null.
        /// </summary>
        public void Parse(List<string> strList, long ticks)
        {
            if (strList.Count > 2)
                TeamName = strList[2];
            if (strList.Count > 3)
                strList[3].Split(';', StringSplitOptions.RemoveEmptyEntries);

            var cnt = Math.Max(0, strList.Count - 3);
            OnlineUsers = new OnlineUserInfo[cnt];
            for (int i = 3; i < strList.Count; i++)
            {
                var strInfo = strList[i].Split(',');
                if (strInfo.Length != 3)
                    DebugWrapper.LogErrorFormat("#Chat#Parse Leaguer Error!");
                else
                    OnlineUsers[i - 3] = new OnlineUserInfo(strInfo[0], strInfo[1], strInfo[2]);
            }
        }
    }

    [CommHeader("<sh_Logon>")]
    struct LoginResult : IResponse
    {
        public TLoginResult m_LoginResult; //字符串的第二项表明了登录返回结果
        public int m_ChatInterval_Ms; //登录成功后，第四项指明两次聊天的时间最短间隔
        public int m_MaxChatCount; //登录成功后，第五项指明一行聊天框中最多的聊天数
        public string m_ServerVersion; //登录成功后，第六项是聊天服务器的版本号

        /// <summary>
        /// The code is compared in lower case, and the numeric fields are read only on "success".
        /// Any unlisted code leaves m_LoginResult at its default, which the connect handler then
        /// compares with lrSuccess.
        /// </summary>
        public void Parse(List<string> strList, long ticks)
        {
            switch (strList[1].ToLower())
            {
                case "success":
                    m_ChatInterval_Ms = int.Parse(strList[3]);
                    m_MaxChatCount = int.Parse(strList[4]);
                    m_ServerVersion = strList[5];
                    m_LoginResult = TLoginResult.lrSuccess;
                    break;
                case "resetpassword":
                    m_LoginResult = TLoginResult.lrMustResetPassword;
                    break;
                case "unregister":
                    m_LoginResult = TLoginResult.lrUnregister;
                    break;
                case "create_avatar":
                    m_LoginResult = TLoginResult.lrEmptyAvatar;
                    break;
                default:
                    break;
            }
        }
    }

    [CommHeader("<s_Error>")]
    struct ErrorMsg : IResponse
    {
        public string info;
        public void Parse(List<string> strList, long ticks)
        {
            // Everything after the header element is joined into one text.
            info = GameBaseFuncs.strListToString(strList, 1);
        }
    }
}
