/*
 * Calls the Clojure namespace nornerio.event from C# by looking up its vars by name. The static
 * constructor registers the program's namespace initializers once, then requires the namespace.
 * Each test builds a fresh app set with mk-apps and registers aggregate apps. Their configs are
 * EDN maps, plus a C# function added as the aggregator. Records are then published per topic and
 * each app's state is queried by its app id.
 */
using System;
using clojure.lang;
using Xunit;

namespace IntegratedClient.Tests.Event
{
    // Stream apps of nornerio.event, loaded through require from the program's initializer table.
    public class EventTests
    {
        const string Event = "nornerio.event";

        /// <summary>
        /// Runs once per class, before the first test; the initializers must be registered before
        /// require is invoked.
        /// </summary>
        static EventTests()
        {
            NamespaceInitializers.Register();
            RT.var("clojure.core", "require").invoke(Symbol.intern(Event));
        }

        static object Edn(string text) => RT.var("clojure.edn", "read-string").invoke(text);

        /// <summary>
        /// Passes the arguments as a seq to the named var of the event namespace and returns
        /// whatever it returns.
        /// </summary>
        static object Call(string fn, params object[] args) => RT.var(Event, fn).applyTo(RT.seq(args));

        /// <summary>
        /// The aggregator is a C# function and cannot be written in EDN text, so it is added to the
        /// parsed map afterwards.
        /// </summary>
        static object Config(string text, IFn aggregator) => RT.assoc(Edn(text), Keyword.intern("aggregator"), aggregator);

        [Fact]
        public void Apps_fold_the_records_of_their_topics_until_unregistered()
        {
            var apps = Call("mk-apps");
            object seenContext = null;
            // Starts at 0 and adds each coin record, so 3 then 4 gives 7. It also keeps the third
            // argument so the test can check it holds :now as a long.
            var sum = Config("{:app-type :aggregate :app-id \"coins\" :input-topics [\"coin\"] :init-state 0}",
                new clojure.core.Fn { F3 = (state, record, ctx) => { seenContext = ctx; return Numbers.add(state, record); } });
            // Subscribed to both coin and gem, it conjoins each record in publish order: [3 1 4].
            var log = Config("{:app-type :aggregate :app-id \"log\" :input-topics [\"coin\" \"gem\"] :init-state []}", new clojure.core.Fn { F3 = (state, record, _) => RT.conj((IPersistentCollection)state, record) });
            Call("register-app!", apps, sum);
            Call("register-app!", apps, log);

            // The "other" topic is in no app's input-topics, so its 100 changes no state.
            foreach (var (topic, record) in new[] {("coin", 3L), ("gem", 1L), ("coin", 4L), ("other", 100L)})
                Call("publish!", apps, topic, record);
            Assert.Equal(7L, Call("query", apps, "coins"));
            Assert.True(Util.equiv(Edn("[3 1 4]"), Call("query", apps, "log")));
            Assert.IsType<long>(RT.get(seenContext, Keyword.intern("now")));

            // Once unregistered, the coins app's state is gone (query gives null), and the later
            // coin 5 reaches only log.
            Call("unregister-app!", apps, sum);
            Call("publish!", apps, "coin", 5L);
            Assert.Null(Call("query", apps, "coins"));
            Assert.True(Util.equiv(Edn("[3 1 4 5]"), Call("query", apps, "log")));
        }

        [Fact]
        public void A_config_that_fails_its_app_type_spec_is_refused_and_not_registered()
        {
            var apps = Call("mk-apps");
            // The config has no :input-topics, so register-app! throws ExceptionInfo with :error
            // :bad-config, and the app is never added, so publishing to coin leaves the coins
            // query at null.
            var bad = Config("{:app-type :aggregate :app-id \"coins\" :init-state 0}", (IFn)RT.var("clojure.core", "+").getRawRoot());
            var e = Assert.Throws<ExceptionInfo>(() => Call("register-app!", apps, bad));
            Assert.Equal("bad config", e.Message);
            Assert.Equal(Keyword.intern("bad-config"), RT.get(e.getData(), Keyword.intern("error")));
            Call("publish!", apps, "coin", 1L);
            Assert.Null(Call("query", apps, "coins"));
        }
    }
}
