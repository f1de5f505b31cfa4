using Common;
using Components.Topic;
using GameBase;
using GameBase.EventQueue;
using UnityEngine;

namespace Components.GameRecord
{
    /// <summary>
    /// The room of a replay, an object of RoomScene: when the scene comes up for a replay (AppController.IsReplay),
    /// a room comm is linked offline to the record's hall comm (GameRecordHallComm), GameRecordPlayer feeds the
    /// record's messages into its dispatcher and plays; each frame the comm dispatches them and passes the room
    /// messages on (Received). The round's balance ends the record: EndRecordTopic.
    /// </summary>
    public class GameRecordReplayRoom : MonoBehaviour
    {
        /// <summary>The room messages of the replayed round, as the table takes them.</summary>
        public readonly EventQueue Received = new EventQueue("record room received");

        private GameRecordHallComm m_HallComm;
        private RoomCommBase m_Comm;

        private void Start()
        {
            var player = GameRecordPlayer.Instance;
            if (!AppController.Instance.IsReplay || player == null || player.Record == null)
            {
                return;
            }
            var record = player.Record;
            m_HallComm = new GameRecordHallComm(AppController.Instance.JoinedServer, record);
            m_HallComm.EnterRoom(record.RoomName, record.SeatIndex);
            m_Comm = new RoomCommBase();
            m_Comm.initComm(m_HallComm.dispatcher, m_HallComm.netCtrl, false, false);
            m_Comm.initCommData(new RoomCommDataBase { serverInfo = m_HallComm.refDataBase.m_ServerInfo });
            m_Comm.setCommEventReceiver(Received);
            Received.AttachHandler(OnRoomMessage);
            player.SetDispatcher(m_HallComm.dispatcher);
            player.Play();
        }

        private void Update()
        {
            if (m_Comm == null)
            {
                return;
            }
            m_Comm.update((long)(Time.deltaTime * 1000));
            Received.Update();
        }

        private void OnRoomMessage(GameBase.EventQueue.Event e)
        {
            if (e.Msg is TGameBalanceMsg)
            {
                App.Topics.Publish(new EndRecordTopic());
            }
        }

        private void OnDestroy()
        {
            Received.DetachHandler(OnRoomMessage);
            m_Comm?.closeComm();
            m_Comm = null;
        }
    }
}
