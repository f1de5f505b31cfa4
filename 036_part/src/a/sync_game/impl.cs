using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using clojure.lang;

/// <summary>
/// (compress-str s): s as UTF-8, gzipped, in base64 text.
/// </summary>
public class CompressStr : AFunction
{
    public override object invoke(object s)
    {
        var output = new MemoryStream();
        using (var gzip = new GZipStream(output, CompressionLevel.Optimal, true))
        {
            byte[] bytes = Encoding.UTF8.GetBytes((string)s);
            gzip.Write(bytes, 0, bytes.Length);
        }
        return Convert.ToBase64String(output.ToArray());
    }

    public override bool HasArity(int x) => x == 1;
}

/// <summary>
/// (uncompress-str s): the text that compress-str turned into s.
/// </summary>
public class UncompressStr : AFunction
{
    public override object invoke(object s)
    {
        using (var reader = new StreamReader(new GZipStream(new MemoryStream(Convert.FromBase64String((string)s)), CompressionMode.Decompress), Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }

    public override bool HasArity(int x) => x == 1;
}

/// <summary>
/// (compressed-string? x): whether x is a string that compress-str made: base64 whose bytes open
/// with the gzip magic 1f 8b and the deflate method 08, which base64 writes as "H4sI".
/// </summary>
public class CompressedStringPredicate : AFunction
{
    public override object invoke(object x)
    {
        return x is string s && s.StartsWith("H4sI", StringComparison.Ordinal) && Convert.TryFromBase64String(s, new byte[s.Length], out _)
            ? Magic.Constants.True : Magic.Constants.False;
    }

    public override bool HasArity(int x) => x == 1;
}

/// <summary>
/// (data-of-record? x): whether x is the {:data d :meta m} map that edn-&gt;str writes for a value
/// with record metadata.
/// </summary>
public class DataOfRecordPredicate : AFunction
{
    internal static Keyword DataKey = Keyword.intern(null, "data");
    internal static Keyword MetaKey = Keyword.intern(null, "meta");

    public override object invoke(object x)
    {
        return x is IPersistentMap m && m.count() == 2 && m.containsKey(DataKey) && m.containsKey(MetaKey) ? Magic.Constants.True : Magic.Constants.False;
    }

    public override bool HasArity(int x) => x == 1;
}

/// <summary>
/// (data-and-meta-&gt;record data meta): rebuilds the record whose datafy gave data. Its constructor
/// is the :ctor of meta, or else map-&gt;Name, in the namespace of the class named by
/// :clojure.datafy/class (the namespace with - written _). A map-&gt;Name constructor takes data; any
/// other takes the values of data named by its arglist, in order.
/// </summary>
public class RecordFromDataAndMeta : AFunction
{
    internal static Keyword CtorKey = Keyword.intern(null, "ctor");
    internal static Keyword ClassKey = Keyword.intern("clojure.datafy", "class");
    internal static Keyword ArglistsKey = Keyword.intern(null, "arglists");
    internal static Var RequireVar = RT.var("clojure.core", "require");

    public override object invoke(object data, object meta)
    {
        string className = ((Symbol)RT.get(meta, ClassKey)).Name;
        int dot = className.LastIndexOf('.');
        string ns = className.Substring(0, dot).Replace('_', '-');
        object ctor = RT.get(meta, CtorKey);
        string ctorName = ctor != null ? ((Symbol)ctor).Name : "map->" + className.Substring(dot + 1);
        ((IFn)RequireVar.getRawRoot()).invoke(Symbol.intern(null, ns));
        Var f = RT.var(ns, ctorName);
        if (ctorName.StartsWith("map->", StringComparison.Ordinal))
        {
            return f.invoke(data);
        }
        var args = new System.Collections.Generic.List<object>();
        for (ISeq s = RT.seq(RT.first(RT.get(f.meta(), ArglistsKey))); s != null; s = s.next())
        {
            args.Add(RT.get(data, Keyword.intern((Symbol)s.first())));
        }
        return f.applyTo(RT.seq(args.ToArray()));
    }

    public override bool HasArity(int x) => x == 2;
}

public static class SyncGameImplInitializer
{
    public static void Initialize()
    {
        a.sync_game.impl_expr_0.eval();
        a.sync_game.impl_expr_1.eval();
    }
}

namespace a.sync_game
{
    public static class impl_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.sync-game.impl"));
            ((IFn)new GdNamespaceLoader()).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.sync-game.impl") });
        }
    }

    public static class impl_expr_1
    {
        static void Def(string name, IFn fn, params string[] args)
        {
            Var v = RT.var("nornerio.sync-game.impl", name);
            v.bindRoot(fn);
            v.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(Array.ConvertAll(args, a => (object)Symbol.intern(null, a))) })));
        }

        public static void eval()
        {
            Def("compress-str", new CompressStr(), "s");
            Def("uncompress-str", new UncompressStr(), "s");
            Def("compressed-string?", new CompressedStringPredicate(), "x");
            Def("data-of-record?", new DataOfRecordPredicate(), "x");
            Def("data-and-meta->record", new RecordFromDataAndMeta(), "data", "meta");
        }
    }
}
