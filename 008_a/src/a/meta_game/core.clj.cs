/*
 * Registers three setup strategies on the Clojure multimethod
 * norsavel.meta-game.core/mk-setup-next, under the keys :winner-first, :sub-game-suggest and
 * :default. Each strategy is a "Source" function that builds and returns a fresh setup function
 * carrying source-location metadata. That setup function later takes the finished player program,
 * reads its properties through the game protocol, may rewrite one entry under :rules, and passes
 * the result to setup-game. The Register methods need the multimethod var to be loaded already,
 * and they resolve the vars in the static constructors when the classes are first used.
 */
using Clojure = clojure.lang;

using Magic;

/// <summary>
/// Setup function for :winner-first: it starts the next game from the first element of the previous
/// winner's :final value.
/// </summary>
public class StartPosSetup : Clojure.AFunction {
    internal static Clojure.Keyword FinalKey;
    internal static Clojure.Keyword RulesKey;
    internal static Clojure.Keyword StartPosKey;
    internal static Clojure.Var PropertiesVar;
    internal static Clojure.Var WinnerVar;
    internal static Clojure.Var AssocInVar;
    internal static Clojure.Var FirstVar;
    internal static Clojure.Var SetupGameVar;
    /// <summary>
    /// Keywords are interned, so each field holds the same instance used everywhere else, and
    /// keyword lookups in maps match. Vars are resolved once here, but their values are read on
    /// each call.
    /// </summary>
    static StartPosSetup() {
        FinalKey = Clojure.Keyword.intern(null, "final");
        RulesKey = Clojure.Keyword.intern(null, "rules");
        StartPosKey = Clojure.Keyword.intern(null, "start-pos");
        PropertiesVar = Clojure.RT.var("norsavel.game-protocols.game", "-properties");
        WinnerVar = Clojure.RT.var("norsavel.game-protocols.game", "-winner");
        AssocInVar = Clojure.RT.var("clojure.core", "assoc-in");
        FirstVar = Clojure.RT.var("clojure.core", "first");
        SetupGameVar = Clojure.RT.var("norsavel.game-protocols.game", "setup-game");
    }

    /// <summary>
    /// Reads the root binding of each var on every call, ignoring any dynamic binding. Trace: if
    /// -winner returns {:final [p q]}, then first gives p, and the result is (setup-game (assoc-in
    /// props [:rules :start-pos] p)). If the winner has no :final, first of nil is nil, so
    /// :start-pos is set to nil instead of being left out. assoc-in creates :rules if it is absent.
    /// </summary>
    public override object invoke(object player_prog) {
        return ((Clojure.IFn)SetupGameVar.getRawRoot()).invoke(((Clojure.IFn)AssocInVar.getRawRoot()).invoke(((Clojure.IFn)PropertiesVar.getRawRoot()).invoke(player_prog),
          ((Clojure.APersistentVector)(Clojure.RT.vector(RulesKey, StartPosKey))), ((Clojure.IFn)FirstVar.getRawRoot()).invoke(((Clojure.IFn)FinalKey).invoke(((Clojure.IFn)WinnerVar.getRawRoot()).invoke(player_prog)))));
    }

    /// <summary>
    /// Only one argument is accepted; any other count reports false.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Method registered for :winner-first; calling it yields a new StartPosSetup instead of setting
/// anything up directly.
/// </summary>
public class WinnerFirstSetupSource : Clojure.AFunction, Function<Clojure.IObj, object> {
    internal static Clojure.Keyword StartLineKey;
    internal static Clojure.Keyword SourceSpanKey;
    internal static Clojure.Keyword EndColumnKey;
    internal static Clojure.Keyword FinalKey;
    internal static Clojure.Keyword RulesKey;
    internal static Clojure.Keyword ColumnKey;
    internal static Clojure.Keyword LineKey;
    internal static Clojure.Keyword EndLineKey;
    internal static Clojure.Keyword StartColumnKey;
    internal static Clojure.Keyword StartPosKey;
    internal static Clojure.Var PropertiesVar;
    internal static Clojure.Var WinnerVar;
    internal static Clojure.Var AssocInVar;
    internal static Clojure.Var FirstVar;
    internal static Clojure.Var SetupGameVar;
    /// <summary>
    /// The line, column and span keywords exist only to build the metadata map attached in
    /// invokeTyped.
    /// </summary>
    static WinnerFirstSetupSource() {
        StartLineKey = Clojure.Keyword.intern(null, "start-line");
        SourceSpanKey = Clojure.Keyword.intern(null, "source-span");
        EndColumnKey = Clojure.Keyword.intern(null, "end-column");
        FinalKey = Clojure.Keyword.intern(null, "final");
        RulesKey = Clojure.Keyword.intern(null, "rules");
        ColumnKey = Clojure.Keyword.intern(null, "column");
        LineKey = Clojure.Keyword.intern(null, "line");
        EndLineKey = Clojure.Keyword.intern(null, "end-line");
        StartColumnKey = Clojure.Keyword.intern(null, "start-column");
        StartPosKey = Clojure.Keyword.intern(null, "start-pos");
        PropertiesVar = Clojure.RT.var("norsavel.game-protocols.game", "-properties");
        WinnerVar = Clojure.RT.var("norsavel.game-protocols.game", "-winner");
        AssocInVar = Clojure.RT.var("clojure.core", "assoc-in");
        FirstVar = Clojure.RT.var("clojure.core", "first");
        SetupGameVar = Clojure.RT.var("norsavel.game-protocols.game", "setup-game");
    }

