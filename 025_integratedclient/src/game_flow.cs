/*
 * Defines Clojure function objects that read game-flow values for the integrated client. Each
 * two-argument getter pulls a value out of an inputs map and ignores its second argument. The
 * getters that use :db-kv call the stored value with a key from the game-flow namespace. The
 * showing-game getters apply a function stored under a card-game key to the :design/showing-game
 * entry. Each single-argument extractor turns its input into a map when it is a seq, then returns
 * the values it reads as a vector, and no class keeps state beyond keywords and vars set once in
 * its static constructor.
 */
#pragma warning disable CS1591

/// <summary>
/// Two-argument function that calls the :db-kv value with the showed-game key and :state as a
/// second argument.
/// </summary>
public class ShowedGameStateGetter : clojure.lang.AFunction {
    internal static clojure.lang.Keyword DbKvKey;
    internal static clojure.lang.Keyword StateKey;
    internal static clojure.lang.Keyword ShowedGameKey;

    /// <summary>
    /// Keyword.intern returns the same instance for the same namespace and name, so these keys
    /// match any equal keyword built elsewhere. :db-kv and :state have no namespace, while
    /// showed-game is qualified with the game-flow namespace.
    /// </summary>
    static ShowedGameStateGetter() {
        DbKvKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"db-kv")));
        StateKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"state")));
        ShowedGameKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("nornerio.integrated-client.design.game.game-flow")), @"showed-game")));
    }
    public ShowedGameStateGetter() {
    }
    /// <summary>
    /// The query argument is not used. RT.get gives null when :db-kv is absent, and calling invoke
    /// through that null throws. If the value is a Clojure map, the call is a lookup, and :state is
    /// returned when showed-game is missing.
    /// </summary>
    public override object invoke(object inputs, object query) {
        object dbKv;
        dbKv = clojure.lang.RT.get(inputs, DbKvKey);
        return ((clojure.lang.IFn)(dbKv)).invoke(ShowedGameKey, StateKey);
    }
    /// <summary>
    /// Accepts exactly two arguments, the same count the invoke override takes.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 2) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Single-argument function returning the one-element vector [db-kv] read from its argument, which
/// may be a map or a seq of alternating keys and values.
/// </summary>
public class ExtractDbKv : clojure.lang.AFunction {
    internal static clojure.lang.Keyword DbKvKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;

    /// <summary>
    /// seq and seq? are looked up as clojure.core vars, and getRawRoot reads their root value on
    /// each call.
    /// </summary>
    static ExtractDbKv() {
        DbKvKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"db-kv")));
        SeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq"))))));
        IsSeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq?"))))));
    }
    public ExtractDbKv() {
    }
    public clojure.lang.APersistentVector invokeTyped(object arg) {
        object input;
        input = arg;
        object isSeq;
        // seq? is true for seq types such as lists but false for maps and vectors. A null or false
        // result both count as false in the next step.
        isSeq = ((clojure.lang.IFn)(IsSeqVar.getRawRoot())).invoke(input);
        object inputMap;
        // For example, the list (:db-kv m) is a seq, so its items are paired in order into the map
        // {:db-kv m}. A map is used unchanged. A seq with an odd number of items leaves a key
        // without a value, and the map creation throws.
        inputMap = ((((isSeq == null) || (isSeq is bool && !(bool)isSeq)) ? input : clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(input)))));
        object dbKv;
        // A null input, or one without the key, yields null here, and the result is still a
        // one-element vector, [nil].
        dbKv = clojure.lang.RT.get(inputMap, DbKvKey);
        return (clojure.lang.APersistentVector)(clojure.lang.RT.vector(dbKv));
    }
    /// <summary>
    /// Untyped entry point. It forwards to invokeTyped and returns the vector as an object.
    /// </summary>
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    /// <summary>
    /// Only the one-argument form is supported.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Two-argument function that calls the :db-kv value with the syncing-game-sn key alone. With a map
/// value and no such key, the result is null.
/// </summary>
public class SyncingGameSnGetter : clojure.lang.AFunction {
    internal static clojure.lang.Keyword DbKvKey;
    internal static clojure.lang.Keyword SyncingGameSnKey;

    /// <summary>
    /// syncing-game-sn is qualified with the game-flow namespace, so an unqualified
    /// :syncing-game-sn would not match it.
    /// </summary>
    static SyncingGameSnGetter() {
        DbKvKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"db-kv")));
        SyncingGameSnKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("nornerio.integrated-client.design.game.game-flow")), @"syncing-game-sn")));
    }
    public SyncingGameSnGetter() {
    }
    /// <summary>
    /// query is ignored, and inputs must hold something callable under :db-kv, or the invoke
    /// throws.
    /// </summary>
    public override object invoke(object inputs, object query) {
        object dbKv;
        dbKv = clojure.lang.RT.get(inputs, DbKvKey);
        return ((clojure.lang.IFn)(dbKv)).invoke(SyncingGameSnKey);
    }
    /// <summary>
    /// Reports support for two arguments only.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 2) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Does the same seq-to-map step and returns the same [db-kv] vector as ExtractDbKv, with its own
