/*
 * Loads and registers the nornerio.integrated-client namespace, then gathers handles to the
 * functions used to build its client system. Initialize must run first, and its three eval steps
 * run in a fixed order. core_expr_27 switches into the namespace, runs
 * IntegratedClientNamespaceLoader to refer clojure.core and require the listed libraries, then
 * records the namespace in *loaded-libs* inside an STM transaction via
 * IntegratedClientLoadedLibsRegistrar. SystemRegistry's static constructor resolves Vars for the
 * system maps and sync sources of those libraries. As a RestFn it accepts any number of arguments
 * and passes them as one seq to invokeTyped.
 */
using System;
using clojure.lang;

public static class ClientStartup
{
    /// <summary>
    /// The order of these calls matters: the namespace and its required libraries must be in place
    /// before the two later eval steps run.
    /// </summary>
    public static void Initialize() {
        b.core_expr_27.eval();
        a.integrated_client_expr_32.eval();
        a.integrated_client_expr_33.eval();
    }
}

public class IntegratedClientNamespaceLoader : AFunction
{
    /// <summary>
    /// Both Vars are resolved once, in the static constructor. invoke reads their root values on
    /// every call, so it uses whatever root is current.
    /// </summary>
    internal static Var RequireVar;
    internal static Var ReferVar;

    public IntegratedClientNamespaceLoader()
    {
    }

    /// <summary>
    /// Refers clojure.core and requires every namespace whose system map or sync source the client
    /// system joins, and the card-game hyperlink openers.
    /// </summary>
    public override Object invoke()
    {
        // This frame is paired with popThreadBindings in the finally block, so it is removed even
        // when a require throws.
        Var.pushThreadBindings(PersistentArrayMap.EMPTY);
        try
        {
            ((IFn)ReferVar.getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            // All nineteen names go to a single require call. It loads them in this order and
            // skips any library that is already loaded.
            var libs = new[]
            {
                "nornerio.loop-frame", "nornerio.client.db-context", "nornerio.hyperlink", "nornerio.perform",
                "nornerio.card-game", "nornerio.data-sync",
                "nornerio.data-sync.sync-source.basic-sse", "nornerio.data-sync.sync-source.game-sse",
                "nornerio.data-sync.sync-source.report", "nornerio.data-sync.sync-source.game-server",
                "nornerio.data-sync.sync-source.game-server-list", "nornerio.data-sync.sync-source.game",
                "nornerio.client.entity-render", "nornerio.integrated-client.render-root",
                "nornerio.integrated-client.game-perform", "nornerio.integrated-client.legacy-game",
                "nornerio.integrated-client.design", "nornerio.dynamic-ui", "nornerio.indexer",
            };
            // Each name becomes a one-element vector [lib], the form require accepts. RT.seq turns
            // the array into the argument seq for applyTo, so require receives nineteen arguments.
            return ((IFn)RequireVar.getRawRoot()).applyTo(RT.seq(Array.ConvertAll(libs, lib => (object)RT.vector(Symbol.intern(null, lib)))));
        }
        finally
        {
            Var.popThreadBindings();
        }
    }

    static IntegratedClientNamespaceLoader()
    {
        RequireVar = RT.var("clojure.core", "require");
        ReferVar = RT.var("clojure.core", "refer");
    }

    /// <summary>
    /// Only zero arguments are accepted, matching the zero-argument invoke.
    /// </summary>
    public override bool HasArity(int arigy)
    {
        if(arigy != 0)
            return false;
        return true;
    }
}

public class IntegratedClientLoadedLibsRegistrar : AFunction
{
    internal static Var ConjVar;
    internal static Var CommuteVar;
    internal static Var DerefVar;

    static IntegratedClientLoadedLibsRegistrar()
    {
        ConjVar = RT.var("clojure.core","conj");
        CommuteVar = RT.var("clojure.core","commute");
        DerefVar = RT.var("clojure.core","deref");

    }

    public IntegratedClientLoadedLibsRegistrar()
    {
    }

    public override Object invoke()
    {
        // Dereferencing the *loaded-libs* Var yields the ref that holds the loaded-library set,
        // and commute queues conj of the namespace symbol onto it. commute needs a running
        // transaction, which is why core_expr_27 calls this through
        // LockingTransaction.runInTransaction.
        return ((IFn)(CommuteVar.getRawRoot()))
            .invoke(((IFn)(DerefVar.getRawRoot())).invoke
                (RT.var("clojure.core","*loaded-libs*")),
                    ConjVar.getRawRoot(),(Symbol.intern(null,
                        "nornerio.integrated-client")));
    }

