using System;
using clojure.lang;

/// <summary>
/// nornerio.prop.core: the prop operations. Each takes the request's context and params and gives
/// the :effects to apply and the :response, the eid of the prop it touched.
/// </summary>
public static class PropCoreBootstrap
{
    public static void Initialize()
    {
        a.prop.core_expr_0.eval();
        a.prop.core_expr_1.eval();
        a.prop.core_expr_2.eval();
        a.prop.core_expr_3.eval();
    }
}

/// <summary>
/// (defn with-prop-owner [prop user-info] (update prop :prop/owner user-info)): the owner's name
/// replaced by the owner.
/// </summary>
public class WithPropOwnerFn : AFunction
{
    internal static Keyword OwnerKey = Keyword.intern("prop", "owner");

    public override object invoke(object prop, object userInfo) => RT.var("clojure.core", "update").invoke(prop, OwnerKey, userInfo);

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (defn generate-prop [{:keys [uuid-f]} {:user/keys [name] :seed/keys [id]}]): a new prop of the
/// seed, owned by the user and added to the user's items.
/// </summary>
public class GeneratePropFn : AFunction
{
    internal static Keyword UuidFKey = Keyword.intern(null, "uuid-f");
    internal static Keyword SeedIdKey = Keyword.intern("seed", "id");
    internal static Keyword EffectsKey = Keyword.intern(null, "effects");
    internal static Keyword UsersEffect = Keyword.intern("effect", "users");
    internal static Keyword ResponseKey = Keyword.intern(null, "response");
    internal static Keyword EidKey = Keyword.intern("db", "eid");

    public override object invoke(object context, object @params)
    {
        object name = RT.get(@params, ItemsTransform.UserNameKey);
        return Result(name, RT.mapUniqueKeys(MergeItemsFn.PropIdKey, ((IFn)RT.get(context, UuidFKey)).invoke(), SeedIdKey, RT.get(@params, SeedIdKey), WithPropOwnerFn.OwnerKey, name));
    }

    // {:effects [[:effect/users [{:user/name name :user/items [prop]}]]] :response {:db/eid [:prop/id id]}}
    internal static object Result(object name, IPersistentMap prop) =>
        RT.mapUniqueKeys(EffectsKey, RT.vector(RT.vector(UsersEffect, RT.vector(RT.mapUniqueKeys(ItemsTransform.UserNameKey, name, MergeItemsFn.UserItemsKey, RT.vector(prop))))),
            ResponseKey, RT.mapUniqueKeys(EidKey, RT.vector(MergeItemsFn.PropIdKey, prop.valAt(MergeItemsFn.PropIdKey))));

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (defn use-prop [{:keys [now]} {:prop/keys [id] :user/keys [name]}]): the user's prop marked
/// :prop/used-at now.
/// </summary>
public class UsePropFn : AFunction
{
    internal static Keyword UsedAtKey = Keyword.intern("prop", "used-at");

    public override object invoke(object context, object @params) =>
        GeneratePropFn.Result(RT.get(@params, ItemsTransform.UserNameKey), (IPersistentMap)RT.mapUniqueKeys(MergeItemsFn.PropIdKey, RT.get(@params, MergeItemsFn.PropIdKey),
            UsedAtKey, RT.get(context, ContextMerger.NowKeyword)));

    public override bool HasArity(int arity) => arity == 2;
}

namespace a.prop
{
    public static class core_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.prop.core"));
            ((IFn)new GdNamespaceLoader()).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.prop.core") });
        }
    }

    public static class core_expr_1
    {
        public static void eval() => RT.var("nornerio.prop.core", "with-prop-owner").bindRoot(new WithPropOwnerFn());
    }

    public static class core_expr_2
    {
        public static void eval() => RT.var("nornerio.prop.core", "generate-prop").bindRoot(new GeneratePropFn());
    }

    public static class core_expr_3
    {
        public static void eval() => RT.var("nornerio.prop.core", "use-prop").bindRoot(new UsePropFn());
    }
}
