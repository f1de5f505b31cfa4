/*
 * Starts a Home scene, seeds the session with one icon entrance and waits for its image at the
 * given size, then syncs a text-and-input UI map under Global UI, types into the input, checks the
 * change event and re-syncs the same view.
 */
using System;
using AppIntegrated;
using Components;
using Components.common;
using IntegratedClient.Tests.Home;
using Nornerio.ClojureTool;
using Nornerio.UI.Unity.BasicViews;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Home.HomeClient;

namespace IntegratedClient.Tests.UI
{
    // In the program: the UI context the start builds from GlobalDefault's UIContextConfig (the host's prefabs and
    // blank assets), through which Home's entrance bar shows an icon entry's image and the client system's UI data is
    // shown and sends its events back.
    public sealed class UIContextTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own app, released by
        /// Dispose.
        /// </summary>
        readonly HomeApp app = new HomeApp(SceneType.Home);

        public void Dispose() => app.Dispose();

        [Fact]
        public void The_started_ui_context_shows_an_icon_entry_and_syncs_a_ui_map_whose_input_reaches_the_client_system()
        {
            HomeTests.SetSession("{:entrances [{:type :entrance :entrance-style :entrance-style/icon :name \"活动\" :icon {:image \"gift\" :size [64 64]}}]}");
            EntranceBarView.Refresh();
            // Looked up afresh on each call, yielding null until the bar has built its item.
            ImageView Icon() => Find("Home UI/EntranceBar/root").GetComponentInChildren<EntranceBarItemView>()?.imageIcon;
            RunUntil(() => (Icon()?.image as Image)?.sprite?.name == "gift");
            Assert.Equal(new Vector2(64, 64), Icon().image.rectTransform.rect.size);

            // Subscribed before the edit so the event is not missed.
            var edits = Listen("ui", "name-changed");
            // Doubled braces are literal braces for string.Format; only {0}, the title text,
            // varies.
            const string form = "{{:type :node :children [{{:type :text :id :title :text \"{0}\"}}" +
                                " {{:type :input :id :name :input-text {{:text \"guest\"}} :on-change {{:event-id :ui/name-changed}}}}]}}";
            var view = UIContext.Syncers.Sync(Clj.Read(string.Format(form, "Hello")), GameObject.Find("Global UI").transform);
            var title = view.GetComponentInChildren<TextView>();
            var input = view.GetComponentInChildren<InputView>();
            Assert.Equal(("Hello", "guest"), (title.text.text, input.text.text.text));

            input.inputField.text = "bob";
            RunUntil(() => edits.Count == 1);
            Assert.Equal("bob", edits[0].Get(Clj.Keyword("value")));
            // Passing the existing view updates it in place: the earlier title and input
            // references see the new text, and the typed bob stays although the map still says
            // guest.
            UIContext.Syncers.Sync(Clj.Read(string.Format(form, "Hello bob")), view.transform.parent, view);
            Assert.Equal(("Hello bob", "bob"), (title.text.text, input.text.text.text));
        }
    }
}
