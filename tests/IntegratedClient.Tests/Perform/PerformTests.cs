/*
 * Tests the perform engine as pure functions. Each handler takes a context and a request map and
 * returns a map that may hold :events and :db-tx. Client plays the host: it builds the context
 * from both namespaces' system maps plus its db and clock, and applies each :db/assoc-in in :db-tx
 * to its db. Tests feed one handler's event into the next. A perform is a vector of timelines
 * stored under :perform and its id and started one at a time in sort-index order. Starting a
 * timeline sets its timers, stopping one emits a stop event, and on-timeline-stop starts the next
 * timeline or ends the perform.
 */
using System;
using clojure.lang;
using Xunit;

namespace IntegratedClient.Tests.Perform
{
    // The perform engine (nornerio.perform.core, .timeline) and the end-of-game timelines that feed it
    // (game-flow.game-finish), loaded through require from the program's initializer table.
    public class PerformTests
    {
        const string Core = "nornerio.perform.core", Timeline = "nornerio.perform.timeline",
            Finish = "nornerio.integrated-client.design.game.game-flow.game-finish";

        static PerformTests()
        {
            // Registration comes before the requires so that they go through the initializer
            // table.
            NamespaceInitializers.Register();
            foreach (var ns in new[] {Core, Timeline, Finish})
                RT.var("clojure.core", "require").invoke(Symbol.intern(ns));
        }

        static object Edn(string text) => RT.var("clojure.edn", "read-string").invoke(text);

        /// <summary>
        /// Calls a clojure.core function by name with any number of arguments.
        /// </summary>
        static object Core_(string fn, params object[] args) => RT.var("clojure.core", fn).applyTo(RT.seq(args));

        /// <summary>
        /// Compares with Clojure value equality, so a vector equals a list with the same items and
        /// map key order is ignored. A failure shows the actual value as printed EDN.
        /// </summary>
        static void AssertEdn(string expected, object actual) =>
            Assert.True(Util.equiv(Edn(expected), actual), "got " + RT.printString(actual));

        /// <summary>
        /// Returns nil when a result has no :events, as for handlers that only change the db.
        /// </summary>
        static object Events(object result) => RT.get(result, Keyword.intern("events"));

        // The client's db and game clock as the perform handlers see them: a context built from both
        // system maps, whose :db-kv reads the db; each handler's :db-tx is applied to the db.
        class Client
        {
            /// <summary>
            /// The db starts empty, and Time starts at 1000, the base that timer times such as 1050
            /// and 1350 build on.
            /// </summary>
            public object Db = Edn("{}");
            public long Time = 1000;

            public object Handle(string ns, string fn, object request)
            {
                // Merge keeps the last value for a key, so on a duplicate the timeline system map
                // overrides the core one.
                var system = Core_("merge", RT.var(Core, "system-map").getRawRoot(), RT.var(Timeline, "system-map").getRawRoot());
                // :db-kv is get partially applied to the Db value of this call. :f-game-time
                // always returns the Time set before the call.
                var context = Core_("assoc", system, Keyword.intern("db-kv"), Core_("partial", RT.var("clojure.core", "get").getRawRoot(), Db),
                    Keyword.intern("f-game-time"), Core_("constantly", Time));
                // A string request is read as EDN; anything else, such as an event taken from an
                // earlier result, is passed on unchanged.
                var result = RT.var(ns, fn).invoke(context, request is string text ? Edn(text) : request);
                // Transactions are applied in order, each to the db that the one before it left.
                for (var tx = RT.seq(RT.get(result, Keyword.intern("db-tx"))); tx != null; tx = tx.next())
                {
                    // Only :db/assoc-in transactions are expected; any other kind fails the test.
                    Assert.Same(Keyword.intern("db", "assoc-in"), RT.nth(tx.first(), 0));
                    Db = Core_("assoc-in", Db, RT.nth(tx.first(), 1), RT.nth(tx.first(), 2));
                }
                return result;
            }
        }

