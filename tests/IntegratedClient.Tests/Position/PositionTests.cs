/*
 * Tests that the client context places the shown game's players by seat. Each case builds a fresh
 * loop-frame system from a player list and dispatches a sign-in event that writes a username. It
 * then reads the seat and view values derived under :design/ keys, and checks that the stored
 * rows, the row-building function and the three lookup functions all agree. The static constructor
 * must finish its requires before any var in those namespaces is invoked.
 */
using clojure.lang;
using Xunit;

namespace IntegratedClient.Tests.Position
{
    // The seats of the shown game as the app reads them from the client context: a system made by
    // nornerio.loop-frame over the db context, the position system map and the shown game's players,
    // with the signed-in user's name written to the db by an event's :db-tx.
    public class PositionTests
    {
        /// <summary>
        /// Namespace names, used both for require and for every RT.var lookup below.
        /// </summary>
        const string LoopFrame = "nornerio.loop-frame", Position = "nornerio.integrated-client.design.game.position";

        static PositionTests()
        {
            // Register runs before the requires so that require can reach the namespaces'
            // initializers.
            NamespaceInitializers.Register();
            // Loaded once per test class, before any test runs, so the vars invoked below are
            // bound.
            foreach (var ns in new[] {LoopFrame, "nornerio.client.db-context", Position})
                RT.var("clojure.core", "require").invoke(Symbol.intern(ns));
        }

        /// <summary>
        /// Expected values are written as EDN and compared by value. For example, "[0 1 \"u\"]"
        /// reads as a vector of two longs and a string.
        /// </summary>
        static object Edn(string text) => RT.var("clojure.edn", "read-string").invoke(text);

        /// <summary>
        /// Reads the :design/&lt;name&gt; key of the context map, giving null when the key is
        /// absent.
        /// </summary>
        static object Design(object ctx, string name) => RT.get(ctx, Keyword.intern("design", name));

        /// <summary>
        /// Util.equiv compares Clojure values by content, and the failure message prints the actual
        /// value.
        /// </summary>
        static void AssertEdn(string expected, object actual) =>
            Assert.True(Util.equiv(Edn(expected), actual), "got " + RT.printString(actual));

        // A system showing a game of these players; each :sign-in event writes its username to the
        // db's token.
        static object MkSystem(string players)
        {
            // The sign-in handler ignores the context and returns only a :db-tx with one
            // [:db/assoc-in [:token :username] username] step.
            var signIn = new clojure.core.Fn { F2 = (ctx, e) => RT.mapUniqueKeys(Keyword.intern("db-tx"),
                RT.vector(RT.vector(Keyword.intern("db", "assoc-in"), Edn("[:token :username]"), RT.get(e, Keyword.intern("username"))))) };
            // The game map gives the players under :design/showing-game-players and the handler
            // table keyed by :event-id/sign-in.
            var game = RT.mapUniqueKeys(Keyword.intern("design", "showing-game-players"), Edn(players),
                Keyword.intern("event-fns"), RT.mapUniqueKeys(Keyword.intern("event-id", "sign-in"), signIn));
            // getRawRoot passes the two system-map values themselves, not their vars.
            return RT.var(LoopFrame, "mk-system").invoke(RT.var("nornerio.client.db-context", "system-map").getRawRoot(),
                RT.var(Position, "system-map").getRawRoot(), game);
        }

        static object SignIn(object system, string username)
        {
            // The context is read straight after dispatch!, so the assertions rely on the event's
            // db write already showing in it.
            RT.var(LoopFrame, "dispatch!").invoke(system, RT.mapUniqueKeys(Keyword.intern("event-id"), Keyword.intern("event-id", "sign-in"), Keyword.intern("username"), username));
            return RT.var(LoopFrame, "context").invoke(system);
        }

