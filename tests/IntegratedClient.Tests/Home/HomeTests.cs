using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using clojure.lang;
using Components.common;
using Home;
using Home.ToolBar;
using Home3D;
using Nornerio.ClojureTool;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Home.HomeClient;

namespace IntegratedClient.Tests.Home
{
    // The home: the entrance bar (the session's :home-entrance, else its built-in list), the help button, the
    // entrance group hiding the entrance list, the toolbar button's hover, the customer service and the home config.
    public sealed class HomeTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the client has already run until
        /// Home is up when the log hook is added, and lines logged during startup are not
        /// collected.
        /// </summary>
        readonly HomeClient client = new HomeClient();
        readonly List<string> logged = new List<string>();

        public HomeTests() => Debug.LogWritten += OnLog;

        public void Dispose()
        {
            Debug.LogWritten -= OnLog;
            // One fact switches to WindowsPlayer; LinuxPlayer is the platform on which the
            // built-in bar leaves out its windows-only entry.
            Application.platform = RuntimePlatform.LinuxPlayer;
            client.Dispose();
        }

        void OnLog(string level, string text) => logged.Add(text);

        static string[] BarTexts()
        {
            // Only active children count, so hidden bar items are skipped. The label is the first
            // Text under each item's icon, inactive Texts included, because of the true argument.
            var root = Find("Home UI/EntranceBar/root").transform;
            return Enumerable.Range(0, root.childCount).Select(root.GetChild).Where(t => t.gameObject.activeSelf)
                .Select(t => t.GetComponent<EntranceBarItemView>().icon.GetComponentsInChildren<UnityEngine.UI.Text>(true).First().text).ToArray();
        }

        internal static void SetSession(string homeEntrance)
        {
            // A new GUID-based keyword each call gives each call its own handler, so several calls
            // in one fact do not share an id.
            var id = Clj.Keyword("event-id", "session-" + Guid.NewGuid().ToString("N"));
            // homeEntrance is spliced into the EDN text as it is, so it must itself be readable
            // EDN.
            App.CljSystem.ListenEvent(id, (ctx, e) => Clj.Read("{:db-tx [[:db/assoc-in [:user-session :home-entrance] " + homeEntrance + "]]}"));
            StandInPlayer.RunFrame(0.005f);
            App.CljSystem.Dispatch(Clj.Map(Clj.Keyword("event-id"), id));
        }

        [Fact]
        public void The_entrance_bar_comes_from_the_session_and_else_from_its_built_in_list()
        {
            Assert.True(Find("Home UI/EntranceBar").activeSelf);
            // The built-in list, from the highest sort index; the windows-only entry is left out on this platform.
            Assert.Equal(new[] { "公会", "牌局回放" }, BarTexts());
            Application.platform = RuntimePlatform.WindowsPlayer;
            EntranceBarView.Refresh();
            StandInPlayer.RunFrame(0.005f);
            Assert.Equal(new[] { "黄金岛经典版", "公会", "牌局回放" }, BarTexts());

            // 活动 has sort-index 5 and no platforms, and 商城 is limited to android. On WindowsPlayer
            // only 活动 remains, which replaces the built-in list entirely.
            SetSession("{:entrances [{:type :entrance :name \"活动\" :sort-index 5 :on-click {:hyperlink/type :hyperlink.type/text :text \"hi\"}}" +
                       " {:type :entrance :name \"商城\" :sort-index 7 :platforms [\"android\"]}]}");
            EntranceBarView.Refresh();
            StandInPlayer.RunFrame(0.005f);
            Assert.Equal(new[] { "活动" }, BarTexts());
            // The listener is registered before the click, so the open-hyperlink event the item's
            // button dispatches is captured; its :hyperlink must equal the entry's :on-click map.
            var opened = Listen("event-id", "open-hyperlink");
            Find("Home UI/EntranceBar/root").GetComponentsInChildren<EntranceBarItemView>().Single().icon.btn.onClick.Invoke();
            Assert.True(Clj.Equiv(Clj.Read("{:hyperlink/type :hyperlink.type/text :text \"hi\"}"), opened.Single().Get(Clj.Keyword("hyperlink"))));

            // An empty list in the session shows an empty bar.
            SetSession("{:entrances []}");
            EntranceBarView.Refresh();
            StandInPlayer.RunFrame(0.005f);
            Assert.Empty(BarTexts());
        }

        [Fact]
        public void The_help_button_opens_the_help_and_the_entrance_group_hides_the_entrance_list()
        {
            Click("Home UI/GameHelpButton/btn/btn");
            Assert.Contains("OpenURL: " + HomeViewsCtrler.HelpUrl, logged);

            var group = GameObject.Find("Home3D").GetComponent<GameObjectGroup>();
            group.SetActive(false);
            StandInPlayer.RunFrame(0.005f);
            Assert.False(Find("Global UI/GameEntranceList").activeSelf);
            // The group's item without a delegate is hidden itself; the delegate's object stays.
            Assert.False(Find("Home3D/Decoration").activeSelf);
            Assert.True(Find("Home3D/EntranceVisibility").activeSelf);
            group.SetActive(true);
            StandInPlayer.RunFrame(0.005f);
            Assert.True(Find("Global UI/GameEntranceList").activeSelf);
            Assert.True(Find("Home3D/Decoration").activeSelf);
        }

        [Fact]
        public void The_toolbar_button_shows_its_background_on_hover_but_not_while_its_tips_play()
        {
            var button = Find("Home UI/ToolBarRecord").GetComponent<ToolBarButtonEvent>();
            var background = Find("Home UI/ToolBarRecord/Background");
            var data = new PointerEventData(EventSystem.current);
            // The same PointerEventData serves for both enter and exit: enter shows the background
            // and exit hides it.
            ExecuteEvents.Execute(button.gameObject, data, ExecuteEvents.pointerEnterHandler);
            Assert.True(background.activeSelf);
            ExecuteEvents.Execute(button.gameObject, data, ExecuteEvents.pointerExitHandler);
            Assert.False(background.activeSelf);

            // While the tips animation plays, a pointer exit does not hide the background.
            // StopTipsAni sets the animator's PointerExit trigger and hides it.
            button.PlayTipsAni();
            Assert.True(background.activeSelf);
            Assert.True(button.GetComponent<Animator>().IsTriggerSet("PointerEnter"));
            ExecuteEvents.Execute(button.gameObject, data, ExecuteEvents.pointerExitHandler);
            Assert.True(background.activeSelf);
            button.StopTipsAni();
            Assert.True(button.GetComponent<Animator>().IsTriggerSet("PointerExit"));
            Assert.False(background.activeSelf);

            var clicked = 0;
            button.OnButtonClickEvent.AddListener(() => clicked++);
            // Click runs a short frame first, then invokes the Button on the child named Button;
            // the listener must count exactly one call.
            Click("Home UI/ToolBarRecord/Button");
            Assert.Equal(1, clicked);
        }

        [Fact]
        public void The_customer_service_opens_its_chat_and_the_home_config_comes_from_the_server()
        {
            // Blocking on OnCustomerService ensures the OpenURL line is logged before the check.
            Home2.TopBar.OnCustomerService().Wait();
            Assert.Contains("OpenURL: https://service.platform-host.example/customer-service", logged);

            HomeConfig config = null;
            // Pull's value arrives later; RunUntil keeps going until the subscription has set
            // config.
            HomeConfigComm.Pull().Subscribe(c => config = c);
            RunUntil(() => config != null);
            var notification = Assert.Single(config.localnotification);
            Assert.Equal(("开局提醒", 20, 0), (notification.title, notification.hour, notification.minute));
        }
    }
}
