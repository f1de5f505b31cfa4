/*
 * Registers a watch on a reference through clojure.core/add-watch, wrapping the caller's
 * one-argument handler in a WatchHandlerAdapter so the handler receives only the new state instead
 * of the four watch arguments. The keywords interned in the static constructor serve only to build
 * the metadata map attached to that adapter.
 */
using clojure.lang;

public class AddWatchFunction : clojure.lang.AFunction
{
    static AddWatchFunction()
    {
        StartLineKeyword = clojure.lang.Keyword.intern(null, "start-line");
        SourceSpanKeyword = clojure.lang.Keyword.intern(null, "source-span");
        EndColumnKeyword = clojure.lang.Keyword.intern(null, "end-column");
        ColumnKeyword = clojure.lang.Keyword.intern(null, "column");
        LineKeyword = clojure.lang.Keyword.intern(null, "line");
        EndLineKeyword = clojure.lang.Keyword.intern(null, "end-line");
        StartColumnKeyword = clojure.lang.Keyword.intern(null, "start-column");
        AddWatchVar = ((clojure.lang.Var) (RT.var("clojure.core", "add-watch")));
    }
    public AddWatchFunction()
    {
    }

    public override object invoke(object agent, object key, object handler)
    {
        // The root of add-watch is read on every call, so the function in effect at call time is
        // used rather than one captured when the class loaded.
        var addWatch = (clojure.lang.IFn)AddWatchVar.getRawRoot();
        var adapter = new WatchHandlerAdapter();
        adapter.handler = handler;
        // The metadata holds only position keys; the adapter's invoke never reads it.
        var watchFn = ((clojure.lang.IObj)adapter).withMeta(PersistentHashMap.create(LineKeyword, 94, ColumnKeyword, 34, SourceSpanKeyword, PersistentHashMap.create(StartLineKeyword, 94, StartColumnKeyword, 34, EndLineKeyword, 94, EndColumnKeyword, 67)));
        return addWatch.invoke(agent, key, watchFn);
    }

    public override bool HasArity(int @as)
    {
        if (@as != 3)
            return false;
        return true;
    }

    internal static Keyword StartLineKeyword;
    internal static Keyword SourceSpanKeyword;
    internal static Keyword EndColumnKeyword;
    internal static Keyword ColumnKeyword;
    internal static Keyword LineKeyword;
    internal static Keyword EndLineKeyword;
    internal static Keyword StartColumnKeyword;
    internal static Var AddWatchVar;
}