        [Fact]
        public void A_perform_runs_its_timelines_in_sort_order_and_stops_after_the_last()
        {
            var client = new Client();
            // The timelines are listed out of order: :b with index 2 comes before :a with index 1.
            var started = client.Handle(Core, "start-perform", "{:perform-id :perform-id/show :timelines [{:timeline-id :b :sort-index 2 :duration 300}" +
                " {:timeline-id :a :sort-index 1 :triggers [{:start-offset 50 :hyperlinks [{:hyperlink/type :hyperlink.type/text}]}]}]}");
            var a = "{:timeline-id :a :sort-index 1 :perform-id :perform-id/show :triggers [{:start-offset 50 :hyperlinks [{:hyperlink/type :hyperlink.type/text}]}]}";
            var b = "{:timeline-id :b :sort-index 2 :duration 300 :perform-id :perform-id/show}";
            // Only the first timeline by sort index is started, and both are stored tagged with
            // :perform-id.
            AssertEdn("[{:event-id :event-id/start-timeline :timeline " + a + "}]", Events(started));
            AssertEdn("{:perform {:perform-id/show [" + a + " " + b + "]}}", client.Db);

            var timers = client.Handle(Timeline, "start-timeline", RT.first(Events(started)));
            // A trigger at offset 50 on a timeline started at 1000 fires at 1050. The timer id
            // holds the timeline id, the start time and the trigger's index.
            AssertEdn("[{:event-id :event-id/start-timer :timer-id [:timeline :a 1000 :triggers 0] :time-type :game-time :time 1050" +
                " :events [{:event-id :event-id/open-hyperlink :hyperlink {:hyperlink/type :hyperlink.type/text}}]}]", Events(timers));

            client.Time = 1050;
            // Stopping :a at 1050 first cancels its timer and then emits the timeline-stop event.
            var stopped = client.Handle(Timeline, "stop-timeline", "{:timeline-id :a}");
            AssertEdn("{:event-id :event-id/stop-timer :timer-id [:timeline :a 1000 :triggers 0]}", RT.first(Events(stopped)));
            var stop = RT.second(Events(stopped));
            Assert.Same(Keyword.intern("event-id", "timeline-stop"), RT.get(stop, Keyword.intern("event-id")));
            AssertEdn("1050", Core_("get-in", stop, Edn("[:timeline :end-at]")));
            // The stopped timeline's db entry is set to nil rather than removed.
            AssertEdn("{:a nil}", RT.get(client.Db, Keyword.intern("timeline")));

            var next = client.Handle(Core, "on-timeline-stop", stop);
            AssertEdn("[{:event-id :event-id/start-timeline :timeline " + b + "}]", Events(next));
            timers = client.Handle(Timeline, "start-timeline", RT.first(Events(next)));
            // A duration of 300 from a start at 1050 gives a stop timer at 1350, and that timer's
            // event stops :b itself.
            AssertEdn("[{:event-id :event-id/start-timer :timer-id [:timeline :b 1050 :duration] :time-type :game-time :time 1350" +
                " :events [{:event-id :event-id/stop-timeline :timeline-id :b}]}]", Events(timers));

            client.Time = 1350;
            stopped = client.Handle(Timeline, "stop-timeline", "{:timeline-id :b}");
            var end = client.Handle(Core, "on-timeline-stop", RT.second(Events(stopped)));
            // No timeline follows :b, so the perform ends; its entry and both timeline entries are
            // left as nil.
            AssertEdn("[{:event-id :event-id/perform-stop :perform-id :perform-id/show}]", Events(end));
            AssertEdn("{:perform {:perform-id/show nil} :timeline {:a nil :b nil}}", client.Db);
        }

