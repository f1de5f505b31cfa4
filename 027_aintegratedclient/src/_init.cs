/// <summary>Initializes Clojure namespace nornerio.integrated_client.design.game.position.</summary>
public static class PositionBootstrap {
    /// <summary>
    /// Runs the namespace setup and then the five position expressions in a fixed order.
    /// design_expr_2 makes nornerio.integrated-client.design.game.position the current namespace,
    /// refers fun-map's fnk and fw into it, and records it as loaded, so that namespace is current
    /// when the later expressions evaluate. Each call is a static eval that takes no arguments and
    /// returns nothing. If one step throws, the steps after it do not run.
    /// </summary>
    public static void Initialize() {
        a.integrated_client.design_expr_2.eval();
        a.integrated_client.design.game.position_expr_0.eval();
        a.integrated_client.design.game.position_expr_1.eval();
        a.integrated_client.design.game.position_expr_2.eval();
        a.integrated_client.design.game.position_expr_3.eval();
        a.integrated_client.design.game.position_expr_4.eval();
    }
}
/// <summary>
/// Loader function for the namespace's dependencies. Called with no arguments, it refers the public
/// vars of clojure.core into the current namespace and then requires robertluo.fun-map, referring
/// only fnk and fw. It acts on whichever namespace is current, which is why design_expr_2 calls
/// in-ns before invoking it.
/// </summary>
public class FunMapLoader : clojure.lang.AFunction {
    /// <summary>
    /// Var for clojure.core/require, resolved once by the static constructor. Its root function is
    /// read on each invoke, so the next call sees a redefinition of the var.
    /// </summary>
    internal static clojure.lang.Var RequireVar;
    internal static clojure.lang.Var ReferVar;
    static FunMapLoader() {
        // RT.var interns the var in clojure.core if it is not there yet. Only the var's root value
        // is used later.
        RequireVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "require"));
        ReferVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "refer"));
    }
    public FunMapLoader() : base() {
    }
    public override object invoke() {
        // Opens an empty thread-binding frame. The matching pop is in the finally block, so the
        // frame closes whether refer or require returns or throws, and the thread's binding stack
        // stays balanced.
        clojure.lang.Var.pushThreadBindings((clojure.lang.Associative)(object)clojure.lang.PersistentArrayMap.EMPTY);
        try  {
            ((clojure.lang.IFn)(object)ReferVar.getRawRoot()).invoke((object)clojure.lang.Symbol.intern((string)null, "clojure.core"));
            // Builds the vector [robertluo.fun-map :refer [fnk fw]] and passes it to require,
            // whose return value becomes this function's result. require skips loading a library
            // already recorded as loaded.
            return ((clojure.lang.IFn)(object)RequireVar.getRawRoot()).invoke((object)((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{clojure.lang.Symbol.intern((string)null, "robertluo.fun-map"), clojure.lang.Keyword.intern((string)null, "refer"), (clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{clojure.lang.Symbol.intern((string)null, "fnk"), clojure.lang.Symbol.intern((string)null, "fw")})})));
        } finally  {
            clojure.lang.Var.popThreadBindings();
        }
    }
    /// <summary>
    /// Reports support only for the zero-argument call, matching the single invoke override.
    /// </summary>
    public override bool HasArity(int arity) {
        if ((arity == 0)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Adds the position namespace symbol to clojure.core's *loaded-libs* set. require checks that set,
/// so after this runs, a later require of the namespace does not load it again unless a reload is
/// asked for.
/// </summary>
public class PositionLoadedLibsRegistrar : clojure.lang.AFunction {
    /// <summary>
    /// Vars for conj, commute and deref, resolved once. Their root functions are looked up again on
    /// each invoke.
    /// </summary>
    internal static clojure.lang.Var ConjVar;
    internal static clojure.lang.Var CommuteVar;
    internal static clojure.lang.Var DerefVar;
    static PositionLoadedLibsRegistrar() {
        ConjVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "conj"));
        CommuteVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "commute"));
        DerefVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "deref"));
    }
    public PositionLoadedLibsRegistrar() : base() {
    }
    public override object invoke() {
        // The namespace symbol is added to *loaded-libs* with commute, which requires a running
        // transaction; that is why PositionLoadedLibsRegistrar is invoked through runInTransaction.
        return ((clojure.lang.IFn)(object)CommuteVar.getRawRoot()).invoke((object)((clojure.lang.IFn)(object)DerefVar.getRawRoot()).invoke((object)clojure.lang.RT.var("clojure.core", "*loaded-libs*")), (object)ConjVar.getRawRoot(), (object)clojure.lang.Symbol.intern((string)null, "nornerio.integrated-client.design.game.position"));
    }
    public override bool HasArity(int arity) {
        if ((arity == 0)) {
            return true;
        }
        return false;
    }
}
namespace a.integrated_client {
    /// <summary>
    /// Namespace prologue. It switches to nornerio.integrated-client.design.game.position, and
    /// in-ns creates that namespace if needed. It then loads the fun-map dependency and registers
    /// the namespace as loaded. in-ns must come first, because FunMapLoader refers names into
    /// whichever namespace is current.
    /// </summary>
    public static class design_expr_2 {
        public static void eval() {
            ((clojure.lang.IFn)(object)clojure.lang.RT.var("clojure.core", "in-ns").getRawRoot()).invoke((object)clojure.lang.Symbol.intern((string)null, "nornerio.integrated-client.design.game.position"));
            ((clojure.lang.IFn)(object)(new FunMapLoader())).invoke();
            // Registration is skipped only when the namespace being defined is clojure.core
            // itself. With this namespace symbol the test passes and the registrar runs.
            if (!(clojure.lang.Symbol.intern((string)null, "nornerio.integrated-client.design.game.position").Equals((object)clojure.lang.Symbol.intern((string)null, "clojure.core")))) {
                // runInTransaction supplies the transaction that the commute inside
                // PositionLoadedLibsRegistrar needs. The registrar's return value is discarded.
                clojure.lang.LockingTransaction.runInTransaction((clojure.lang.IFn)(new PositionLoadedLibsRegistrar()));
            }
        }
    }
}
/// <summary>
/// Shifts a seat position back by n on a table of count seats, wrapping below zero around to the
/// top. Example: count 4, n 2, position 1 gives 1 - 2 = -1, which is negative, so 4 is added and
/// the result is 3. When n is outside 0..count-1, such as the -1 used for a missing username,
/// position comes back unchanged.
/// </summary>
public class WrapPositionBackward : clojure.lang.AFunction {
    internal static clojure.lang.Var LessThanVar;
    internal static clojure.lang.Var AddVar;
    internal static clojure.lang.Var SubtractVar;
    internal static clojure.lang.Var IsNegativeVar;
    static WrapPositionBackward() {
        LessThanVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "<"));
        AddVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "+"));
        SubtractVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "-"));
        IsNegativeVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "neg?"));
    }
    public WrapPositionBackward() : base() {
    }
    /// <summary>
    /// Arguments arrive as (count, n, position). They are compared and combined through
    /// clojure.core's numeric functions, so any Clojure numbers work, and the result type follows
    /// Clojure's numeric rules.
    /// </summary>
    public override object invoke(object count, object n, object position) {
        // (< -1 n count) holds only when n is above -1 and below count, so for whole numbers n
        // must be a valid seat index. With an empty table (count 0) the test never passes, and
        // position is returned as given.
        object inRange = ((clojure.lang.IFn)(object)LessThanVar.getRawRoot()).invoke((object)(-1L), n, count);
        if (!((clojure.lang.RT.booleanCast(inRange)))) {
            return position;
        } else {
            // count is added at most once, so the result falls in 0..count-1 only when position
            // already lies in that range. For example, position 9 with count 4 and n 2 gives 7.
            object shifted = ((clojure.lang.IFn)(object)SubtractVar.getRawRoot()).invoke((object)position, (object)n);
            if ((clojure.lang.RT.booleanCast(((clojure.lang.IFn)(object)IsNegativeVar.getRawRoot()).invoke(shifted)))) {
                return ((clojure.lang.IFn)(object)AddVar.getRawRoot()).invoke((object)shifted, (object)count);
            } else {
                return shifted;
            }
        }
    }
    public override bool HasArity(int arity) {
        if ((arity == 3)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Forward counterpart of WrapPositionBackward: it shifts position up by n and wraps past the last
/// seat back to zero. Example: count 4, n 2, position 3 gives 3 + 2 = 5, which is at least 4, so 4
/// is subtracted and the result is 1. The same range test on n returns position unchanged when n is
/// -1 or not below count.
/// </summary>
public class WrapPositionForward : clojure.lang.AFunction {
    internal static clojure.lang.Var LessThanVar;
    internal static clojure.lang.Var AddVar;
    internal static clojure.lang.Var SubtractVar;
    static WrapPositionForward() {
        LessThanVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "<"));
        AddVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "+"));
        SubtractVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "-"));
    }
    public WrapPositionForward() : base() {
    }
    public override object invoke(object count, object n, object position) {
        object inRange = ((clojure.lang.IFn)(object)LessThanVar.getRawRoot()).invoke((object)(-1L), n, count);
        if (!((clojure.lang.RT.booleanCast(inRange)))) {
            return position;
        } else {
            object shifted = ((clojure.lang.IFn)(object)AddVar.getRawRoot()).invoke((object)position, (object)n);
            // Compares with Numbers.gte directly rather than through a var. A sum equal to count
            // also wraps, so position 2 with n 2 on 4 seats gives 0, not 4. count is subtracted
            // only once, so the result stays in range only for a position within 0..count-1.
            if ((clojure.lang.Numbers.gte(shifted, count))) {
                return ((clojure.lang.IFn)(object)SubtractVar.getRawRoot()).invoke((object)shifted, (object)count);
            } else {
                return shifted;
            }
        }
    }
    public override bool HasArity(int arity) {
        if ((arity == 3)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Callback for keep-indexed. It receives (index, element) and returns the index when the element
/// equals ExpectedUsername, otherwise nil, which keep-indexed drops. Index 0 comes back as the
/// number 0, not nil, so a match at the first seat still counts.
/// </summary>
public class MatchUsernameIndex : clojure.lang.AFunction {
    internal static clojure.lang.Var EqualsVar;
    /// <summary>
    /// Username to look for. The caller sets it right after construction and before passing the
    /// instance to keep-indexed. Left unset it is null, which matches nil elements.
    /// </summary>
    internal object ExpectedUsername;
    static MatchUsernameIndex() {
        EqualsVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "="));
    }
    public MatchUsernameIndex() : base() {
    }
    public override object invoke(object idx, object username) {
        if ((clojure.lang.RT.booleanCast(((clojure.lang.IFn)(object)EqualsVar.getRawRoot()).invoke(ExpectedUsername, username)))) {
            return idx;
        } else {
            return null;
        }
    }
    public override bool HasArity(int arity) {
        if ((arity == 2)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Mapping function that turns one view index into [view-index position player]. It calls the
/// namespace's view-index-&gt;position var with (count, GamePlayers, idx), then takes that position
/// out of PositionVector. All three instance fields must be set before the first call;
/// PlayerIndexFinder sets them.
/// </summary>
public class IndexedPositionEntry : clojure.lang.AFunction {
    /// <summary>
    /// RT.var interns view-index-&gt;position if needed when this class loads. Its root is fetched
    /// on each call, so it must be defined by the time the first entry is computed, not when the
    /// class loads.
    /// </summary>
    internal static clojure.lang.Var ViewIndexToPositionVar;
    internal static clojure.lang.Var NthVar;
    /// <summary>
    /// Number of seats, taken from clojure.core/count of the player collection. It is the first
    /// argument to view-index-&gt;position and the bound of the range that PlayerIndexFinder maps
    /// over.
    /// </summary>
    internal int count;
    /// <summary>
    /// Holds the viewing username's seat index, or -1 when it was not found, as PlayerIndexFinder
    /// sets it. It does not hold the player collection.
    /// </summary>
    internal object GamePlayers;
    /// <summary>
    /// The player collection itself, indexed by the position that view-index-&gt;position returns.
    /// </summary>
    internal object PositionVector;
    static IndexedPositionEntry() {
        ViewIndexToPositionVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("nornerio.integrated-client.design.game.position", "view-index->position"));
        NthVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "nth"));
    }
    public IndexedPositionEntry() : base() {
    }
    public virtual clojure.lang.APersistentVector invokeTyped(object idx) {
        object position = ((clojure.lang.IFn)(object)ViewIndexToPositionVar.getRawRoot()).invoke((object)count, (object)GamePlayers, (object)idx);
        // nth is called without a default, so a position outside PositionVector raises an
        // out-of-range error instead of yielding nil.
        object entry = ((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke((object)PositionVector, (object)position);
        // Returns a new vector on each call, with idx carried through unchanged as the first
        // element.
        return ((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{idx, position, entry}));
    }
    public override object invoke(object idx) {
        return invokeTyped(idx);
    }
    public override bool HasArity(int arity) {
        if ((arity == 1)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Finds the viewer's seat with a MatchUsernameIndex and keep-indexed, then maps an
/// IndexedPositionEntry configured with that seat over every view index.
/// </summary>
public class PlayerIndexFinder : clojure.lang.AFunction {
    internal static clojure.lang.Keyword StartLineKey;
    internal static clojure.lang.Keyword SourceSpanKey;
    internal static clojure.lang.Keyword EndColumnKey;
    internal static clojure.lang.Keyword ColumnKey;
    internal static clojure.lang.Keyword LineKey;
    internal static clojure.lang.Keyword EndLineKey;
    internal static clojure.lang.Keyword StartColumnKey;
    internal static clojure.lang.Var RangeVar;
    internal static clojure.lang.Var ViewIndexToPositionVar;
    internal static clojure.lang.Var KeepIndexedVar;
    internal static clojure.lang.Var EqualsVar;
    internal static clojure.lang.Var MapVar;
    internal static clojure.lang.Var CountVar;
    internal static clojure.lang.Var NthVar;
    internal static clojure.lang.Var FirstVar;
    static PlayerIndexFinder() {
        StartLineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "start-line"));
        SourceSpanKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "source-span"));
        EndColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "end-column"));
        ColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "column"));
        LineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "line"));
        EndLineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "end-line"));
        StartColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "start-column"));
        RangeVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "range"));
        ViewIndexToPositionVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("nornerio.integrated-client.design.game.position", "view-index->position"));
        KeepIndexedVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "keep-indexed"));
        EqualsVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "="));
        MapVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "map"));
        CountVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "count"));
        NthVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "nth"));
        FirstVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "first"));
    }
    public PlayerIndexFinder() : base() {
    }
    /// <summary>
    /// Gives [view-idx position player] for each view index of the table, view index 0 being
    /// username's seat. A username not in players counts as seat -1, which leaves the seats
    /// unshifted, as self-position does.
    /// </summary>
    public override object invoke(object players, object username) {
        // A new matcher is made on each call, so the username is never shared state and concurrent
        // calls with different usernames do not interfere.
        MatchUsernameIndex matcher = new MatchUsernameIndex();
        matcher.ExpectedUsername = username;
        // keep-indexed is lazy and first stops at the first match, so a username that appears more
        // than once resolves to its lowest seat index. Empty or nil players give nil here.
        object found = ((clojure.lang.IFn)(object)FirstVar.getRawRoot()).invoke(((clojure.lang.IFn)(object)KeepIndexedVar.getRawRoot()).invoke((object)matcher, players));
        IndexedPositionEntry entry = new IndexedPositionEntry();
        // clojure.core/count of nil is 0, so nil players give an empty result from the range below
        // rather than an error. intCast narrows the count to int for the field.
        entry.count = clojure.lang.RT.intCast(((clojure.lang.IFn)(object)CountVar.getRawRoot()).invoke(players));
        // Only nil means not found. A match at seat 0 is the number 0, which booleanCast treats as
        // true, so it is kept rather than replaced by -1. Example: with players ["ann" "bob"
        // "cy"], "bob" gives 1 and "dee" gives -1.
        entry.GamePlayers = ((clojure.lang.RT.booleanCast(found)) ? found : (object)(-1L));
        entry.PositionVector = players;
        // map over (range count) is lazy, so view-index->position and nth run only as entries are
        // consumed, and any error from them surfaces then, not during this call. With three
        // players the view indexes are 0, 1 and 2.
        return ((clojure.lang.IFn)(object)MapVar.getRawRoot()).invoke((object)entry, ((clojure.lang.IFn)(object)RangeVar.getRawRoot()).invoke((object)entry.count));
    }
    public override bool HasArity(int arity) {
        if ((arity == 2)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// keep-indexed callback with the same shape as MatchUsernameIndex, used by FirstMatchingIndex. It
/// returns the index when the element equals ExpectedValue and nil otherwise, so index 0 survives
/// as a real match.
/// </summary>
public class IfEqualsReturn : clojure.lang.AFunction {
    internal static clojure.lang.Var EqualsVar;
    /// <summary>
    /// Value to match, set by FirstMatchingIndex after construction. Each lookup makes a new
    /// instance, so concurrent lookups do not share it.
    /// </summary>
    internal object ExpectedValue;
    static IfEqualsReturn() {
        EqualsVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "="));
    }
    public IfEqualsReturn() : base() {
    }
    public override object invoke(object idx, object player) {
        object isEqual = ((clojure.lang.IFn)(object)EqualsVar.getRawRoot()).invoke(ExpectedValue, player);
        if ((clojure.lang.RT.booleanCast(isEqual))) {
            return idx;
        } else {
            return null;
        }
    }
    public override bool HasArity(int arity) {
        if ((arity == 2)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Returns the seat index of username within players, or -1. Nil or false players return -1 at once
/// without searching. An empty collection passes that test, finds nothing, and also ends at -1.
/// Example: with players ["ann" "bob"], "ann" gives 0 and "zed" gives -1.
/// </summary>
public class FirstMatchingIndex : clojure.lang.AFunction {
    internal static clojure.lang.Var KeepIndexedVar;
    internal static clojure.lang.Var EqualsVar;
    internal static clojure.lang.Var FirstVar;
    static FirstMatchingIndex() {
        KeepIndexedVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "keep-indexed"));
        EqualsVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "="));
        FirstVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "first"));
    }
    public FirstMatchingIndex() : base() {
    }
    public override object invoke(object players, object username) {
        if (!((clojure.lang.RT.booleanCast(players)))) {
            return -1L;
        } else {
            IfEqualsReturn matcher = new IfEqualsReturn();
            matcher.ExpectedValue = username;
            // Only the first match is realized, so duplicate usernames resolve to the lowest
            // index.
            object found = ((clojure.lang.IFn)(object)FirstVar.getRawRoot()).invoke(((clojure.lang.IFn)(object)KeepIndexedVar.getRawRoot()).invoke((object)matcher, players));
            // The found index is tested only against nil and false, so a match at 0 is returned as
            // 0.
            if ((clojure.lang.RT.booleanCast(found))) {
                return found;
            } else {
                return -1L;
            }
        }
    }
    public override bool HasArity(int arity) {
        if ((arity == 2)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Dependency function taking (deps, ignored). It reads :f-token from deps and calls that value
/// with :username, which for a Clojure map is a key lookup. The value is cast to IFn, so a value
/// that is not callable, or a missing :f-token, makes the call fail instead of returning nil.
/// </summary>
public class UsernameOf : clojure.lang.AFunction {
    internal static clojure.lang.Keyword FTokenKey;
    internal static clojure.lang.Keyword UsernameKey;
    static UsernameOf() {
        FTokenKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "f-token"));
        UsernameKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "username"));
    }
    public UsernameOf() : base() {
    }
    public override object invoke(object deps, object _) {
        System.Object fw = clojure.lang.RT.get(deps, FTokenKey);
        return ((clojure.lang.IFn)(fw)).invoke(UsernameKey);
    }
    public override bool HasArity(int arity) {
        if ((arity == 2)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Argument-destructuring helper. It accepts a map, or a seq of alternating keys and values that it
/// first turns into a hash map. It returns a one-element vector holding the :f-token value, or nil
/// when the key is absent.
/// </summary>
public class FTokenOf : clojure.lang.AFunction {
    internal static clojure.lang.Keyword FTokenKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;
    static FTokenOf() {
        FTokenKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "f-token"));
        SeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq"));
        IsSeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq?"));
    }
    public FTokenOf() : base() {
    }
    public virtual clojure.lang.APersistentVector invokeTyped(object arg) {
        // seq? is true only for sequences, not for maps or vectors, so an ordinary map is used as
        // it is and only a seq argument is rebuilt into a map.
        System.Object map = ((((clojure.lang.RT.booleanCast(((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(arg)))) ? (object)clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)(arg))) : arg));
        object fw = clojure.lang.RT.get(map, FTokenKey);
        return ((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{fw}));
    }
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    public override bool HasArity(int arity) {
        if ((arity == 1)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Dependency function taking (deps, ignored). It reads the displayed players and the viewer's
/// username from the namespaced :design keys and returns what the namespace's self-position var
/// gives for them. The var root is read on each call, so a redefinition takes effect at once.
/// </summary>
public class SelfPositionOf : clojure.lang.AFunction {
    internal static clojure.lang.Keyword ShowingGamePlayersKey;
    internal static clojure.lang.Keyword SelfUsernameKey;
    internal static clojure.lang.Var SelfPositionVar;
    static SelfPositionOf() {
        ShowingGamePlayersKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "showing-game-players"));
        SelfUsernameKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "self-username"));
        SelfPositionVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("nornerio.integrated-client.design.game.position", "self-position"));
    }
    public SelfPositionOf() : base() {
    }
    public override object invoke(object deps, object _) {
        // RT.get returns nil for a missing key or a nil deps map, so self-position receives nil
        // rather than this method failing.
        System.Object players = clojure.lang.RT.get(deps, ShowingGamePlayersKey);
        System.Object username = clojure.lang.RT.get(deps, SelfUsernameKey);
        return ((clojure.lang.IFn)(SelfPositionVar.getRawRoot())).invoke(players, username);
    }
    public override bool HasArity(int arity) {
        if ((arity == 2)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Destructuring helper that reads the same two :design keys as SelfPositionOf and returns [players
/// username], with nil in a slot whose key is missing. A seq argument is first made into a map.
/// </summary>
public class ShowingPlayersAndUsername : clojure.lang.AFunction {
    internal static clojure.lang.Keyword ShowingGamePlayersKey;
    internal static clojure.lang.Keyword SelfUsernameKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;
    static ShowingPlayersAndUsername() {
        ShowingGamePlayersKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "showing-game-players"));
        SelfUsernameKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "self-username"));
        SeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq"));
        IsSeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq?"));
    }
    public ShowingPlayersAndUsername() : base() {
    }
    public virtual clojure.lang.APersistentVector invokeTyped(object arg) {
        System.Object map = ((((clojure.lang.RT.booleanCast(((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(arg)))) ? (object)clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)(arg))) : arg));
        System.Object players = clojure.lang.RT.get(map, ShowingGamePlayersKey);
        System.Object username = clojure.lang.RT.get(map, SelfUsernameKey);
        return ((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{players, username}));
    }
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    public override bool HasArity(int arity) {
        if ((arity == 1)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Dependency function taking (deps, ignored). It passes the players and viewer username from deps
/// to the namespace's game-player-view-indexes var and returns the result unchanged.
/// ViewIndexesIntoTransform, IndexesIntoMapping and IndexesMappingPair read entries from deps under
/// :design/game-player-view-indexes.
/// </summary>
public class GamePlayerViewIndexesOf : clojure.lang.AFunction {
    internal static clojure.lang.Keyword ShowingGamePlayersKey;
    internal static clojure.lang.Keyword SelfUsernameKey;
    internal static clojure.lang.Var GamePlayerViewIndexesVar;
    static GamePlayerViewIndexesOf() {
        ShowingGamePlayersKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "showing-game-players"));
        SelfUsernameKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "self-username"));
        GamePlayerViewIndexesVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("nornerio.integrated-client.design.game.position", "game-player-view-indexes"));
    }
    public GamePlayerViewIndexesOf() : base() {
    }
    public override object invoke(object deps, object _) {
        System.Object players = clojure.lang.RT.get(deps, ShowingGamePlayersKey);
        System.Object username = clojure.lang.RT.get(deps, SelfUsernameKey);
        return ((clojure.lang.IFn)(GamePlayerViewIndexesVar.getRawRoot())).invoke(players, username);
    }
    public override bool HasArity(int arity) {
        if ((arity == 2)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Same lookup as ShowingPlayersAndUsername. It returns [players username] from
/// :design/showing-game-players and :design/self-username, converting a seq argument into a map
/// first.
/// </summary>
public class PlayersAndUsernamePair : clojure.lang.AFunction {
    internal static clojure.lang.Keyword ShowingGamePlayersKey;
    internal static clojure.lang.Keyword SelfUsernameKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;
    static PlayersAndUsernamePair() {
        ShowingGamePlayersKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "showing-game-players"));
        SelfUsernameKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "self-username"));
        SeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq"));
        IsSeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq?"));
    }
    public PlayersAndUsernamePair() : base() {
    }
    public virtual clojure.lang.APersistentVector invokeTyped(object arg) {
        System.Object map = ((((clojure.lang.RT.booleanCast(((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(arg)))) ? (object)clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)(arg))) : arg));
        System.Object players = clojure.lang.RT.get(map, ShowingGamePlayersKey);
        System.Object username = clojure.lang.RT.get(map, SelfUsernameKey);
        return ((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{players, username}));
    }
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    public override bool HasArity(int arity) {
        if ((arity == 1)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Turns a [view-index position player] entry, the shape PlayerIndexFinder yields, into [player
/// view-index], so into can build a map keyed by username. Example: [0 2 "ann"] becomes ["ann" 0].
/// nth is given a nil default, so a shorter entry yields nil in the missing slots instead of
/// throwing.
/// </summary>
public class SwapOuterPair : clojure.lang.AFunction {
    internal static clojure.lang.Var NthVar;
    static SwapOuterPair() {
        NthVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "nth"));
    }
    public SwapOuterPair() : base() {
    }
    public virtual clojure.lang.APersistentVector invokeTyped(object triple) {
        object first = ((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke(triple, (object)0L, (object)null);
        object second = ((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke(triple, (object)1L, (object)null);
        object third = ((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke(triple, (object)2L, (object)null);
        return ((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{third, first}));
    }
    public override object invoke(object triple) {
        return invokeTyped(triple);
    }
    public override bool HasArity(int arity) {
        if ((arity == 1)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Maps SwapOuterPair over each entry and pours the pairs into an empty map with into. A nil or
/// empty entry list gives {}. If two entries carry the same username, the later one in the sequence
/// overwrites the earlier.
/// </summary>
public class ViewIndexesIntoTransform : clojure.lang.AFunction {
    internal static clojure.lang.Keyword StartLineKey;
    internal static clojure.lang.Keyword SourceSpanKey;
    internal static clojure.lang.Keyword EndColumnKey;
    internal static clojure.lang.Keyword ColumnKey;
    internal static clojure.lang.Keyword LineKey;
    internal static clojure.lang.Keyword EndLineKey;
    internal static clojure.lang.Keyword StartColumnKey;
    internal static clojure.lang.Keyword GamePlayerViewIndexesKey;
    internal static clojure.lang.Var IntoVar;
    internal static clojure.lang.Var MapVar;
    internal static clojure.lang.Var NthVar;
    static ViewIndexesIntoTransform() {
        StartLineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "start-line"));
        SourceSpanKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "source-span"));
        EndColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "end-column"));
        ColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "column"));
        LineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "line"));
        EndLineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "end-line"));
        StartColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "start-column"));
        GamePlayerViewIndexesKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "game-player-view-indexes"));
        IntoVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "into"));
        MapVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "map"));
        NthVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "nth"));
    }
    public ViewIndexesIntoTransform() : base() {
    }
    /// <summary>
    /// A fun-map dependency function: the map username -&gt; view index over
    /// :design/game-player-view-indexes. The second argument is ignored.
    /// </summary>
    public override object invoke(object deps, object _) {
        System.Object viewIndexes = clojure.lang.RT.get(deps, GamePlayerViewIndexesKey);
        // into treats each two-element vector as a key/value pair. The SwapOuterPair instance
        // holds no state, so one instance serves every entry.
        return ((clojure.lang.IFn)(object)IntoVar.getRawRoot()).invoke((object)clojure.lang.PersistentArrayMap.EMPTY, ((clojure.lang.IFn)(object)MapVar.getRawRoot()).invoke((object)(new SwapOuterPair()), viewIndexes));
    }
    public override bool HasArity(int arity) {
        if ((arity == 2)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Destructuring helper that wraps the :design/game-player-view-indexes value in a one-element
/// vector. The value is nil when the key is absent, and a seq argument is first rebuilt into a map.
/// </summary>
public class ViewIndexesOnly : clojure.lang.AFunction {
    internal static clojure.lang.Keyword GamePlayerViewIndexesKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;
    static ViewIndexesOnly() {
        GamePlayerViewIndexesKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "game-player-view-indexes"));
        SeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq"));
        IsSeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq?"));
    }
    public ViewIndexesOnly() : base() {
    }
    public virtual clojure.lang.APersistentVector invokeTyped(object arg) {
        System.Object map = ((((clojure.lang.RT.booleanCast(((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(arg)))) ? (object)clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)(arg))) : arg));
        System.Object viewIndexes = clojure.lang.RT.get(map, GamePlayerViewIndexesKey);
        return ((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{viewIndexes}));
    }
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    public override bool HasArity(int arity) {
        if ((arity == 1)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Turns an entry into [second first], dropping everything after the first two slots. For [0 2
/// "ann"] the result is [2 0], a position -&gt; view-index pair. A missing slot reads as nil
/// through nth's default.
/// </summary>
public class SwapFirstTwo : clojure.lang.AFunction {
    internal static clojure.lang.Var NthVar;
    static SwapFirstTwo() {
        NthVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "nth"));
    }
    public SwapFirstTwo() : base() {
    }
    public virtual clojure.lang.APersistentVector invokeTyped(object pair) {
        object first = ((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke(pair, (object)0L, (object)null);
        object second = ((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke(pair, (object)1L, (object)null);
        return ((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{second, first}));
    }
    public override object invoke(object pair) {
        return invokeTyped(pair);
    }
    public override bool HasArity(int arity) {
        if ((arity == 1)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Same pipeline as ViewIndexesIntoTransform but with SwapFirstTwo, so the keys are positions.
/// Example: entries [0 2 "ann"] and [1 0 "bob"] give {2 0, 0 1}. A repeated position keeps the
/// later entry's view index, and no entries give {}.
/// </summary>
public class IndexesIntoMapping : clojure.lang.AFunction {
    internal static clojure.lang.Keyword StartLineKey;
    internal static clojure.lang.Keyword SourceSpanKey;
    internal static clojure.lang.Keyword EndColumnKey;
    internal static clojure.lang.Keyword ColumnKey;
    internal static clojure.lang.Keyword LineKey;
    internal static clojure.lang.Keyword EndLineKey;
    internal static clojure.lang.Keyword StartColumnKey;
    internal static clojure.lang.Keyword GamePlayerViewIndexesKey;
    internal static clojure.lang.Var IntoVar;
    internal static clojure.lang.Var MapVar;
    internal static clojure.lang.Var NthVar;
    static IndexesIntoMapping() {
        StartLineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "start-line"));
        SourceSpanKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "source-span"));
        EndColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "end-column"));
        ColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "column"));
        LineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "line"));
        EndLineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "end-line"));
        StartColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "start-column"));
        GamePlayerViewIndexesKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "game-player-view-indexes"));
        IntoVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "into"));
        MapVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "map"));
        NthVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "nth"));
    }
    public IndexesIntoMapping() : base() {
    }
    /// <summary>
    /// A fun-map dependency function: the map position -&gt; view index over
    /// :design/game-player-view-indexes. The second argument is ignored.
    /// </summary>
    public override object invoke(object deps, object _) {
        // RT.get gives nil when the key is absent, and map over nil is empty, so a missing entry
        // list produces {}.
        System.Object viewIndexes = clojure.lang.RT.get(deps, GamePlayerViewIndexesKey);
        return ((clojure.lang.IFn)(object)IntoVar.getRawRoot()).invoke((object)clojure.lang.PersistentArrayMap.EMPTY, ((clojure.lang.IFn)(object)MapVar.getRawRoot()).invoke((object)(new SwapFirstTwo()), viewIndexes));
    }
    public override bool HasArity(int arity) {
        if ((arity == 2)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Behaves the same as ViewIndexesOnly: it wraps the :design/game-player-view-indexes value in a
/// one-element vector, with nil when the key is absent.
/// </summary>
public class ViewIndexesKeyOnly : clojure.lang.AFunction {
    internal static clojure.lang.Keyword GamePlayerViewIndexesKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;
    static ViewIndexesKeyOnly() {
        GamePlayerViewIndexesKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "game-player-view-indexes"));
        SeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq"));
        IsSeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq?"));
    }
    public ViewIndexesKeyOnly() : base() {
    }
    public virtual clojure.lang.APersistentVector invokeTyped(object arg) {
        System.Object map = ((((clojure.lang.RT.booleanCast(((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(arg)))) ? (object)clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)(arg))) : arg));
        System.Object viewIndexes = clojure.lang.RT.get(map, GamePlayerViewIndexesKey);
        return ((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{viewIndexes}));
    }
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    public override bool HasArity(int arity) {
        if ((arity == 1)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Keeps the first and third slots of an entry, so [0 2 "ann"] becomes [0 "ann"], a view-index
/// -&gt; player pair. Slots beyond the end of the entry read as nil.
/// </summary>
public class TripleInOrder : clojure.lang.AFunction {
    internal static clojure.lang.Var NthVar;
    static TripleInOrder() {
        NthVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "nth"));
    }
    public TripleInOrder() : base() {
    }
    public virtual clojure.lang.APersistentVector invokeTyped(object triple) {
        object first = ((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke(triple, (object)0L, (object)null);
        object second = ((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke(triple, (object)1L, (object)null);
        object third = ((clojure.lang.IFn)(object)NthVar.getRawRoot()).invoke(triple, (object)2L, (object)null);
        return ((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{first, third}));
    }
    public override object invoke(object triple) {
        return invokeTyped(triple);
    }
    public override bool HasArity(int arity) {
        if ((arity == 1)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Maps TripleInOrder over the entries and collects them with into, keyed by view index. Entries [0
/// 2 "ann"] and [1 0 "bob"] give {0 "ann", 1 "bob"}. A nil entry list gives {}, and a repeated view
/// index keeps the later player.
/// </summary>
public class IndexesMappingPair : clojure.lang.AFunction {
    internal static clojure.lang.Keyword StartLineKey;
    internal static clojure.lang.Keyword SourceSpanKey;
    internal static clojure.lang.Keyword EndColumnKey;
    internal static clojure.lang.Keyword ColumnKey;
    internal static clojure.lang.Keyword LineKey;
    internal static clojure.lang.Keyword EndLineKey;
    internal static clojure.lang.Keyword StartColumnKey;
    internal static clojure.lang.Keyword GamePlayerViewIndexesKey;
    internal static clojure.lang.Var IntoVar;
    internal static clojure.lang.Var MapVar;
    internal static clojure.lang.Var NthVar;
    static IndexesMappingPair() {
        StartLineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "start-line"));
        SourceSpanKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "source-span"));
        EndColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "end-column"));
        ColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "column"));
        LineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "line"));
        EndLineKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "end-line"));
        StartColumnKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern((string)null, "start-column"));
        GamePlayerViewIndexesKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "game-player-view-indexes"));
        IntoVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "into"));
        MapVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "map"));
        NthVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "nth"));
    }
    public IndexesMappingPair() : base() {
    }
    /// <summary>
    /// A fun-map dependency function: the map view index -&gt; username over
    /// :design/game-player-view-indexes. The second argument is ignored.
    /// </summary>
    public override object invoke(object deps, object _) {
        System.Object viewIndexes = clojure.lang.RT.get(deps, GamePlayerViewIndexesKey);
        return ((clojure.lang.IFn)(object)IntoVar.getRawRoot()).invoke((object)clojure.lang.PersistentArrayMap.EMPTY, ((clojure.lang.IFn)(object)MapVar.getRawRoot()).invoke((object)(new TripleInOrder()), viewIndexes));
    }
    public override bool HasArity(int arity) {
        if ((arity == 2)) {
            return true;
        }
        return false;
    }
}
/// <summary>
/// Another copy of the view-index destructuring helper. It returns [value] for
/// :design/game-player-view-indexes, with nil when the key is absent, and rebuilds a seq argument
/// into a map first.
/// </summary>
public class PlayerIndexesKey : clojure.lang.AFunction {
    internal static clojure.lang.Keyword GamePlayerViewIndexesKey;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;
    static PlayerIndexesKey() {
        GamePlayerViewIndexesKey = ((clojure.lang.Keyword)(object)clojure.lang.Keyword.intern("design", "game-player-view-indexes"));
        SeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq"));
        IsSeqVar = ((clojure.lang.Var)(object)clojure.lang.RT.var("clojure.core", "seq?"));
    }
    public PlayerIndexesKey() : base() {
    }
    public virtual clojure.lang.APersistentVector invokeTyped(object arg) {
        System.Object map = ((((clojure.lang.RT.booleanCast(((clojure.lang.IFn)(object)IsSeqVar.getRawRoot()).invoke(arg)))) ? (object)clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((clojure.lang.ISeq)(arg))) : arg));
        System.Object viewIndexes = clojure.lang.RT.get(map, GamePlayerViewIndexesKey);
        return ((clojure.lang.APersistentVector)(object)clojure.lang.RT.vector(new object[]{viewIndexes}));
    }
    public override object invoke(object arg) {
        return invokeTyped(arg);
    }
    public override bool HasArity(int arity) {
        if ((arity == 1)) {
            return true;
        }
        return false;
    }
}
