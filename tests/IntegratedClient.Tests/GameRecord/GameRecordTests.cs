/*
 * Tests game records end to end, with the app running under the host's scenes and signed in to the
 * game server. The constructor starts the game server and points the records host at it. It starts
 * the legacy socket on a free port and points the chat host at it, then creates the AppController
 * and waits until a user is signed in and Home has loaded. Dispose stops both servers, sets the
 * time scale back to 1 (replay speed changes it), clears the record service and the hosts, and
 * deletes the user's records. The tests cover the following: recording a round through LegacyRoom,
 * replaying and controlling a record, the three binary layouts, the file wrapper and its checks,
 * and the records service round trip.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
using UnityEngine.UI;
using Xunit;
using static Components.Chat.Responses;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.GameRecords
{
    // Game records: a legacy room's round recorded at its game start and saved at its balance, the local
    // store, the replay in the room (GameRecordPlayerView -> GameRecordPlayer -> GameRecordReplayRoom), the
    // record files' versions and checks, and the records service (GameRecordComm) on the game server stand-in.
    // The app runs under the host's scenes, signed in to the stand-in; the legacy socket takes the room's sends.
    public sealed partial class GameRecordTests : IDisposable
    {
        /// <summary>
        /// Set once a user has signed in; every record path is under persistentDataPath, "game
        /// record", then this name.
        /// </summary>
        readonly string user;

        public GameRecordTests()
        {
            var port = StartGameServer();
            Settings.Hosts["gamerecord.example"] = "http://127.0.0.1:" + port + "/gamerecord";
            var socketPort = FreePort();
            LegacySocket.Start(socketPort);
            Settings.Hosts["chat.example"] = "tcp://127.0.0.1:" + socketPort;
            // Adding the AppController component starts the app; the wait needs a user name and
            // Home fully loaded.
            new GameObject("AppController").AddComponent<AppController>();
            RunUntil(() => App.database.CurrentUsername != null && App.SceneLoader.NowSceneName == SceneType.Home && !App.SceneLoader.IsLoading);
            user = App.database.CurrentUsername;
            // Also called at the start, so records left from earlier runs cannot change the list
            // counts.
            DeleteRecords();
        }

        public void Dispose()
        {
            StopGameServer();
            // Pausing sets the time scale to 0 and the fast speed sets it to 4, so it is reset for
            // the next test.
            Time.timeScale = 1;
            LegacySocket.Stop();
            RecordService.Clear();
            // TryRemove does not throw when a host was never set.
            foreach (var host in new[] { "gamerecord.example", "chat.example", "pay.example" }) Settings.Hosts.TryRemove(host, out _);
            DeleteRecords();
        }

        void DeleteRecords()
        {
            var dir = Path.Combine(Application.persistentDataPath, "game record", user);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }


        /// <summary>Runs frames, about as fast as real time, until done or 10 s.</summary>
        static void RunUntil(Func<bool> done)
        {
            // Each pass sleeps 5 ms and runs a frame of 0.005 s, so game time roughly keeps pace
            // with real time.
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(5);
                StandInPlayer.RunFrame(0.005f);
            }
            // done is checked once more after the loop, so a condition met on the last frame still
            // passes; otherwise the test fails with "timed out".
            Assert.True(done(), "timed out");
        }

        /// <summary>
        /// Reads a non-public instance field by name; a wrong name gives null from GetField and
        /// throws on GetValue.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);

        /// <summary>
        /// A new server record on each call; the field map it carries is what the saved record's
        /// Field must equal.
        /// </summary>
        static TGameServerBase GuandanServer() => new TGameServerBase
        {
            m_ServerName = "guandan-100", m_Multiple = 100, rawData = Clj.Read("{:field/id \"guandan\" :game/type :gd}"),
        };

        /// <summary>A room on the net as a game drives it: its client requests, its update each frame, what it receives.</summary>
        sealed class LegacyRoom
        {
            public readonly RoomCommBase Comm = new RoomCommBase();
            public readonly List<object> Got = new List<object>();
            /// <summary>
            /// requests is the room's client event source and received its event receiver; every
            /// message received goes into Got.
            /// </summary>
            readonly EventQueue requests = new EventQueue("room requests"), received = new EventQueue("room received");

            public LegacyRoom(TGameServerBase server)
            {
                Comm.initComm(null, null, true, true);
                Comm.initCommData(new RoomCommDataBase { serverInfo = server });
                Comm.setCommEventReceiver(received);
                Comm.setClientEventSource(requests);
                received.AttachHandler(e => Got.Add(e.Msg));
                // The reconnect is asked for at the chat host name, which the constructor points
                // at the legacy socket.
                Request(new TRequestReconnectRoomMsg { ip = "chat.example", port = 9000 });
            }

            public void Request(object msg)
            {
                requests.PushMsg(msg);
                // Updated right after the push, so the request is handled at once.
                requests.Update();
            }

            /// <summary>A message of the room's server, as the connection receives it.</summary>
            public void Receive(params string[] msg)
            {
                // The 20 ms pause spaces the timestamps passed with consecutive messages.
                Thread.Sleep(20);
                Comm.pushDataList(msg.ToList(), DateTime.Now.Ticks);
                // A frame after the push lets the comm turn the data into an event and the
                // receiver hand it to Got.
                Frame();
            }

            public void Frame()
            {
                // The comm runs first so that what it produces is already queued when the receiver
                // updates.
                Comm.update(0);
                received.Update();
            }
        }

        /// <summary>Plays a round in a legacy room: the user joins seat 2, is ready, the game starts, the user chats
        /// (the socket passes it back), the balance ends it.</summary>
        string PlayRound()
        {
            // Set before the room opens, so the recorder has the game sign, server and room type
            // that the header later shows.
            AppController.Instance.SetJoinGameData("3DGD", GuandanServer(), RoomType.SPEED_MODE, false);
            var room = new LegacyRoom(GuandanServer());
            room.Receive("<sg_Qiju_Join>", "r1", user, "2", "1");
            room.Receive("<sg_Qiju_Start>", "r1", "2");
            room.Receive("<sg_Begin_Play>", "r1", "2", "15000", "20000", "5000");
            // The chat goes out through the socket, which sends it back, so the round's messages
            // include a server chat.
            room.Request(new TRequestChatMsg { RoomName = "r1", DestUserName = "", Content = "gg" });
            var clock = Stopwatch.StartNew();
            while (!room.Got.OfType<ChatInRoom>().Any() && clock.ElapsedMilliseconds < 5000) room.Frame();
            // The balance ends the round, so the last message received is a TGameBalanceMsg.
            room.Receive("<sg_Win_Balance>");
            Assert.IsType<TGameBalanceMsg>(room.Got.Last());
            room.Comm.closeComm();
            // The recorder's last saved path, which must match the temp list's entry.
            return room.Comm.Recorder.LastSaveRec;
        }

        /// <summary>
        /// The first item of each server message, in the order PlayRound receives them, chat
        /// included.
        /// </summary>
        static readonly string[] RoundHeaders = { "<sg_Qiju_Join>", "<sg_Qiju_Start>", "<sg_Begin_Play>", "<sg_Chat>", "<sg_Win_Balance>" };

        void Replay(GameRecord record)
        {
            // A frame with no time passing, then the view is published with the record.
            StandInPlayer.RunFrame(0f);
            App.viewModelPubsub.Publish(new GameRecordPlayerView.Model { IsShow = true, Record = record });
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.RoomScene && !App.SceneLoader.IsLoading && GameRecordPlayer.Instance.Running);
        }

        static GameRecordPlayerView PlayerView => GameObject.Find("Global UI/GameRecordPlayerView").GetComponent<GameRecordPlayerView>();

        [Fact]
        public void A_round_is_recorded_saved_listed_and_replayed_to_its_end()
        {
            var saved = PlayRound();

            // The header takes the join data: game sign, room type, server name and its multiple
            // of 100.
            var listed = GameRecordHelper.GetTempRecordList(user).Single();
            Assert.Equal((saved, user, "3DGD", RoomType.SPEED_MODE, "guandan-100", 100L), (listed.FilePath, listed.UserName, listed.GameSign, listed.RoomType, listed.ServerName, listed.Multiply));
            var record = GameRecordHelper.LoadRecord(listed);
            Assert.Equal(RoundHeaders, record.Messages.Select(m => m.Data[0]));
            // The user's own chat request is kept apart from the server messages.
            Assert.Equal(new[] { "<cg_Chat>" }, record.UserMessages.Select(m => m.Data[0]));
            Assert.Equal(("r1", 2, user), (record.RoomName, record.SeatIndex, record.Character.m_Name));
            Assert.True(Clj.Equiv(GuandanServer().rawData, record.Field));

            var replayed = new List<string>();
            var ended = 0;
            // Subscribed before Replay so the first message is not missed.
            GameRecordPlayer.Instance.OnServerMessage += m => replayed.Add(m.Data[0]);
            App.Topics.Subscribe<EndRecordTopic>(() => ended++);
            Replay(record);
            Assert.True(AppController.Instance.IsReplay);
            RunUntil(() => ended == 1);

            // Each server message is replayed once, in recorded order.
            Assert.Equal(RoundHeaders, replayed);
            Assert.False(GameRecordPlayer.Instance.Running);
            Assert.True(GameRecordPlayer.Instance.Progress >= 1);
            // The end shows the play button, which plays the record again.
            Assert.True(Field<Button>(PlayerView, "btnPlay").gameObject.activeSelf);
            Assert.False(Field<Button>(PlayerView, "btnPause").gameObject.activeSelf);
        }

        /// <summary>A record of a round whose messages span four seconds, saved in the user's temp folder.</summary>
        GameRecordHeader SaveRecord(int minute = 0)
        {
            // The minute parameter gives each call its own save time and file name. Messages sit
            // at 0, 1 and 4 s, so At(1) is t0 plus 10,000,000 ticks and the record lasts the
            // header's 4 s.
            var t0 = new DateTime(2024, 5, 1, 20, minute, 0).Ticks;
            Message At(double seconds, params string[] data) => new Message { TimeTicks = t0 + (long)(seconds * TimeSpan.TicksPerSecond), Data = data.ToList() };
            var record = new GameRecord
            {
                Header = new GameRecordHeader
                {
                    UserName = user, AppVersion = "0.0.0", GameVersion = "1.0", SaveTime = new DateTime(t0), GameSign = "3DGD",
                    RoomType = RoomType.NORMAL, ServerName = "guandan-100", Multiply = 100, Score = 6000, LengthSeconds = 4,
                },
                RoomName = "r1",
                SeatIndex = 0,
                Character = new TCharacterBase { m_Name = user },
                Messages = new List<Message> { At(0, "<sg_Qiju_Start>", "r1", "0"), At(1, "<sg_Begin_Play>", "r1", "0", "1", "2", "3"), At(4, "<sg_Win_Balance>") },
                UserMessages = new List<Message>(),
                Field = Clj.Read("{:field/id \"guandan\"}"),
            };
            // The header is reloaded from the file so that its FilePath is the saved one.
            var path = GameRecordHelper.SaveRecord(record);
            return GameRecordHelper.LoadRecordHeaderFromFile(path);
        }

        static void Frames(int n, float dt = 0.1f)
        {
            // Runs n frames of dt game seconds each, 0.1 by default.
            for (var i = 0; i < n; i++) StandInPlayer.RunFrame(dt);
        }

        [Fact]
        public void A_replay_pauses_continues_changes_speed_and_exits_to_Home()
        {
            var exits = new List<ExitFromRecordSceneTopic>();
            App.Topics.Subscribe<ExitFromRecordSceneTopic>(t => exits.Add(t));
            Replay(GameRecordHelper.LoadRecord(SaveRecord()));
            var player = GameRecordPlayer.Instance;
            var view = PlayerView;
            // The length comes from the header's 4 seconds.
            Assert.Equal(4f, player.TimeLengthSeconds);

            Frames(5);
            var before = player.Progress;
            Field<Button>(PlayerView, "btnPause").onClick.Invoke();
            Frames(5);
            // While paused, frames move nothing: the time scale is 0 and progress stays where it
            // was.
            Assert.Equal((false, 0f, before), (player.Running, Time.timeScale, player.Progress));

            Field<Button>(PlayerView, "btnPlay").onClick.Invoke();
            // Play sets the time scale back to 1.
            Assert.Equal((true, 1f), (player.Running, Time.timeScale));
            Field<Toggle>(PlayerView, "toggleSpeedFour").isOn = true;
            // The four-times toggle sets both the player's speed and the time scale.
            Assert.Equal((4f, 4f), (player.Speed, Time.timeScale));
            Frames(5);
            // Five frames of 0.1 s at four times the speed play two of the record's four seconds.
            Assert.Equal(before + 0.5f, player.Progress, 3);

            var exit = Field<Button>(PlayerView, "btnExit");
            Assert.True(exit.interactable);
            exit.onClick.Invoke();
            RunUntil(() => App.SceneLoader.NowSceneName == SceneType.Home && !App.SceneLoader.IsLoading);
            // Exit restores the time scale and hides the view.
            Assert.Equal((false, 1f, false), (player.Running, Time.timeScale, view.gameObject.activeSelf));
            Assert.False(AppController.Instance.IsReplay);
            // Replay published the view itself, not from the manager, so no reopen is asked for.
            Assert.False(Single(exits).ReopenManageView);
        }

        static T Single<T>(List<T> items) => Assert.Single(items);

        /// <summary>
        /// Fills every field the layouts store: nested character data, a chat text with non-ASCII
        /// characters and a tab, a user message and a field map.
        /// </summary>
        static GameRecord Sample() => new GameRecord
        {
            Header = new GameRecordHeader
            {
                UserName = "ann", AppVersion = "2.1", GameVersion = "1.0", SaveTime = new DateTime(2024, 5, 1, 20, 30, 15), GameSign = "3DCDD",
                RoomType = RoomType.GHOST, ServerName = "big-two-10", Multiply = 10, Score = -40, LengthSeconds = 93.5f,
            },
            RoomName = "r9",
            SeatIndex = 3,
            Character = new TCharacterBase
            {
                m_Name = "ann", m_Chip = 1200, m_Region = new TRegion { regionID = "r-1", regionName = "north" },
                m_Grade = new TGrade { grade = 7 }, m_Consortia = new TConsortiaInfo { Name = "club" },
            },
            Messages = new List<Message>
            {
                new Message { TimeTicks = 10, Data = new List<string> { "<sg_Begin_Play>", "r9", "3" } },
                new Message { TimeTicks = 20, Data = new List<string> { "<sg_Chat>", "r9", "bob", "", "\u4f60\u597d\t!" } },
            },
            UserMessages = new List<Message> { new Message { TimeTicks = 15, Data = new List<string> { "<cg_Chat>", "r9", "", "hi" } } },
            Field = Clj.Read("{:field/id \"big-two\" :bet 10}"),
        };

        static byte[] Body(ISerializer serializer, GameRecord record)
        {
            // Serializes into memory and returns the bytes alone, without the file wrapper.
            using var body = new MemoryStream();
            serializer.Serialize(record, body);
            return body.ToArray();
        }

        /// <summary>A record file as the helper writes one: serializer id, hash length, SHA-1 of the body, body.</summary>
        static void WriteFile(string path, byte id, byte[] body)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // SHA-1 gives 20 bytes, so a file is the id, the byte 20, the 20 hash bytes, then the
            // body.
            var hash = SHA1.HashData(body);
            File.WriteAllBytes(path, new[] { id, (byte)hash.Length }.Concat(hash).Concat(body).ToArray());
        }

        /// <summary>
        /// Compares ticks and data joined by "|", so message equality is on contents.
        /// </summary>
        static void AssertMessages(List<Message> expected, List<Message> actual) =>
            Assert.Equal(expected.Select(m => (m.TimeTicks, string.Join("|", m.Data))), actual.Select(m => (m.TimeTicks, string.Join("|", m.Data))));

        [Fact]
        public void Each_binary_version_is_written_and_read_back_equal_and_the_store_reads_each_by_its_id()
        {
            var sample = Sample();
            var dir = Path.Combine(Application.persistentDataPath, "game record", user, "temp");
            // File id and the layout that writes its body; layout 1 stores no character, 2 adds
            // it, 3 adds user messages and the field.
            var files = new (byte id, ISerializer serializer)[] { (1, new BinarySerializer()), (2, new BinarySerializerV2()), (3, new BinarySerializerV3()) };
            foreach (var (id, serializer) in files)
            {
                // Each layout must read back what it wrote.
                var read = serializer.Deserialize(new MemoryStream(Body(serializer, sample)));
                Assert.Equal(sample.Header.ToString(), read.Header.ToString());
                Assert.Equal((sample.Header.UserName, sample.Header.AppVersion, sample.Header.GameVersion, sample.Header.Score, sample.Header.LengthSeconds),
                    (read.Header.UserName, read.Header.AppVersion, read.Header.GameVersion, read.Header.Score, read.Header.LengthSeconds));
                Assert.Equal(("r9", 3), (read.RoomName, read.SeatIndex));
                AssertMessages(sample.Messages, read.Messages);
                // Layout 1 has no character, so nothing else is checked for it.
                if (id == 1)
                {
                    Assert.Null(read.Character);
                    continue;
                }
                var c = read.Character;
                Assert.Equal(("ann", 1200L, "r-1", "north", 7, "club"), (c.m_Name, c.m_Chip, c.m_Region.regionID, c.m_Region.regionName, c.m_Grade.grade, c.m_Consortia.Name));
                if (id == 3)
                {
                    AssertMessages(sample.UserMessages, read.UserMessages);
                    Assert.True(Clj.Equiv(sample.Field, read.Field));
                }
            }

            // The store reads id 1 with the first layout and ids 2 and 3 with the third, which takes a body that
            // ends after the server messages (the second layout) as one without user messages or field.
            WriteFile(Path.Combine(dir, "v1.rec"), 1, Body(new BinarySerializer(), sample));
            WriteFile(Path.Combine(dir, "v2.rec"), 2, Body(new BinarySerializerV2(), sample));
            WriteFile(Path.Combine(dir, "v3.rec"), 3, Body(new BinarySerializerV3(), sample));
            // Sorted by path so index 0 to 2 are v1 to v3.
            var listed = GameRecordHelper.GetTempRecordList(user).OrderBy(h => h.FilePath).ToList();
            Assert.Equal(new[] { "v1.rec", "v2.rec", "v3.rec" }, listed.Select(h => Path.GetFileName(h.FilePath)));
            var loaded = listed.Select(GameRecordHelper.LoadRecord).ToList();
            Assert.Null(loaded[0].Character);
            // The v2 body read with the third layout ends after the server messages, so there are
            // no user messages and the field is null.
            Assert.Equal((0, null), (loaded[1].UserMessages.Count, loaded[1].Field));
            AssertMessages(sample.UserMessages, loaded[2].UserMessages);

            // Saving writes the third layout under id 2, named by user, game, room type and time.
            sample.Header.UserName = user;
            var saved = GameRecordHelper.SaveRecord(sample);
            // The name is user, game sign, room type and save time to the second, joined by "_".
            Assert.Equal($"{user}_3DCDD_GHOST_20240501203015.rec", Path.GetFileName(saved));
            // The first byte is the serializer id.
            Assert.Equal(2, File.ReadAllBytes(saved)[0]);
            Assert.True(Clj.Equiv(sample.Field, GameRecordHelper.LoadRecord(GameRecordHelper.LoadRecordHeaderFromFile(saved)).Field));
        }

        [Fact]
        public void A_record_whose_hash_or_format_is_wrong_is_refused_and_left_out_of_the_list()
        {
            var dir = Path.Combine(Application.persistentDataPath, "game record", user, "temp");
            var body = Body(new BinarySerializerV3(), Sample());
            // Only this file has both a known id and a matching hash.
            WriteFile(Path.Combine(dir, "good.rec"), 2, body);

            var tampered = Path.Combine(dir, "tampered.rec");
            WriteFile(tampered, 2, body);
            var bytes = File.ReadAllBytes(tampered);
            // The last body byte is flipped, so the stored SHA-1 no longer matches.
            bytes[bytes.Length - 1] ^= 0xff;
            File.WriteAllBytes(tampered, bytes);
            var unknown = Path.Combine(dir, "unknown.rec");
            // Id 9 has no layout.
            WriteFile(unknown, 9, body);

            // The bad files are left out of the list without stopping it.
            Assert.Equal(new[] { "good.rec" }, GameRecordHelper.GetTempRecordList(user).Select(h => Path.GetFileName(h.FilePath)));
            // A bad hash gives a header without a path, not an exception.
            Assert.Null(GameRecordHelper.LoadRecordHeaderFromFile(tampered).FilePath);
            // A bad hash and an unknown id throw different exceptions.
            Assert.Throws<BadFormatException>(() => GameRecordHelper.LoadRecord(new GameRecordHeader { FilePath = tampered }));
            Assert.Throws<FormatNotSupportException>(() => GameRecordHelper.LoadRecord(new GameRecordHeader { FilePath = unknown }));

            // In the body: the message block is stored raw (mode 0) or deflated (mode 1), any other mode is refused,
            // and a message count the bytes left cannot hold is refused before anything is read.
            var header = new MemoryStream();
            // The layout 1 bytes of Sample give the header and room part that the test's blocks
            // are put after.
            new BinarySerializer().Serialize(Sample(), header);
            var prefix = header.ToArray();
            // Keeps the bytes before the mode byte, then adds the given mode and block.
            byte[] WithBlock(byte mode, byte[] block) => prefix.Take(HeaderLength(prefix)).Append(mode).Concat(block).ToArray();
            var raw = new MemoryStream();
            var w = new BinaryWriter(raw);
            // The block is an int message count of 1, then one message: its long ticks, an int
            // item count of 1, and one length-prefixed string.
            w.Write(1);
            w.Write(5L);
            w.Write(1);
            w.Write("<sg_Win_Balance>");
            w.Flush();
            Assert.Equal("<sg_Win_Balance>", new BinarySerializer().Deserialize(new MemoryStream(WithBlock(0, raw.ToArray()))).Messages.Single().Data[0]);
            Assert.Throws<FormatNotSupportException>(() => new BinarySerializer().Deserialize(new MemoryStream(WithBlock(2, raw.ToArray()))));
            // The count 1000 with no bytes after it is refused before any message is read.
            Assert.Throws<BadFormatException>(() => new BinarySerializer().Deserialize(new MemoryStream(WithBlock(0, BitConverter.GetBytes(1000)))));
        }

        /// <summary>The length of the header and room info the first layout writes before its mode byte.</summary>
        static int HeaderLength(byte[] body)
        {
            // Reads the fields in the order layout 1 writes them, to find where the mode byte
            // starts; if that layout changes, this must change with it.
            var s = new MemoryStream(body);
            var r = new BinaryReader(s);
            foreach (var _ in new[] { 0, 1, 2 }) r.ReadString();
            r.ReadInt64();
            r.ReadString();
            r.ReadByte();
            r.ReadString();
            r.ReadInt64();
            r.ReadInt64();
            r.ReadSingle();
            r.ReadString();
            r.ReadByte();
            return (int)s.Position;
        }

        static T Await<T>(IObservable<T> request)
        {
            // A frame with no time passing runs before the request is subscribed.
            StandInPlayer.RunFrame(0f);
            var result = default(T);
            Exception error = null;
            var done = false;
            // Any next value is kept, so the last one wins; an error or a completion ends the
            // wait.
            request.Subscribe(v => result = v, e => { error = e; done = true; }, () => done = true);
            RunUntil(() => done);
            // An error is rethrown so the test fails with the request's own exception.
            if (error != null) throw error;
            return result;
        }

        [Fact]
        public void A_record_uploaded_is_listed_liked_downloaded_by_its_share_code_and_removed()
        {
            var header = SaveRecord();
            // The header comes back from the upload with the id the service gave it.
            var uploaded = Await(GameRecordComm.UploadRecord(header));
            Assert.False(string.IsNullOrEmpty(uploaded.ID));
            // Collected: the record moves to the store, named by its id.
            Assert.True(GameRecordHelper.StoreRecord(ref uploaded));
            Assert.Equal(uploaded.ID, GameRecordHelper.GetStoredRecordList(user).Single().ID);
            Assert.Equal(new[] { uploaded.ID }, Await(GameRecordComm.GetUploadedRecord(user)).Select(r => r.id));

            Assert.True(Await(GameRecordComm.LikeRecord(uploaded.ID)));
            var info = Await(GameRecordComm.GetRecordInfo(uploaded.ID));
            Assert.Equal((1, true), (info.like_count, info.i_like_it));
            Assert.True(Await(GameRecordComm.UnlikeRecord(uploaded.ID)));
            Assert.Equal(0, Await(GameRecordComm.GetRecordInfo(uploaded.ID)).like_count);

            var downloaded = Await(GameRecordComm.DownloadRecord(uploaded.ID));
            // The download matches the stored file byte for byte.
            Assert.Equal(File.ReadAllBytes(uploaded.FilePath), downloaded.data);
            // An unknown code gives a result that is not valid, with no exception.
            Assert.False(Await(GameRecordComm.DownloadRecord("no-such-code")).IsValid());

            Assert.True(Await(GameRecordComm.RemoveRecord(uploaded.ID)));
            Assert.Empty(Await(GameRecordComm.GetUploadedRecord(user)));
            // Marking a record the service does not have returns false.
            Assert.False(Await(GameRecordComm.MarkRecord("no-such-code", true, "label.type/star")));
        }
    }
}
