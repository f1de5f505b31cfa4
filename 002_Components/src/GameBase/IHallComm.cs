namespace GameBase
{
    /// <summary>A link to the hall: its data, its connection and the dispatcher of its messages.</summary>
    public interface IHallComm
    {
        HallCommDataBase refDataBase { get; }
        CardNetClient netCtrl { get; }
        DispatchMessage dispatcher { get; }
    }

    /// <summary>What a hall link knows: who logged in, at which server, the users it has seen and the room joined.</summary>
    public class HallCommDataBase
    {
        public TLoginInfo m_LoginInfo;
        public TGameServerBase m_ServerInfo;
        public readonly TUserList m_UserList = new TUserList();
        public TJoinedGameRoomInfo m_JoinedRoom;

        /// <summary>Starts from the login and the server the entrance chose.</summary>
        public void initWithEntranceDataBase(TLoginInfo loginInfo, TGameServerBase serverInfo)
        {
            m_LoginInfo = loginInfo;
            m_ServerInfo = serverInfo;
            m_UserList.Clear();
        }
    }

    /// <summary>The room a user joined and the seat taken in it.</summary>
    public struct TJoinedGameRoomInfo
    {
        public string roomName;
        public int seatIdx;
    }

    /// <summary>Raises the messages a comm sends: their fields (the header first) and the ticks sent at.</summary>
    public interface INetworkSendEvent
    {
        event TMessageProc OnSendMessage;
    }
}
