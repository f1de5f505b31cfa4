/*
 * Sets up the Game protocol's Clojure namespace on the CLR through three exprs that Initialize
 * runs in order. The first makes the namespace current and refers clojure.core into it. The second
 * binds one function object per protocol fn. The third creates the setup-game multimethod. Each
 * protocol fn object casts its first argument to the Game interface through GameProtocol.Of and
 * calls the matching method, so a value that does not implement Game fails with the message
 * Clojure gives for a missing protocol implementation. setup-game picks its method by the :type
 * that SetupGameTypeLookup reads from the properties.
 */
using System;
using clojure.lang;

/// <summary>
/// Namespace norsavel.game-protocols.game: the protocol Game that every rules engine implements
/// (its interface is norsavel.game_protocols.game.Game) and the multimethod setup-game.
/// </summary>
public static class GameProtocolsInitializer {
    /// <summary>
    /// Running this again rebinds every protocol var to a fresh fn object. An existing setup-game
    /// MultiFn and the methods already added to it are kept.
    /// </summary>
    public static void Initialize() {
        global::a.game_protocols.game_expr_0.eval();
        global::a.game_protocols.game_expr_1.eval();
        global::a.game_protocols.game_expr_2.eval();
    }
}
/// <summary>
/// Dispatch of the protocol fns: a game must implement the interface Game.
/// </summary>
public static class GameProtocol {
    /// <summary>
    /// Returns g cast to Game. A null g or an object that does not implement the interface throws
    /// ArgumentException naming the method and the class, or nil for null. For example, Of("x",
    /// "-end?") reports class System.String.
    /// </summary>
    public static norsavel.game_protocols.game.Game Of(object g, string method) =>
        g as norsavel.game_protocols.game.Game ?? throw new ArgumentException("No implementation of method: :" + method
            + " of protocol: #'norsavel.game-protocols.game/Game found for class: " + (g == null ? "nil" : g.GetType().FullName));
}
/// <summary>
/// Dispatch fn of setup-game: the :type of the properties, given as a map or as keyword arguments.
/// A missing :type gives nil, which MultiFn routes to :default (require :game-ns, then dispatch again).
/// </summary>
public class SetupGameTypeLookup : AFunction {
    /// <summary>
    /// Invoking a Keyword as an IFn looks the keyword up in its argument. The result is null when
    /// the key is absent or when the argument is not a map.
    /// </summary>
    internal static Keyword TypeKeyword = Keyword.intern(null, "type");
    /// <summary>
    /// Resolved once, when the class is initialised. Its root is read again on each call, so a
    /// rebinding of seq? is seen.
    /// </summary>
    internal static Var SeqPredicateVar = RT.var("clojure.core", "seq?");

    public override object invoke(object properties) {
        // Keyword arguments arrive as a seq and are folded into a map, so (:type t :players 4)
        // becomes {:type t :players 4}. A map, or any value that is not a seq, is looked up as it
        // is.
        object map = RT.booleanCast(((IFn) SeqPredicateVar.getRawRoot()).invoke(properties)) ? PersistentHashMap.create((ISeq) properties) : properties;
        return ((IFn) TypeKeyword).invoke(map);
    }

