/*
 * Tests that drive the prop engine through its public entry points: system builds a system from a
 * config map, send runs a request against one, and req-handler wraps a table of op maps. The first
 * test installs a shared system with set-sys! and then calls send with one argument; the others
 * pass their own system. Assertions read back both the pulled responses and the system's :db atom,
 * and they use EDN text so expected maps can splice in generated ids.
 */
using System;
using clojure.lang;
using Xunit;

namespace IntegratedClient.Tests.Prop
{
    // The prop engine (nornerio.prop over .operations, .effect.impl, .core, .db and .model), loaded
    // through require from the program's initializer table; requests go in as a caller sends them.
    public class PropTests
    {
        /// <summary>
        /// Namespace name, used for require and for every var lookup.
        /// </summary>
        const string Prop = "nornerio.prop";

        static PropTests()
        {
            // Registration comes first so that the require below can load the namespace.
            NamespaceInitializers.Register();
            RT.var("clojure.core", "require").invoke(Symbol.intern(Prop));
        }

        static object Edn(string text) => RT.var("clojure.edn", "read-string").invoke(text);

        static void AssertEdn(string expected, object actual) =>
            Assert.True(Util.equiv(Edn(expected), actual), "got " + RT.printString(actual));

        /// <summary>
        /// A null ns gives a plain keyword, as in the :params lookup.
        /// </summary>
        static object Get(object m, string ns, string name) => RT.get(m, Keyword.intern(ns, name));

        /// <summary>
        /// A system from an empty config map, so no log handler is set.
        /// </summary>
        static object NewSystem() => RT.var(Prop, "system").invoke(Edn("{}"));