        [Fact]
        public void Register_timeline_keeps_the_perform_ordered_by_sort_index_and_replaces_by_id()
        {
            var client = new Client {Db = Edn("{:perform {:p [{:timeline-id :a :sort-index 1 :perform-id :p} {:timeline-id :c :sort-index 3 :perform-id :p}]}}")};
            // :b, with index 2, lands between :a and :c, and the whole vector is written back in
            // one assoc-in.
            var result = client.Handle(Core, "register-timeline", "{:timeline {:timeline-id :b :sort-index 2 :perform-id :p}}");
            // Registering a timeline emits no events.
            Assert.Null(Events(result));
            AssertEdn("[[:db/assoc-in [:perform :p] [{:timeline-id :a :sort-index 1 :perform-id :p} {:timeline-id :b :sort-index 2 :perform-id :p}" +
                " {:timeline-id :c :sort-index 3 :perform-id :p}]]]", RT.get(result, Keyword.intern("db-tx")));

            // Reusing id :c with a new index and an extra key replaces the old entry instead of
            // adding a second one.
            client.Handle(Core, "register-timeline", "{:timeline {:timeline-id :c :sort-index 0 :perform-id :p :v 2}}");
            client.Handle(Core, "register-timeline", "{:timeline {:timeline-id :d :sort-index 1 :perform-id :p}}");
            // The result is ordered by index: :c at 0, then :d and :a both at 1 with :d first,
            // then :b at 2.
            AssertEdn("[:c :d :a :b]", Core_("map", Keyword.intern("timeline-id"), Core_("get-in", client.Db, Edn("[:perform :p]"))));
            AssertEdn("2", RT.get(RT.first(Core_("get-in", client.Db, Edn("[:perform :p]"))), Keyword.intern("v")));

            // A timeline for a perform with no stored vector, and with no sort index, starts a new
            // one-element vector.
            client.Handle(Core, "register-timeline", "{:timeline {:timeline-id :x :perform-id :q}}");
            AssertEdn("[{:timeline-id :x :perform-id :q}]", Core_("get-in", client.Db, Edn("[:perform :q]")));
        }

        [Fact]
        public void Start_perform_replaces_or_appends_and_stops_at_once_when_nothing_is_left()
        {
            var client = new Client {Db = Edn("{:perform {:p [{:timeline-id :a :sort-index 1 :perform-id :p}]}}")};
            // In append mode, :z with index 0 goes ahead of :a, is retagged with perform :p, and
            // is started because it now comes first.
            var appended = client.Handle(Core, "start-perform", "{:perform-id :p :append? true :timelines [{:timeline-id :z :sort-index 0 :perform-id :other}]}");
            AssertEdn("[{:event-id :event-id/start-timeline :timeline {:timeline-id :z :sort-index 0 :perform-id :p}}]", Events(appended));
            AssertEdn("[:z :a]", Core_("map", Keyword.intern("timeline-id"), Core_("get-in", client.Db, Edn("[:perform :p]"))));

            var again = client.Handle(Core, "start-perform", "{:perform-id :p :append? true :timelines [{:timeline-id :a :sort-index 1}]}");
            // A timeline with :a's id and index writes nothing to the db, yet one start event is
            // still emitted.
            Assert.Null(RT.get(again, Keyword.intern("db-tx")));
            Assert.Equal(1, RT.count(Events(again)));

            // Without :append?, the stored timelines are replaced entirely.
            client.Handle(Core, "start-perform", "{:perform-id :p :timelines [{:timeline-id :n}]}");
            AssertEdn("{:perform {:p [{:timeline-id :n :perform-id :p}]}}", client.Db);

            var empty = client.Handle(Core, "start-perform", "{:perform-id :none :timelines []}");
            // An empty timeline list ends the perform at once and leaves the db unchanged.
            AssertEdn("{:events [{:event-id :event-id/perform-stop :perform-id :none}]}", empty);
        }

        [Fact]
        public void Stopping_clears_the_perform_and_stray_timelines_do_not_start_anything()
        {
            var client = new Client {Db = Edn("{:perform {:p [{:timeline-id :a :perform-id :p} {:timeline-id :b :perform-id :p}]}}")};
            // A stop event for a timeline with no :perform-id returns nil, so nothing starts or
            // stops.
            Assert.Null(client.Handle(Core, "on-timeline-stop", "{:timeline {:timeline-id :a}}"));
            // A stopped timeline that is not listed under :p leads to perform-stop and clears :p.
            AssertEdn("{:events [{:event-id :event-id/perform-stop :perform-id :p}] :db-tx [[:db/assoc-in [:perform :p] nil]]}",
                client.Handle(Core, "on-timeline-stop", "{:timeline {:timeline-id :gone :perform-id :p}}"));

            client.Db = Edn("{:perform {:p [{:timeline-id :a :perform-id :p}]}}");
            // stop-perform clears the perform's entry without emitting any events.
            AssertEdn("{:db-tx [[:db/assoc-in [:perform :p] nil]]}", client.Handle(Core, "stop-perform", "{:perform-id :p}"));
            AssertEdn("{:perform {:p nil}}", client.Db);
        }

