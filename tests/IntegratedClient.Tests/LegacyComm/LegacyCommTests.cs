/*
 * Runs RoomCommBase the way a game does. Room wires the comm to a client event source for requests
 * and a receiver queue for what it produces. Frame advances the comm by a given number of
 * milliseconds, then drains that queue into Got. SocketServer starts the legacy socket on a free
 * port and maps chat.example to it for its lifetime, so a reconnect request to that host reaches
 * it. Listener registers handlers on the comm's dispatcher to show which handler each message
 * reaches, and tests either push raw header lists into the comm or go through the socket.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using BestHTTP;
using GameBase;
using GameBase.EventQueue;
using GameServer;
using Xunit;
using static Components.Chat.Responses;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.LegacyComm
{
    // The legacy room comm (GameBase.RoomCommBase) as a game drives it: requests pushed into its client event
    // source, its update each frame, what it gives its receiver queue; against the game server stand-in's legacy
    // socket, started in-process on a free port that the settings map chat.example to.
    public class LegacyCommTests
    {
        sealed class SocketServer : IDisposable
        {
            public SocketServer()
            {
                var port = FreePort();
                LegacySocket.Start(port);
                Settings.Hosts["chat.example"] = "tcp://127.0.0.1:" + port;
            }

            public void Dispose()
            {
                LegacySocket.Stop();
                // Removing the entry keeps later tests from resolving chat.example to a stopped
                // socket.
                Settings.Hosts.TryRemove("chat.example", out _);
            }
        }

        // A game's part of the room comm: it records what its handlers get.
        sealed class Listener : IRoomComListener
        {
            public readonly List<string> Seen = new List<string>();

            public void registerMsgProcs(DispatchMessage dispatcher)
            {
                // Two handlers for <sg_Chat> on different channels; data[4] is the fifth field,
                // which holds the chat content.
                dispatcher.registerMsgProc("<s_Delay>", (data, ticks) => Seen.Add("delay"), TChannel.chDefault);
                dispatcher.registerMsgProc("<sg_Chat>", (data, ticks) => Seen.Add("chat on ch1"), TChannel.ch1);
                dispatcher.registerMsgProc("<sg_Chat>", (data, ticks) => Seen.Add("chat " + data[4]), TChannel.chDefault);
            }

            public void setCommData(RoomCommDataBase data)
            {
            }
        }

        sealed class Room
        {
            public readonly RoomCommBase Comm = new RoomCommBase();
            public readonly List<object> Got = new List<object>();
            readonly EventQueue requests = new EventQueue("room requests"), received = new EventQueue("room received");

            public Room(bool needNet, IRoomComListener listener = null, DispatchMessage dispatcher = null)
            {
                Comm.addListener(listener);
                Comm.initComm(dispatcher, null, needNet, true);
                Comm.initCommData(new RoomCommDataBase { serverInfo = new TGameServerBase { safeId = "room-1" } });
                Comm.setCommEventReceiver(received);
                Comm.setClientEventSource(requests);
                // Every event the comm puts on the receiver queue is recorded by its message in
                // Got.
                received.AttachHandler(e => Got.Add(e.Msg));
            }

            public void Request(object msg)
            {
                // The source is updated right after the push, so the comm has the request before
                // the next frame.
                requests.PushMsg(msg);
                requests.Update();
            }

            public void Frame(long ms)
            {
                // The elapsed milliseconds drive the comm's timers, such as the heartbeat; the
                // receiver is drained after the comm, so this frame's output shows in Got.
                Comm.update(ms);
                received.Update();
            }

            /// <summary>Runs frames until done, at most 5 s.</summary>
            public void RunUntil(Func<bool> done)
            {
                // Polls every 5 ms, running a zero-length frame each time, and fails with timed
                // out after 5 s.
                var clock = Stopwatch.StartNew();
                while (!done() && clock.ElapsedMilliseconds < 5000)
                {
                    Thread.Sleep(5);
                    Frame(0);
                }
                Assert.True(done(), "timed out");
            }
        }

        [Fact]
        public void A_room_comm_chats_through_the_server_and_its_heartbeat_is_answered()
        {
            using var server = new SocketServer();
            var listener = new Listener();
            var room = new Room(true, listener);
            room.Request(new TRequestReconnectRoomMsg { ip = "chat.example", port = 9000 });
            // The content carries a tab and a literal backslash-n, and both come back unchanged.
            room.Request(new TRequestChatMsg { RoomName = "r1", DestUserName = "ann", Content = "hi\tthere\\n" });

            room.RunUntil(() => room.Got.OfType<ChatInRoom>().Any());
            var chat = room.Got.OfType<ChatInRoom>().Single().info;
            Assert.Equal(("ann", "hi\tthere\\n", TChatType.ctCommon), (chat.m_DestName, chat.m_Content, chat.m_Type));
            // The base class registers <sg_Chat> on ch1 after the listener, replacing the listener's handler there.
            Assert.Equal(new[] { "chat hi\tthere\\n" }, listener.Seen);

            // After 5000 ms the heartbeat's probe gets a <s_Delay> answer the listener sees; a
            // further 3000 ms brings no timeout or error.
            room.Frame(5000);
            room.RunUntil(() => listener.Seen.Contains("delay"));
            room.Frame(3000);
            Assert.DoesNotContain(room.Got, m => m is THeartBeatMsg || m is TRoomErrorMsg);
            room.Comm.closeComm();
        }

        [Fact]
        public void A_header_without_a_handler_is_passed_over_and_a_game_balance_starts_the_recorders_next_block()
        {
            var dispatcher = new DispatchMessage();
            var announced = new List<string>();
            dispatcher.OnNewMessageReceived += (data, ticks) => announced.Add(data[0]);
            var room = new Room(true, null, dispatcher);
            // A header with no handler is still announced, but nothing from it reaches Got.
            room.Comm.pushDataList(new List<string> { "<s_Nobody>" }, 1);
            // The number after each list is its received time in ticks.
            room.Comm.pushDataList(new List<string> { "<sg_QiJu_ID>", "r1", "g7" }, 2);
            room.Comm.pushDataList(new List<string> { "<sg_Win_Balance>" }, 3);
            room.Comm.pushDataList(new List<string> { "<sg_Chat>", "r1", "bob", "", "next" }, 4);
            room.Frame(0);

            Assert.Equal(new[] { typeof(TGameIdMsg), typeof(TGameBalanceMsg), typeof(ChatInRoom) }, room.Got.Select(m => m.GetType()));
            Assert.Equal("g7", ((TGameIdMsg)room.Got[0]).gameId);
            Assert.Equal(new[] { "<s_Nobody>", "<sg_QiJu_ID>", "<sg_Win_Balance>", "<sg_Chat>" }, announced);
            // Only the chat at tick 4, which comes after the balance, stays in the dispatcher's
            // cache, because the balance starts a new block.
            Assert.Equal(new[] { 4L }, dispatcher.getCachedMessage().Select(m => m.receivedTimeTicks));

            // Without the net the same messages are dispatched but neither announced nor kept.
            var offline = new Room(false, null, dispatcher);
            offline.Comm.pushDataList(new List<string> { "<sg_QiJu_ID>", "r1", "g8" }, 5);
            offline.Frame(0);
            Assert.Equal("g8", ((TGameIdMsg)offline.Got.Single()).gameId);
            Assert.Equal(4, announced.Count);
            Assert.Single(dispatcher.getCachedMessage());
        }

        [Fact]
        public void Connection_failures_reach_the_room_as_reconnectable_errors_and_a_woken_heartbeat_times_out()
        {
            var room = new Room(true);
            // A host the settings don't map fails on the next frame as a reconnectable connect
            // failure.
            room.Request(new TRequestReconnectRoomMsg { ip = "nowhere.example", port = 9000 });
            room.Frame(0);
            var failed = room.Got.OfType<TRoomErrorMsg>().Single();
            Assert.Equal((TNetState.nsConnectFailed, true), (failed.NetState, failed.IsReconnectable));

            // The socket stops as soon as the reconnect request is made, so the connection drops
            // and a disconnected error follows.
            using (new SocketServer())
            {
                room.Request(new TRequestReconnectRoomMsg { ip = "chat.example", port = 9000 });
            }
            room.RunUntil(() => room.Got.OfType<TRoomErrorMsg>().Any(e => e.NetState == TNetState.nsDisconnected));

            // The error put the heartbeat to sleep; restart wakes it, and its probe goes unanswered.
            room.Frame(5000);
            // With the heartbeat asleep, 8000 ms pass with no probe result.
            room.Frame(3000);
            Assert.DoesNotContain(room.Got, m => m is THeartBeatMsg);
            room.Comm.restart();
            room.Frame(5000);
            room.Frame(3000);
            // After restart the probe goes out, but the stopped socket never answers, so a single
            // timeout status arrives.
            Assert.Equal(HeartBeat.Status.Timeout, room.Got.OfType<THeartBeatMsg>().Single().Status);
        }
    }
}
