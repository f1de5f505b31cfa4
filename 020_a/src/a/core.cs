/*
 * Provides the function objects and field-lookup helpers behind a card-game state in the
 * nornerio.gd namespace. Five field thunks answer keyword lookups on nornerio.gd.GdGameState. Each
 * one checks the target's class against a captured class and reads one field; on a mismatch it
 * returns itself. The small AFunction classes each wrap one expression over player, card or
 * combination maps. Some of them get their captured values through internal fields that the
 * creator must set before the first call, as CardsUpdater does for MapvTemplate and
 * FlopCardSelector does for NegatedPredicate. The gd_expr_N.eval methods bind instances to
 * nornerio.gd vars and attach their arglists and doc metadata.
 */
using System;
/// <summary>
/// Lookup thunk for the TurnSeat field of GdGameState. It is built around a class object, and a
/// lookup site can reuse it for as long as targets keep that class.
/// </summary>
public sealed class IeFieldThunk : clojure.lang.IObj, clojure.lang.ILookupThunk {
    /// <summary>
    /// Class the thunk was built for. get compares it by reference identity, not equality, with the
    /// class of each target.
    /// </summary>
    private readonly Object gclass;
    /// <summary>
    /// Stays null for instances made with the one-argument constructor, so meta() returns null for
    /// them.
    /// </summary>
    private readonly clojure.lang.IPersistentMap metaData;

    public IeFieldThunk(Object gclass) {
        this.gclass = gclass;
    }

    /// <summary>
    /// Chains to the class-only constructor first, so gclass is set before metaData on every path.
    /// </summary>
    public IeFieldThunk(clojure.lang.IPersistentMap meta, Object gclass) : this(gclass) {
        this.metaData = meta;
    }

    /// <summary>
    /// Calls the function held in GdGameState.ClassVar's root on the target. If the result is not
    /// the very object in gclass, it returns this thunk instead of a field value, which by the
    /// ILookupThunk convention tells the caller to fall back to a slower lookup. The cast to
    /// GdGameState runs only after the identity check succeeds, so a foreign target never reaches
    /// it.
    /// </summary>
    public Object get(Object target) {
        return !clojure.lang.Util.identical(((clojure.lang.IFn)(Object)nornerio.gd.GdGameState.ClassVar.getRawRoot()).invoke(target), gclass) ? this : ((nornerio.gd.GdGameState)target).TurnSeat;
    }

    /// <summary>
    /// Returns a new thunk with the same class and the given metadata; the receiver is left
    /// unchanged.
    /// </summary>
    public clojure.lang.IObj withMeta(clojure.lang.IPersistentMap meta) {
        return new IeFieldThunk(meta, gclass);
    }

    public clojure.lang.IPersistentMap meta() {
        return metaData;
    }
}
/// <summary>
/// Same class-checked lookup as IeFieldThunk, but it reads the Ended field.
/// </summary>
public sealed class IhFieldThunk : clojure.lang.IObj, clojure.lang.ILookupThunk {
    private readonly Object gclass;
    private readonly clojure.lang.IPersistentMap metaData;

    public IhFieldThunk(Object gclass) {
        this.gclass = gclass;
    }

    public IhFieldThunk(clojure.lang.IPersistentMap meta, Object gclass) : this(gclass) {
        this.metaData = meta;
    }

    /// <summary>
    /// On a class mismatch, returns this thunk rather than a field value; only an exact class match
    /// casts the target and reads Ended.
    /// </summary>
    public Object get(Object target) {
        return !clojure.lang.Util.identical(((clojure.lang.IFn)(Object)nornerio.gd.GdGameState.ClassVar.getRawRoot()).invoke(target), gclass) ? this : ((nornerio.gd.GdGameState)target).Ended;
    }

    public clojure.lang.IObj withMeta(clojure.lang.IPersistentMap meta) {
        return new IhFieldThunk(meta, gclass);
    }

    public clojure.lang.IPersistentMap meta() {
        return metaData;
    }
}
/// <summary>
/// Same class-checked lookup as IeFieldThunk, but it reads the players field.
/// </summary>
public sealed class PlayersFieldThunk : clojure.lang.IObj, clojure.lang.ILookupThunk {
    private readonly Object gclass;
    private readonly clojure.lang.IPersistentMap metaData;

    public PlayersFieldThunk(Object gclass) {
        this.gclass = gclass;
    }

    public PlayersFieldThunk(clojure.lang.IPersistentMap meta, Object gclass) : this(gclass) {
        this.metaData = meta;
    }

    /// <summary>
    /// The identity check guards the cast, so only a target whose class result is gclass is read;
    /// any other target gets this thunk back.
    /// </summary>
    public Object get(Object target) {
        return !clojure.lang.Util.identical(((clojure.lang.IFn)(Object)nornerio.gd.GdGameState.ClassVar.getRawRoot()).invoke(target), gclass) ? this : ((nornerio.gd.GdGameState)target).players;
    }

    public clojure.lang.IObj withMeta(clojure.lang.IPersistentMap meta) {
        return new PlayersFieldThunk(meta, gclass);
    }

