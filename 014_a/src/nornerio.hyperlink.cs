using clojure.lang;

/// <summary>
/// nornerio.hyperlink: open-hyperlink, the multimethod on the :hyperlink/type of an event's
/// :hyperlink that turns a hyperlink into effects, and the system map that runs it for
/// :event-id/open-hyperlink.
/// </summary>
public static class NornerioHyperlinkBootstrap
{
    public static void Initialize()
    {
        a.hyperlink_expr_0.eval();
        a.hyperlink_expr_1.eval();
        a.hyperlink_expr_2.eval();
        a.hyperlink_expr_3.eval();
    }
}

/// <summary>
/// (fn [_ {:keys [hyperlink]}] (:hyperlink/type hyperlink))
/// </summary>
public class HyperlinkTypeDispatch : AFunction
{
    internal static Keyword HyperlinkKey = Keyword.intern(null, "hyperlink");
    internal static Keyword TypeKey = Keyword.intern("hyperlink", "type");

    public override object invoke(object ctx, object options) =>
        RT.get(RT.get(HyperlinkEvent.AsMap(options), HyperlinkKey), TypeKey);

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// The body the hyperlink openers share: {:events [(assoc hyperlink :event-id event-id)]}, the
/// hyperlink's own keys being the event's arguments.
/// </summary>
public static class HyperlinkEvent
{
    static readonly Keyword EventIdKey = Keyword.intern(null, "event-id");
    static readonly Keyword EventsKey = Keyword.intern(null, "events");

    /// <summary>A seq of keyword arguments as the map it spells; anything else as it is.</summary>
    internal static object AsMap(object options) =>
        RT.booleanCast(((IFn)RT.var("clojure.core", "seq?").getRawRoot()).invoke(options)) ? PersistentHashMap.create(RT.seq(options)) : options;

    public static object Of(object options, Keyword eventId) =>
        RT.mapUniqueKeys(EventsKey, RT.vector(RT.assoc(RT.get(AsMap(options), HyperlinkTypeDispatch.HyperlinkKey), EventIdKey, eventId)));
}

/// <summary>
/// (defmethod open-hyperlink :default [_ _] nil): a hyperlink of a type no namespace opens has no
/// effects here; the app's listeners of :event-id/open-hyperlink still get it.
/// </summary>
public class NoHyperlinkEffects : AFunction
{
    public override object invoke(object ctx, object options) => null;

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (defmethod open-hyperlink :hyperlink.type/data-sync [_ {:keys [hyperlink]}] (select-keys hyperlink
/// [:data-sync])): the hyperlink's syncs run as its effect.
/// </summary>
public class DataSyncHyperlinkEffects : AFunction
{
    static readonly Keyword DataSyncKey = Keyword.intern(null, "data-sync");

    public override object invoke(object ctx, object options) =>
        RT.mapUniqueKeys(DataSyncKey, RT.get(RT.get(HyperlinkEvent.AsMap(options), HyperlinkTypeDispatch.HyperlinkKey), DataSyncKey));

    public override bool HasArity(int arity) => arity == 2;
}

namespace a
{
    public static class hyperlink_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.hyperlink"));
            ((IFn)new GdNamespaceLoader()).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.hyperlink") });
        }
    }

    public static class hyperlink_expr_1
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.hyperlink", "open-hyperlink");
            if (!(v.getRawRoot() is MultiFn))
                v.bindRoot(new MultiFn("open-hyperlink", new HyperlinkTypeDispatch(), Keyword.intern(null, "default"), RT.var("clojure.core", "global-hierarchy")));
        }
    }

    public static class hyperlink_expr_2
    {
        public static void eval()
        {
            ((MultiFn)RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot()).addMethod(Keyword.intern(null, "default"), new NoHyperlinkEffects());
            ((MultiFn)RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot()).addMethod(Keyword.intern("hyperlink.type", "data-sync"), new DataSyncHyperlinkEffects());
        }
    }

    public static class hyperlink_expr_3
    {
        public static void eval() =>
            RT.var("nornerio.hyperlink", "system-map").bindRoot(RT.mapUniqueKeys(Keyword.intern(null, "event-fns"),
                RT.mapUniqueKeys(Keyword.intern("event-id", "open-hyperlink"), RT.var("nornerio.hyperlink", "open-hyperlink").getRawRoot())));
    }
}