    /// <summary>
    /// Every call makes a new StartPosSetup and attaches a fixed map of :line, :column and a nested
    /// :source-span map. withMeta returns a copy carrying that metadata, which is why the result is
    /// cast to IObj.
    /// </summary>
    public Clojure.IObj invokeTyped(object player_prog) {
        return ((Clojure.IObj)(new StartPosSetup()).withMeta((Clojure.APersistentMap)(Clojure.RT.mapUniqueKeys(LineKey, 70, ColumnKey, 4, SourceSpanKey, (Clojure.APersistentMap)(Clojure.RT.mapUniqueKeys(StartLineKey, 70, StartColumnKey, 4, EndLineKey, 73, EndColumnKey, 26))))));
    }

    /// <summary>
    /// The untyped IFn entry point goes through invokeTyped, so both paths return the same kind of
    /// object.
    /// </summary>
    public override object invoke(object player_prog) {
        return invokeTyped(player_prog);
    }

    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }
        return true;
    }
}

namespace a.meta_game {

public static class core_expr_7 {
    /// <summary>
    /// The cast fails if the var's root is not a MultiFn, for example when the multimethod's
    /// namespace has not been loaded. addMethod replaces any method already registered for
    /// :winner-first.
    /// </summary>
    public static void Register() {
        ((Clojure.MultiFn)Clojure.RT.var("norsavel.meta-game.core", "mk-setup-next").getRawRoot()).addMethod((object)((Clojure.Keyword)Clojure.Keyword.intern(null, "winner-first")), ((Clojure.IFn)(new WinnerFirstSetupSource())));
    }
}
}

/// <summary>
/// Setup function for :sub-game-suggest: it carries the progress suggested by the last recorded
/// round into the next game's rules.
/// </summary>
public class ProgressUpgradeSetup : Clojure.AFunction {
    internal static Clojure.Keyword RulesKey;
    internal static Clojure.Keyword RecordsKey;
    internal static Clojure.Keyword UpgradeKey;
    internal static Clojure.Keyword ProgressKey;
    internal static Clojure.Keyword RoundsKey;
    internal static Clojure.Keyword NextProgressKey;
    internal static Clojure.Var PropertiesVar;
    internal static Clojure.Var AssocInVar;
    internal static Clojure.Var LastVar;
    internal static Clojure.Var SetupGameVar;
    internal static Clojure.Var SummaryVar;
    static ProgressUpgradeSetup() {
        RulesKey = Clojure.Keyword.intern(null, "rules");
        RecordsKey = Clojure.Keyword.intern(null, "records");
        UpgradeKey = Clojure.Keyword.intern(null, "upgrade");
        ProgressKey = Clojure.Keyword.intern(null, "progress");
        RoundsKey = Clojure.Keyword.intern(null, "rounds");
        NextProgressKey = Clojure.Keyword.intern(null, "next-progress");
        PropertiesVar = Clojure.RT.var("norsavel.game-protocols.game", "-properties");
        AssocInVar = Clojure.RT.var("clojure.core", "assoc-in");
        LastVar = Clojure.RT.var("clojure.core", "last");
        SetupGameVar = Clojure.RT.var("norsavel.game-protocols.game", "setup-game");
        SummaryVar = Clojure.RT.var("norsavel.game-protocols.game", "-summary");
    }