    public clojure.lang.IPersistentMap meta() {
        return metaData;
    }
}
/// <summary>
/// Same class-checked lookup as IeFieldThunk, but it reads the NextActList field.
/// </summary>
public sealed class IgFieldThunk : clojure.lang.IObj, clojure.lang.ILookupThunk {
    private readonly Object gclass;
    private readonly clojure.lang.IPersistentMap metaData;

    public IgFieldThunk(Object gclass) {
        this.gclass = gclass;
    }

    public IgFieldThunk(clojure.lang.IPersistentMap meta, Object gclass) : this(gclass) {
        this.metaData = meta;
    }

    /// <summary>
    /// Returns this thunk on a class mismatch and NextActList on a match.
    /// </summary>
    public Object get(Object target) {
        return !clojure.lang.Util.identical(((clojure.lang.IFn)(Object)nornerio.gd.GdGameState.ClassVar.getRawRoot()).invoke(target), gclass) ? this : ((nornerio.gd.GdGameState)target).NextActList;
    }

    public clojure.lang.IObj withMeta(clojure.lang.IPersistentMap meta) {
        return new IgFieldThunk(meta, gclass);
    }

    public clojure.lang.IPersistentMap meta() {
        return metaData;
    }
}
/// <summary>
/// Same class-checked lookup as IeFieldThunk, but it reads the rules field.
/// </summary>
public sealed class RulesFieldThunk : clojure.lang.IObj, clojure.lang.ILookupThunk {
    private readonly Object gclass;
    private readonly clojure.lang.IPersistentMap metaData;

    public RulesFieldThunk(Object gclass) {
        this.gclass = gclass;
    }

    public RulesFieldThunk(clojure.lang.IPersistentMap meta, Object gclass) : this(gclass) {
        this.metaData = meta;
    }

    /// <summary>
    /// Returns this thunk on a class mismatch and the rules field on a match.
    /// </summary>
    public Object get(Object target) {
        return !clojure.lang.Util.identical(((clojure.lang.IFn)(Object)nornerio.gd.GdGameState.ClassVar.getRawRoot()).invoke(target), gclass) ? this : ((nornerio.gd.GdGameState)target).rules;
    }

    public clojure.lang.IObj withMeta(clojure.lang.IPersistentMap meta) {
        return new RulesFieldThunk(meta, gclass);
    }

    public clojure.lang.IPersistentMap meta() {
        return metaData;
    }
}
/// <summary>
/// One-argument predicate that evaluates (empty? (:cards player)).
/// </summary>
public class EmptyCardsCheck : clojure.lang.AFunction {
    internal static readonly clojure.lang.Keyword CardsKeyword = clojure.lang.Keyword.intern(null, "cards");

    internal static readonly clojure.lang.Var EmptyVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "empty?"));

    public EmptyCardsCheck() {
    }

    /// <summary>
    /// Looks up :cards with the keyword as a function, then passes that value to
    /// clojure.core/empty?. A player map without :cards yields nil, and empty? of nil is true, so
    /// that player counts as empty.
    /// </summary>
    public override Object invoke(Object player) {
        return ((clojure.lang.IFn)(Object)EmptyVar.getRawRoot()).invoke(((clojure.lang.IFn)(Object)CardsKeyword).invoke(player));
    }

    /// <summary>
    /// Reports only arity 1, matching the single invoke override; callers that check arity see
    /// every other count as unsupported.
    /// </summary>
    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// One-argument predicate that evaluates (= :play (:act pos)).
/// </summary>
public class ActIsPlayCheck : clojure.lang.AFunction {
    internal static readonly clojure.lang.Keyword ActKeyword = clojure.lang.Keyword.intern(null, "act");

    internal static readonly clojure.lang.Keyword PlayKeyword = clojure.lang.Keyword.intern(null, "play");

    internal static readonly clojure.lang.Var EqualsVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "="));

    public ActIsPlayCheck() {
    }

    /// <summary>
    /// Puts :play first in the comparison, so a missing :act (nil) simply compares unequal and
    /// gives false rather than an error.
    /// </summary>
    public override Object invoke(Object pos) {
        return ((clojure.lang.IFn)(Object)EqualsVar.getRawRoot()).invoke(PlayKeyword, ((clojure.lang.IFn)(Object)ActKeyword).invoke(pos));
    }

    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Builds the per-seat result map for one position from two captured values. Both must be assigned
/// before invoke is called.
/// </summary>
public class RoundResultBuilder : clojure.lang.AFunction {
    internal static readonly clojure.lang.Keyword WinnerKeyword = clojure.lang.Keyword.intern(null, "winner");

    internal static readonly clojure.lang.Keyword LoserKeyword = clojure.lang.Keyword.intern(null, "loser");

    internal static readonly clojure.lang.Keyword WinOrderKeyword = clojure.lang.Keyword.intern(null, "win-order");

    internal static readonly clojure.lang.Keyword FinishOrderKeyword = clojure.lang.Keyword.intern(null, "finish-order");

    internal static readonly clojure.lang.Keyword RoundRoleKeyword = clojure.lang.Keyword.intern(null, "round-role");