/// static fields.
/// </summary>
public class ExtractDbKvWrapped : clojure.lang.AFunction {
    internal static clojure.lang.Keyword DbKvKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;

    static ExtractDbKvWrapped() {
        DbKvKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"db-kv")));
        SeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq"))))));
        IsSeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq?"))))));
    }
    public ExtractDbKvWrapped() {
    }
    public clojure.lang.APersistentVector invokeTyped(object arg) {
        object input;
        input = arg;
        object isSeq;
        // Vectors and maps are not seqs and skip the conversion. A vector looked up with a keyword
        // gives null.
        isSeq = ((clojure.lang.IFn)(IsSeqVar.getRawRoot())).invoke(input);
        object inputMap;
        // A seq input such as (:db-kv m :other x) becomes {:db-kv m, :other x}, and only :db-kv is
        // read from it.
        inputMap = ((((isSeq == null) || (isSeq is bool && !(bool)isSeq)) ? input : clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(input)))));
        object dbKv;
        dbKv = clojure.lang.RT.get(inputMap, DbKvKey);
        return (clojure.lang.APersistentVector)(clojure.lang.RT.vector(dbKv));
    }
    /// <summary>
    /// Forwards to invokeTyped.
    /// </summary>
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Two-argument function that applies the function under :card-game/f-game-type to the
/// :design/showing-game value from the same inputs.
/// </summary>
public class ShowingGameTypeGetter : clojure.lang.AFunction {
    internal static clojure.lang.Keyword ShowingGameKey;
    internal static clojure.lang.Keyword GameTypeKey;

    /// <summary>
    /// showing-game is in the design namespace and f-game-type is in the card-game namespace, so
    /// inputs need both qualified keys.
    /// </summary>
    static ShowingGameTypeGetter() {
        ShowingGameKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("design")), @"showing-game")));
        GameTypeKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("card-game")), @"f-game-type")));
    }
    public ShowingGameTypeGetter() {
    }
    /// <summary>
    /// A missing showing game is passed on as null. A missing f-game-type leaves nothing to call,
    /// and the invoke throws.
    /// </summary>
    public override object invoke(object inputs, object query) {
        object showingGame;
        showingGame = clojure.lang.RT.get(inputs, ShowingGameKey);
        object gameTypeOf;
        gameTypeOf = clojure.lang.RT.get(inputs, GameTypeKey);
        return ((clojure.lang.IFn)(gameTypeOf)).invoke(showingGame);
    }
    /// <summary>
    /// Matches the two-argument invoke override.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 2) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Single-argument function returning the vector [showing-game, f-game-type] from a map or a
/// key/value seq.
/// </summary>
public class ExtractShowingGameAndType : clojure.lang.AFunction {
    internal static clojure.lang.Keyword ShowingGameKey;
    internal static clojure.lang.Keyword GameTypeKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;

    static ExtractShowingGameAndType() {
        ShowingGameKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("design")), @"showing-game")));
        GameTypeKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("card-game")), @"f-game-type")));
        SeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq"))))));
        IsSeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq?"))))));
    }
    public ExtractShowingGameAndType() {
    }
    public clojure.lang.APersistentVector invokeTyped(object arg) {
        object input;
        input = arg;
        object isSeq;
        isSeq = ((clojure.lang.IFn)(IsSeqVar.getRawRoot())).invoke(input);
        object inputMap;
        // For example, a list of alternating keys and values is paired into a hash map first, so
        // both keys are read from the same map as they would be from a map input.
        inputMap = ((((isSeq == null) || (isSeq is bool && !(bool)isSeq)) ? input : clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(input)))));
        object showingGame;
        showingGame = clojure.lang.RT.get(inputMap, ShowingGameKey);
        object gameTypeOf;
        gameTypeOf = clojure.lang.RT.get(inputMap, GameTypeKey);
        // The order is fixed: the showing game first, then the type function. With
        // {:design/showing-game g, :card-game/f-game-type f}, the result is [g f], and a missing
        // key leaves nil in its slot, so the length stays two.
        return (clojure.lang.APersistentVector)(clojure.lang.RT.vector(showingGame, gameTypeOf));
    }
    /// <summary>
    /// Forwards to invokeTyped.
    /// </summary>
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    /// <summary>
    /// One argument only.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Two-argument function that calls the :db-kv value with the game-flow showing-game-id key alone.
