/*
 * Round-trips game states and data-sync forms through nornerio.sync-game's string functions and
 * checks its history selectors. The static constructor runs once for the class: it makes sure an
 * AppController exists and requires the namespace. The helpers call Clojure vars by name, and
 * Robot advances games by robot moves so the tests work on games in mid play. Each decoded game is
 * checked by equivalence and again after one more robot move on both copies.
 */
using clojure.lang;
using Common;
using UnityEngine;
using Xunit;

namespace IntegratedClient.Tests.SyncGame
{
    // Games and records to text and back through nornerio.sync-game, loaded by require from the
    // program's initializer table, on the games the program's start sets up.
    public class SyncGameTests
    {
        const string Sync = "nornerio.sync-game";

        static SyncGameTests()
        {
            // A controller left by another test class is reused. Only when none exists is one
            // created, before the require runs.
            if (!AppController.HasInstance) new GameObject("AppController").AddComponent<AppController>();
            RT.var("clojure.core", "require").invoke(Symbol.intern(Sync));
        }

        static Keyword K(string name) => Keyword.intern(null, name);

        static object Edn(string text) => RT.var("clojure.edn", "read-string").invoke(text);

        /// <summary>
        /// The params array becomes the argument seq for applyTo.
        /// </summary>
        static object Call(string ns, string fn, params object[] args) => RT.var(ns, fn).applyTo(RT.seq(args));

        static object Game(string fn, params object[] args) => Call("norsavel.game-protocols.game", fn, args);

        /// <summary>
        /// With byActs, the first of the first next act is taken as the position and the robot gets
        /// null possible moves. Otherwise -next-pos and -possible-moves are used. Each -advance
        /// result feeds the next round, so moves counts the advances.
        /// </summary>
        static object Robot(object game, int moves, bool byActs)
        {
            for (int i = 0; i < moves; i++)
            {
                object pos = byActs ? RT.first(RT.first(RT.seq(Game("-next-acts", game)))) : Game("-next-pos", game);
                game = Game("-advance", game, Game("-robot-move", game, pos, byActs ? null : Game("-possible-moves", game, pos)));
            }
            return game;
        }

        const string BigTwo = "{:type :big-two :game-ns norsavel.big-two-api :rules {:nb-players 4 :shuffle? false}}";

        static object BigTwoMidHand() => Robot(Game("setup-game", Edn(BigTwo)), 5, false);

        [Fact]
        public void Games_go_to_compressed_and_plain_text_and_back_equal()
        {
            // The meta game plays big-two sub-games until three have been counted, with
            // winner-first ordering. The loop plays single moves until the first sub-game ends.
            var meta = Game("setup-game", Edn("{:type :meta :end-strategy {:type :count :target 3} :next-strategy {:type :winner-first} :sub-properties " + BigTwo + "}"));
            while (!RT.booleanCast(Game("-sub-game-end?", meta))) meta = Robot(meta, 1, false);
            var games = new[]
            {
                BigTwoMidHand(),
                Robot(Game("setup-game", Edn("{:type :gd :rules {:shuffle? false :fast-robot? true}}")), 8, true),
                Robot(meta, 3, false), // the second round under way, the first in the history
            };
            // Exactly one recorded round confirms that games[2] is in its second round with the
            // first in its history.
            Assert.Equal(1, RT.count(Call("clojure.core", "get-in", Game("-score", games[2]), Edn("[:rounds :records]"))));
            foreach (var game in games)
            {
                var compressed = (string)Call(Sync, "object->str", game);
                var plain = (string)Call(Sync, "object->str", game, false);
                // Passing false gives plain EDN text that starts with a :data map; the compressed
                // text must be shorter than it.
                Assert.StartsWith("{:data {", plain);
                Assert.True(compressed.Length < plain.Length);
                foreach (var text in new[] { compressed, plain })
                {
                    var back = Call(Sync, "str->object", text);
                    Assert.IsType(game.GetType(), back);
                    Assert.True(Util.equiv(game, back), plain);
                    // games[1] is the gd game, the only one played by acts, so the reference
                    // comparison picks byActs for it alone.
                    Assert.True(Util.equiv(Robot(game, 1, game == games[1]), Robot(back, 1, game == games[1])));
                }
            }
        }

        [Fact]
        public void Data_sync_forms_carry_records_as_compressed_strings_and_plain_text_reads_as_edn()
        {
            var game = BigTwoMidHand();
            // The note is an ordinary string; it must come through record-in-form->string
            // unchanged, as checked below.
            var form = RT.mapUniqueKeys(K("game"), game, K("note"), "H4sI is not gzip", K("n"), 1L);
            var sent = Call(Sync, "record-in-form->string", form);
            Assert.True(RT.booleanCast(Call(Sync + ".impl", "compressed-string?", RT.get(sent, K("game")))));
            Assert.Equal("H4sI is not gzip", RT.get(sent, K("note")));
            // data-sync's :record-compressed-clojure coders: (comp str record-in-form->string) and
            // (comp string-in-form->record str->edn).
            var received = Call(Sync, "string-in-form->record", Call(Sync, "str->edn", Call("clojure.core", "str", sent)));
            // The received form equals the sent one, and the game is again of the record's own
            // type.
            Assert.True(Util.equiv(form, received));
            Assert.IsType(game.GetType(), RT.get(received, K("game")));

            Assert.True(Util.equiv(Edn("{:a [1 \"b\"]}"), Call(Sync, "str->edn", "{:a [1 \"b\"]}")));
            // str->edn reads plain EDN directly and also reads back what edn->str writes.
            Assert.True(Util.equiv(Edn("{:a [1 \"b\"]}"), Call(Sync, "str->edn", Call(Sync, "edn->str", Edn("{:a [1 \"b\"]}")))));
        }

        [Fact]
        public void History_selectors_pick_the_latest_state_the_last_op_and_ops_by_sn_in_sn_order()
        {
            // Operations are out of order and sn 3 appears twice.
            var history = Edn("{:latest-state {:sn 5} :operations [{:sn 3 :op :c} {:sn 1 :op :a} {:sn 5 :op :e} {:sn 3 :op :d}]}");
            Assert.True(Util.equiv(Edn("{:sn 5}"), Call(Sync, "latest-state", history)));
            // last-operation takes the last entry of :operations, not the one with the highest sn.
            Assert.True(Util.equiv(Edn("{:sn 3 :op :d}"), Call(Sync, "last-operation", history)));
            // Operations with sn after 2 come back sorted by sn; the two sn 3 entries keep their
            // input order.
            Assert.True(Util.equiv(Edn("[{:sn 3 :op :c} {:sn 3 :op :d} {:sn 5 :op :e}]"), Call(Sync, "operations-since-sn", history, 2L)));
            // 9 matches nothing, the repeated 5 yields one operation, and the result is in sn
            // order.
            Assert.True(Util.equiv(Edn("[{:sn 1 :op :a} {:sn 5 :op :e}]"), Call(Sync, "operations-in-sns", history, Edn("[5 1 9 5]"))));
            // A history given as keyword arguments reads as the map of them.
            Assert.True(Util.equiv(Edn("[{:sn 5 :op :e}]"), Call(Sync, "operations-since-sn", Edn("(:operations [{:sn 5 :op :e} {:sn 1 :op :a}])"), 4L)));
            // A nil list of sns gives an empty result.
            Assert.Empty((System.Collections.IEnumerable)Call(Sync, "operations-in-sns", history, null));
        }
    }
}
