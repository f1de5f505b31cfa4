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
        _ => Game(Fn, state, arg),
    };

    public override bool HasArity(int arity) => arity == 1 || arity == 2;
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
                },
            }).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = s("nornerio.integrated-client.design") });
        }
    }

    /// <summary>
    /// (def game-fns {...}): the :design/* fns of the shown game's protocol, the games the new
    /// room shows, the game the user is in, and the failure readers of syncs.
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
}