    internal static readonly clojure.lang.Var NthVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "nth"));

    /// <summary>
    /// Function of one position that decides the winner side. It is cast to IFn on each call, so it
    /// must be callable with a single argument.
    /// </summary>
    internal object winnerPredicate;

    /// <summary>
    /// Indexed collection read with nth at the position. A position outside its range makes nth
    /// throw, because no default is passed.
    /// </summary>
    internal object finishOrder;

    public RoundResultBuilder() {
    }

    /// <summary>
    /// Calls winnerPredicate once for :round-role and again for :win-order. For example, if it is
    /// truthy for pos 2, the result is {:round-role :winner, :win-order 0, :finish-order (nth
    /// finishOrder 2)}; if it is falsy, the result has :loser and win order 1.
    /// </summary>
    public clojure.lang.APersistentMap invokeTyped(Object pos) {
        return (clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new Object[]{RoundRoleKeyword, (clojure.lang.RT.booleanCast(((clojure.lang.IFn)winnerPredicate).invoke(pos)) ? WinnerKeyword : LoserKeyword), WinOrderKeyword, (Object)(clojure.lang.RT.booleanCast(((clojure.lang.IFn)winnerPredicate).invoke(pos)) ? 0L : 1L), FinishOrderKeyword, ((clojure.lang.IFn)(Object)NthVar.getRawRoot()).invoke(finishOrder, pos)});
    }

    /// <summary>
    /// Untyped entry point; it returns the same map that invokeTyped builds.
    /// </summary>
    public override Object invoke(Object pos) {
        return invokeTyped(pos);
    }

    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Passes through a card equal to the captured card and sends every other card to
/// norsavel.poker-utils.card/unknown-card.
/// </summary>
public class UnknownCardGuard : clojure.lang.AFunction {
    internal static readonly clojure.lang.Var UnknownCardVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("norsavel.poker-utils.card", "unknown-card"));

    internal static readonly clojure.lang.Var EqualsVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "="));

    /// <summary>
    /// Card compared with clojure.core/= (value equality), so an equal but separate map still
    /// matches. It must be assigned before invoke.
    /// </summary>
    internal object expectedCard;

    public UnknownCardGuard() {
    }

    public override Object invoke(Object card) {
        // Reads the root of clojure.core/= at call time and keeps its result only for the
        // truthiness test that follows.
        Object t = ((clojure.lang.IFn)(Object)EqualsVar.getRawRoot()).invoke(card, expectedCard);

        // Only nil and false count as a mismatch here. On a match the original card object is
        // returned, not expectedCard.
        return clojure.lang.RT.booleanCast(t) ? card : ((clojure.lang.IFn)(Object)UnknownCardVar.getRawRoot()).invoke(card);
    }

    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// One-argument function that maps a captured function over a card collection with mapv, so the
/// result is always a vector.
/// </summary>
public class MapvTemplate : clojure.lang.AFunction {
    internal static readonly clojure.lang.Var MapvVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "mapv"));

    /// <summary>
    /// Used as the mapping function. It must be callable with one argument; CardsUpdater fills it
    /// from its cardsTemplate.
    /// </summary>
    internal clojure.lang.IObj vectorTemplate;

    public MapvTemplate() {
    }

    /// <summary>
    /// (mapv vectorTemplate cards): an empty or nil cards collection gives an empty vector.
    /// </summary>
    public override Object invoke(Object cards) {
        return ((clojure.lang.IFn)(Object)MapvVar.getRawRoot()).invoke(vectorTemplate, cards);
    }

    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Two-argument function over an index and a player map. It rewrites the player's :cards unless the
/// index equals the captured position.
/// </summary>
public class CardsUpdater : clojure.lang.AFunction {
    internal static readonly clojure.lang.Keyword CardsKeyword = clojure.lang.Keyword.intern(null, "cards");

    internal static readonly clojure.lang.Var EqualsVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "="));

    internal static readonly clojure.lang.Var UpdateVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "update"));

    internal static readonly clojure.lang.Var MapvVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "mapv"));

    /// <summary>
    /// Seat that keeps its cards untouched. It is compared to idx with clojure.core/=, so 1 and 1L
    /// match.
    /// </summary>
    internal object pos;

    /// <summary>
    /// Function applied to each card of every other seat through MapvTemplate.
    /// </summary>
    internal clojure.lang.IObj cardsTemplate;

    public CardsUpdater() {
    }

    public override Object invoke(Object idx, Object player) {
        // Value equality decides the branch. For example, with pos 1, idx 0 goes to the rewrite
        // and idx 1 returns the player as given.
        bool otherSeat = !clojure.lang.RT.booleanCast(((clojure.lang.IFn)(Object)EqualsVar.getRawRoot()).invoke(pos, idx));

        if (otherSeat) {
            clojure.lang.IFn updateFn = (clojure.lang.IFn)(Object)UpdateVar.getRawRoot();
            clojure.lang.Keyword cardsKey = CardsKeyword;
            // A fresh MapvTemplate is built per call, and its field is set before update invokes
            // it, so the mapper never runs with a null template.
            MapvTemplate cardsMapper = new MapvTemplate();
            cardsMapper.vectorTemplate = cardsTemplate;

            // (update player :cards mapper) replaces :cards with (mapv cardsTemplate cards). A
            // player without :cards ends up with an empty vector under :cards.
            return updateFn.invoke(player, cardsKey, cardsMapper);
        } else {
            // The matching seat's map is returned as the same object, with no copy.
            return player;
        }
    }

    public override bool HasArity(int n) {
        if (n != 2) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// One-argument function that replaces every card in a collection with (unknown-card card).
/// </summary>
public class UnknownCardMapper : clojure.lang.AFunction {
    internal static readonly clojure.lang.Var UnknownCardVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("norsavel.poker-utils.card", "unknown-card"));

    internal static readonly clojure.lang.Var MapvVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "mapv"));

    public UnknownCardMapper() {
    }

    /// <summary>
    /// Passes unknown-card's current root value as the mapping function, read on each call, and
    /// returns a vector the same length as cards.
    /// </summary>
    public override Object invoke(Object cards) {
        return ((clojure.lang.IFn)(Object)MapvVar.getRawRoot()).invoke(UnknownCardVar.getRawRoot(), cards);
    }

    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Counts a player's cards and exposes both a typed int path and a boxed one.
