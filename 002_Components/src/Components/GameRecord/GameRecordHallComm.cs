/*
 * Builds an IHallComm from a saved record. Its data base is initialised with the server and with
 * login info made from the recorded user name and a null password hash. It holds the recorded
 * character only when that character is present and valid. EnterRoom fills in the joined-room info
 * from a room name and a seat.
 */
using GameBase;

namespace Components.GameRecord
{
    public class GameRecordHallComm : IHallComm
    {
        private HallCommDataBase m_dataBase;
        private CardNetClient m_netCtrl;
        private DispatchMessage m_dispatcher;

        public GameRecordHallComm(TGameServerBase server, GameRecord record)
        {
            m_dataBase = new HallCommDataBase();
            m_dataBase.initWithEntranceDataBase(TLoginInfo.BuildWithPwdMD5(record.Header.UserName, null), server);

            if (record.Character != null && record.Character.IsValid)
            {
                m_dataBase.m_UserList.add(record.Character);
            }

            m_dispatcher = new DispatchMessage();
            m_dispatcher.retainSuperBlockCount();
        }

        public void EnterRoom(string roomName, int seatIndex)
        {
            m_dataBase.m_JoinedRoom = new TJoinedGameRoomInfo
            {
                roomName = roomName,
                seatIdx = seatIndex
            };
        }
        
        public HallCommDataBase refDataBase => m_dataBase;
        
        public CardNetClient netCtrl => m_netCtrl;

        public DispatchMessage dispatcher => m_dispatcher;
    }
}
