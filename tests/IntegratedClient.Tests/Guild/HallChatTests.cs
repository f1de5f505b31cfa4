using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Components.Chat;
using Components.Team;
using Components.Topic;
using GameBase;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static IntegratedClient.Tests.Guild.GuildWorld;
using Stand = GameServer.Guild;

namespace IntegratedClient.Tests.Guild
{
    // Hall chat: the guild overview's chat panel connects TeamChatController to the hall (the stand-in's legacy
    // socket, at the address the entrance's game servers give); ChatModelController turns what the hall sends into
    // the chat list's lines, the online list and the unread badge, and sends what the user types.
    public class HallChatTests : IDisposable
    {
        const string Panel = "Home UI/Consortia/ChatViewRoot/ChatPanel(Clone)", Items = Panel + "/ChatList/ItemScrollView/Items",
            Badge = "Home UI/ConsortiaBtn/UnreadBadge";

        readonly GuildWorld world = new GuildWorld();

        public void Dispose() => world.Dispose();

        /// <summary>Another member at the hall, over a socket of its own in the program's line framing.</summary>
        sealed class HallUser : IDisposable
        {
            readonly TcpClient socket = new TcpClient();
            public readonly List<List<string>> Got = new List<List<string>>();

            public HallUser(int port, string name)
            {
                socket.Connect("127.0.0.1", port);
                var stream = socket.GetStream();
                new Thread(() =>
                {
                    try
                    {
                        using var lines = new StreamReader(stream, Encoding.UTF8);
                        string line;
                        while ((line = lines.ReadLine()) != null)
                            lock (Got) Got.Add(CardNetClient.unframe(line));
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
                Send("<ch_Logon>", name, "", "1.0", "HALL", "test", "0");
                RunUntil(() => Heard("<sh_Logon>", "success", name, "1000", "50", "1.0"));
            }

            public void Send(params string[] fields)
            {
                var bytes = Encoding.UTF8.GetBytes(CardNetClient.frame(fields.ToList()) + "\n");
                socket.GetStream().Write(bytes, 0, bytes.Length);
            }

            public bool Heard(params string[] fields)
            {
                lock (Got) return Got.Any(m => m.SequenceEqual(fields));
            }

            public void Forget()
            {
                lock (Got) Got.Clear();
            }

            public void Dispose() => socket.Dispose();
        }

        /// <summary>The chat list's lines: a bubble's sender and its contents' texts, or a line without sender.</summary>
        static List<(string from, string text)> Lines()
        {
            var lines = new List<(string, string)>();
            foreach (Transform line in Find(Items).transform)
            {
                var bubble = line.GetComponent<ChatItemView>();
                lines.Add(bubble != null
                    ? (bubble.UserName, string.Join("|", line.Find("contentRoot").GetComponentsInChildren<TextChatContent>().Select(c => c.transform.Find("textContent").GetComponent<UnityEngine.UI.Text>().text)))
                    : (null, line.Find("textContent").GetComponent<UnityEngine.UI.Text>().text));
            }
            return lines;
        }

        /// <summary>Opens the guild's overview, whose chat panel logs the user on at the hall; the panel's cover
        /// (chat not available) goes once the hall has taken the logon.</summary>
        void OpenHall()
        {
            world.ServeTheHall();
            Click("Home UI/ConsortiaBtn");
            RunUntil(() => Shown(Panel) && !Shown(Panel + "/ChatInput/invalidViewRoot"));
        }

        /// <summary>The guild channel's online list, as the input shows it while the pointer is on the channel's toggle.</summary>
        static string[] OnlineList()
        {
            Point(true);
            StandInPlayer.RunFrame(0.005f);
            return Find(Panel + "/ChatInput/UserSelectListView/UserListRoot").GetComponentsInChildren<OnlineUserItem>()
                .Select(i => i.transform.Find("textUserName").GetComponent<UnityEngine.UI.Text>().text).ToArray();
        }

        /// <summary>The pointer enters (or leaves) the guild channel's toggle, as the event system tells it.</summary>
        static void Point(bool enter)
        {
            var toggle = Find(Panel + "/ChatInput/ToggleConsortiaCapture");
            var data = new PointerEventData(EventSystem.current);
            if (enter) ExecuteEvents.Execute(toggle, data, ExecuteEvents.pointerEnterHandler);
            else ExecuteEvents.Execute(toggle, data, ExecuteEvents.pointerExitHandler);
        }

        static void Say(string text)
        {
            Type(Panel + "/ChatInput/TextChatInput", text);
            Click(Panel + "/ChatInput/btnSend");
        }

        [Fact]
        public void A_line_typed_in_the_guild_chat_reaches_the_hall_and_a_members_line_shows_with_the_unread_badge()
        {
            Stand.Add("Owls", "bob", User);
            using var bob = new HallUser(world.ChatPort, "bob");
            OpenHall();
            RunUntil(() => bob.Heard("<s_Consortia_Chat>", "{\\\\playername=player1}player1{//}上线了"));
            Assert.False(Shown(Badge));

            Say("hello owls");
            RunUntil(() => bob.Heard("<s_Consortia_Chat>", User, "hello owls"));
            Assert.Equal("", Text(Panel + "/ChatInput/TextChatInput"));

            bob.Send("<c_Consortia_Chat>", "", "hi player1");
            RunUntil(() => Lines().Count == 2);
            Assert.Equal(new[] { (User, "hello owls"), ("bob", "hi player1") }, Lines());
            Assert.Equal("2", Text(Badge + "/txtNum"));
            // The panel's own badge counts nothing while its input is open.
            Assert.False(Shown(Panel + "/ChatInput/tipPoint"));
        }

        [Fact]
        public void Members_coming_and_leaving_are_shown_and_keep_the_online_list_the_guild_channels_hover_shows_but_the_users_own_coming_is_not_shown()
        {
            Stand.Add("Owls", "bob", User);
            OpenHall();
            var bob = new HallUser(world.ChatPort, "bob");
            RunUntil(() => Lines().Count == 1);
            Assert.Equal((null, "bob上线了"), Lines().Single());

            // The user's own notice is not shown, but lists the user online.
            Assert.Equal(new[] { "bob", User }, OnlineList());
            Point(false);
            RunUntil(() => !Shown(Panel + "/ChatInput/UserSelectListView"));

            bob.Dispose();
            RunUntil(() => Lines().Count == 2);
            Assert.Equal((null, "bob离开了"), Lines()[1]);
            Assert.Equal(new[] { User }, OnlineList());
        }

        [Fact]
        public void The_guild_list_merges_a_senders_lines_leaves_out_hall_chat_and_shows_content_it_cannot_render_by_its_fallback()
        {
            Stand.Add("Owls", "bob", User);
            using var bob = new HallUser(world.ChatPort, "bob");
            OpenHall();

            bob.Send("<c_Consortia_Chat>", "", "one");
            bob.Send("<c_Consortia_Chat>", "", "two");
            bob.Send("<cg_Chat>", "", "to the whole hall");
            RunUntil(() => bob.Heard("<sh_Chat>", "bob", "", "to the whole hall"));
            Say("/pic http://img.example/a.png");
            RunUntil(() => Lines().Count == 2);
            Assert.Equal(new[] { ("bob", "one|two"), (User, "不支持的消息格式，请下载最新版本查看") }, Lines());
            RunUntil(() => bob.Heard("<s_Consortia_Chat>", User,
                "{\\\\anchor=https;download.gamesite.example/downloads.html}{\\\\type=2?url=http://img.example/a.png}不支持的消息格式，请下载最新版本查看{//}{//}"));
            Assert.Equal("3", Text(Badge + "/txtNum"));
        }

        [Fact]
        public void A_hall_error_offers_to_reconnect_or_leave_and_another_user_signing_in_drops_the_chat()
        {
            Stand.Add("Owls", "bob", User);
            using var bob = new HallUser(world.ChatPort, "bob");
            OpenHall();
            bob.Send("<c_Consortia_Chat>", "", "hi");
            RunUntil(() => Lines().Count == 1);

            TeamChatController.Instance.ModelQueue.PushMsg(new ChatConnectError { ErrorMsg = "聊天服务已断开" });
            RunUntil(() => Question() == "聊天服务已断开");
            Assert.False(TeamChatController.Instance.IsConnected);
            bob.Forget();
            Answer(true);
            RunUntil(() => bob.Heard("<s_Consortia_Chat>", "{\\\\playername=player1}player1{//}上线了") && TeamChatController.Instance.IsConnected);
            // The cache was kept: the line said before is still there, and the next joins its bubble.
            bob.Send("<c_Consortia_Chat>", "", "again");
            RunUntil(() => Lines().SequenceEqual(new[] { ("bob", "hi|again") }));

            TeamChatController.Instance.ModelQueue.PushMsg(new ChatConnectError { ErrorMsg = "聊天服务已断开" });
            RunUntil(() => Question() != null);
            Answer(false);
            RunUntil(() => !Shown("Home UI/Consortia"));
            Assert.False(TeamChatController.Instance.IsConnected);

            StandInPlayer.RunFrame(0f);
            App.Topics.Publish(new LoginSuccessTopic(User, "dave"));
            RunUntil(() => Lines().Count == 0);
            Assert.False(Shown(Badge));
        }
    }
}