/// </summary>
public class CardsCounter : clojure.lang.AFunction, Magic.Function<int, object> {
    internal static readonly clojure.lang.Keyword CardsKeyword = clojure.lang.Keyword.intern(null, "cards");

    internal static readonly clojure.lang.Var CountVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "count"));

    public CardsCounter() {
    }

    /// <summary>
    /// RT.count of the :cards value; a player with no :cards counts as 0.
    /// </summary>
    public int invokeTyped(Object player) {
        return clojure.lang.RT.count(((clojure.lang.IFn)(Object)CardsKeyword).invoke(player));
    }

    /// <summary>
    /// Boxes the int from invokeTyped for callers that use the IFn interface.
    /// </summary>
    public override Object invoke(Object player) {
        return invokeTyped(player);
    }

    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Positional constructor wrapper for GdGameState, bound to -&gt;GdGameState. It takes exactly five
/// arguments in field order.
/// </summary>
public class GameStateFactory : clojure.lang.AFunction, Magic.Function<nornerio.gd.GdGameState, object, object, object, object, object> {
    public GameStateFactory() {
    }

    /// <summary>
    /// Arguments go to the constructor unchanged and in this order: rules, players, onTurn,
    /// nextActs, isEnded. Swapping two of them changes which field each value lands in.
    /// </summary>
    public nornerio.gd.GdGameState invokeTyped(Object rules, Object players, Object onTurn, Object nextActs, Object isEnded) {
        return new nornerio.gd.GdGameState(rules, players, onTurn, nextActs, isEnded);
    }

    public override Object invoke(Object rules, Object players, Object onTurn, Object nextActs, Object isEnded) {
        return invokeTyped(rules, players, onTurn, nextActs, isEnded);
    }

    public override bool HasArity(int n) {
        if (n != 5) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Map-based constructor wrapper for GdGameState, bound to map-&gt;GdGameState. It accepts a map or
/// anything into can pour into one.
/// </summary>
public class GameStateMapFactory : clojure.lang.AFunction, Magic.Function<nornerio.gd.GdGameState, object> {
    internal static readonly clojure.lang.Var IntoVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "into"));

    internal static readonly clojure.lang.Var InstanceVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "instance?"));

    public GameStateMapFactory() {
    }

    public nornerio.gd.GdGameState invokeTyped(Object source) {
        // A value that implements MapEquivalence, as persistent maps do, is passed straight to
        // GdGameState.create. Anything else, for example a sequence of key/value pairs, is first
        // turned into a map with (into {} source); a nil source becomes an empty map.
        return nornerio.gd.GdGameState.create((clojure.lang.IPersistentMap)(source is clojure.lang.MapEquivalence ? source : ((clojure.lang.IFn)(Object)IntoVar.getRawRoot()).invoke(clojure.lang.PersistentArrayMap.EMPTY, source)));
    }

    /// <summary>
    /// Untyped entry point delegating to invokeTyped.
    /// </summary>
    public override Object invoke(Object source) {
        return invokeTyped(source);
    }

    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
