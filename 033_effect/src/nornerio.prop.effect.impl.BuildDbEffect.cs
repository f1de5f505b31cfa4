/*
 * Builds a database effect for one user by sending each key/value entry of the user through the
 * transform multimethod. It binds the context and user into a TransformPair closure and maps it
 * over the user. The maps that come back are combined with merge-with concat, and the :db value of
 * the result is then passed through db-effect. The clojure.core functions and vars are resolved
 * once, in the static constructor.
 */
using clojure.lang;

public class BuildDbEffect : clojure.lang.AFunction
{
    static BuildDbEffect()
    {
        ConcatVar = RT.var("clojure.core", "concat");
        TransformVar = RT.var("nornerio.prop.effect.impl", "transform");
        DbEffectVar = RT.var("nornerio.prop.effect.impl", "db-effect");
        UpdateVar = RT.var("clojure.core", "update");
        MapVar = RT.var("clojure.core", "map");
        NthVar = RT.var("clojure.core", "nth");
        ApplyVar = RT.var("clojure.core", "apply");
        MergeWithVar = RT.var("clojure.core", "merge-with");
        LineKey = Keyword.intern(null, "line");
        ColumnKey = Keyword.intern(null, "column");
        SourceSpanKey = Keyword.intern(null, "source-span");
        StartLineKey = Keyword.intern(null, "start-line");
        StartColumnKey = Keyword.intern(null, "start-column");
        EndLineKey = Keyword.intern(null, "end-line");
        EndColumnKey = Keyword.intern(null, "end-column");
        DbKey = Keyword.intern(null, "db");
    }

    internal static Keyword LineKey;
    internal static Keyword ColumnKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword StartLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword EndLineKey;
    internal static Keyword EndColumnKey;
    internal static Keyword DbKey;
    internal static Var ConcatVar;
    internal static Var TransformVar;
    internal static Var DbEffectVar;
    internal static Var UpdateVar;
    internal static Var MapVar;
    internal static Var NthVar;
    internal static Var ApplyVar;
    internal static Var MergeWithVar;

    public override object invoke(object context, object user)
    {
        TransformPair transformPair = new TransformPair();
        transformPair.context = context;
        transformPair.user = user;
        // Example: a user {:user/items [...] :user/name "a"} gives one result per entry. The
        // :user/name entry goes to NameTransform and returns nil, which merge-with skips. The
        // :user/items entry gives {:db ...}, so :db holds the concatenation of every non-nil :db
        // part. If the user is empty, or every result is nil, merge-with yields nil, and update
        // then returns {:db (db-effect nil)}. The metadata on the closure only records
        // source-position keys.
        return ((IFn)(object)UpdateVar.getRawRoot()).invoke((object)((IFn)(object)ApplyVar.getRawRoot()).invoke((object)MergeWithVar.getRawRoot(), (object)ConcatVar.getRawRoot(), (object)((IFn)(object)MapVar.getRawRoot()).invoke((object)((IObj)(object)transformPair).withMeta((IPersistentMap)RT.mapUniqueKeys(new object[] { LineKey, 96, ColumnKey, 38, SourceSpanKey, RT.mapUniqueKeys(new object[] { StartLineKey, 96, StartColumnKey, 38, EndLineKey, 96, EndColumnKey, 78 }) })), user)), (object)DbKey, (object)DbEffectVar.getRawRoot());
    }

    /// <summary>
    /// Only two arguments are accepted, matching the invoke overload above.
    /// </summary>
    public override bool HasArity(int args)
    {
        if (args != 2)
        {
            return false;
        }
        return true;
    }
}
