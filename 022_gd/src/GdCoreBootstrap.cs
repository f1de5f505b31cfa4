/*
 * Loads nornerio.gd.core. The header switches into the namespace, refers clojure.core, requires
 * clojure.set and clojure.string, and records the namespace in *loaded-libs*. The numbered exprs
 * then bind the namespace's vars in a fixed order. GdNamespaceLoader and GdLoadedLibsUpdater are
 * the reusable parts of that header; the combination namespace uses them as well.
 */
using clojure.lang;

/// <summary>
/// Runs nornerio.gd.core's top-level forms in order; levels (expr 23) must be bound before
/// level-&gt;int and int-&gt;level (exprs 24, 25) read it.
/// </summary>
public static class GdCoreBootstrap
{
    public static void Initialize()
    {
        // The header must run first because in-ns sets the current namespace that refer and
        // require act on.
        a.gd_expr_2.eval();
        a.gd.core_expr_0.eval();
        a.gd.core_expr_1.eval();
        a.gd.core_expr_8.eval();
        a.gd.core_expr_9.eval();
        a.gd.core_expr_10.eval();
        a.gd.core_expr_11.eval();
        a.gd.core_expr_12.eval();
        a.gd.core_expr_13.eval();
        a.gd.core_expr_14.eval();
        a.gd.core_expr_15.eval();
        a.gd.core_expr_16.eval();
        a.gd.core_expr_17.eval();
        a.gd.core_expr_18.eval();
        a.gd.core_expr_19.eval();
        a.gd.core_expr_20.eval();
        a.gd.core_expr_21.eval();
        a.gd.core_expr_22.eval();
        a.gd.core_expr_23.eval();
        a.gd.core_expr_24.eval();
        a.gd.core_expr_25.eval();
        a.gd.core_expr_26.eval();
        a.gd.core_expr_27.eval();
        a.gd.core_expr_28.eval();
        a.gd.core_expr_29.eval();
        a.gd.core_expr_30.eval();
        a.gd.core_expr_31.eval();
        a.gd.core_expr_32.eval();
        a.gd.core_expr_33.Register();
        a.gd.core_expr_34.Register();
    }
}

/// <summary>
/// The loader of a nornerio.gd namespace header: refers clojure.core, then requires the libspecs in
/// Requires.
/// </summary>
public class GdNamespaceLoader : AFunction
{
    /// <summary>
    /// Resolved once at type initialization and dereferenced on each call.
    /// </summary>
    internal static Var RequireVar = RT.var("clojure.core", "require");
    internal static Var ReferVar = RT.var("clojure.core", "refer");
    internal object[] Requires = new object[0];

    public override object invoke()
    {
        // An empty binding frame is pushed and then popped in finally, so the thread's binding
        // stack stays balanced even if require throws.
        Var.pushThreadBindings(PersistentArrayMap.EMPTY);
        try
        {
            ((IFn)ReferVar.getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            // Each libspec becomes a separate argument, so two vectors produce (require
            // [clojure.set] [clojure.string]). With none, require is skipped and the result is
            // null.
            return Requires.Length == 0 ? null : ((IFn)RequireVar.getRawRoot()).applyTo(RT.seq(Requires));
        }
        finally
        {
            Var.popThreadBindings();
        }
    }

    public override bool HasArity(int arity) => arity == 0;
}

/// <summary>
/// Adds the symbol Lib to *loaded-libs*; run inside a transaction by each namespace header.
/// </summary>
public class GdLoadedLibsUpdater : AFunction
{
    internal static Var ConjVar;
    internal static Var CommuteVar;
    internal static Var DerefVar;
    internal Symbol Lib;
    static GdLoadedLibsUpdater()
    {
        ConjVar = RT.var("clojure.core", "conj");
        CommuteVar = RT.var("clojure.core", "commute");
        DerefVar = RT.var("clojure.core", "deref");
    }
    public override object invoke()
    {
        // Dereferencing the *loaded-libs* var gives its ref, and conj of Lib is commuted onto it.
        // commute needs the transaction that runInTransaction provides.
        return ((IFn)CommuteVar.getRawRoot()).invoke(((IFn)DerefVar.getRawRoot()).invoke(RT.var("clojure.core", "*loaded-libs*")), ConjVar.getRawRoot(), Lib);
    }
    public override bool HasArity(int arity) => arity == 0;
}

namespace a
{
    public static class gd_expr_2
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.gd.core"));
            ((IFn)new GdNamespaceLoader { Requires = new object[] { RT.vector(Symbol.intern(null, "clojure.set")), RT.vector(Symbol.intern(null, "clojure.string")) } }).invoke();
            if (!Symbol.intern(null, "nornerio.gd.core").Equals(Symbol.intern(null, "clojure.core")))
            {
                LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.gd.core") });
            }
        }
    }
}