namespace a {
    /// <summary>
    /// Installs the two GdGameState factory vars and imports the type into the current namespace.
    /// </summary>
    public static class gd_expr_6 {
        public static void eval() {
            ((clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "->GdGameState")).setMeta(((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "declared"), global::Magic.Constants.True, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc" })));
            ((clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "map->GdGameState")).setMeta(((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "declared"), global::Magic.Constants.True, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc" })));
            _ = typeof(nornerio.gd.GdGameState);

            // Imports GdGameState into the namespace current when eval runs, so code evaluated
            // there can refer to the class by its short name.
            clojure.lang.Compiler.CurrentNamespace.importClass(typeof(nornerio.gd.GdGameState));

            clojure.lang.Var factoryVar = (clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "->GdGameState");

            // Binds the positional factory; the setMeta on the next line replaces the metadata set
            // above with arglists, doc and file.
            factoryVar.bindRoot(new global::GameStateFactory());
            factoryVar.setMeta(((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create((System.Collections.IList)(Object)new object[] { (clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new object[] { clojure.lang.Symbol.intern(null, "rules"), clojure.lang.Symbol.intern(null, "players"), clojure.lang.Symbol.intern(null, "on-turn"), clojure.lang.Symbol.intern(null, "next-acts"), clojure.lang.Symbol.intern(null, "end?") }) }), clojure.lang.Keyword.intern(null, "doc"), "Positional factory function for class nornerio.gd.GdGameState.", clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc" })));

            clojure.lang.Var mapFactoryVar = (clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "map->GdGameState");

            // Binds the map factory the same way; its single argument is the source map.
            mapFactoryVar.bindRoot(new global::GameStateMapFactory());
            mapFactoryVar.setMeta(((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create((System.Collections.IList)(Object)new object[] { (clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new object[] { clojure.lang.Symbol.intern(null, "m__23527__auto__") }) }), clojure.lang.Keyword.intern(null, "doc"), "Factory function for class nornerio.gd.GdGameState, taking a map of keywords to field values.", clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc" })));

            _ = typeof(nornerio.gd.GdGameState);
        }
    }
}
/// <summary>
/// Precondition check: it returns nil when the condition is truthy and throws an ex-info otherwise.
/// </summary>
public class AssertionFunction : clojure.lang.AFunction {
    internal static readonly clojure.lang.Var ExInfoVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "ex-info"));

    public AssertionFunction() {
    }

    /// <summary>
    /// Two-argument form that forwards through this object's own three-argument invoke with the
    /// message "Can not meet condition".
    /// </summary>
    public override Object invoke(Object condition, Object ed) {
        return ((clojure.lang.IFn)(Object)this).invoke(condition, ed, "Can not meet condition");
    }

    public override Object invoke(Object condition, Object ed, Object msg) {
        // Uses Clojure truthiness: only nil and false fail, so 0, an empty string or an empty
        // collection all pass.
        bool failed = !clojure.lang.RT.booleanCast(condition);

        if (failed) {
            // The ex-info carries msg as its message and ed as its data. The result is thrown, not
            // returned, so callers see an exception. For example, (assert-ex false {:k 1}) throws
            // with message "Can not meet condition" and data {:k 1}.
            throw ((System.Exception)(Object)((clojure.lang.IFn)(Object)ExInfoVar.getRawRoot()).invoke(msg, ed));
        } else {
            // A met condition yields nil, so callers rely on the absence of an exception rather
            // than on a value.
            return null;
        }
    }

    /// <summary>
    /// Answers true for both defined arities, 2 and 3.
    /// </summary>
    public override bool HasArity(int n) {
        switch (n) {
            case 2:
            case 3:
                return true;
            default:
                return false;
        }
    }
}
namespace a {
    /// <summary>
    /// Binds assert-ex with arglists for its two- and three-argument forms.
    /// </summary>
    public static class gd_expr_7 {
        public static void eval() {
            ((clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "assert-ex")).bindRoot(new global::AssertionFunction());
            ((clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "assert-ex")).setMeta(((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create((System.Collections.IList)(Object)new object[] { (clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new object[] { clojure.lang.Symbol.intern(null, "condition"), clojure.lang.Symbol.intern(null, "ex-data") }), (clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new object[] { clojure.lang.Symbol.intern(null, "condition"), clojure.lang.Symbol.intern(null, "ex-data"), clojure.lang.Symbol.intern(null, "msg") }) }), clojure.lang.Keyword.intern(null, "doc"), "前置条件检查。如果不能满足 condition，则抛出业务异常(ex-info), 其数据是 ex-data", clojure.lang.Keyword.intern(null, "source-span"), ((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "start-line"), 183, clojure.lang.Keyword.intern(null, "start-column"), 2, clojure.lang.Keyword.intern(null, "end-line"), 189, clojure.lang.Keyword.intern(null, "end-column"), 38 })), clojure.lang.Keyword.intern(null, "column"), 2, clojure.lang.Keyword.intern(null, "line"), 183, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc" })));
        }
    }
}
/// <summary>
/// Splits a deck into consecutive groups whose size is the deck count divided by the player count.
/// </summary>
public class HandPartitioner : clojure.lang.AFunction {
    internal static readonly clojure.lang.Var PartitionAllVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "partition-all"));

    internal static readonly clojure.lang.Var CountVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "count"));

    public HandPartitioner() {
    }

    public override Object invoke(Object deck, Object player_count) {
        // Integer quotient that truncates. For example, 108 cards over 4 players gives 27, and 10
        // cards over 4 gives 2. A player count of 0 makes the division throw.
        object cards_per_player = clojure.lang.Numbers.quotient((long)clojure.lang.RT.count(deck), player_count);
        // partition-all keeps deck order and puts any remainder in a shorter trailing group. The
        // 10-card, 4-player case yields 5 groups of 2, so the group count matches the player count
        // only when the deck divides evenly.
        return (((clojure.lang.IFn)(Object)PartitionAllVar.getRawRoot()).invoke(cards_per_player, deck));
    }

    public override bool HasArity(int n) {
        if (n != 2) {
            return false;
        }
        return true;
    }
}
namespace a {
    /// <summary>
    /// Binds setup-hands with its deck and player-count arglist.
    /// </summary>
    public static class gd_expr_8 {
        public static void eval() {
            ((clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "setup-hands")).bindRoot(new global::HandPartitioner());
            ((clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "setup-hands")).setMeta(((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create((System.Collections.IList)(Object)new object[] { (clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new object[] { clojure.lang.Symbol.intern(null, "deck"), clojure.lang.Symbol.intern(null, "player-count") }) }), clojure.lang.Keyword.intern(null, "doc"), "发牌到各座位", clojure.lang.Keyword.intern(null, "source-span"), ((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "start-line"), 191, clojure.lang.Keyword.intern(null, "start-column"), 2, clojure.lang.Keyword.intern(null, "end-line"), 195, clojure.lang.Keyword.intern(null, "end-column"), 36 })), clojure.lang.Keyword.intern(null, "column"), 2, clojure.lang.Keyword.intern(null, "line"), 191, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc" })));
        }
    }
}
/// <summary>
/// Predicate that is true unless the card's :suit equals :j.
/// </summary>
public class NotJokerPredicate : clojure.lang.AFunction, Magic.Function<bool, object> {
    internal static readonly clojure.lang.Keyword SuitKeyword = clojure.lang.Keyword.intern(null, "suit");

    internal static readonly clojure.lang.Keyword JokerSuit = clojure.lang.Keyword.intern(null, "j");

    internal static readonly clojure.lang.Var NotEqualsVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "not="));

    public NotJokerPredicate() {
    }

    /// <summary>
    /// Compares with not=, so a card with no :suit (nil) is treated as not :j and gives true.
    /// </summary>
    public bool invokeTyped(Object card) {
        return clojure.lang.RT.booleanCast(((clojure.lang.IFn)(Object)NotEqualsVar.getRawRoot()).invoke(JokerSuit, ((clojure.lang.IFn)(Object)SuitKeyword).invoke(card)));
    }

    /// <summary>
    /// Boxes the result as the shared True or False constants.
    /// </summary>
    public override Object invoke(Object card) {
        return invokeTyped(card) ? global::Magic.Constants.True : global::Magic.Constants.False;
    }

    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Inverts the truthiness of a captured one-argument function.
/// </summary>
public class NegatedPredicate : clojure.lang.AFunction, Magic.Function<bool, object> {
    internal static readonly clojure.lang.Var NotVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "not"));

    /// <summary>
    /// Called with each card. FlopCardSelector sets it to the universal-cards value, which
    /// therefore must be callable, as a Clojure set is; any card it returns truthy for is rejected.
    /// </summary>
    internal object predicate;

    public NegatedPredicate() {
    }

    /// <summary>
    /// Only nil or false from the predicate gives true here.
    /// </summary>
    public bool invokeTyped(Object card) {
        return !clojure.lang.RT.booleanCast(((clojure.lang.IFn)predicate).invoke(card));
    }

    public override Object invoke(Object card) {
        return invokeTyped(card) ? global::Magic.Constants.True : global::Magic.Constants.False;
    }

    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Picks one card from the first hand, skipping cards rejected by the universal-cards function and
/// cards whose suit is :j.
/// </summary>
public class FlopCardSelector : clojure.lang.AFunction {
    internal static readonly clojure.lang.Keyword SuitKeyword = clojure.lang.Keyword.intern(null, "suit");

    internal static readonly clojure.lang.Keyword JokerKeyword = clojure.lang.Keyword.intern(null, "j");

    internal static readonly clojure.lang.Var DivideVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "/"));

    internal static readonly clojure.lang.Var IntVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "int"));