        [Fact]
        public void A_timeline_without_triggers_has_no_timers_and_an_unknown_one_cannot_be_stopped()
        {
            var client = new Client();
            var started = client.Handle(Timeline, "start-timeline", "{:timeline {:timeline-id :t :x 1}}");
            Assert.Null(RT.seq(Events(started)));
            // The timeline is stored with its start time and an empty list of timer ids.
            AssertEdn("{:timeline {:t {:timeline-id :t :x 1 :start-at 1000 :timer-ids ()}}}", client.Db);

            // Stopping an id the db does not hold returns nil.
            Assert.Null(client.Handle(Timeline, "stop-timeline", "{:timeline-id :unknown}"));
            client.Time = 1200;
            // :end-at is taken from the clock at stop time, here 1200.
            AssertEdn("[{:event-id :event-id/timeline-stop :timeline {:timeline-id :t :x 1 :start-at 1000 :timer-ids () :end-at 1200}}]",
                Events(client.Handle(Timeline, "stop-timeline", "{:timeline-id :t}")));
        }

        [Fact]
        public void The_gd_result_timeline_runs_as_the_finish_perform_longer_when_doubled()
        {
            var design = Core_("assoc", Edn("{:design/showing-game-type :gd :design/showing-game-self-pos 1}"),
                Keyword.intern("design", "f-sub-game-summary"), Core_("constantly", Edn("{:double-down? true :win-camp #{1 3}}")));
            var timelines = RT.var(Finish, "game-result-timelines").invoke(design);
            // Self seat 1 is in the winning camp #{1 3}, and double-down is true. Together these
            // give :self-win? true, result type :double-down and a duration of 4000.
            AssertEdn("[{:timeline-id :timeline-id/game-result :perform-id :perform-id/new-game-finish :sort-index 1000 :duration 4000" +
                " :triggers [{:hyperlinks [{:hyperlink/type :hyperlink.type/bridge-view :bridge-view-id :bridge-view-id/game-3d-text-result" +
                " :active true :result-type :double-down :self-win? true}]}]}]", timelines);

            var client = new Client();
            var started = client.Handle(Core, "start-perform", Core_("hash-map", Keyword.intern("perform-id"), Keyword.intern("perform-id", "new-game-finish"),
                Keyword.intern("timelines"), timelines));
            // With a start at 1000, the 4000 duration timer falls at 5000. The trigger has no
            // start offset, so it fires at 1000.
            var timers = Events(client.Handle(Timeline, "start-timeline", RT.first(Events(started))));
            // The duration timer is conj'ed onto the seq of trigger timers, so it comes first.
            AssertEdn("[5000 1000]", Core_("map", Keyword.intern("time"), timers));

            var lost = Core_("assoc", design, Keyword.intern("design", "f-sub-game-summary"), Core_("constantly", Edn("{:win-camp #{0 2}}")));
            var plain = RT.first(RT.var(Finish, "game-result-timelines").invoke(lost));
            // A loss without double-down gives a duration of 2500 and a nil result type.
            AssertEdn("2500", RT.get(plain, Keyword.intern("duration")));
            AssertEdn("{:hyperlink/type :hyperlink.type/bridge-view :bridge-view-id :bridge-view-id/game-3d-text-result :active true :result-type nil :self-win? false}",
                Core_("get-in", plain, Edn("[:triggers 0 :hyperlinks 0]")));
        }

        [Fact]
        public void Scores_rank_highest_first_with_ties_in_seat_order_and_unknown_game_types_have_no_result()
        {
            // Seats 1 and 3 tie at 30 and take ranks 0 and 1 in seat order. Seat 2, with 20, gets
            // rank 2, and seat 0, with 10, gets rank 3.
            AssertEdn("[3 0 2 1]", RT.var(Finish, "score->rank").invoke(Edn("[10 30 20 30]")));
            // A game type that has no result timelines, here :mahjong, makes game-result-timelines
            // throw.
            Assert.Throws<ArgumentException>(() => RT.var(Finish, "game-result-timelines").invoke(Edn("{:design/showing-game-type :mahjong}")));
        }
    }
}
