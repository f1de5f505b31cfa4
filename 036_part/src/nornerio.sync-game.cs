/*
 * Builds the function objects of a Clojure namespace that converts values to and from EDN text and
 * queries an operation history. The loader refers clojure.core and requires clojure.walk,
 * clojure.edn and two helper namespaces, and a second function adds the namespace symbol to the
 * loaded-libs ref. Conversion is done by pairing a per-node step with a tree walker: records are
 * datafied or rebuilt through prewalk, and nodes whose metadata holds a clojure.datafy/class entry
 * are wrapped as {:data :meta} maps by postwalk before printing and unwrapped by postwalk after
 * reading. The history functions read :latest-state or :operations and select operations by :sn,
 * returning vectors sorted by :sn.
 */
using clojure.lang;

/// <summary>
/// Zero-argument function that loads the namespace's dependencies; the require and refer vars are
/// resolved once in the static constructor, and their current root values are read on each call.
/// </summary>
public class SyncGameNamespaceLoader : clojure.lang.AFunction {
    internal static clojure.lang.Var RequireVar;
    internal static clojure.lang.Var ReferVar;
    static SyncGameNamespaceLoader() {
        RequireVar = clojure.lang.RT.var("clojure.core", "require");
        ReferVar = clojure.lang.RT.var("clojure.core", "refer");
    }
    public SyncGameNamespaceLoader() {
    }
    public override object invoke() {
        // Pushes an empty thread-binding frame around the loading work; the finally block pops it
        // even when refer or require throws, so the thread's binding stack is left as it was.
        clojure.lang.Var.pushThreadBindings((clojure.lang.Associative)clojure.lang.PersistentArrayMap.EMPTY);
        try {
            ((clojure.lang.IFn)(object)ReferVar.getRawRoot()).invoke((object)clojure.lang.Symbol.intern((string)null, "clojure.core"));
            // All four namespaces are required in a single call, each passed as a one-element
            // vector; whatever require returns becomes this function's return value.
            return ((clojure.lang.IFn)(object)RequireVar.getRawRoot()).invoke((object)clojure.lang.RT.vector((object)clojure.lang.Symbol.intern((string)null, "clojure.walk")), (object)clojure.lang.RT.vector((object)clojure.lang.Symbol.intern((string)null, "clojure.edn")), (object)clojure.lang.RT.vector((object)clojure.lang.Symbol.intern((string)null, "nornerio.sync-game.impl")), (object)clojure.lang.RT.vector((object)clojure.lang.Symbol.intern((string)null, "nornerio.sync-game.utils")));
        }
        finally {
            clojure.lang.Var.popThreadBindings();
        }
    }
    /// <summary>
    /// Only zero arguments are reported as supported, matching the single invoke overload; the
    /// other classes follow the same pattern for their own arities.
    /// </summary>
    public override bool HasArity(int x) {
        if (x != 0) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Registers the namespace symbol in clojure.core's *loaded-libs* ref, so later requires of it are
/// treated as already loaded.
/// </summary>
public class SyncGameRefUpdater : clojure.lang.AFunction {
    internal static clojure.lang.Var ConjVar;
    internal static clojure.lang.Var CommuteVar;
    internal static clojure.lang.Var DerefVar;
    static SyncGameRefUpdater() {
        ConjVar = clojure.lang.RT.var("clojure.core", "conj");
        CommuteVar = clojure.lang.RT.var("clojure.core", "commute");
        DerefVar = clojure.lang.RT.var("clojure.core", "deref");
    }
    public SyncGameRefUpdater() {
    }
    public override object invoke() {
        // deref on the *loaded-libs* var yields the ref it holds, and commute then conjes the
        // symbol onto that ref's set; commute only works inside a transaction, so this must be
        // called within one, and conj onto a set keeps a repeated symbol as a single entry.
        return ((clojure.lang.IFn)(object)CommuteVar.getRawRoot()).invoke((object)((clojure.lang.IFn)(object)DerefVar.getRawRoot()).invoke((object)clojure.lang.RT.var("clojure.core", "*loaded-libs*")), (object)ConjVar.getRawRoot(), (object)clojure.lang.Symbol.intern((string)null, "nornerio.sync-game"));
    }
    public override bool HasArity(int x) {
        if (x != 0) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Per-node step for a prewalk: records are replaced by the result of datafy from the utils
/// namespace, and every other value is returned unchanged.
/// </summary>
public class DatafyIfRecord : clojure.lang.AFunction {
    internal static clojure.lang.Var RecordPredicateVar;
    internal static clojure.lang.Var DatafyVar;
    static DatafyIfRecord() {
        RecordPredicateVar = clojure.lang.RT.var("clojure.core", "record?");
        DatafyVar = clojure.lang.RT.var("nornerio.sync-game.utils", "datafy");
    }
    public DatafyIfRecord() {
    }
    public override object invoke(object x) {
        object isRecord = ((clojure.lang.IFn)(object)RecordPredicateVar.getRawRoot()).invoke(x);
        // The truthiness test treats null and a boxed false as false and anything else as true,
        // matching Clojure's rule; the same check recurs throughout the other classes.
        return (isRecord is bool ? (bool)isRecord : isRecord != null) ? (object)((clojure.lang.IFn)(object)DatafyVar.getRawRoot()).invoke(x) : x;
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Applies DatafyIfRecord top-down over an entire form.
/// </summary>
public class DatafyWalker : clojure.lang.AFunction {
    internal static clojure.lang.Keyword StartLineKey;
    internal static clojure.lang.Keyword SourceSpanKey;
    internal static clojure.lang.Keyword EndColumnKey;
    internal static clojure.lang.Keyword ColumnKey;
    internal static clojure.lang.Keyword LineKey;
    internal static clojure.lang.Keyword EndLineKey;
    internal static clojure.lang.Keyword StartColumnKey;
    internal static clojure.lang.Var RecordPredicateVar;
    internal static clojure.lang.Var DatafyVar;
    internal static clojure.lang.Var PrewalkVar;
    static DatafyWalker() {
        StartLineKey = clojure.lang.Keyword.intern((string)null, "start-line");
        SourceSpanKey = clojure.lang.Keyword.intern((string)null, "source-span");
        EndColumnKey = clojure.lang.Keyword.intern((string)null, "end-column");
        ColumnKey = clojure.lang.Keyword.intern((string)null, "column");
        LineKey = clojure.lang.Keyword.intern((string)null, "line");
        EndLineKey = clojure.lang.Keyword.intern((string)null, "end-line");
        StartColumnKey = clojure.lang.Keyword.intern((string)null, "start-column");
        RecordPredicateVar = clojure.lang.RT.var("clojure.core", "record?");
        DatafyVar = clojure.lang.RT.var("nornerio.sync-game.utils", "datafy");
        PrewalkVar = clojure.lang.RT.var("clojure.walk", "prewalk");
    }
    public DatafyWalker() {
    }
    public override object invoke(object obj) {
        // prewalk transforms a node before descending into it, so a record is datafied first and
        // the walk then continues into the children of the datafied value, reaching records nested
        // inside it as well.
        return ((clojure.lang.IFn)(object)PrewalkVar.getRawRoot()).invoke((object)new DatafyIfRecord(), obj);
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Per-node step that rebuilds a record from plain data whose metadata names a class under the
/// :clojure.datafy/class key.
/// </summary>
public class DataAndMetaToRecord : clojure.lang.AFunction {
    internal static clojure.lang.Keyword ClassKey;
    internal static clojure.lang.Var MetaVar;
    internal static clojure.lang.Var DataAndMetaToRecordVar;
    static DataAndMetaToRecord() {
        ClassKey = clojure.lang.Keyword.intern("clojure.datafy", "class");
        MetaVar = clojure.lang.RT.var("clojure.core", "meta");
        DataAndMetaToRecordVar = clojure.lang.RT.var("nornerio.sync-game.impl", "data-and-meta->record");
    }
    public DataAndMetaToRecord() {
    }
    public override object invoke(object x) {
        // The namespaced keyword is used as a lookup function on the metadata; a value without
        // metadata gives nil here, the lookup on nil gives nil, and the value is returned
        // unchanged.
        object meta = ((clojure.lang.IFn)(object)MetaVar.getRawRoot()).invoke(x);
        object recordClass = ((clojure.lang.IFn)(object)ClassKey).invoke(meta);
        // Both the data and its whole metadata map are handed to data-and-meta->record; a class
        // entry of nil or false counts as absent.
        return (recordClass is bool ? (bool)recordClass : recordClass != null) ? (object)((clojure.lang.IFn)(object)DataAndMetaToRecordVar.getRawRoot()).invoke(x, meta) : x;
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Applies DataAndMetaToRecord top-down over a form, the counterpart of DatafyWalker.
/// </summary>
public class RecordDatafier : clojure.lang.AFunction {
    internal static clojure.lang.Keyword StartLineKey;
    internal static clojure.lang.Keyword SourceSpanKey;
    internal static clojure.lang.Keyword EndColumnKey;
    internal static clojure.lang.Keyword ColumnKey;
    internal static clojure.lang.Keyword LineKey;
    internal static clojure.lang.Keyword EndLineKey;
    internal static clojure.lang.Keyword StartColumnKey;
    internal static clojure.lang.Keyword ClassKey;
    internal static clojure.lang.Var MetaVar;
    internal static clojure.lang.Var DataAndMetaToRecordVar;
    internal static clojure.lang.Var PrewalkVar;
    static RecordDatafier() {
        StartLineKey = clojure.lang.Keyword.intern((string)null, "start-line");
        SourceSpanKey = clojure.lang.Keyword.intern((string)null, "source-span");
        EndColumnKey = clojure.lang.Keyword.intern((string)null, "end-column");
        ColumnKey = clojure.lang.Keyword.intern((string)null, "column");
        LineKey = clojure.lang.Keyword.intern((string)null, "line");
        EndLineKey = clojure.lang.Keyword.intern((string)null, "end-line");
        StartColumnKey = clojure.lang.Keyword.intern((string)null, "start-column");
        ClassKey = clojure.lang.Keyword.intern("clojure.datafy", "class");
        MetaVar = clojure.lang.RT.var("clojure.core", "meta");
        DataAndMetaToRecordVar = clojure.lang.RT.var("nornerio.sync-game.impl", "data-and-meta->record");
        PrewalkVar = clojure.lang.RT.var("clojure.walk", "prewalk");
    }
    public RecordDatafier() {
    }
    public override object invoke(object edn) {
        // Because the node is replaced before its children are visited, the walker descends into
        // whatever data-and-meta->record returns, not into the original map.
        return ((clojure.lang.IFn)(object)PrewalkVar.getRawRoot()).invoke((object)new DataAndMetaToRecord(), edn);
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Per-node step used before printing: str prints without metadata by default, so nodes whose
/// metadata holds a class entry are turned into a plain map that carries the needed metadata keys
/// as ordinary data.
/// </summary>
public class MetaSelector : clojure.lang.AFunction {
    internal static clojure.lang.Keyword CtorKey;
    internal static clojure.lang.Keyword MetaKey;
    internal static clojure.lang.Keyword ClassKey;
    internal static clojure.lang.Keyword DataKey;
    internal static clojure.lang.Var MetaVar;
    internal static clojure.lang.Var SelectKeysVar;
    static MetaSelector() {
        CtorKey = clojure.lang.Keyword.intern((string)null, "ctor");
        MetaKey = clojure.lang.Keyword.intern((string)null, "meta");
        ClassKey = clojure.lang.Keyword.intern("clojure.datafy", "class");
        DataKey = clojure.lang.Keyword.intern((string)null, "data");
        MetaVar = clojure.lang.RT.var("clojure.core", "meta");
        SelectKeysVar = clojure.lang.RT.var("clojure.core", "select-keys");
    }
    public MetaSelector() {
    }
    public override object invoke(object x) {
        object meta = ((clojure.lang.IFn)(object)MetaVar.getRawRoot()).invoke(x);
        object recordClass = ((clojure.lang.IFn)(object)ClassKey).invoke(meta);
        // Example: a vector [1 2] with metadata {:clojure.datafy/class C, :ctor f, :other 3}
        // becomes {:data [1 2], :meta {:ctor f, :clojure.datafy/class C}}; select-keys drops
        // :other and simply omits :ctor when it is absent.
        return (recordClass is bool ? (bool)recordClass : recordClass != null) ? (object)clojure.lang.RT.mapUniqueKeys((object)DataKey, x, (object)MetaKey, (object)((clojure.lang.IFn)(object)SelectKeysVar.getRawRoot()).invoke(meta, (object)clojure.lang.RT.vector((object)CtorKey, (object)ClassKey))) : x;
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Turns a form into text, optionally compressed, with class metadata preserved as data through
/// MetaSelector.
/// </summary>
public class EdnCompressor : clojure.lang.AFunction {
    internal static clojure.lang.Keyword StartLineKey;
    internal static clojure.lang.Keyword CtorKey;
    internal static clojure.lang.Keyword SourceSpanKey;
    internal static clojure.lang.Keyword MetaKey;
    internal static clojure.lang.Keyword EndColumnKey;
    internal static clojure.lang.Keyword ColumnKey;
    internal static clojure.lang.Keyword LineKey;
    internal static clojure.lang.Keyword EndLineKey;
    internal static clojure.lang.Keyword StartColumnKey;
    internal static clojure.lang.Keyword ClassKey;
    internal static clojure.lang.Keyword DataKey;
    internal static clojure.lang.Var MetaVar;
    internal static clojure.lang.Var SelectKeysVar;
    internal static clojure.lang.Var CompressStrVar;
    internal static clojure.lang.Var PostwalkVar;
    internal static clojure.lang.Var StrVar;
    static EdnCompressor() {
        StartLineKey = clojure.lang.Keyword.intern((string)null, "start-line");
        CtorKey = clojure.lang.Keyword.intern((string)null, "ctor");
        SourceSpanKey = clojure.lang.Keyword.intern((string)null, "source-span");
        MetaKey = clojure.lang.Keyword.intern((string)null, "meta");
        EndColumnKey = clojure.lang.Keyword.intern((string)null, "end-column");
        ColumnKey = clojure.lang.Keyword.intern((string)null, "column");
        LineKey = clojure.lang.Keyword.intern((string)null, "line");
        EndLineKey = clojure.lang.Keyword.intern((string)null, "end-line");
        StartColumnKey = clojure.lang.Keyword.intern((string)null, "start-column");
        ClassKey = clojure.lang.Keyword.intern("clojure.datafy", "class");
        DataKey = clojure.lang.Keyword.intern((string)null, "data");
        MetaVar = clojure.lang.RT.var("clojure.core", "meta");
        SelectKeysVar = clojure.lang.RT.var("clojure.core", "select-keys");
        CompressStrVar = clojure.lang.RT.var("nornerio.sync-game.impl", "compress-str");
        PostwalkVar = clojure.lang.RT.var("clojure.walk", "postwalk");
        StrVar = clojure.lang.RT.var("clojure.core", "str");
    }
    public EdnCompressor() {
    }
    /// <summary>
    /// The one-argument call forwards to the two-argument overload with compress set to true.
    /// </summary>
    public override object invoke(object edn) {
        return ((clojure.lang.IFn)(object)this).invoke(edn, (object)Magic.Constants.True);
    }
    public override object invoke(object edn, object compress) {
        // postwalk visits children before their parent, so nested tagged nodes are wrapped before
        // the node that encloses them; the cast holds because str always returns a string.
        string text = (string)((clojure.lang.IFn)(object)StrVar.getRawRoot()).invoke((object)((clojure.lang.IFn)(object)PostwalkVar.getRawRoot()).invoke((object)new MetaSelector(), edn));
        // A truthy compress flag sends the text through compress-str; nil or false returns the
        // plain printed text.
        return (compress is bool ? (bool)compress : compress != null) ? ((clojure.lang.IFn)(object)CompressStrVar.getRawRoot()).invoke((object)text) : (object)text;
    }
    /// <summary>
    /// Accepts one or two arguments, matching the two invoke overloads.
    /// </summary>
    public override bool HasArity(int x) {
        if (x != 1 && x != 2) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Per-node step applied after reading: undoes MetaSelector's wrapping by turning a {:data :meta}
/// map back into its data value.
/// </summary>
public class RecordDataRestorer : clojure.lang.AFunction {
    internal static clojure.lang.Keyword MetaKey;
    internal static clojure.lang.Keyword DataKey;
    internal static clojure.lang.Var WithMetaVar;
    internal static clojure.lang.Var DataOfRecordPredicateVar;
    static RecordDataRestorer() {
        MetaKey = clojure.lang.Keyword.intern((string)null, "meta");
        DataKey = clojure.lang.Keyword.intern((string)null, "data");
        WithMetaVar = clojure.lang.RT.var("clojure.core", "with-meta");
        DataOfRecordPredicateVar = clojure.lang.RT.var("nornerio.sync-game.impl", "data-of-record?");
    }
    public RecordDataRestorer() {
    }
    public override object invoke(object x) {
        object isDataOfRecord = ((clojure.lang.IFn)(object)DataOfRecordPredicateVar.getRawRoot()).invoke(x);
        // When data-of-record? accepts x, the :data value receives the :meta map as metadata, e.g.
        // {:data [1 2] :meta {:ctor f}} becomes [1 2] with metadata {:ctor f}; with-meta replaces,
        // rather than merges, any metadata already on the value.
        return (isDataOfRecord is bool ? (bool)isDataOfRecord : isDataOfRecord != null) ? (object)((clojure.lang.IFn)(object)WithMetaVar.getRawRoot()).invoke((object)((clojure.lang.IFn)(object)DataKey).invoke(x), (object)((clojure.lang.IFn)(object)MetaKey).invoke(x)) : x;
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Reads text produced on the printing side: optional uncompression, EDN parsing, then metadata
/// restoration.
/// </summary>
public class EdnDecompressor : clojure.lang.AFunction {
    internal static clojure.lang.Keyword StartLineKey;
    internal static clojure.lang.Keyword SourceSpanKey;
    internal static clojure.lang.Keyword MetaKey;
    internal static clojure.lang.Keyword EndColumnKey;
    internal static clojure.lang.Keyword ColumnKey;
    internal static clojure.lang.Keyword LineKey;
    internal static clojure.lang.Keyword EndLineKey;
    internal static clojure.lang.Keyword StartColumnKey;
    internal static clojure.lang.Keyword DataKey;
    internal static clojure.lang.Var CompressedStringPredicateVar;
    internal static clojure.lang.Var WithMetaVar;
    internal static clojure.lang.Var UncompressStrVar;
    internal static clojure.lang.Var ReadStringVar;
    internal static clojure.lang.Var PostwalkVar;
    internal static clojure.lang.Var DataOfRecordPredicateVar;
    static EdnDecompressor() {
        StartLineKey = clojure.lang.Keyword.intern((string)null, "start-line");
        SourceSpanKey = clojure.lang.Keyword.intern((string)null, "source-span");
        MetaKey = clojure.lang.Keyword.intern((string)null, "meta");
        EndColumnKey = clojure.lang.Keyword.intern((string)null, "end-column");
        ColumnKey = clojure.lang.Keyword.intern((string)null, "column");
        LineKey = clojure.lang.Keyword.intern((string)null, "line");
        EndLineKey = clojure.lang.Keyword.intern((string)null, "end-line");
        StartColumnKey = clojure.lang.Keyword.intern((string)null, "start-column");
        DataKey = clojure.lang.Keyword.intern((string)null, "data");
        CompressedStringPredicateVar = clojure.lang.RT.var("nornerio.sync-game.impl", "compressed-string?");
        WithMetaVar = clojure.lang.RT.var("clojure.core", "with-meta");
        UncompressStrVar = clojure.lang.RT.var("nornerio.sync-game.impl", "uncompress-str");
        ReadStringVar = clojure.lang.RT.var("clojure.edn", "read-string");
        PostwalkVar = clojure.lang.RT.var("clojure.walk", "postwalk");
        DataOfRecordPredicateVar = clojure.lang.RT.var("nornerio.sync-game.impl", "data-of-record?");
    }
    public EdnDecompressor() {
    }
    public override object invoke(object @string) {
        object isCompressed = ((clojure.lang.IFn)(object)CompressedStringPredicateVar.getRawRoot()).invoke(@string);
        // Only input that compressed-string? accepts is passed to uncompress-str; any other input
        // reaches the reader unchanged.
        object text = (isCompressed is bool ? (bool)isCompressed : isCompressed != null) ? ((clojure.lang.IFn)(object)UncompressStrVar.getRawRoot()).invoke(@string) : @string;
        // edn/read-string parses the text without evaluating it, and postwalk then restores
        // metadata bottom-up, so inner {:data :meta} maps are unwrapped before the map that
        // encloses them is checked.
        return ((clojure.lang.IFn)(object)PostwalkVar.getRawRoot()).invoke((object)new RecordDataRestorer(), (object)((clojure.lang.IFn)(object)ReadStringVar.getRawRoot()).invoke(text));
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Composes the namespace's object-&gt;edn and edn-&gt;str vars; the one-argument form passes true
/// as the second argument.
/// </summary>
public class ObjectToEdnString : clojure.lang.AFunction {
    internal static clojure.lang.Var ObjectToEdnVar;
    internal static clojure.lang.Var EdnToStrVar;
    static ObjectToEdnString() {
        ObjectToEdnVar = clojure.lang.RT.var("nornerio.sync-game", "object->edn");
        EdnToStrVar = clojure.lang.RT.var("nornerio.sync-game", "edn->str");
    }
    public ObjectToEdnString() {
    }
    public override object invoke(object obj) {
        return ((clojure.lang.IFn)(object)this).invoke(obj, (object)Magic.Constants.True);
    }
    public override object invoke(object obj, object x) {
        // The second argument is forwarded unchanged as edn->str's second parameter, after
        // object->edn has converted the object.
        return ((clojure.lang.IFn)(object)EdnToStrVar.getRawRoot()).invoke((object)((clojure.lang.IFn)(object)ObjectToEdnVar.getRawRoot()).invoke(obj), x);
    }
    public override bool HasArity(int x) {
        if (x != 1 && x != 2) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Runs the reverse chain: str-&gt;edn on the text first, then edn-&gt;object on the result.
/// </summary>
public class EdnStringToObject : clojure.lang.AFunction {
    internal static clojure.lang.Var StrToEdnVar;
    internal static clojure.lang.Var EdnToObjectVar;
    static EdnStringToObject() {
        StrToEdnVar = clojure.lang.RT.var("nornerio.sync-game", "str->edn");
        EdnToObjectVar = clojure.lang.RT.var("nornerio.sync-game", "edn->object");
    }
    public EdnStringToObject() {
    }
    public override object invoke(object @string) {
        return ((clojure.lang.IFn)(object)EdnToObjectVar.getRawRoot()).invoke((object)((clojure.lang.IFn)(object)StrToEdnVar.getRawRoot()).invoke(@string));
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Per-node step that replaces each record with the result of object-&gt;str and leaves every other
/// value alone.
/// </summary>
public class ObjectStringifier : clojure.lang.AFunction {
    internal static clojure.lang.Var RecordPredicateVar;
    internal static clojure.lang.Var ObjectToStrVar;
    static ObjectStringifier() {
        RecordPredicateVar = clojure.lang.RT.var("clojure.core", "record?");
        ObjectToStrVar = clojure.lang.RT.var("nornerio.sync-game", "object->str");
    }
    public ObjectStringifier() {
    }
    public override object invoke(object x) {
        object isRecord = ((clojure.lang.IFn)(object)RecordPredicateVar.getRawRoot()).invoke(x);
        return (isRecord is bool ? (bool)isRecord : isRecord != null) ? (object)((clojure.lang.IFn)(object)ObjectToStrVar.getRawRoot()).invoke(x) : x;
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Applies ObjectStringifier top-down over a form.
/// </summary>
public class ObjectStringWalker : clojure.lang.AFunction {
    internal static clojure.lang.Keyword StartLineKey;
    internal static clojure.lang.Keyword SourceSpanKey;
    internal static clojure.lang.Keyword EndColumnKey;
    internal static clojure.lang.Keyword ColumnKey;
    internal static clojure.lang.Keyword LineKey;
    internal static clojure.lang.Keyword EndLineKey;
    internal static clojure.lang.Keyword StartColumnKey;
    internal static clojure.lang.Var RecordPredicateVar;
    internal static clojure.lang.Var ObjectToStrVar;
    internal static clojure.lang.Var PrewalkVar;
    static ObjectStringWalker() {
        StartLineKey = clojure.lang.Keyword.intern((string)null, "start-line");
        SourceSpanKey = clojure.lang.Keyword.intern((string)null, "source-span");
        EndColumnKey = clojure.lang.Keyword.intern((string)null, "end-column");
        ColumnKey = clojure.lang.Keyword.intern((string)null, "column");
        LineKey = clojure.lang.Keyword.intern((string)null, "line");
        EndLineKey = clojure.lang.Keyword.intern((string)null, "end-line");
        StartColumnKey = clojure.lang.Keyword.intern((string)null, "start-column");
        RecordPredicateVar = clojure.lang.RT.var("clojure.core", "record?");
        ObjectToStrVar = clojure.lang.RT.var("nornerio.sync-game", "object->str");
        PrewalkVar = clojure.lang.RT.var("clojure.walk", "prewalk");
    }
    public ObjectStringWalker() {
    }
    public override object invoke(object form) {
        // prewalk replaces a record before descending into it, so the walker then visits the value
        // object->str returned instead of the record's fields; when that value is a string it has
        // no children, and records held inside the converted record are not visited on their own.
        return ((clojure.lang.IFn)(object)PrewalkVar.getRawRoot()).invoke((object)new ObjectStringifier(), form);
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Per-node step that decodes, through str-&gt;object, any value that compressed-string? accepts;
/// other values pass through unchanged.
/// </summary>
public class StringToObjectIfCompressed : clojure.lang.AFunction {
    internal static clojure.lang.Var CompressedStringPredicateVar;
    internal static clojure.lang.Var StrToObjectVar;
    static StringToObjectIfCompressed() {
        CompressedStringPredicateVar = clojure.lang.RT.var("nornerio.sync-game.impl", "compressed-string?");
        StrToObjectVar = clojure.lang.RT.var("nornerio.sync-game", "str->object");
    }
    public StringToObjectIfCompressed() {
    }
    public override object invoke(object x) {
        object isCompressed = ((clojure.lang.IFn)(object)CompressedStringPredicateVar.getRawRoot()).invoke(x);
        return (isCompressed is bool ? (bool)isCompressed : isCompressed != null) ? (object)((clojure.lang.IFn)(object)StrToObjectVar.getRawRoot()).invoke(x) : x;
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
public class StringObjectWalker : clojure.lang.AFunction {
    internal static clojure.lang.Keyword StartLineKey;
    internal static clojure.lang.Keyword SourceSpanKey;
    internal static clojure.lang.Keyword EndColumnKey;
    internal static clojure.lang.Keyword ColumnKey;
    internal static clojure.lang.Keyword LineKey;
    internal static clojure.lang.Keyword EndLineKey;
    internal static clojure.lang.Keyword StartColumnKey;
    internal static clojure.lang.Var CompressedStringPredicateVar;
    internal static clojure.lang.Var StrToObjectVar;
    internal static clojure.lang.Var PrewalkVar;
    static StringObjectWalker() {
        StartLineKey = clojure.lang.Keyword.intern((string)null, "start-line");
        SourceSpanKey = clojure.lang.Keyword.intern((string)null, "source-span");
        EndColumnKey = clojure.lang.Keyword.intern((string)null, "end-column");
        ColumnKey = clojure.lang.Keyword.intern((string)null, "column");
        LineKey = clojure.lang.Keyword.intern((string)null, "line");
        EndLineKey = clojure.lang.Keyword.intern((string)null, "end-line");
        StartColumnKey = clojure.lang.Keyword.intern((string)null, "start-column");
        CompressedStringPredicateVar = clojure.lang.RT.var("nornerio.sync-game.impl", "compressed-string?");
        StrToObjectVar = clojure.lang.RT.var("nornerio.sync-game", "str->object");
        PrewalkVar = clojure.lang.RT.var("clojure.walk", "prewalk");
    }
    public StringObjectWalker() {
    }
    public override object invoke(object form) {
        // Top-down walk, so a decoded value is itself walked and any compressed strings found
        // inside it are decoded as well.
        return ((clojure.lang.IFn)(object)PrewalkVar.getRawRoot()).invoke((object)new StringToObjectIfCompressed(), form);
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Reads the :latest-state entry of a history map; a missing key or a nil history gives nil.
/// </summary>
public class LatestStateSelector : clojure.lang.AFunction {
    internal static clojure.lang.Keyword LatestStateKey;
    static LatestStateSelector() {
        LatestStateKey = clojure.lang.Keyword.intern((string)null, "latest-state");
    }
    public LatestStateSelector() {
    }
    public override object invoke(object history) {
        return ((clojure.lang.IFn)(object)LatestStateKey).invoke(history);
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
public class LastOperationSelector : clojure.lang.AFunction {
    internal static clojure.lang.Keyword OperationsKey;
    internal static clojure.lang.Var LastVar;
    static LastOperationSelector() {
        OperationsKey = clojure.lang.Keyword.intern((string)null, "operations");
        LastVar = clojure.lang.RT.var("clojure.core", "last");
    }
    public LastOperationSelector() {
    }
    public override object invoke(object history) {
        // last walks the :operations collection from its start, so its cost grows linearly with
        // the length even for vectors; missing or empty operations give nil.
        return ((clojure.lang.IFn)(object)LastVar.getRawRoot()).invoke((object)((clojure.lang.IFn)(object)OperationsKey).invoke(history));
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Filter predicate built fresh by OperationsSinceSn for each call; SnThreshold is assigned after
/// construction and must be set before the first use.
/// </summary>
public class SnAtLeastPredicate : clojure.lang.AFunction, Magic.Function<bool, object> {
    internal static clojure.lang.Keyword SnKey;
    internal object SnThreshold;
    static SnAtLeastPredicate() {
        SnKey = clojure.lang.Keyword.intern((string)null, "sn");
    }
    public SnAtLeastPredicate() {
    }
    public bool invokeTyped(object x) {
        // Keeps an operation whose :sn is greater than or equal to the threshold; a missing :sn
        // yields nil, which is not a number, so the comparison throws instead of returning false.
        return clojure.lang.Numbers.gte((object)((clojure.lang.IFn)(object)SnKey).invoke(x), SnThreshold);
    }
    public override object invoke(object x) {
        // Boxes the typed result into the shared true and false constants so that filter can call
        // this like any Clojure predicate.
        return invokeTyped(x) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Returns the history's operations whose :sn is at least sn, as a vector sorted by :sn.
/// </summary>
public class OperationsSinceSn : clojure.lang.AFunction {
    internal static clojure.lang.Keyword OperationsKey;
    internal static clojure.lang.Keyword SnKey;
    internal static clojure.lang.Var SortByVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var FilterVar;
    internal static clojure.lang.Var SeqPredicateVar;
    internal static clojure.lang.Var VecVar;
    static OperationsSinceSn() {
        OperationsKey = clojure.lang.Keyword.intern((string)null, "operations");
        SnKey = clojure.lang.Keyword.intern((string)null, "sn");
        SortByVar = clojure.lang.RT.var("clojure.core", "sort-by");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        FilterVar = clojure.lang.RT.var("clojure.core", "filter");
        SeqPredicateVar = clojure.lang.RT.var("clojure.core", "seq?");
        VecVar = clojure.lang.RT.var("clojure.core", "vec");
    }
    public OperationsSinceSn() {
    }
    public override object invoke(object history, object sn) {
        object isSeq = ((clojure.lang.IFn)(object)SeqPredicateVar.getRawRoot()).invoke(history);
        // A history passed as a seq of alternating keys and values is turned into a hash map
        // first, e.g. (:operations ops) becomes {:operations ops}; an empty list gives seq nil and
        // an empty map.
        object historyMap = (isSeq is bool ? (bool)isSeq : isSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(object)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((object)(clojure.lang.ISeq)history)) : history;
        // RT.get gives nil for a missing key, filtering nil gives an empty sequence, and the
        // method then returns an empty vector.
        object operations = clojure.lang.RT.get(historyMap, (object)OperationsKey);
        clojure.lang.IFn vec = (clojure.lang.IFn)(object)VecVar.getRawRoot();
        clojure.lang.IFn sortBy = (clojure.lang.IFn)(object)SortByVar.getRawRoot();
        clojure.lang.Keyword snKey = SnKey;
        clojure.lang.IFn filter = (clojure.lang.IFn)(object)FilterVar.getRawRoot();
        SnAtLeastPredicate atLeastSn = new SnAtLeastPredicate();
        atLeastSn.SnThreshold = sn;
        // Example: operations with :sn 5, 2 and 3 and sn 3 keep 5 and 3, which sort-by returns as
        // the 3 operation then the 5 one; sort-by is stable, so equal :sn values keep their
        // original relative order, and vec forces the lazy filter into a vector.
        return vec.invoke((object)sortBy.invoke((object)snKey, (object)filter.invoke((object)atLeastSn, operations)));
    }
    public override bool HasArity(int x) {
        if (x != 2) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Filter step that calls SnValues with an operation's :sn; a set returns the element when it is
/// present and nil otherwise, so a nil or false :sn never matches even when the set contains it.
/// </summary>
public class SnKeySelector : clojure.lang.AFunction {
    internal static clojure.lang.Keyword SnKey;
    /// <summary>
    /// Must be set to a callable value, normally a set, before the first invoke, because invoke
    /// casts it to IFn.
    /// </summary>
    internal object SnValues;
    static SnKeySelector() {
        SnKey = clojure.lang.Keyword.intern((string)null, "sn");
    }
    public SnKeySelector() {
    }
    public override object invoke(object x) {
        return ((clojure.lang.IFn)SnValues).invoke((object)((clojure.lang.IFn)(object)SnKey).invoke(x));
    }
    public override bool HasArity(int x) {
        if (x != 1) {
            return false;
        }
        return true;
    }
}
/// <summary>
/// Returns the operations whose :sn appears in sns, as a vector sorted by :sn.
/// </summary>
public class OperationsInSnSet : clojure.lang.AFunction {
    internal static clojure.lang.Keyword OperationsKey;
    internal static clojure.lang.Keyword SnKey;
    internal static clojure.lang.Var SortByVar;
    internal static clojure.lang.Var SetVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var FilterVar;
    internal static clojure.lang.Var SeqPredicateVar;
    internal static clojure.lang.Var VecVar;
    static OperationsInSnSet() {
        OperationsKey = clojure.lang.Keyword.intern((string)null, "operations");
        SnKey = clojure.lang.Keyword.intern((string)null, "sn");
        SortByVar = clojure.lang.RT.var("clojure.core", "sort-by");
        SetVar = clojure.lang.RT.var("clojure.core", "set");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        FilterVar = clojure.lang.RT.var("clojure.core", "filter");
        SeqPredicateVar = clojure.lang.RT.var("clojure.core", "seq?");
        VecVar = clojure.lang.RT.var("clojure.core", "vec");
    }
    public OperationsInSnSet() {
    }
    public override object invoke(object history, object sns) {
        object isSeq = ((clojure.lang.IFn)(object)SeqPredicateVar.getRawRoot()).invoke(history);
        // Same seq-to-map handling as OperationsSinceSn, so histories passed as key-value seqs are
        // also accepted.
        object historyMap = (isSeq is bool ? (bool)isSeq : isSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(object)((clojure.lang.IFn)(object)SeqVar.getRawRoot()).invoke((object)(clojure.lang.ISeq)history)) : history;
        object operations = clojure.lang.RT.get(historyMap, (object)OperationsKey);
        // set turns any collection of sequence numbers into a set that can be called as a lookup
        // function, dropping duplicates; e.g. [3 1 3] becomes #{1 3}, and nil becomes an empty set
        // that matches nothing.
        object snSet = ((clojure.lang.IFn)(object)SetVar.getRawRoot()).invoke(sns);
        clojure.lang.IFn vec = (clojure.lang.IFn)(object)VecVar.getRawRoot();
        clojure.lang.IFn sortBy = (clojure.lang.IFn)(object)SortByVar.getRawRoot();
        clojure.lang.Keyword snKey = SnKey;
        clojure.lang.IFn filter = (clojure.lang.IFn)(object)FilterVar.getRawRoot();
        SnKeySelector inSnSet = new SnKeySelector();
        inSnSet.SnValues = snSet;
        // Example: :sn values 4, 1 and 3 with sns [3 1] keep 1 and 3, returned with the 1
        // operation first; an :sn absent from the set is dropped, and vec realises the lazy
        // result.
        return vec.invoke((object)sortBy.invoke((object)snKey, (object)filter.invoke((object)inSnSet, operations)));
    }
    public override bool HasArity(int x) {
        if (x != 2) {
            return false;
        }
        return true;
    }
}