    internal static readonly clojure.lang.Var NotVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "not"));

    internal static readonly clojure.lang.Var NotEqualsVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "not="));

    internal static readonly clojure.lang.Var FilterVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "filter"));

    internal static readonly clojure.lang.Var CountVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "count"));

    internal static readonly clojure.lang.Var NthVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "nth"));

    internal static readonly clojure.lang.Var FirstVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "first"));

    public FlopCardSelector() {
    }

    /// <summary>
    /// handsCards must be a sequence of hands, and only its first element is read; universalCards
    /// is used as a predicate.
    /// </summary>
    public override Object invoke(Object handsCards, Object universalCards) {
        clojure.lang.IFn outerFilter = (clojure.lang.IFn)(Object)FilterVar.getRawRoot();
        NotJokerPredicate notJoker = new NotJokerPredicate();
        clojure.lang.IFn innerFilter = (clojure.lang.IFn)(Object)FilterVar.getRawRoot();
        NegatedPredicate notUniversal = new NegatedPredicate();
        // Sets the field before the lazy filter can call the predicate. Without it, invoking the
        // null predicate would fail on the first card.
        notUniversal.predicate = universalCards;

        // The inner filter removes universal cards and the outer one removes :j suits, both
        // lazily. Nothing runs until the count below forces the sequence.
        Object filtered = outerFilter.invoke(notJoker, innerFilter.invoke(notUniversal, ((clojure.lang.IFn)(Object)FirstVar.getRawRoot()).invoke(handsCards)));
        // Divides the remaining count by 2 and truncates the result to an int. For example, 22
        // cards give index 11, and 21 cards give the ratio 21/2, which truncates to 10.
        Object i = clojure.lang.RT.uncheckedIntCast(((clojure.lang.IFn)(Object)DivideVar.getRawRoot()).invoke(clojure.lang.RT.count(filtered), 2L));

        // Walks the filtered sequence again to the middle index. If no card survives, the index is
        // 0 and nth throws, because no default is supplied.
        return ((clojure.lang.IFn)(Object)NthVar.getRawRoot()).invoke(filtered, i);
    }

    public override bool HasArity(int n) {
        if (n != 2) {
            return false;
        }
        return true;
    }
}
namespace a {
    /// <summary>
    /// Binds flop-card with its hands-cards and universal-cards arglist.
    /// </summary>
    public static class gd_expr_9 {
        public static void eval() {
            ((clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "flop-card")).bindRoot(new global::FlopCardSelector());
            ((clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "flop-card")).setMeta(((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create((System.Collections.IList)(Object)new object[] { (clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new object[] { clojure.lang.Symbol.intern(null, "hands-cards"), clojure.lang.Symbol.intern(null, "universal-cards") }) }), clojure.lang.Keyword.intern(null, "doc"), "翻牌,不取王和万能牌，简单处理为在第一个位置玩家手牌里取一张牌,取中间位置的一张", clojure.lang.Keyword.intern(null, "source-span"), ((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "start-line"), 197, clojure.lang.Keyword.intern(null, "start-column"), 2, clojure.lang.Keyword.intern(null, "end-line"), 203, clojure.lang.Keyword.intern(null, "end-column"), 44 })), clojure.lang.Keyword.intern(null, "column"), 2, clojure.lang.Keyword.intern(null, "line"), 197, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc" })));
        }
    }