    /// <summary>
    /// properties is read before the summary, but neither call depends on the other.
    /// </summary>
    public override object invoke(object player_prog) {
        object properties = ((Clojure.IFn)PropertiesVar.getRawRoot()).invoke(player_prog);
        // Trace: (-> (-summary p) :rounds :records last :upgrade :next-progress). If the records
        // are [r1 r2] and r2 is {:upgrade {:next-progress 3}}, then [:rules :progress] becomes 3.
        // An empty or missing :records makes last return nil, and each keyword lookup on nil gives
        // nil, so :progress is set to nil.
        object nextProgress = ((Clojure.IFn)NextProgressKey).invoke(((Clojure.IFn)UpgradeKey).invoke(((Clojure.IFn)LastVar.getRawRoot()).invoke(((Clojure.IFn)RecordsKey).invoke(((Clojure.IFn)RoundsKey).invoke(((Clojure.IFn)SummaryVar.getRawRoot()).invoke(player_prog)))))); return ((Clojure.IFn)SetupGameVar.getRawRoot()).invoke(((Clojure.IFn)AssocInVar.getRawRoot()).invoke(properties,
          ((Clojure.APersistentVector)(Clojure.RT.vector(RulesKey, ProgressKey))), nextProgress));
    }

    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Method registered for :sub-game-suggest; each call returns a new ProgressUpgradeSetup with its
/// own metadata.
/// </summary>
public class ProgressUpgradeSetupSource : Clojure.AFunction, Function<Clojure.IObj, object> {
    internal static Clojure.Keyword StartLineKey;
    internal static Clojure.Keyword SourceSpanKey;
    internal static Clojure.Keyword EndColumnKey;
    internal static Clojure.Keyword RulesKey;
    internal static Clojure.Keyword ColumnKey;
    internal static Clojure.Keyword RecordsKey;
    internal static Clojure.Keyword UpgradeKey;
    internal static Clojure.Keyword LineKey;
    internal static Clojure.Keyword EndLineKey;
    internal static Clojure.Keyword StartColumnKey;
    internal static Clojure.Keyword ProgressKey;
    internal static Clojure.Keyword RoundsKey;
    internal static Clojure.Keyword NextProgressKey;
    internal static Clojure.Var PropertiesVar;
    internal static Clojure.Var AssocInVar;
    internal static Clojure.Var LastVar;
    internal static Clojure.Var SetupGameVar;
    internal static Clojure.Var SummaryVar;
    static ProgressUpgradeSetupSource() {
        StartLineKey = Clojure.Keyword.intern(null, "start-line");
        SourceSpanKey = Clojure.Keyword.intern(null, "source-span");
        EndColumnKey = Clojure.Keyword.intern(null, "end-column");
        RulesKey = Clojure.Keyword.intern(null, "rules");
        ColumnKey = Clojure.Keyword.intern(null, "column");
        RecordsKey = Clojure.Keyword.intern(null, "records");
        UpgradeKey = Clojure.Keyword.intern(null, "upgrade");
        LineKey = Clojure.Keyword.intern(null, "line");
        EndLineKey = Clojure.Keyword.intern(null, "end-line");
        StartColumnKey = Clojure.Keyword.intern(null, "start-column");
        ProgressKey = Clojure.Keyword.intern(null, "progress");
        RoundsKey = Clojure.Keyword.intern(null, "rounds");
        NextProgressKey = Clojure.Keyword.intern(null, "next-progress");
        PropertiesVar = Clojure.RT.var("norsavel.game-protocols.game", "-properties");
        AssocInVar = Clojure.RT.var("clojure.core", "assoc-in");
        LastVar = Clojure.RT.var("clojure.core", "last");
        SetupGameVar = Clojure.RT.var("norsavel.game-protocols.game", "setup-game");
        SummaryVar = Clojure.RT.var("norsavel.game-protocols.game", "-summary");
    }

    /// <summary>
    /// Same pattern as the other Source classes, differing only in the setup class it builds and
    /// the numbers in its metadata map.
    /// </summary>
    public Clojure.IObj invokeTyped(object player_prog) {
        return ((Clojure.IObj)(new ProgressUpgradeSetup()).withMeta((Clojure.APersistentMap)(Clojure.RT.mapUniqueKeys(LineKey, 80, ColumnKey, 4, SourceSpanKey, (Clojure.APersistentMap)(Clojure.RT.mapUniqueKeys(StartLineKey, 80, StartColumnKey, 4, EndLineKey, 84, EndColumnKey, 81))))));
    }

    public override object invoke(object player_prog) {
        return invokeTyped(player_prog);
    }

    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }
        return true;
    }
}