/// </summary>
public class ShowingGameIdGetter : clojure.lang.AFunction {
    internal static clojure.lang.Keyword DbKvKey;
    internal static clojure.lang.Keyword ShowingGameIdKey;

    static ShowingGameIdGetter() {
        DbKvKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"db-kv")));
        ShowingGameIdKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("nornerio.integrated-client.design.game.game-flow")), @"showing-game-id")));
    }
    public ShowingGameIdGetter() {
    }
    /// <summary>
    /// query is unused. The result is whatever the :db-kv callable returns for that single key.
    /// </summary>
    public override object invoke(object inputs, object query) {
        object dbKv;
        dbKv = clojure.lang.RT.get(inputs, DbKvKey);
        return ((clojure.lang.IFn)(dbKv)).invoke(ShowingGameIdKey);
    }
    /// <summary>
    /// Reports support for two arguments only.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 2) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Same seq-to-map normalization as the other db-kv extractors, returning [db-kv].
/// </summary>
public class ExtractDbKvOnly : clojure.lang.AFunction {
    internal static clojure.lang.Keyword DbKvKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;

    static ExtractDbKvOnly() {
        DbKvKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"db-kv")));
        SeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq"))))));
        IsSeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq?"))))));
    }
    public ExtractDbKvOnly() {
    }
    public clojure.lang.APersistentVector invokeTyped(object arg) {
        object input;
        input = arg;
        object isSeq;
        isSeq = ((clojure.lang.IFn)(IsSeqVar.getRawRoot())).invoke(input);
        object inputMap;
        // A null or false seq? result keeps the input as is. Otherwise the seq of items is paired
        // into a hash map.
        inputMap = ((((isSeq == null) || (isSeq is bool && !(bool)isSeq)) ? input : clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(input)))));
        object dbKv;
        dbKv = clojure.lang.RT.get(inputMap, DbKvKey);
        return (clojure.lang.APersistentVector)(clojure.lang.RT.vector(dbKv));
    }
    /// <summary>
    /// Forwards to invokeTyped.
    /// </summary>
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Two-argument function that applies the function under :card-game/f-server-url to the
/// :design/showing-game value.
/// </summary>
public class ShowingGameServerUrlGetter : clojure.lang.AFunction {
    internal static clojure.lang.Keyword ShowingGameKey;
    internal static clojure.lang.Keyword ServerUrlKey;

    static ShowingGameServerUrlGetter() {
        ShowingGameKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("design")), @"showing-game")));
        ServerUrlKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("card-game")), @"f-server-url")));
    }
    public ShowingGameServerUrlGetter() {
    }
    /// <summary>
    /// Both values are read from the one inputs map. If f-server-url is absent, there is nothing to
    /// call and the invoke throws.
    /// </summary>
    public override object invoke(object inputs, object query) {
        object showingGame;
        showingGame = clojure.lang.RT.get(inputs, ShowingGameKey);
        object serverUrlOf;
        serverUrlOf = clojure.lang.RT.get(inputs, ServerUrlKey);
        return ((clojure.lang.IFn)(serverUrlOf)).invoke(showingGame);
    }
    /// <summary>
    /// Two arguments only.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 2) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Single-argument function returning [showing-game, f-server-url], in that order, from a map or a
/// key/value seq.
/// </summary>
public class ExtractShowingGameAndServerUrl : clojure.lang.AFunction {
    internal static clojure.lang.Keyword ShowingGameKey;
    internal static clojure.lang.Keyword ServerUrlKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;

    static ExtractShowingGameAndServerUrl() {
        ShowingGameKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("design")), @"showing-game")));
        ServerUrlKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("card-game")), @"f-server-url")));
        SeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq"))))));
        IsSeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq?"))))));
    }
    public ExtractShowingGameAndServerUrl() {
    }
    public clojure.lang.APersistentVector invokeTyped(object arg) {
        object input;
        input = arg;
        object isSeq;
        isSeq = ((clojure.lang.IFn)(IsSeqVar.getRawRoot())).invoke(input);
        object inputMap;
        // An input such as (:design/showing-game g :card-game/f-server-url f) becomes a map,
        // giving [g f].
        inputMap = ((((isSeq == null) || (isSeq is bool && !(bool)isSeq)) ? input : clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(input)))));
        object showingGame;
        showingGame = clojure.lang.RT.get(inputMap, ShowingGameKey);
        object serverUrlOf;
        serverUrlOf = clojure.lang.RT.get(inputMap, ServerUrlKey);
        // The slots stay in fixed positions even when a key is missing, so the result always has
        // two elements.
        return (clojure.lang.APersistentVector)(clojure.lang.RT.vector(showingGame, serverUrlOf));
    }
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Two-argument function that calls the :db-kv value with the showed-game key and an unqualified
/// :sn as a second argument.
/// </summary>
public class ShowedGameSnGetter : clojure.lang.AFunction {
    internal static clojure.lang.Keyword DbKvKey;
    internal static clojure.lang.Keyword ShowedGameKey;
    internal static clojure.lang.Keyword SnKey;

