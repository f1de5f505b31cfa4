using clojure.lang;

/// <summary>
/// nornerio.integrated-client.design: the design system maps the client system joins (the game
/// flow, the seats) and the :design/* game fns they read, each from the game protocol of the
/// game being shown: a Big Two or a Guandan game, as a state of it.
/// </summary>
public static class DesignBootstrap
{
    public static void Initialize()
    {
        a.integrated_client.design_expr_3.eval();
        a.integrated_client.design_expr_4.eval();
        a.integrated_client.design_expr_5.eval();
        a.integrated_client.design_expr_6.eval();
    }
}

/// <summary>
/// A design fn over a game state: the protocol fn Fn applied to the state (and the further
/// arguments), Guandan states taking the other form where the two games' protocols differ.
/// </summary>
public class DesignGameFn : AFunction
{
    internal static readonly Keyword TypeKey = Keyword.intern(null, "type");
    internal static readonly Keyword GdType = Keyword.intern(null, "gd");
    internal string Fn;

    static object Game(string fn, params object[] args) => RT.var("norsavel.game-protocols.game", fn).applyTo(RT.seq(args));

    static bool IsGd(object state) => RT.get(Game("-properties", state), TypeKey) == (object)GdType;

    public override object invoke(object state) => Fn switch
    {
        "next-positions" => IsGd(state) ? RT.vector(RT.seqToArray(RT.keys(Game("-next-acts", state)))) : RT.vector(Game("-next-pos", state)),
        "sub-game-winners" => RT.get(Game("-winner", state), Keyword.intern(null, "final")),
        "sub-game-summary" => RT.var("clojure.core", "last").invoke(RT.var("clojure.core", "get-in").invoke(Game("-summary", state), RT.vector(Keyword.intern(null, "rounds"), Keyword.intern(null, "records")))),
        _ => Game(Fn, state),
    };

    public override object invoke(object state, object arg) => Fn switch
    {
        "hand-cards" => Game("-cards", state, IsGd(state) ? RT.mapUniqueKeys(TypeKey, Keyword.intern(null, "hand"), Keyword.intern(null, "pos"), arg) : arg),
        "possible-moves" => IsGd(state) ? Game("-possible-moves", state, arg) : BigTwoMoves.Plays(state, RT.var("clojure.core", "map").invoke(CardsKey, Game("-possible-moves", state, arg)), arg),
        "moves-from" => IsGd(state) ? Game("-moves-from", state, arg) : BigTwoMoves.MovesFrom(state, arg),
        "card-combis" => CardCombis(state, arg),
        "card-combi-types" => CombiTypes(CardCombis(state, arg)),
        _ => Game(Fn, state, arg),
    };

    /// <summary>
    /// (f-instantiate-moves state moves cards): the moves among moves that the cards make, with the
    /// cards; a Guandan move keeps the seat of the moves it came from.
    /// </summary>
    public override object invoke(object state, object moves, object cards)
    {
        if (!IsGd(state)) return BigTwoMoves.Instantiate(moves, cards);
        object pos = RT.get(RT.first(moves), PosKey);
        object made = Game("-instantiate-moves", state, RT.var("clojure.core", "vec").invoke(moves), RT.var("clojure.core", "vec").invoke(cards));
        return pos == null ? made : RT.var("clojure.core", "mapv").invoke(new AssocPos { Pos = pos }, made);
    }

    internal static readonly Keyword CardsKey = Keyword.intern(null, "cards");
    internal static readonly Keyword PosKey = Keyword.intern(null, "pos");
    internal static readonly Keyword CombiTypeKey = Keyword.intern(null, "combi-type");
    internal static readonly Keyword Unplayable = Keyword.intern(null, "unplayable");

    /// <summary>The combinations the cards make, each {:combi-type t} (Big Two's with :cards-count); [nil] for none of Big Two.</summary>
    static object CardCombis(object state, object cards) => IsGd(state)
        ? RT.var("clojure.core", "mapv").invoke(CombiTypeKey, Game("-combi-types", state, RT.var("clojure.core", "vec").invoke(cards)))
        : RT.vector(BigTwoMoves.CombiType(state, cards));

