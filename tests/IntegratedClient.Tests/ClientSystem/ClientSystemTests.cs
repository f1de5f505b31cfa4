using System.Collections.Generic;
using System.Linq;
using clojure.lang;
using Common;
using Nornerio.ClojureTool;
using UnityEngine;
using Xunit;

namespace IntegratedClient.Tests.ClientSystem
{
    // The client system as the program's start builds it: AppController wakes under the Unity
    // stand-in, starts the system and dispatches each frame's clocks into it.
    public class ClientSystemTests : System.IDisposable
    {
        public ClientSystemTests()
        {
            StandInPlayer.Clear();
            new GameObject("AppController").AddComponent<AppController>();
            // One frame lets the new AppController wake so App.CljSystem exists before any test
            // body runs.
            StandInPlayer.RunFrame();
        }

        public void Dispose() => StandInPlayer.Clear();

        static object Edn(string text) => Clj.Read(text);

        static void Dispatch(string edn) => App.CljSystem.Dispatch(Edn(edn));

        /// <summary>
        /// Calls the context's db-kv function with the keys as arguments, used here as a path into
        /// the db: (:seen :n) gives 1 after the listener's write below.
        /// </summary>
        static object DbKv(params object[] keys) => ((IFn)App.CljSystem.Context.Get(Clj.Keyword("db-kv"))).applyTo(RT.seq(keys));

        /// <summary>
        /// Listeners added here are never disposed, so the list keeps growing with every later
        /// matching dispatch.
        /// </summary>
        static List<object> Listen(string ns, string name)
        {
            var seen = new List<object>();
            App.CljSystem.ListenEvent(Clj.Keyword(ns, name), (ctx, e) => seen.Add(e));
            return seen;
        }

        static void AssertEdn(string expected, object actual) =>
            Assert.True(Clj.Equiv(Edn(expected), actual), "got " + RT.printString(actual));

        [Fact]
        public void Events_reach_their_handlers_and_listeners_and_their_effects_apply()
        {
            Dispatch("{:event-id :event-id/inner-index->db :inner-index {:card/a \"cards/a\"}}");
            AssertEdn("{:card/a \"cards/a\"}", DbKv(Clj.Keyword("inner-index")));

            // An opened hyperlink's :events run next, in the same dispatch.
            var stops = Listen("event-id", "stop-timeline");
            Dispatch("{:event-id :event-id/open-hyperlink :hyperlink {:hyperlink/type :hyperlink.type/timeline-closer :timeline-id :none}}");
            // The closer's hyperlink map comes back as the stop event, with :event-id added.
            AssertEdn("[{:hyperlink/type :hyperlink.type/timeline-closer :timeline-id :none :event-id :event-id/stop-timeline}]", RT.vector(stops.ToArray()));

            // A listener's returned effects apply like a handler's; disposing stops it.
            var handle = App.CljSystem.ListenEvent(Clj.Keyword("event-id", "nobody-handles"), (ctx, e) => Edn("{:db-tx [[:db/assoc-in [:seen :n] 1]]}"));
            Dispatch("{:event-id :event-id/nobody-handles}");
            AssertEdn("1", DbKv(Clj.Keyword("seen"), Clj.Keyword("n")));
            handle.Dispose();
            Dispatch("{:event-id :event-id/open-hyperlink :hyperlink {:hyperlink/type :hyperlink.type/unknown}}");
            // With the listener disposed, this dispatch writes nothing, so :seen stays {:n 1}.
            Dispatch("{:event-id :event-id/nobody-handles :x 1}");
            AssertEdn("{:n 1}", DbKv(Clj.Keyword("seen")));
        }

        [Fact]
        public void A_db_write_of_an_unknown_kind_fails_the_dispatch_and_the_next_one_still_runs()
        {
            var handle = App.CljSystem.ListenEvent(Clj.Keyword("event-id", "bad"), (ctx, e) => Edn("{:db-tx [[:db/merge {:a 1}]]}"));
            // :db/merge is not a write kind the db accepts, so the dispatch throws.
            Assert.Throws<System.ArgumentException>(() => Dispatch("{:event-id :event-id/bad}"));
            handle.Dispose();
            Dispatch("{:event-id :event-id/inner-index->db :inner-index 2}");
            AssertEdn("2", DbKv(Clj.Keyword("inner-index")));
        }

        [Fact]
        public void A_perform_runs_its_timelines_as_frames_pass_with_a_registered_one_in_its_order()
        {
            var started = Listen("event-id", "start-timeline");
            var opened = Listen("event-id", "open-hyperlink");
            var stops = Listen("event-id", "perform-stop");
            Dispatch("{:event-id :event-id/open-hyperlink :hyperlink {:hyperlink/type :hyperlink.type/perform :perform-id :perform-id/show" +
                " :timelines [{:timeline-id :a :sort-index 1 :duration 200 :triggers [{:start-offset 100 :hyperlinks [{:hyperlink/type :hyperlink.type/text :text \"a\"}]}]}" +
                " {:timeline-id :c :sort-index 3 :duration 200}]}}");
            Dispatch("{:event-id :event-id/open-hyperlink :hyperlink {:hyperlink/type :hyperlink.type/timeline-register" +
                " :timeline {:timeline-id :b :sort-index 2 :perform-id :perform-id/show :duration 200}}}");

            // At most 40 frames of 0.05 s, two seconds in all, and the loop stops as soon as the
            // perform ends.
            for (var i = 0; i < 40 && stops.Count == 0; i++) StandInPlayer.RunFrame(0.05f);

            // :b was registered after the perform opened, yet it starts between :a and :c because
            // of its sort index 2.
            AssertEdn("[:a :b :c]", RT.vector(started.Select(e => e.Get(Clj.Keyword("timeline")).Get(Clj.Keyword("timeline-id"))).ToArray()));
            Assert.Contains(opened, e => Clj.Equiv(e.Get(Clj.Keyword("hyperlink")), Edn("{:hyperlink/type :hyperlink.type/text :text \"a\"}")));
            AssertEdn("[{:event-id :event-id/perform-stop :perform-id :perform-id/show}]", RT.vector(stops.ToArray()));
            Assert.Null(DbKv(Clj.Keyword("perform"), Clj.Keyword("perform-id", "show")));
        }

        [Fact]
        public void A_stopped_timer_never_fires()
        {
            var fired = Listen("event-id", "rang");
            // Both timers are set 100 ahead of the current game time, and the single 0.2 s frame
            // below is expected to pass that point.
            var at = (long)App.CljSystem.Context.Get(Clj.Keyword("f-game-time")).CastFn().invoke() + 100;
            foreach (var id in new[] { ":kept", ":stopped" })
                Dispatch("{:event-id :event-id/open-hyperlink :hyperlink {:hyperlink/type :hyperlink.type/timer :timer-id " + id +
                    " :time-type :game-time :time " + at + " :events [{:event-id :event-id/rang :by " + id + "}]}}");
            Dispatch("{:event-id :event-id/open-hyperlink :hyperlink {:hyperlink/type :hyperlink.type/timer-closer :timer-id :stopped}}");

            StandInPlayer.RunFrame(0.2f);

            AssertEdn("[{:event-id :event-id/rang :by :kept}]", RT.vector(fired.ToArray()));
            // Both entries are nil afterwards: the kept one after firing, the stopped one after
            // its closer.
            AssertEdn("{:kept nil :stopped nil}", DbKv(Clj.Keyword("timers"), Clj.Keyword("game-time")));
        }
    }
}