        [Fact]
        public void A_prop_generated_for_a_user_and_then_used_reads_back_through_the_pull()
        {
            // Installs a fresh system before the one-argument send calls below.
            RT.var(Prop, "set-sys!").invoke(NewSystem());
            // Starts with a space and ends with the request's closing brace, so it is appended to
            // an unclosed request map. The nested map pulls the owner's name and items.
            const string pull = " :op/pull [:prop/id :seed/id :prop/used-at {:prop/owner [:user/name :user/items]}]}";
            var made = RT.var(Prop, "send").invoke(Edn("{:op/name :prop/generate :user/name \"ann\" :seed/id \"gem\"" + pull));
            // Printed as EDN so it can be spliced into the expected text and the next request,
            // where it reads back as the same Guid.
            var id = RT.printString(Get(made, "prop", "id"));
            Assert.IsType<Guid>(Get(made, "prop", "id"));
            // Before use the response has no :prop/used-at, and the owner's items already hold the
            // new id.
            AssertEdn("{:prop/id " + id + " :seed/id \"gem\" :prop/owner {:user/name \"ann\" :user/items #{" + id + "}}}", made);

            // Timestamps in Unix milliseconds before and after the send bound the used-at value.
            var before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var used = RT.var(Prop, "send").invoke(Edn("{:op/name :prop/use :prop/id " + id + " :user/name \"ann\"" + pull));
            // The cast requires :prop/used-at to be a boxed long.
            var usedAt = (long)Get(used, "prop", "used-at");
            Assert.InRange(usedAt, before, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            AssertEdn("{:prop/id " + id + " :seed/id \"gem\" :prop/used-at " + usedAt + " :prop/owner {:user/name \"ann\" :user/items #{" + id + "}}}", used);
        }

        [Fact]
        public void A_batch_runs_its_ops_in_order_each_seeing_the_writes_before_it_and_logs_each()
        {
            // Closed over by the log handler, which conses each request's :seed/id from its
            // :params. ["a" "b"] then shows that both ops were logged in order.
            IPersistentVector logged = PersistentVector.EMPTY;
            var sys = RT.var(Prop, "system").invoke(RT.mapUniqueKeys(Keyword.intern("log-handler"),
                new clojure.core.Fn { F1 = req => logged = logged.cons(Get(Get(req, null, "params"), "seed", "id")) }));
            // Both generates are for "bob", so the second op's pull sees his items after the first
            // write.
            var responses = RT.var(Prop, "send").invoke(sys, Edn("{:op/name :op/batch :batch/ops [" +
                "{:op/name :prop/generate :user/name \"bob\" :seed/id \"a\" :op/pull [:seed/id]}" +
                " {:op/name :prop/generate :user/name \"bob\" :seed/id \"b\" :op/pull [:seed/id {:prop/owner [:user/items]}]}]}"));
            // A batch answers with a vector of responses in the order of its ops.
            Assert.IsType<PersistentVector>(responses);
            AssertEdn("{:seed/id \"a\"}", RT.nth(responses, 0));
            // Two items means the first op's prop was already stored when the second op pulled.
            Assert.Equal(2, RT.count(Get(Get(RT.nth(responses, 1), "prop", "owner"), "user", "items")));
            // The db's :prop/id entry holds exactly the two generated props.
            Assert.Equal(2, RT.count(Get(((IDeref)RT.get(sys, Keyword.intern("db"))).deref(), "prop", "id")));
            AssertEdn("[\"a\" \"b\"]", logged);
        }

        // An op map of one's own: :user/set gives two effects on one user, a plain attribute and
        // another; :user/break gives an effect of a type effect-map does not know.
        [Fact]
        public void Effects_write_plain_user_attributes_in_order_and_an_unknown_effect_type_is_refused()
        {
            var sys = NewSystem();
            // Builds an op map whose :operation always returns the given effects, and whose
            // response names the user through the lookup ref [:user/name "cy"].
            Func<string, object> op = effects => RT.mapUniqueKeys(Keyword.intern("spec"), RT.var("clojure.core", "map?").getRawRoot(), Keyword.intern("operation"),
                new clojure.core.Fn { F2 = (ctx, p) => Edn("{:effects " + effects + " :response {:db/eid [:user/name \"cy\"]}}") });
            // req-handler combines the system with this op table. The returned function takes a
            // request whose :params :op/name picks the op.
            var handler = (IFn)RT.var(Prop, "req-handler").invoke(sys, RT.mapUniqueKeys(
                Keyword.intern("user", "set"), op("[[:effect/users [{:user/name \"cy\" :user/nick-name \"C\"}]] [:effect/users [{:user/name \"cy\" :user/nick-name \"Cy\" :user/level 2}]]]"),
                Keyword.intern("user", "break"), op("[[:effect/unknown []]]")));

            // The second effect overwrites the nick-name from the first and adds :user/level, so
            // the effects ran in order.
            AssertEdn("{:user/name \"cy\" :user/nick-name \"Cy\" :user/level 2}", handler.invoke(Edn("{:params {:op/name :user/set}}")));

            // An effect type missing from effect-map throws ExceptionInfo, and its data names the
            // type.
            var e = Assert.Throws<ExceptionInfo>(() => handler.invoke(Edn("{:params {:op/name :user/break}}")));
            Assert.Equal("invalid effect", e.Message);
            AssertEdn("{:effect :effect/unknown}", e.getData());
        }

        [Fact]
        public void Params_off_the_op_spec_or_an_unknown_op_are_refused_before_any_write()
        {
            var sys = NewSystem();
            // The first request lacks :seed/id, and the second names the op :prop/melt, which has
            // no entry in the table.
            foreach (var request in new[] {"{:op/name :prop/generate :user/name \"ann\"}", "{:op/name :prop/melt :prop/id 1 :user/name \"ann\"}"})
            {
                var e = Assert.Throws<ExceptionInfo>(() => RT.var(Prop, "send").invoke(sys, Edn(request)));
                Assert.Equal("bad params", e.Message);
            }
            // The db is still an empty map, so neither refused request wrote anything.
            AssertEdn("{}", ((IDeref)RT.get(sys, Keyword.intern("db"))).deref());
        }
    }
}
