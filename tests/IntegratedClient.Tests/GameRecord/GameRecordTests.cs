using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using BestHTTP;
using clojure.lang;
using Common;
using Components;
using Components.Avatar;
using Components.GameRecord;
using Components.Topic;
using GameBase;
using GameBase.EventQueue;
using GameServer;
using Home;
using Nornerio.ClojureTool;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Components.Chat.Responses;

namespace IntegratedClient.Tests.GameRecords
{
    // J27, game records: a legacy room's round recorded at its game start and saved at its balance, the local
    // store, the replay in the room (GameRecordPlayerView -> GameRecordPlayer -> GameRecordReplayRoom), the
    // record files' versions and checks, and the records service (GameRecordComm) on the game server stand-in.
    // The app runs under the host's scenes, signed in to the stand-in; the legacy socket takes the room's sends.
    public sealed class GameRecordTests : IDisposable
    {
        readonly string user;

        public GameRecordTests()
        {
            StandInPlayer.Clear();
            StandInScenes.Clear();
            UnityHost.Scenes.Define();
            var port = FreePort();
            Server.Start(port);
            Settings.Hosts["game.example"] = "http://127.0.0.1:" + port;
            Settings.Hosts["gamerecord.example"] = "http://127.0.0.1:" + port + "/gamerecord";
            var socketPort = FreePort();
            LegacySocket.Start(socketPort);
            Settings.Hosts["chat.example"] = "tcp://127.0.0.1:" + socketPort;
            new GameObject("AppController").AddComponent<AppController>();
            RunUntil(() => App.database.CurrentUsername != null && App.SceneLoader.NowSceneName == SceneType.Home && !App.SceneLoader.IsLoading);
            user = App.database.CurrentUsername;
            DeleteRecords();
        }

        public void Dispose()
        {
            StandInPlayer.Clear();
            StandInScenes.Clear();
            Time.timeScale = 1;
            Server.Stop();
            LegacySocket.Stop();
            RecordService.Clear();
            foreach (var host in new[] { "game.example", "gamerecord.example", "chat.example" }) Settings.Hosts.TryRemove(host, out _);
            DeleteRecords();
        }

        void DeleteRecords()
        {
            var dir = Path.Combine(Application.persistentDataPath, "game record", user);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Runs frames, about as fast as real time, until done or 10 s.</summary>
        static void RunUntil(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(5);
                StandInPlayer.RunFrame(0.005f);
            }
            Assert.True(done(), "timed out");
        }

        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);

        static TGameServerBase GuandanServer() => new TGameServerBase
        {
            m_ServerName = "guandan-100", m_Multiple = 100, rawData = Clj.Read("{:field/id \"guandan\" :game/type :gd}"),
        };

        /// <summary>A room on the net as a game drives it: its client requests, its update each frame, what it receives.</summary>
        sealed class LegacyRoom
        {
            public readonly RoomCommBase Comm = new RoomCommBase();
            public readonly List<object> Got = new List<object>();
            readonly EventQueue requests = new EventQueue("room requests"), received = new EventQueue("room received");

            public LegacyRoom(TGameServerBase server)
            {
                Comm.initComm(null, null, true, true);
                Comm.initCommData(new RoomCommDataBase { serverInfo = server });
                Comm.setCommEventReceiver(received);
                Comm.setClientEventSource(requests);
                received.AttachHandler(e => Got.Add(e.Msg));
                Request(new TRequestReconnectRoomMsg { ip = "chat.example", port = 9000 });
            }

            public void Request(object msg)
            {
                requests.PushMsg(msg);
                requests.Update();
            }

            /// <summary>A message of the room's server, as the connection receives it.</summary>
            public void Receive(params string[] msg)
            {
                Thread.Sleep(20);
                Comm.pushDataList(msg.ToList(), DateTime.Now.Ticks);
                Frame();
            }

            public void Frame()
            {
                Comm.update(0);
                received.Update();
            }
        }

        /// <summary>Plays a round in a legacy room: the user joins seat 2, is ready, the game starts, the user chats
        /// (the socket passes it back), the balance ends it.</summary>
        string PlayRound()
        {
            AppController.Instance.SetJoinGameData("3DGD", GuandanServer(), RoomType.SPEED_MODE, false);
            var room = new LegacyRoom(GuandanServer());
            room.Receive("<sg_Qiju_Join>", "r1", user, "2", "1");
            room.Receive("<sg_Qiju_Start>", "r1", "2");
            room.Receive("<sg_Begin_Play>", "r1", "2", "15000", "20000", "5000");
            room.Request(new TRequestChatMsg { RoomName = "r1", DestUserName = "", Content = "gg" });
            var clock = Stopwatch.StartNew();
            while (!room.Got.OfType<ChatInRoom>().Any() && clock.ElapsedMilliseconds < 5000) room.Frame();
            room.Receive("<sg_Win_Balance>");
            Assert.IsType<TGameBalanceMsg>(room.Got.Last());
            room.Comm.closeComm();
            return room.Comm.Recorder.LastSaveRec;
        }

        static readonly string[] RoundHeaders = { "<sg_Qiju_Join>", "<sg_Qiju_Start>", "<sg_Begin_Play>", "<sg_Chat>", "<sg_Win_Balance>" };

        void Replay(GameRecord record)
        {
            StandInPlayer.RunFrame(0f);
            App.viewModelPubsub.Publish(new GameRecordPlayerView.Model { IsShow = true, Record = record });
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.RoomScene && !App.SceneLoader.IsLoading && GameRecordPlayer.Instance.Running);
        }

        static GameRecordPlayerView PlayerView => GameObject.Find("Global UI/GameRecordPlayerView").GetComponent<GameRecordPlayerView>();

        [Fact]
        public void J27_a_round_is_recorded_saved_listed_and_replayed_to_its_end()
        {
            var saved = PlayRound();

            var listed = GameRecordHelper.GetTempRecordList(user).Single();
            Assert.Equal((saved, user, "3DGD", RoomType.SPEED_MODE, "guandan-100", 100L), (listed.FilePath, listed.UserName, listed.GameSign, listed.RoomType, listed.ServerName, listed.Multiply));
            var record = GameRecordHelper.LoadRecord(listed);
            Assert.Equal(RoundHeaders, record.Messages.Select(m => m.Data[0]));
            Assert.Equal(new[] { "<cg_Chat>" }, record.UserMessages.Select(m => m.Data[0]));
            Assert.Equal(("r1", 2, user), (record.RoomName, record.SeatIndex, record.Character.m_Name));
            Assert.True(Clj.Equiv(GuandanServer().rawData, record.Field));

            var replayed = new List<string>();
            var ended = 0;
            GameRecordPlayer.Instance.OnServerMessage += m => replayed.Add(m.Data[0]);
            App.Topics.Subscribe<EndRecordTopic>(() => ended++);
            Replay(record);
            Assert.True(AppController.Instance.IsReplay);
            RunUntil(() => ended == 1);

            Assert.Equal(RoundHeaders, replayed);
            Assert.False(GameRecordPlayer.Instance.Running);
            Assert.True(GameRecordPlayer.Instance.Progress >= 1);
            // The end shows the play button, which plays the record again.
            Assert.True(Field<Button>(PlayerView, "btnPlay").gameObject.activeSelf);
            Assert.False(Field<Button>(PlayerView, "btnPause").gameObject.activeSelf);
        }
    }
}