    /// <summary>The combination type of each combination, or [:unplayable] when the cards make none.</summary>
    static object CombiTypes(object combis)
    {
        object types = RT.var("clojure.core", "vec").invoke(RT.var("clojure.core", "keep").invoke(CombiTypeKey, combis));
        return RT.count(types) == 0 ? RT.vector(Unplayable) : types;
    }

    public override bool HasArity(int arity) => arity >= 1 && arity <= 3;
}

/// <summary>(fn [m] (if (:pos m) m (assoc m :pos pos)))</summary>
public class AssocPos : AFunction
{
    internal object Pos;

    public override object invoke(object move) => RT.get(move, DesignGameFn.PosKey) == null ? RT.assoc(move, DesignGameFn.PosKey, Pos) : move;

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// The Big Two side of the design fns: its moves are plays of cards ({:pos :cards}), which the room
/// reads as Guandan's form, {:act :play :combi-type {:combi-type t} :cards [...]}, a pass being
/// {:combi-type :pass} with no cards.
/// </summary>
static class BigTwoMoves
{
    static readonly Keyword ActKey = Keyword.intern(null, "act");
    static readonly Keyword PlayAct = Keyword.intern(null, "play");
    static readonly Keyword PassType = Keyword.intern(null, "pass");
    static readonly Keyword CardsCountKey = Keyword.intern(null, "cards-count");
    static readonly Keyword StateKey = Keyword.intern(null, "state");

    static object Call(string ns, string fn, params object[] args) => RT.var(ns, fn).applyTo(RT.seq(args));

    /// <summary>{:combi-type t :cards-count n} of the cards, :pass for none; nil when they make no combination.</summary>
    internal static object CombiType(object game, object cards)
    {
        if (RT.count(cards) == 0) return RT.mapUniqueKeys(DesignGameFn.CombiTypeKey, PassType);
        object type = Call("norsavel.game-protocols.game", "-combi-type", game, Call("clojure.core", "vec", cards));
        return type == null ? null : RT.mapUniqueKeys(DesignGameFn.CombiTypeKey, type, CardsCountKey, (long)RT.count(cards));
    }

    static object Move(object game, object cards, object pos)
    {
        object move = RT.mapUniqueKeys(ActKey, PlayAct, DesignGameFn.CardsKey, Call("clojure.core", "vec", cards), DesignGameFn.CombiTypeKey, CombiType(game, cards));
        return pos == null ? move : RT.assoc(move, DesignGameFn.PosKey, pos);
    }

    /// <summary>The moves of the plays, of the seat pos (none for moves of no seat).</summary>
    internal static object Plays(object game, object plays, object pos)
    {
        IPersistentVector moves = PersistentVector.EMPTY;
        for (ISeq s = RT.seq(plays); s != null; s = s.next()) moves = moves.cons(Move(game, s.first(), pos));
        return moves;
    }

    /// <summary>Every play the cards make, as if the table were empty, from the weakest.</summary>
    internal static object MovesFrom(object game, object cards)
    {
        object state = RT.get(game, StateKey);
        object hand = Call("norsavel.big-two.state", "-hand-of", state, 0L);
        hand = RT.assoc(hand, DesignGameFn.CardsKey, Call("clojure.core", "vec", cards));
        object combis = Call("norsavel.big-two.combination", "possible-plays", hand, RT.assoc(hand, DesignGameFn.CardsKey, PersistentVector.EMPTY));
        return Plays(game, Call("clojure.core", "map", DesignGameFn.CardsKey, combis), null);
    }