namespace a.meta_game {

public static class core_expr_8 {
    /// <summary>
    /// Registers under :sub-game-suggest, and like the other registrations it needs mk-setup-next
    /// to already hold a MultiFn.
    /// </summary>
    public static void Register() {
        ((Clojure.MultiFn)Clojure.RT.var("norsavel.meta-game.core", "mk-setup-next").getRawRoot()).addMethod((object)((Clojure.Keyword)Clojure.Keyword.intern(null, "sub-game-suggest")), ((Clojure.IFn)(new ProgressUpgradeSetupSource())));
    }
}
}

/// <summary>
/// Fallback setup: it passes the player program's properties to setup-game unchanged, with no
/// rewrite under :rules.
/// </summary>
public class PropertiesSetup : Clojure.AFunction {
    internal static Clojure.Var PropertiesVar;
    internal static Clojure.Var SetupGameVar;
    static PropertiesSetup() {
        PropertiesVar = Clojure.RT.var("norsavel.game-protocols.game", "-properties");
        SetupGameVar = Clojure.RT.var("norsavel.game-protocols.game", "setup-game");
    }

    /// <summary>
    /// Unlike the other two setups, it makes no assoc-in, so whatever :rules the properties already
    /// hold is used as is.
    /// </summary>
    public override object invoke(object player_prog) {
        return ((Clojure.IFn)SetupGameVar.getRawRoot()).invoke(((Clojure.IFn)PropertiesVar.getRawRoot()).invoke(player_prog));
    }

    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Source for the fallback setup; it follows the same metadata pattern as the other Source classes.
/// </summary>
public class PropertiesSetupSource : Clojure.AFunction, Function<Clojure.IObj, object> {
    internal static Clojure.Keyword StartLineKey;
    internal static Clojure.Keyword SourceSpanKey;
    internal static Clojure.Keyword EndColumnKey;
    internal static Clojure.Keyword ColumnKey;
    internal static Clojure.Keyword LineKey;
    internal static Clojure.Keyword EndLineKey;
    internal static Clojure.Keyword StartColumnKey;
    internal static Clojure.Var PropertiesVar;
    internal static Clojure.Var SetupGameVar;
    static PropertiesSetupSource() {
        StartLineKey = Clojure.Keyword.intern(null, "start-line");
        SourceSpanKey = Clojure.Keyword.intern(null, "source-span");
        EndColumnKey = Clojure.Keyword.intern(null, "end-column");
        ColumnKey = Clojure.Keyword.intern(null, "column");
        LineKey = Clojure.Keyword.intern(null, "line");
        EndLineKey = Clojure.Keyword.intern(null, "end-line");
        StartColumnKey = Clojure.Keyword.intern(null, "start-column");
        PropertiesVar = Clojure.RT.var("norsavel.game-protocols.game", "-properties");
        SetupGameVar = Clojure.RT.var("norsavel.game-protocols.game", "setup-game");
    }

    public Clojure.IObj invokeTyped(object player_prog) {
        return ((Clojure.IObj)(new PropertiesSetup()).withMeta((Clojure.APersistentMap)(Clojure.RT.mapUniqueKeys(LineKey, 89, ColumnKey, 4, SourceSpanKey, (Clojure.APersistentMap)(Clojure.RT.mapUniqueKeys(StartLineKey, 89, StartColumnKey, 4, EndLineKey, 90, EndColumnKey, 56))))));
    }

    public override object invoke(object player_prog) {
        return invokeTyped(player_prog);
    }

    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }
        return true;
    }
}

namespace a.meta_game {

public static class core_expr_9 {
    /// <summary>
    /// :default is the dispatch value a MultiFn uses when no other method matches, unless the
    /// multimethod was defined with a different default. So any other key given to mk-setup-next
    /// ends up with PropertiesSetupSource.
    /// </summary>
    public static void Register() {
        ((Clojure.MultiFn)Clojure.RT.var("norsavel.meta-game.core", "mk-setup-next").getRawRoot()).addMethod((object)((Clojure.Keyword)Clojure.Keyword.intern(null, "default")), ((Clojure.IFn)(new PropertiesSetupSource())));
    }
}
public static class core_expr_10 {
    /// <summary>
    /// setMeta replaces the var's whole metadata map, so only :declared true and the :file entry
    /// remain. Any metadata the var held before, such as a docstring, is dropped.
    /// </summary>
    public static void Register() {
        ((Clojure.Var)Clojure.RT.var("norsavel.meta-game.core", "normal-advance")).setMeta((Clojure.APersistentMap)(Clojure.RT.mapUniqueKeys(Clojure.Keyword.intern(null, "declared"), true, Clojure.Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/norsavel/meta-game-master/src/norsavel/meta_game/core.cljc")));
    }
}
}
