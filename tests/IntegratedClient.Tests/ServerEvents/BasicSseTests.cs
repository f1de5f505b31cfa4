/*
 * Starts a fresh AppController, signs in user "u" through a one-off test event, then feeds raw SSE
 * text to the basic-sse source. The text goes in either by Dispatch or by calling its
 * :new-sse-event var directly for the returned effects. Fields reads the user's visible fields
 * through the context's db-kv function, and OpenedHyperlinks collects every open-hyperlink event.
 * The tests cover adding, merging by id and deleting fields, the report effect, and the legacy
 * route taken by events that are not synced here.
 */
using System.Collections.Generic;
using clojure.lang;
using Common;
using Nornerio.ClojureTool;
using UnityEngine;
using Xunit;

namespace IntegratedClient.Tests.ServerEvents
{
    // Directly delivered SSE events (nornerio.data-sync.sync-source.basic-sse) in the client system
    // that AppController starts: the channel's text comes in as {:event-id :new-sse-event :raw-str ...}.
    public class BasicSseTests : System.IDisposable
    {
        const string Ns = "nornerio.data-sync.sync-source.basic-sse";

        /// <summary>
        /// The frame must run before the sign-in, because the client system only exists once
        /// AppController has started. The using block drops the sign-in listener right after its
        /// single dispatch.
        /// </summary>
        public BasicSseTests()
        {
            StandInPlayer.Clear();
            new GameObject("AppController").AddComponent<AppController>();
            StandInPlayer.RunFrame();
            // The signed-in user, whose visible fields the events change.
            using (App.CljSystem.ListenEvent(Clj.Keyword("test", "sign-in"), (ctx, e) => Edn("{:db-tx [[:db/assoc-in [:token :username] \"u\"]]}")))
                App.CljSystem.Dispatch(Edn("{:event-id :test/sign-in}"));
        }

        public void Dispose() => StandInPlayer.Clear();

        static object Edn(string text) => Clj.Read(text);

        /// <summary>
        /// The raw text goes into :raw-str unparsed; the handler reads it itself.
        /// </summary>
        static object SseEvent(string raw) => Clj.Map(Clj.Keyword("event-id"), Clj.Keyword("new-sse-event"), Clj.Keyword("raw-str"), raw);

        // What the :new-sse-event handler returns for the raw text, in the running system's context.
        static object Effects(string raw) => Clj.Var(Ns, "new-sse-event").invoke(App.CljSystem.Context, SseEvent(raw));

        /// <summary>
        /// Looks up the user's fields under game-field-source; the result is null until a field
        /// event has been written.
        /// </summary>
        static object Fields() => ((IFn)App.CljSystem.Context.Get(Clj.Keyword("db-kv"))).invoke(Clj.Keyword("game-field-source"), "u", Clj.Keyword("game-field"));

        static List<object> OpenedHyperlinks()
        {
            var seen = new List<object>();
            // The list fills as events are dispatched, so callers read it only after dispatching.
            App.CljSystem.ListenEvent(Clj.Keyword("event-id", "open-hyperlink"), (ctx, e) => seen.Add(RT.get(e, Clj.Keyword("hyperlink"))));
            return seen;
        }

        /// <summary>
        /// The comparison uses Clojure equivalence, so a list and a vector with the same items
        /// match; on failure the message prints the actual value.
        /// </summary>
        static void AssertEdn(string expected, object actual) =>
            Assert.True(Clj.Equiv(Edn(expected), actual), "got " + RT.printString(actual));

        [Fact]
        public void Direct_events_add_and_delete_the_users_visible_fields_and_open_their_hyperlinks()
        {
            var opened = OpenedHyperlinks();
            App.CljSystem.Dispatch(SseEvent("{:event/type :add-visible-fields :event/sync :sync :fields [{:field/id 1 :field/name \"a\"} {:field/id 2 :field/name \"b\"}]" +
                " :event/when-received [{:hyperlink/type :hyperlink.type/text :text \"new fields\"}]}"));
            App.CljSystem.Dispatch(SseEvent("{:event/type :add-visible-fields :event/sync :sync :fields [{:field/id 2 :field/name \"b2\"} {:field/id 3 :field/name \"c\"}]}"));
            // The second add replaces field 2 by id and appends field 3, giving a, b2, c.
            AssertEdn("({:field/id 1 :field/name \"a\"} {:field/id 2 :field/name \"b2\"} {:field/id 3 :field/name \"c\"})", Fields());

            // Ids that are not present, such as 9, are ignored.
            App.CljSystem.Dispatch(SseEvent("{:event/type :delete-visible-fields :event/sync :sync :field/ids [1 3 9]}"));
            AssertEdn("({:field/id 2 :field/name \"b2\"})", Fields());
            // Only the first add carried :event/when-received, so exactly one hyperlink opened.
            AssertEdn("[{:hyperlink/type :hyperlink.type/text :text \"new fields\"}]", RT.vector(opened.ToArray()));
        }

        [Fact]
        public void A_report_event_reports_its_receipt_and_an_event_with_no_sync_mode_goes_to_the_legacy_side()
        {
            // An :event/type with no method of its own writes nothing; a report keeps the statistics
            // keys the event has, and the hyperlinks still open.
            AssertEdn("{:report {:type :action/receive-direct-event :event {:event/statistic-id 9 :event/from \"mail\"}} :hyperlink [{:hyperlink/type :hyperlink.type/text}]}",
                Effects("{:event/type :news :event/sync :report :event/statistic-id 9 :event/from \"mail\" :event/version nil :event/when-received [{:hyperlink/type :hyperlink.type/text}]}"));
            // With no statistics keys, :event is nil, and an empty :event/when-received adds no
            // :hyperlink key.
            AssertEdn("{:report {:type :action/receive-direct-event :event nil}}", Effects("{:event/sync :report :event/when-received []}"));

            var legacy = "{:event/type :add-visible-fields :event/sync :later :fields [{:field/id 1}]}";
            // Sync mode :later is not handled here: the whole event is passed on unchanged under
            // :new-legacy-sse-event.
            AssertEdn("{:new-legacy-sse-event " + legacy + "}", Effects(legacy));
            App.CljSystem.Dispatch(SseEvent(legacy));
            App.CljSystem.Dispatch(SseEvent("{:event/type :add-visible-fields :fields [{:field/id 1}]}"));
            // Neither the :later event nor the event without :event/sync wrote any fields, so the
            // lookup is still null.
            Assert.Null(Fields());
        }
    }
}
