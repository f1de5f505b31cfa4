/*
 * Finds the last entry in a turn log that has :act :play together with non-empty :cards, as judged
 * by PlayCards. The result is that entry itself, or null when no entry qualifies or the log is
 * empty. The filter is lazy, but last walks it to the end, so every call scans the whole log.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class LastPlayInTurn : clojure.lang.AFunction {
    internal readonly static Keyword StartLineKey;
    internal readonly static Keyword SourceSpanKey;
    internal readonly static Keyword EndColumnKey;
    internal readonly static Keyword ActKey;
    internal readonly static Keyword ColumnKey;
    internal readonly static Keyword LineKey;
    internal readonly static Keyword CardsKey;
    internal readonly static Keyword EndLineKey;
    internal readonly static Keyword StartColumnKey;
    internal readonly static Keyword PlayKey;
    internal readonly static Var NotEmptyVar;
    internal readonly static Var SeqVar;
    internal readonly static Var EqualsVar;
    internal readonly static Var FilterVar;
    internal readonly static Var IsSeqVar;
    internal readonly static Var LastVar;
    static LastPlayInTurn() {
        // These keywords are interned once here so that invoke can build its metadata map on each
        // call without interning again.
        StartLineKey = Keyword.intern((string)null, "start-line");
        SourceSpanKey = Keyword.intern((string)null, "source-span");
        EndColumnKey = Keyword.intern((string)null, "end-column");
        ActKey = Keyword.intern((string)null, "act");
        ColumnKey = Keyword.intern((string)null, "column");
        LineKey = Keyword.intern((string)null, "line");
        CardsKey = Keyword.intern((string)null, "cards");
        EndLineKey = Keyword.intern((string)null, "end-line");
        StartColumnKey = Keyword.intern((string)null, "start-column");
        PlayKey = Keyword.intern((string)null, "play");
        NotEmptyVar = RT.var("clojure.core", "not-empty");
        SeqVar = RT.var("clojure.core", "seq");
        EqualsVar = RT.var("clojure.core", "=");
        FilterVar = RT.var("clojure.core", "filter");
        IsSeqVar = RT.var("clojure.core", "seq?");
        LastVar = RT.var("clojure.core", "last");

    }

    public LastPlayInTurn() {
    }

    public override object invoke(object on_turn)
    {
        // A fresh PlayCards instance is wrapped with line, column and source-span metadata. filter
        // ignores metadata, so this has no effect on which entries are kept. Only truthiness of
        // PlayCards' result matters here: it returns the card collection rather than true.
        return ((IFn)LastVar.getRawRoot()).invoke(((IFn)FilterVar.getRawRoot()).invoke(((IObj)(new PlayCards())).withMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys((object)LineKey, (object)71, (object)ColumnKey, (object)16, (object)SourceSpanKey, (object)(APersistentMap)RT.mapUniqueKeys((object)StartLineKey, (object)71, (object)StartColumnKey, (object)16, (object)EndLineKey, (object)71, (object)EndColumnKey, (object)79))), on_turn));;
    }

    public override bool HasArity(int c) {
        if (c != 1) {
            return false;
        }
        return true;
    }
}