    public static class gd_expr_10 {
        public static void eval() {
        }
    }
}
/// <summary>
/// Reshapes one combination map into the form that CombiTypeMapper returns for each element of its
/// vector.
/// </summary>
public class CombiTypeTemplate : clojure.lang.AFunction {
    internal static readonly clojure.lang.Keyword ReplaceKeyword = clojure.lang.Keyword.intern(null, "replace");

    internal static readonly clojure.lang.Keyword TypeKeyword = clojure.lang.Keyword.intern(null, "type");

    internal static readonly clojure.lang.Keyword CardsCountKeyword = clojure.lang.Keyword.intern(null, "cards-count");

    internal static readonly clojure.lang.Keyword ConnectedTriplesKeyword = clojure.lang.Keyword.intern(null, "connected-triples");

    internal static readonly clojure.lang.Keyword CombiTypeKeyword = clojure.lang.Keyword.intern(null, "combi-type");

    internal static readonly clojure.lang.Keyword CardsKeyword = clojure.lang.Keyword.intern(null, "cards");

    internal static readonly clojure.lang.Keyword ConnectedPairsKeyword = clojure.lang.Keyword.intern(null, "connected-pairs");

    internal static readonly clojure.lang.Var SeqVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "seq"));

    internal static readonly clojure.lang.Var SeqPVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "seq?"));

    internal static readonly clojure.lang.Var MergeVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "merge"));

    public CombiTypeTemplate() {
    }
    /// <summary>
    /// One combination as the client lists it: its type in map form (connected pairs and triples
    /// also carry their 6 cards), its cards and its wild-card replace map.
    /// </summary>
    public override Object invoke(Object combi) {
        // seq? is true only for sequences, which is how a flat key/value list such as a
        // keyword-argument list arrives.
        Object isSeq = ((clojure.lang.IFn)(Object)SeqPVar.getRawRoot()).invoke(combi);
        // A flat sequence such as (:type :bomb :cards c) is turned into a hash map from its
        // alternating keys and values; any other input is used as a map as it stands.
        Object m = clojure.lang.RT.booleanCast(isSeq) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(Object)SeqVar.getRawRoot()).invoke(combi)) : combi;
        Object type = clojure.lang.RT.get(m, TypeKeyword);
        // Compares by reference, which is valid because interned keywords with the same name are
        // the same object. Only these two types get the extra count entry.
        Object cardsCount = (type == (Object)ConnectedPairsKeyword || type == (Object)ConnectedTriplesKeyword) ? clojure.lang.RT.mapUniqueKeys(CardsCountKeyword, 6L) : null;
        // merge with a nil second argument returns the first map unchanged, so other types get
        // just {:combi-type type}.
        Object combiType = ((clojure.lang.IFn)(Object)MergeVar.getRawRoot()).invoke(clojure.lang.RT.mapUniqueKeys(CombiTypeKeyword, type), cardsCount);
        // The outer :combi-type key holds the nested map that itself has :combi-type. For example,
        // {:type :connected-pairs, :cards c, :replace r} becomes {:combi-type {:combi-type
        // :connected-pairs, :cards-count 6}, :cards c, :replace r}.
        return clojure.lang.RT.mapUniqueKeys(CombiTypeKeyword, combiType, CardsKeyword, clojure.lang.RT.get(m, CardsKeyword), ReplaceKeyword, clojure.lang.RT.get(m, ReplaceKeyword));
    }

    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Sorts a collection of combinations and reshapes each one with CombiTypeTemplate.