    /// <summary>The moves whose cards are the cards, in any order.</summary>
    internal static object Instantiate(object moves, object cards)
    {
        object wanted = Call("clojure.core", "set", cards);
        IPersistentVector made = PersistentVector.EMPTY;
        for (ISeq s = RT.seq(moves); s != null; s = s.next())
            if (RT.count(RT.get(s.first(), DesignGameFn.CardsKey)) == RT.count(cards) && Util.equiv(wanted, Call("clojure.core", "set", RT.get(s.first(), DesignGameFn.CardsKey))))
                made = made.cons(s.first());
        return made;
    }
}

/// <summary>(fnk [db-kv] (db-kv Key)): a db entry read as a context entry.</summary>
public class DbEntryOf : AFunction
{
    internal Keyword Key;

    public override object invoke(object ctx, object k) => ((IFn)RT.get(ctx, Keyword.intern(null, "db-kv"))).invoke(Key);

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>(fn [_ _] {:db-tx [[:db/assoc Key Value]]}): an opener that only writes the db.</summary>
public class OpenDbAssoc : AFunction
{
    internal Keyword Key;
    internal object Value;

    public override object invoke(object ctx, object e) =>
        RT.mapUniqueKeys(Keyword.intern(null, "db-tx"), RT.vector(RT.vector(Keyword.intern("db", "assoc"), Key, Value)));

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>(fnk [db-kv] (first (db-kv :in-games))): the game the user is in, of those the server named.</summary>
public class InGameIdOf : AFunction
{
    public override object invoke(object ctx, object k) => RT.first(((IFn)RT.get(ctx, Keyword.intern(null, "db-kv"))).invoke(Keyword.intern(null, "in-games")));

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>(fnk [in-game-id f-game-by-id f-game-type] (f-game-type (f-game-by-id in-game-id))).</summary>
public class InGameTypeOf : AFunction
{
    public override object invoke(object ctx, object k) =>
        ((IFn)RT.get(ctx, Keyword.intern("card-game", "f-game-type"))).invoke(
            ((IFn)RT.get(ctx, Keyword.intern("card-game", "f-game-by-id"))).invoke(RT.get(ctx, Keyword.intern("design", "in-game-id"))));

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// :design/f-sync-event->network-error, the reason of a failed sync that the network gave (the
/// transport's reasons), and :design/f-sync-event->user-msg, the server's message of any other
/// failure, else its reason.
/// </summary>
public class SyncEventFailure : AFunction
{
    static readonly IPersistentSet NetworkReasons = (IPersistentSet)RT.set(Keyword.intern(null, "aborted"), Keyword.intern(null, "connection-timeout"),
        Keyword.intern(null, "request-timeout"), Keyword.intern(null, "network-exception"));
    internal bool NetworkError;

    public override object invoke(object syncEvent)
    {
        object data = RT.get(syncEvent, Keyword.intern(null, "sync-data"));
        object reason = RT.get(data, Keyword.intern(null, "reason"));
        if (NetworkError)
            return NetworkReasons.contains(reason) ? reason : null;
        return RT.get(data, Keyword.intern(null, "message")) ?? (reason is Keyword k ? k.Name : null);
    }

    public override bool HasArity(int arity) => arity == 1;
}

namespace a.integrated_client
{
    public static class design_expr_3
    {
        public static void eval()
        {
            Symbol s(string name) => Symbol.intern(null, name);
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(s("nornerio.integrated-client.design"));
            ((IFn)new GdNamespaceLoader
            {
                Requires = new object[]
                {
                    RT.vector(s("nornerio.integrated-client.design.game.game-flow"), Keyword.intern(null, "as"), s("flow")),
                    RT.vector(s("nornerio.integrated-client.design.game.position"), Keyword.intern(null, "as"), s("position")),
                    RT.vector(s("norsavel.game-protocols.game"), Keyword.intern(null, "as"), s("game")),
                    RT.vector(s("nornerio.integrated-client.design.game.entrance"), Keyword.intern(null, "as"), s("entrance")),
                    RT.vector(s("nornerio.hyperlink"), Keyword.intern(null, "refer"), RT.vector(s("open-hyperlink"))),
                },
            }).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = s("nornerio.integrated-client.design") });
        }
    }