        [Fact]
        public void Each_seat_of_2_3_and_4_player_games_shows_the_user_at_view_0_and_the_others_in_seat_order()
        {
            // players, the user's seat, then [view-idx seat username] for each view index.
            var cases = new[]
            {
                ("[\"u\" \"b\"]", 0, "[[0 0 \"u\"] [1 1 \"b\"]]"),
                ("[\"a\" \"u\"]", 1, "[[0 1 \"u\"] [1 0 \"a\"]]"),
                ("[\"u\" \"b\" \"c\"]", 0, "[[0 0 \"u\"] [1 1 \"b\"] [2 2 \"c\"]]"),
                ("[\"a\" \"u\" \"c\"]", 1, "[[0 1 \"u\"] [1 2 \"c\"] [2 0 \"a\"]]"),
                ("[\"a\" \"b\" \"u\"]", 2, "[[0 2 \"u\"] [1 0 \"a\"] [2 1 \"b\"]]"),
                ("[\"u\" \"b\" \"c\" \"d\"]", 0, "[[0 0 \"u\"] [1 1 \"b\"] [2 2 \"c\"] [3 3 \"d\"]]"),
                ("[\"a\" \"u\" \"c\" \"d\"]", 1, "[[0 1 \"u\"] [1 2 \"c\"] [2 3 \"d\"] [3 0 \"a\"]]"),
                ("[\"a\" \"b\" \"u\" \"d\"]", 2, "[[0 2 \"u\"] [1 3 \"d\"] [2 0 \"a\"] [3 1 \"b\"]]"),
                ("[\"a\" \"b\" \"c\" \"u\"]", 3, "[[0 3 \"u\"] [1 0 \"a\"] [2 1 \"b\"] [3 2 \"c\"]]"),
            };
            // The view index is the seat's distance after the user's seat, wrapping around. For
            // ["a" "u" "c"] the user sits at seat 1, so view 0 is seat 1, view 1 is seat 2 and
            // view 2 wraps to seat 0 ("a").
            foreach (var (players, seat, views) in cases)
            {
                // Each case gets its own system, so no sign-in carries over between cases.
                var ctx = SignIn(MkSystem(players), "u");
                AssertEdn("\"u\"", Design(ctx, "self-username"));
                AssertEdn(seat.ToString(), Design(ctx, "showing-game-self-pos"));
                AssertEdn(views, RT.var("clojure.core", "vec").invoke(Design(ctx, "game-player-view-indexes")));
                // The row-building function, called directly on the same players and username,
                // must give the same rows as the stored value.
                AssertEdn(views, RT.var("clojure.core", "vec").invoke(((IFn)Design(ctx, "f-game-player-view-indexes")).invoke(Edn(players), "u")));
                // Every expected row must round-trip through all three lookups: seat to view,
                // username to view, and view back to username.
                for (var s = RT.seq(Edn(views)); s != null; s = s.next())
                {
                    object viewIdx = RT.nth(s.first(), 0), pos = RT.nth(s.first(), 1), username = RT.nth(s.first(), 2);
                    Assert.True(Util.equiv(viewIdx, ((IFn)Design(ctx, "f-pos->view-idx")).invoke(pos)), players + " pos " + pos);
                    Assert.True(Util.equiv(viewIdx, ((IFn)Design(ctx, "f-username->view-idx")).invoke(username)), players + " " + username);
                    Assert.Equal(username, ((IFn)Design(ctx, "f-view-idx->username")).invoke(viewIdx));
                }
            }
        }

        [Fact]
        public void A_user_not_in_the_game_sees_the_seats_unshifted_until_signed_in_as_a_player()
        {
            // One system serves both sign-ins, so the second :db-tx overwrites the username the
            // first one wrote.
            var system = MkSystem("[\"a\" \"b\" \"c\"]");
            var ctx = SignIn(system, "u");
            // A username missing from the players gives seat -1, and the rows keep view index
            // equal to seat.
            AssertEdn("-1", Design(ctx, "showing-game-self-pos"));
            AssertEdn("[[0 0 \"a\"] [1 1 \"b\"] [2 2 \"c\"]]", RT.var("clojure.core", "vec").invoke(Design(ctx, "game-player-view-indexes")));
            // Looking up a username that is not a player gives null.
            Assert.Null(((IFn)Design(ctx, "f-username->view-idx")).invoke("u"));

            ctx = SignIn(system, "b");
            // Signing in as player "b" shifts the rows so that seat 1 becomes view 0.
            AssertEdn("1", Design(ctx, "showing-game-self-pos"));
            AssertEdn("[[0 1 \"b\"] [1 2 \"c\"] [2 0 \"a\"]]", RT.var("clojure.core", "vec").invoke(Design(ctx, "game-player-view-indexes")));
        }
    }
}