/// </summary>
public class CombiTypeMapper : clojure.lang.AFunction {
    internal static readonly clojure.lang.Keyword StartLineKeyword = clojure.lang.Keyword.intern(null, "start-line");

    internal static readonly clojure.lang.Keyword SourceSpanKeyword = clojure.lang.Keyword.intern(null, "source-span");

    internal static readonly clojure.lang.Keyword ReplaceKeyword = clojure.lang.Keyword.intern(null, "replace");

    internal static readonly clojure.lang.Keyword EndColumnKeyword = clojure.lang.Keyword.intern(null, "end-column");

    internal static readonly clojure.lang.Keyword TypeKeyword = clojure.lang.Keyword.intern(null, "type");

    internal static readonly clojure.lang.Keyword ColumnKeyword = clojure.lang.Keyword.intern(null, "column");

    internal static readonly clojure.lang.Keyword CardsCountKeyword = clojure.lang.Keyword.intern(null, "cards-count");

    internal static readonly clojure.lang.Keyword LineKeyword = clojure.lang.Keyword.intern(null, "line");

    internal static readonly clojure.lang.Keyword ConnectedTriplesKeyword = clojure.lang.Keyword.intern(null, "connected-triples");

    internal static readonly clojure.lang.Keyword CombiTypeKeyword = clojure.lang.Keyword.intern(null, "combi-type");

    internal static readonly clojure.lang.Keyword CardsKeyword = clojure.lang.Keyword.intern(null, "cards");

    internal static readonly clojure.lang.Keyword EndLineKeyword = clojure.lang.Keyword.intern(null, "end-line");

    internal static readonly clojure.lang.Keyword StartColumnKeyword = clojure.lang.Keyword.intern(null, "start-column");

    internal static readonly clojure.lang.Keyword ConnectedPairsKeyword = clojure.lang.Keyword.intern(null, "connected-pairs");

    internal static readonly clojure.lang.Var SeqVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "seq"));

    internal static readonly clojure.lang.Var MapvVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "mapv"));

    internal static readonly clojure.lang.Var SortCombisVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd.combination", "sort-combis"));

    internal static readonly clojure.lang.Var SeqPVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "seq?"));

    internal static readonly clojure.lang.Var MergeVar = ((clojure.lang.Var)(Object)clojure.lang.RT.var("clojure.core", "merge"));

    public CombiTypeMapper() {
    }

    /// <summary>
    /// The result is always a vector in the order sort-combis returns; an empty input gives an
    /// empty vector.
    /// </summary>
    public override Object invoke(Object combis) {
        // Builds a new template on each call and attaches source-position metadata. withMeta
        // returns another instance, and the metadata does not affect how combinations are
        // reshaped.
        object typeTemplate = ((clojure.lang.IObj)(Object)new CombiTypeTemplate()).withMeta(((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { LineKeyword, 216, ColumnKeyword, 15, SourceSpanKeyword, ((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { StartLineKeyword, 216, StartColumnKeyword, 15, EndLineKeyword, 220, EndColumnKeyword, 64 })) })));
        // Ordering is entirely up to nornerio.gd.combination/sort-combis, read from its var root
        // at call time.
        object sortedCombis = ((clojure.lang.IFn)(Object)SortCombisVar.getRawRoot()).invoke(combis);

        // mapv applies the template to each sorted combination eagerly.
        return ((clojure.lang.IFn)(Object)MapvVar.getRawRoot()).invoke(typeTemplate, sortedCombis);
    }

    public override bool HasArity(int n) {
        if (n != 1) {
            return false;
        }
        return true;
    }
}
namespace a {
    /// <summary>
    /// Binds combis-&gt;combi-types with its single combis arglist.
    /// </summary>
    public static class gd_expr_11 {
        public static void eval() {
            ((clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "combis->combi-types")).bindRoot(new global::CombiTypeMapper());
            ((clojure.lang.Var)(Object)clojure.lang.RT.var("nornerio.gd", "combis->combi-types")).setMeta(((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "arglists"), clojure.lang.PersistentList.create((System.Collections.IList)(Object)new object[] { (clojure.lang.APersistentVector)(Object)clojure.lang.RT.vector(new object[] { clojure.lang.Symbol.intern(null, "combis") }) }), clojure.lang.Keyword.intern(null, "doc"), "从一组牌组合对象转换牌型列表", clojure.lang.Keyword.intern(null, "source-span"), ((clojure.lang.APersistentMap)(Object)clojure.lang.RT.mapUniqueKeys(new object[] { clojure.lang.Keyword.intern(null, "start-line"), 211, clojure.lang.Keyword.intern(null, "start-column"), 2, clojure.lang.Keyword.intern(null, "end-line"), 220, clojure.lang.Keyword.intern(null, "end-column"), 67 })), clojure.lang.Keyword.intern(null, "column"), 2, clojure.lang.Keyword.intern(null, "line"), 211, clojure.lang.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc" })));
        }
    }
}
