using System.Collections.Generic;
using Common;
using Components.GameRecord;

namespace GameBase
{
    /// <summary>
    /// The recording of the rounds a room plays over the net: at the first game start (&lt;sg_Begin_Play&gt;) a
    /// GameRecorder is made over the room's dispatcher, started with the round's messages so far (the dispatcher's
    /// super block), and saves each round at its balance; the user's sends are recorded with them. A room that
    /// does not need the net (a replay) records nothing.
    /// </summary>
    public partial class RoomCommBase : INetworkSendEvent
    {
        /// <summary>The recorder of the room's rounds, once a game started.</summary>
        public GameRecorder Recorder { get; private set; }

        private string m_RecordRoomName = string.Empty;
        private int m_RecordSeatIndex;

        public override void initComm(DispatchMessage dispatcher, CardNetClient client, bool isNeedNet, bool ownsClient)
        {
            base.initComm(dispatcher, client, isNeedNet, ownsClient);
            if (isNeedNet)
            {
                m_Dispatcher.registerMsgProc("<sg_Qiju_Join>", recordPlayerJoinedRoom, TChannel.ch1);
                m_Dispatcher.registerMsgProc("<sg_Swap_Room>", recordChangeRoom, TChannel.ch1);
                m_Dispatcher.registerMsgProc("<sg_Begin_Play>", recordGameStarted, TChannel.ch1);
            }
        }

        /// <summary>The user's own join: [header, room, user, seat, ready].</summary>
        private void recordPlayerJoinedRoom(List<string> strList, long receivedTimeTicks)
        {
            if (strList[2] == AppController.Instance.getUserLoginInfo().userName)
            {
                setRecordSeat(strList[1], int.Parse(strList[3]));
            }
        }

        /// <summary>The user moved: [header, ?, room, seat].</summary>
        private void recordChangeRoom(List<string> strList, long receivedTimeTicks)
        {
            setRecordSeat(strList[2], int.Parse(strList[3]));
        }

        private void setRecordSeat(string roomName, int seatIndex)
        {
            m_RecordRoomName = roomName;
            m_RecordSeatIndex = seatIndex;
            Recorder?.SetRoomSeat(roomName, seatIndex);
        }

        private void recordGameStarted(List<string> strList, long receivedTimeTicks)
        {
            if (Recorder != null)
            {
                return;
            }
            var app = AppController.Instance;
            var userName = app.getUserLoginInfo().userName;
            Recorder = GameRecorder.Create(userName, AppController.GameSign, app.JoinedRoomType, m_serverInfo?.m_ServerName,
                (long)(m_serverInfo?.m_Multiple ?? 0), m_serverInfo?.rawData, m_Dispatcher);
            Recorder.AutoSave = true;
            Recorder.SetRoomSeat(m_RecordRoomName, m_RecordSeatIndex);
            Recorder.SetCharacter(new TCharacterBase { m_Name = userName });
            Recorder.SetSendEvent(this);
            Recorder.Start();
        }
    }
}