    static ShowedGameSnGetter() {
        DbKvKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"db-kv")));
        ShowedGameKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("nornerio.integrated-client.design.game.game-flow")), @"showed-game")));
        SnKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"sn")));
    }
    public ShowedGameSnGetter() {
    }
    /// <summary>
    /// If :db-kv holds a Clojure map, :sn is what comes back when showed-game is missing. Like the
    /// other getters, query is not read.
    /// </summary>
    public override object invoke(object inputs, object query) {
        object dbKv;
        dbKv = clojure.lang.RT.get(inputs, DbKvKey);
        return ((clojure.lang.IFn)(dbKv)).invoke(ShowedGameKey, SnKey);
    }
    /// <summary>
    /// Two arguments only.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 2) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Returns [db-kv] after the same seq-to-map step used by ExtractDbKv.
/// </summary>
public class ExtractDbKvFromSeq : clojure.lang.AFunction {
    internal static clojure.lang.Keyword DbKvKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;

    static ExtractDbKvFromSeq() {
        DbKvKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"db-kv")));
        SeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq"))))));
        IsSeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq?"))))));
    }
    public ExtractDbKvFromSeq() {
    }
    public clojure.lang.APersistentVector invokeTyped(object arg) {
        object input;
        input = arg;
        object isSeq;
        isSeq = ((clojure.lang.IFn)(IsSeqVar.getRawRoot())).invoke(input);
        object inputMap;
        // A non-seq input, including a vector, is looked up directly.
        inputMap = ((((isSeq == null) || (isSeq is bool && !(bool)isSeq)) ? input : clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(input)))));
        object dbKv;
        dbKv = clojure.lang.RT.get(inputMap, DbKvKey);
        return (clojure.lang.APersistentVector)(clojure.lang.RT.vector(dbKv));
    }
    /// <summary>
    /// Forwards to invokeTyped.
    /// </summary>
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Two-argument function that calls the :db-kv value with the game-flow new-game-scene-ready key
/// alone.
/// </summary>
public class NewGameSceneReadyGetter : clojure.lang.AFunction {
    internal static clojure.lang.Keyword DbKvKey;
    internal static clojure.lang.Keyword NewGameSceneReadyKey;

    static NewGameSceneReadyGetter() {
        DbKvKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"db-kv")));
        NewGameSceneReadyKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)("nornerio.integrated-client.design.game.game-flow")), @"new-game-scene-ready")));
    }
    public NewGameSceneReadyGetter() {
    }
    /// <summary>
    /// A null :db-kv makes this invoke throw. Otherwise, the callable's result for the key is
    /// returned unchanged.
    /// </summary>
    public override object invoke(object inputs, object query) {
        object dbKv;
        dbKv = clojure.lang.RT.get(inputs, DbKvKey);
        return ((clojure.lang.IFn)(dbKv)).invoke(NewGameSceneReadyKey);
    }
    /// <summary>
    /// Two arguments only.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 2) {
            return false;
        }

        return true;
    }
}

/// <summary>
/// Single-argument extractor that returns [db-kv] from a map or a key/value seq.
/// </summary>
public class ExtractDbKvValue : clojure.lang.AFunction {
    internal static clojure.lang.Keyword DbKvKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;

    static ExtractDbKvValue() {
        DbKvKey = ((clojure.lang.Keyword)(clojure.lang.Keyword.intern(((string)null), @"db-kv")));
        SeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq"))))));
        IsSeqVar = (((clojure.lang.Var)(clojure.lang.RT.var(((string)("clojure.core")), ((string)("seq?"))))));
    }
    public ExtractDbKvValue() {
    }
    public clojure.lang.APersistentVector invokeTyped(object arg) {
        object input;
        input = arg;
        object isSeq;
        isSeq = ((clojure.lang.IFn)(IsSeqVar.getRawRoot())).invoke(input);
        object inputMap;
        // For example, the list (:db-kv m) becomes {:db-kv m}, while a map passes through
        // unchanged.
        inputMap = ((((isSeq == null) || (isSeq is bool && !(bool)isSeq)) ? input : clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(((clojure.lang.IFn)(SeqVar.getRawRoot())).invoke(input)))));
        object dbKv;
        dbKv = clojure.lang.RT.get(inputMap, DbKvKey);
        // The value is wrapped even when null, giving [nil].
        return (clojure.lang.APersistentVector)(clojure.lang.RT.vector(dbKv));
    }
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    /// <summary>
    /// One argument only.
    /// </summary>
    public override bool HasArity(int arity) {
        if (arity != 1) {
            return false;
        }

        return true;
    }
}
