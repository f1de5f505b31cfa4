/*
 * Room tests that run a RoomClient and drive the app through the static helpers of DataSyncTests
 * and RoomClient, such as RunUntil, Frames, Find and Click. They deal and play cards, open entity
 * hyperlinks by dispatching events to App.CljSystem, look entities up with
 * RenderContext.FindEntity, and read the client db for the resource index. Each test instance owns
 * one client and releases it in Dispose.
 */
using System;
using System.Linq;
using AppIntegrated;
using clojure.lang;
using Components.Card;
using Nornerio.ClojureTool;
using PokerGames.BT.Script;
using UnityEngine;
using Xunit;
using static IntegratedClient.Tests.DataSync.DataSyncTests;
using static IntegratedClient.Tests.Room.RoomClient;

namespace IntegratedClient.Tests.Room
{
    // The entities the room renders through RenderContext's syncers (card faces, moves, follows), the entity
    // hyperlinks, and the resource index the start sends to the client system.
    public sealed class EntityTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so every test
        /// gets its own client.
        /// </summary>
        readonly RoomClient client = new RoomClient();

        public void Dispose() => client.Dispose();

        [Fact]
        public void The_dealt_cards_are_entities_with_their_faces_and_the_played_ones_move_to_the_table()
        {
            client.Join("guandan-tribute");
            // Waits until all 27 dealt cards are in Hand_0 before reading the hand.
            RunUntil(() => Area("Hand_0").Length == 27);
            var hand = Find("Table/Cards/Hand_0").GetComponentsInChildren<CardObject>();
            // Each card's Value must equal the card number taken from its CardContext.
            Assert.All(hand, c => Assert.Equal((int)c.CardContext.ToCardNo(), c.Value));

            RunUntil(Mine);
            Click("Room UI/CardSelect/hintBtn");
            // The cards the hint selected and their start positions are captured before the play
            // moves them.
            var played = hand.Where(c => c.Selected).ToArray();
            var start = played.Select(c => c.transform.position).ToArray();
            Click("Room UI/CardSelect/playBtn");
            RunUntil(() => played.All(c => c.transform.parent.name != "Hand_0"));
            // The extra half second lets the move finish before positions are compared.
            Frames(0.5f);
            foreach (var (card, i) in played.Select((c, i) => (c, i)))
            {
                var area = card.transform.parent.GetComponent<CardArea>();
                Assert.Contains(area.type, new[] { CardAreaType.Out, CardAreaType.Discard });
                // Each played card must sit exactly in its slot for its index and the area's card
                // count. Vector3 == compares approximately.
                Assert.True(area.SlotPosition(area.cards.IndexOf(card), area.cards.Count) == card.transform.localPosition);
                Assert.NotEqual(start[i], card.transform.position);
            }
        }

        static void Open(string hyperlink)
        {
            // One frame runs before the dispatch, as in the other room tests.
            StandInPlayer.RunFrame(0f);
            App.CljSystem.Dispatch(Clj.Map(K("event-id"), Clj.Keyword("event-id", "open-hyperlink"), K("hyperlink"), Clj.Read(hyperlink)));
        }

        [Fact]
        public void Entity_hyperlinks_render_an_entity_by_its_components_move_and_follow_it_and_close_it()
        {
            // card-a has a face and moves from the origin to [2 0 0] over a duration of 400.
            Open("{:hyperlink/type :hyperlink.type/entity :entity {:id :card-a :components [{:type :poker-card :card {:suit :h :num :5}}" +
                 " {:type :move :position [2 0 0] :move {:start-at :debug-time-id/now :duration 400 :from {:position [0 0 0]}}}]}}");
            // card-b has no face; it follows card-a's world transform.
            Open("{:hyperlink/type :hyperlink.type/entity :entity {:id :card-b :type :move :follow {:follow-id :card-a :follow-type :world-transform}}}");
            var a = RenderContext.FindEntity(Clj.Keyword("card-a")).gameObject;
            var b = RenderContext.FindEntity(Clj.Keyword("card-b")).gameObject;
            Assert.Equal(305, a.GetComponent<CardObject>().Value);
            Frames(0.2f);
            // At 0.2 s into the 400 move, x must lie strictly between the start and the end.
            Assert.InRange(a.transform.localPosition.x, 0.01f, 1.99f);
            Frames(0.4f);
            // By 0.6 s the move has ended at its target, and card-b has followed it.
            Assert.True(new Vector3(2, 0, 0) == a.transform.localPosition);
            Assert.True(a.transform.position == b.transform.position);

            Open("{:hyperlink/type :hyperlink.type/entity-closer :entity-id :card-a}");
            Frames(0.1f);
            // Unity's == treats a destroyed object as null, so this shows the closer destroyed
            // card-a.
            Assert.True(a == null);
            Assert.Null(RenderContext.FindEntity(Clj.Keyword("card-a")));
            // Closing card-a leaves the entity that followed it in place.
            Assert.NotNull(RenderContext.FindEntity(Clj.Keyword("card-b")));
        }

        [Fact]
        public void The_start_sends_the_resource_index_to_the_client_system()
        {
            RunUntil(() => DbKv(K("inner-index")) != null);
            // The index the start sent is an empty map.
            Assert.True(Clj.Equiv(PersistentArrayMap.EMPTY, DbKv(K("inner-index"))));
        }
    }
}
