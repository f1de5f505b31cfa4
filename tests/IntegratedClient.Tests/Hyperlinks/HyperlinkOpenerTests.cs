using System;
using System.Collections.Generic;
using System.Linq;
using clojure.lang;
using Components.Audio.Gramophones.Scripts;
using Components.GlobalScene;
using Components.Prop;
using Components.QRCodeScan;
using Components.RankBoard;
using Components.Topic.HyperlinkTopics;
using GameServer;
using IntegratedClient.Tests.Accounts;
using Nornerio.ClojureTool;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using Nornerio.CoreData.Prop;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.Accounts.AccountsClient;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.Hyperlinks
{
    // The hyperlinks the client system opens reach the opener of their typed hyperlink (App.openerHub), and each
    // opener its target, against the account, event and property servers of the stand-in.
    public sealed class HyperlinkOpenerTests : IDisposable
    {
        static readonly Guid Rose = Guid.NewGuid();
        static readonly Guid Lily = Guid.NewGuid();
        readonly AccountsClient client;
        readonly List<object> shown = new List<object>();

        public HyperlinkOpenerTests()
        {
            client = new AccountsClient("opener");
            // Each prop map carries its Guid under :prop/id, which Map adds.
            Server.Props[Rose] = Map("{:seed/id \"rose\"}", Rose);
            Server.Props[Lily] = Map("{:seed/id \"lily\"}", Lily);
            // The seed is keyed by its id string, which is the value the prop-buy link names.
            Server.Props["rose"] = (IPersistentMap)Clj.Read("{:seed/id \"rose\" :seed/name \"Rose\"}");
            // Collect is generic, so reflection calls it once per view-model type to subscribe to
            // each.
            foreach (var type in new[] { typeof(MusicBoxCtrl.Model), typeof(FriendChatEntryView.Model), typeof(RankBoardCtrler.PIPModel),
                         typeof(QRCodeEntryViewModel), typeof(FastPropPackageCtrler.Model), typeof(PropStoreCtrler.BuyModel) })
                typeof(HyperlinkOpenerTests).GetMethod(nameof(Collect), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .MakeGenericMethod(type).Invoke(this, null);
            App.Topics.Subscribe<RtcHyperlinkTopic>(shown.Add);
            StandInPlayer.RunFrame();
        }

        public void Dispose()
        {
            client.Dispose();
            Server.Props.Clear();
            Server.Accounts.Remove("opener");
        }

        static IPersistentMap Map(string edn, Guid id) => (IPersistentMap)((IPersistentMap)Clj.Read(edn)).assoc(Keyword.intern("prop", "id"), id);

        void Collect<T>() => App.viewModelPubsub.Subscribe<T>(m => shown.Add(m));

        /// <summary>
        /// Runs a frame first, then dispatches the hyperlink, given as EDN text, inside the open
        /// event.
        /// </summary>
        static void Open(string hyperlink)
        {
            StandInPlayer.RunFrame();
            App.CljSystem.Dispatch(Clj.Read("{:event-id :event-id/open-hyperlink :hyperlink " + hyperlink + "}"));
        }

        /// <summary>
        /// Waits for an item of type T, takes it and removes it; Single fails if two have arrived.
        /// </summary>
        T Shown<T>() where T : class
        {
            RunUntil(() => shown.OfType<T>().Any());
            var model = shown.OfType<T>().Single();
            shown.Remove(model);
            return model;
        }

        [Fact]
        public void Each_kind_of_hyperlink_reaches_its_openers_target()
        {
            Open("{:hyperlink/type :hyperlink.type/rank-board :rank-id \"weekly\"}");
            Assert.Equal("weekly", Shown<RankBoardCtrler.PIPModel>().rankId);

            Open("{:hyperlink/type :hyperlink.type/music-box}");
            Assert.True(Shown<MusicBoxCtrl.Model>().isShow);

            Open("{:hyperlink/type :hyperlink.type/message-sender}");
            Assert.Equal(FriendChatEntryView.Location.Generic, Shown<FriendChatEntryView.Model>().location);

            Open("{:hyperlink/type :hyperlink.type/scanner}");
            Assert.True(Shown<QRCodeEntryViewModel>().isShow);

            Open("{:hyperlink/type :hyperlink.type/real-time-communication}");
            Assert.IsType<RealTimeCommunicationHyperlink>(Shown<RtcHyperlinkTopic>().Hyperlink);

            Open("{:hyperlink/type :hyperlink.type/message-contents :sender \"pen-pal\" :text \"hello\"}");
            // A message-contents link shows the sender and the text joined by a full-width colon.
            RunUntil(() => MessageShown() == "pen-pal：hello");

            Open("{:hyperlink/type :hyperlink.type/interactive-response :interactive/type :interactive.type/unknown" +
                 " :respond/type :respond.type/unknown :owner {:user/name \"giver\"} :interactive/duration 3 :effect-show/interval 1}");
            // An interactive response goes to the owner as an :action/interactive-respond event
            // from this account, with the duration and interval copied.
            RunUntil(() => Server.ClientEvents.Any(e => e.user == "opener"));
            Assert.True(Clj.Equiv(Clj.Read("{:type :action/interactive-respond :action/id :interactive.type/unknown :event/to \"giver\"" +
                " :interactive/type :interactive.type/unknown :respond/type :respond.type/unknown :interactive/duration 3 :effect-show/interval 1}"),
                Server.ClientEvents.Single(e => e.user == "opener").evt));

            Open("{:hyperlink/type :hyperlink.type/interactive-sender :to \"giver\" :position {:position/type :position.type/fly}}");
            // The sender link sends a request whose action id is the position type.
            RunUntil(() => Server.ClientEvents.Count(e => e.user == "opener") == 2);
            Assert.True(Clj.Equiv(Clj.Read("{:type :action/interactive-request :action/id :position.type/fly :event/to \"giver\"}"),
                Server.ClientEvents.Last(e => e.user == "opener").evt));

            // The prop links fetch what they name from the property server first.
            Open("{:hyperlink/type :hyperlink.type/prop-buy :seed-id \"rose\"}");
            Assert.Equal("Rose", Shown<PropStoreCtrler.BuyModel>().seed.name);

            Open("{:hyperlink/type :hyperlink.type/prop :prop-id \"" + Rose + "\" :text \"look\"}");
            var panel = Shown<FastPropPackageCtrler.Model>();
            // With no action on open, the prop link shows the store panel, arranged, with the
            // link's text.
            Assert.Equal((Rose, PropEffectMode.Store, true, "look"), (panel.panelProperty.id, panel.effectMode, panel.arrange, panel.text));

            Open("{:hyperlink/type :hyperlink.type/prop :prop-id \"" + Rose + "\" :action-when-open :action-when-open/transfer}");
            Assert.Equal(Rose, Shown<FastPropPackageCtrler.Model>().transferProperty.id);

            Open("{:hyperlink/type :hyperlink.type/prop :prop-id \"" + Rose + "\" :action-when-open :action-when-open/use}");
            // The use action marks the prop used on the server, seen as :prop/used-at.
            RunUntil(() => Server.Props[Rose].containsKey(Keyword.intern("prop", "used-at")));

            Open("{:hyperlink/type :hyperlink.type/prop-package :prop-id \"" + Lily + "\"}");
            // The package link puts the fetched prop into the local database and refreshes the
            // panel with its id.
            Assert.Equal(Lily.ToString(), Shown<FastPropPackageCtrler.Model>().refreshPropId);
            Assert.Equal("lily", App.database.Properties[Lily.ToString()].seedId);

            var pay = new PayVerificationHyperlink();
            // The hub's OpenAsync hands a pay verification link back as the same object.
            Assert.Same(pay, App.openerHub.OpenAsync(pay).Result);
        }

        [Fact]
        public void A_prop_the_server_lacks_tells_the_player_and_links_no_opener_takes_or_reads_are_left()
        {
            Open("{:hyperlink/type :hyperlink.type/prop :prop-id \"" + Guid.NewGuid() + "\"}");
            // An unknown prop id leads to a network error message and nothing shown.
            RunUntil(() => MessageShown() == "网络异常");
            Assert.Empty(shown);

            // A position link has a typed hyperlink but no opener in this build; a game link has none.
            Assert.False(App.openerHub.Opens(typeof(PositionHyperlink)));
            Open("{:hyperlink/type :hyperlink.type/position}");
            Open("{:hyperlink/type :hyperlink.type/text :text \"hi\"}");
            // Five frames give the two links time to be handled before shown is checked empty.
            for (var i = 0; i < 5; i++) StandInPlayer.RunFrame();
            Assert.Empty(shown);

            // A hyperlink this build cannot read is left, and the client system goes on to the next.
            Open("{:hyperlink/type :hyperlink.type/prop :prop-id \"" + Rose + "\" :action-when-open :action-when-open/burn}");
            Open("{:hyperlink/type :hyperlink.type/rank-board :rank-id \"daily\"}");
            // The rank-board link after the unreadable one is still opened, with daily.
            Assert.Equal("daily", Shown<RankBoardCtrler.PIPModel>().rankId);
            // Only the rank-board model arrived.
            Assert.Empty(shown);
        }
    }
}