    /// <summary>
    /// Only zero arguments are accepted, which matches the zero-argument invoke.
    /// </summary>
    public override bool HasArity(int arigy)
    {
        if(arigy != 0)
            return false;
        return true;
    }
}

namespace b{
public static class core_expr_27
{
    /// <summary>
    /// Switches the current namespace first so that the loader's require and refer act on
    /// nornerio.integrated-client rather than on whatever namespace was current.
    /// </summary>
    public static void eval(){
        //(in-ns 'nornerio.integrated-client)
        ((IFn)(RT.var("clojure.core","in-ns").getRawRoot()))
            .invoke(Symbol.intern(null,
                "nornerio.integrated-client"));
        ((IFn)(new IntegratedClientNamespaceLoader())).invoke();

        // Registration is skipped only when the namespace is clojure.core itself. These two
        // symbols differ, so the block always runs.
        if(!(Symbol.intern(null,"nornerio.integrated-client").Equals
            (Symbol.intern(null,"clojure.core"))))
        {
            //(dosync (commute (deref clojure.core/*loaded-libs*) conj (quote nornerio.integrated-client)))
            LockingTransaction.runInTransaction(
                (IFn)
                new IntegratedClientLoadedLibsRegistrar());
        }
    }
}
}

public partial class SystemRegistry : RestFn
{
    /// <summary>
    /// Holds the namespaced keyword :event-id/legacy-game-action. EventFnsKey holds the plain
    /// keyword :event-fns.
    /// </summary>
    internal static Keyword LegacyGameActionId;
    internal static Keyword EventFnsKey;
    internal static Var ConcatVar;
    internal static Var BasicSseSystemMapVar;
    internal static Var GameSseSyncSourceVar;
    internal static Var DataSyncSystemMapVar;
    internal static Var ConstantlyVar;
    internal static Var PerformSystemMapVar;
    internal static Var MkSystemVar;
    internal static Var CardGameSystemMapVar;
    internal static Var DbContextSystemMapVar;
    internal static Var EntityRenderSystemMapVar;
    internal static Var HyperlinkSystemMapVar;
    internal static Var RenderRootSystemMapVar;
    internal static Var ApplyVar;
    internal static Var GamePerformSystemMapVar;
    internal static Var DesignSystemMapsVar;
    internal static Var SetDefaultSystemVar;
    internal static Var LegacyGameSystemMapVar;
    internal static Var ReportSyncSourceVar;
    internal static Var GameServerListSyncSourcesVar;
    internal static Var DynamicUiSystemMapVar;
    internal static Var IndexerSystemMapVar;
    internal static Var GameSyncSourcesVar;
    internal static Var GameServerSyncSourceVar;

    /// <summary>
    /// RT.var interns a Var if it is absent, so this constructor works even before the target
    /// namespaces are loaded. Their roots stay unbound until the loader's require defines them, so
    /// any call that dereferences these Vars must come after Initialize.
    /// </summary>
    static SystemRegistry()
    {
        LegacyGameActionId = Keyword.intern("event-id","legacy-game-action");
        EventFnsKey = Keyword.intern(null,"event-fns");
        ConcatVar = RT.var("clojure.core","concat");
        BasicSseSystemMapVar = RT.var("nornerio.data-sync.sync-source.basic-sse",
                "system-map");
        GameSseSyncSourceVar = RT.var("nornerio.data-sync.sync-source.game-sse",
                "sync-source");
        DataSyncSystemMapVar = RT.var("nornerio.data-sync","system-map");
        ConstantlyVar = RT.var("clojure.core","constantly");
        PerformSystemMapVar = RT.var("nornerio.perform","system-map");
        MkSystemVar = RT.var("nornerio.loop-frame","mk-system");
        CardGameSystemMapVar = RT.var("nornerio.card-game","system-map");
        DbContextSystemMapVar = RT.var("nornerio.client.db-context","system-map");
        EntityRenderSystemMapVar = RT.var("nornerio.client.entity-render",
                "system-map");
        HyperlinkSystemMapVar = RT.var("nornerio.hyperlink","system-map");
        RenderRootSystemMapVar = RT.var("nornerio.integrated-client.render-root",
                "system-map");
        ApplyVar = RT.var("clojure.core","apply");
        GamePerformSystemMapVar = RT.var("nornerio.integrated-client.game-perform",
                "system-map");
        DesignSystemMapsVar = RT.var("nornerio.integrated-client.design",
                "system-maps");
        SetDefaultSystemVar = RT.var("nornerio.loop-frame","set-default-system!");
        LegacyGameSystemMapVar = RT.var("nornerio.integrated-client.legacy-game",
                "system-map");
        ReportSyncSourceVar = RT.var("nornerio.data-sync.sync-source.report",
                "sync-source");
        GameServerListSyncSourcesVar = RT.var("nornerio.data-sync.sync-source.game-server-list",
                "sync-sources");
        DynamicUiSystemMapVar = RT.var("nornerio.dynamic-ui","system-map");
        IndexerSystemMapVar = RT.var("nornerio.indexer","system-map");
        GameSyncSourcesVar = RT.var("nornerio.data-sync.sync-source.game",
                "sync-sources");
        GameServerSyncSourceVar = RT.var("nornerio.data-sync.sync-source.game-server",
                "sync-source");
    }

    public SystemRegistry()
    {
    }

    /// <summary>
    /// Because the required arity is 0, every argument arrives in args as a single seq, or null
    /// when there are none.
    /// </summary>
    public override Object doInvoke(Object args)
    {
        return invokeTyped((ISeq)args);
    }

    /// <summary>
    /// Every non-negative argument count is accepted, because all arguments are gathered into the
    /// rest seq.
    /// </summary>
    public override bool HasArity(int arigy)
    {
        if(arigy < 0)
            return false;
        return true;
    }

    /// <summary>
    /// Zero required arguments means that doInvoke receives the entire argument list as its rest
    /// seq.
    /// </summary>
    public override int getRequiredArity()
    {
        return 0;
    }
}