    /// <summary>
    /// Only the one-argument invoke is overridden, so calls with other argument counts reach
    /// AFunction's defaults and fail with an arity error.
    /// </summary>
    public override bool HasArity(int n) => n == 1;
}
/// <summary>
/// Each Fn class below is the root of one protocol var. It passes every argument after the game to
/// the same-named Game method. HasArity answers true only for the argument counts its invoke
/// overrides take, the game included.
/// </summary>
public class GameAdvanceFn : AFunction {
    /// <summary>
    /// Returns whatever the game's _advance returns. For BTGame that is a new record built from the
    /// advanced state, not a change to g.
    /// </summary>
    public override object invoke(object g, object move) => GameProtocol.Of(g, "-advance")._advance(move);
    public override bool HasArity(int n) => n == 2;
}
public class GameCardsFn : AFunction {
    public override object invoke(object g, object pos) => GameProtocol.Of(g, "-cards")._cards(pos);
    public override bool HasArity(int n) => n == 2;
}
public class GameCombiTypeFn : AFunction {
    public override object invoke(object g, object cards) => GameProtocol.Of(g, "-combi-type")._combi_type(cards);
    public override bool HasArity(int n) => n == 2;
}
public class GameEndQFn : AFunction {
    /// <summary>
    /// Clojure munges ? to _QMARK_ and - to _, so -end? calls _end_QMARK_. The string given to Of
    /// keeps the Clojure spelling, because it only appears in the error message.
    /// </summary>
    public override object invoke(object g) => GameProtocol.Of(g, "-end?")._end_QMARK_();
    public override bool HasArity(int n) => n == 1;
}
public class GameHandOfFn : AFunction {
    public override object invoke(object g, object pos) => GameProtocol.Of(g, "-hand-of")._hand_of(pos);
    public override bool HasArity(int n) => n == 2;
}
public class GameHideOthersHandCardsFn : AFunction {
    public override object invoke(object g, object pos) => GameProtocol.Of(g, "-hide-others-hand-cards")._hide_others_hand_cards(pos);
    public override bool HasArity(int n) => n == 2;
}
public class GameHideShouldNotKnowFn : AFunction {
    /// <summary>
    /// The only four-argument protocol fn. pos, kind and target are passed through unchecked, and
    /// BTGame answers it with NotImplementedException.
    /// </summary>
    public override object invoke(object g, object pos, object kind, object target) => GameProtocol.Of(g, "-hide-should-not-know")._hide_should_not_know(pos, kind, target);
    public override bool HasArity(int n) => n == 4;
}
public class GameInstantiateMovesFn : AFunction {
    public override object invoke(object g, object pos, object plays) => GameProtocol.Of(g, "-instantiate-moves")._instantiate_moves(pos, plays);
    public override bool HasArity(int n) => n == 3;
}
public class GameMovesFromFn : AFunction {
    public override object invoke(object g, object plays) => GameProtocol.Of(g, "-moves-from")._moves_from(plays);
    public override bool HasArity(int n) => n == 2;
}
public class GameNextActFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-next-act")._next_act();
    public override bool HasArity(int n) => n == 1;
}
public class GameNextActsFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-next-acts")._next_acts();
    public override bool HasArity(int n) => n == 1;
}
public class GameNextPosFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-next-pos")._next_pos();
    public override bool HasArity(int n) => n == 1;
}
public class GameOnTableFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-on-table")._on_table();
    public override bool HasArity(int n) => n == 1;
}
public class GameOnTurnFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-on-turn")._on_turn();
    public override bool HasArity(int n) => n == 1;
}
public class GameOnTurnMovesFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-on-turn-moves")._on_turn_moves();
    public override bool HasArity(int n) => n == 1;
}
public class GameOrderByStrengthFn : AFunction {
    public override object invoke(object g, object cards) => GameProtocol.Of(g, "-order-by-strength")._order_by_strength(cards);
    public override bool HasArity(int n) => n == 2;
}
public class GamePlayerCountFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-player-count")._player_count();
    public override bool HasArity(int n) => n == 1;
}
public class GamePlaysFromFn : AFunction {
    public override object invoke(object g, object moves) => GameProtocol.Of(g, "-plays-from")._plays_from(moves);
    public override bool HasArity(int n) => n == 2;
}
public class GamePossibleMovesFn : AFunction {
    public override object invoke(object g, object pos) => GameProtocol.Of(g, "-possible-moves")._possible_moves(pos);
    public override bool HasArity(int n) => n == 2;
}
public class GamePossiblePlaysFn : AFunction {
    public override object invoke(object g, object pos) => GameProtocol.Of(g, "-possible-plays")._possible_plays(pos);
    public override bool HasArity(int n) => n == 2;
}
public class GamePropertiesFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-properties")._properties();
    public override bool HasArity(int n) => n == 1;
}
public class GameRobotMoveFn : AFunction {
    public override object invoke(object g, object pos, object moves) => GameProtocol.Of(g, "-robot-move")._robot_move(pos, moves);
    public override bool HasArity(int n) => n == 3;
}
public class GameRobotPlayFn : AFunction {
    public override object invoke(object g, object pos, object plays) => GameProtocol.Of(g, "-robot-play")._robot_play(pos, plays);
    public override bool HasArity(int n) => n == 3;
}
public class GameScoreFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-score")._score();
    public override bool HasArity(int n) => n == 1;
}
public class GameSubGameEndQFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-sub-game-end?")._sub_game_end_QMARK_();
    public override bool HasArity(int n) => n == 1;
}
public class GameSummaryFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-summary")._summary();
    public override bool HasArity(int n) => n == 1;
}
public class GameWinnerFn : AFunction {
    public override object invoke(object g) => GameProtocol.Of(g, "-winner")._winner();
    public override bool HasArity(int n) => n == 1;
}
/// <summary>
/// The only protocol fn with two arities. (-combi-types g cards) and (-combi-types g cards option)
/// go to the two _combi_types overloads, so HasArity accepts 2 or 3.
/// </summary>
public class GameCombiTypesFn : AFunction {
    public override object invoke(object g, object cards) => GameProtocol.Of(g, "-combi-types")._combi_types(cards);
    public override object invoke(object g, object cards, object option) => GameProtocol.Of(g, "-combi-types")._combi_types(cards, option);
    public override bool HasArity(int n) => n == 2 || n == 3;
}