    /// <summary>
    /// (def game-fns {...}): the :design/* fns of the shown game's protocol, the games the new
    /// room shows, the game the user is in, the failure readers of syncs, and the clicks of the
    /// balance panel that decide what follows the end of the show.
    /// </summary>
    public static class design_expr_4
    {
        public static void eval()
        {
            Keyword d(string name) => Keyword.intern("design", name);
            object fw(IFn f) => ((IFn)RT.var("robertluo.fun-map.wrapper", "fun-wrapper").getRawRoot()).invoke(f);
            RT.var("nornerio.integrated-client.design", "game-fns").bindRoot(RT.mapUniqueKeys(
                d("f-advance-game"), new DesignGameFn { Fn = "-advance" },
                d("f-next-positions"), new DesignGameFn { Fn = "next-positions" },
                d("f-on-turn-moves"), new DesignGameFn { Fn = "-on-turn-moves" },
                d("f-sub-game-end?"), new DesignGameFn { Fn = "-sub-game-end?" },
                d("f-game-end?"), new DesignGameFn { Fn = "-end?" },
                d("f-sub-game-summary"), new DesignGameFn { Fn = "sub-game-summary" },
                d("f-sub-game-score"), new DesignGameFn { Fn = "-score" },
                d("f-sub-game-winners"), new DesignGameFn { Fn = "sub-game-winners" },
                d("f-hand-cards"), new DesignGameFn { Fn = "hand-cards" },
                d("f-possible-moves"), new DesignGameFn { Fn = "possible-moves" },
                d("f-moves-from"), new DesignGameFn { Fn = "moves-from" },
                d("f-instantiate-moves"), new DesignGameFn { Fn = "instantiate-moves" },
                d("f-card-combis"), new DesignGameFn { Fn = "card-combis" },
                d("f-card-combi-types"), new DesignGameFn { Fn = "card-combi-types" },
                Keyword.intern(null, "exit-game-clicked"), fw(new DbEntryOf { Key = Keyword.intern(null, "exit-game-clicked") }),
                Keyword.intern(null, "fast-next-game-clicked"), fw(new DbEntryOf { Key = Keyword.intern(null, "fast-next-game-clicked") }),
                d("new-games"), RT.set(Keyword.intern(null, "big-two"), Keyword.intern(null, "gd")),
                d("in-game-id"), fw(new InGameIdOf()),
                d("in-game-type"), fw(new InGameTypeOf()),
                d("f-sync-event->network-error"), new SyncEventFailure { NetworkError = true },
                d("f-sync-event->user-msg"), new SyncEventFailure()));
        }
    }

    /// <summary>(def system-maps [flow/system-map position/system-map entrance/system-map game-fns])</summary>
    public static class design_expr_5
    {
        public static void eval() =>
            RT.var("nornerio.integrated-client.design", "system-maps").bindRoot(RT.vector(
                RT.var("nornerio.integrated-client.design.game.game-flow", "system-map").getRawRoot(),
                RT.var("nornerio.integrated-client.design.game.position", "system-map").getRawRoot(),
                RT.var("nornerio.integrated-client.design.game.entrance", "system-map").getRawRoot(),
                RT.var("nornerio.integrated-client.design", "game-fns").getRawRoot()));
    }

    /// <summary>
    /// The openers of the balance panel's exit and fast-next-game clicks: a click is kept until the
    /// end of the show reads it.
    /// </summary>
    public static class design_expr_6
    {
        public static void eval()
        {
            var open = (MultiFn)RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot();
            Keyword t(string name) => Keyword.intern("hyperlink.type", name);
            open.addMethod(t("exit-game"), new OpenDbAssoc { Key = Keyword.intern(null, "exit-game-clicked"), Value = true });
            open.addMethod(t("fast-next-game"), new OpenDbAssoc { Key = Keyword.intern(null, "fast-next-game-clicked"), Value = true });
        }
    }
}