namespace a.game_protocols {
    /// <summary>
    /// Switches the current namespace and refers clojure.core. RT.var in the later exprs names the
    /// namespace outright and creates it when absent, so their bindings do not depend on which
    /// namespace is current.
    /// </summary>
    public static class game_expr_0 {
        public static void eval() {
            ((IFn) RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.game-protocols.game"));
            ((IFn) RT.var("clojure.core", "refer").getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
        }
    }
    /// <summary>
    /// (defprotocol Game ...): binds each protocol fn.
    /// </summary>
    public static class game_expr_1 {
        /// <summary>
        /// bindRoot replaces each var's root. Callers that read the root at call time pick up the
        /// new object, while a caller that captured an old fn object keeps it.
        /// </summary>
        public static void eval() {
            RT.var("norsavel.game-protocols.game", "-advance").bindRoot(new GameAdvanceFn());
            RT.var("norsavel.game-protocols.game", "-cards").bindRoot(new GameCardsFn());
            RT.var("norsavel.game-protocols.game", "-combi-type").bindRoot(new GameCombiTypeFn());
            RT.var("norsavel.game-protocols.game", "-combi-types").bindRoot(new GameCombiTypesFn());
            RT.var("norsavel.game-protocols.game", "-end?").bindRoot(new GameEndQFn());
            RT.var("norsavel.game-protocols.game", "-hand-of").bindRoot(new GameHandOfFn());
            RT.var("norsavel.game-protocols.game", "-hide-others-hand-cards").bindRoot(new GameHideOthersHandCardsFn());
            RT.var("norsavel.game-protocols.game", "-hide-should-not-know").bindRoot(new GameHideShouldNotKnowFn());
            RT.var("norsavel.game-protocols.game", "-instantiate-moves").bindRoot(new GameInstantiateMovesFn());
            RT.var("norsavel.game-protocols.game", "-moves-from").bindRoot(new GameMovesFromFn());
            RT.var("norsavel.game-protocols.game", "-next-act").bindRoot(new GameNextActFn());
            RT.var("norsavel.game-protocols.game", "-next-acts").bindRoot(new GameNextActsFn());
            RT.var("norsavel.game-protocols.game", "-next-pos").bindRoot(new GameNextPosFn());
            RT.var("norsavel.game-protocols.game", "-on-table").bindRoot(new GameOnTableFn());
            RT.var("norsavel.game-protocols.game", "-on-turn").bindRoot(new GameOnTurnFn());
            RT.var("norsavel.game-protocols.game", "-on-turn-moves").bindRoot(new GameOnTurnMovesFn());
            RT.var("norsavel.game-protocols.game", "-order-by-strength").bindRoot(new GameOrderByStrengthFn());
            RT.var("norsavel.game-protocols.game", "-player-count").bindRoot(new GamePlayerCountFn());
            RT.var("norsavel.game-protocols.game", "-plays-from").bindRoot(new GamePlaysFromFn());
            RT.var("norsavel.game-protocols.game", "-possible-moves").bindRoot(new GamePossibleMovesFn());
            RT.var("norsavel.game-protocols.game", "-possible-plays").bindRoot(new GamePossiblePlaysFn());
            RT.var("norsavel.game-protocols.game", "-properties").bindRoot(new GamePropertiesFn());
            RT.var("norsavel.game-protocols.game", "-robot-move").bindRoot(new GameRobotMoveFn());
            RT.var("norsavel.game-protocols.game", "-robot-play").bindRoot(new GameRobotPlayFn());
            RT.var("norsavel.game-protocols.game", "-score").bindRoot(new GameScoreFn());
            RT.var("norsavel.game-protocols.game", "-sub-game-end?").bindRoot(new GameSubGameEndQFn());
            RT.var("norsavel.game-protocols.game", "-summary").bindRoot(new GameSummaryFn());
            RT.var("norsavel.game-protocols.game", "-winner").bindRoot(new GameWinnerFn());
        }
    }
    /// <summary>
    /// (defmulti setup-game ...), kept when it exists already so the methods added to it stay.
    /// </summary>
    public static class game_expr_2 {
        public static void eval() {
            // RT.var interns the var when absent, so hasRoot tells a fresh var from one that an
            // earlier run bound.
            Var setupGame = RT.var("norsavel.game-protocols.game", "setup-game");
            // The doc metadata is replaced on every run, even when the existing MultiFn is kept.
            setupGame.setMeta((IPersistentMap) RT.mapUniqueKeys(Keyword.intern(null, "doc"), "Setup a game given its properties; dispatches on :type."));
            // Any root that is not a MultiFn, such as a plain fn bound earlier, is overwritten by
            // a new MultiFn with no methods.
            if (!(setupGame.hasRoot() && setupGame.deref() is MultiFn)) {
                // :default is the fallback dispatch value, and the global hierarchy is used to
                // match dispatch values with isa?, as defmulti does unless told otherwise.
                setupGame.bindRoot(new MultiFn("setup-game", new SetupGameTypeLookup(), Keyword.intern(null, "default"), (IRef) RT.var("clojure.core", "global-hierarchy")));
            }
        }
    }
}
