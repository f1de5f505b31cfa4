using System;
using clojure.lang;

/// <summary>
/// nornerio.prop.effect.impl: user maps become db transactions. Each entry of a user map goes
/// through transform (on its key); a user's transactions are merged into one, the entities they
/// name are kept beside it.
/// </summary>
public static class PropEffectImplBootstrap
{
    public static void Initialize()
    {
        a.prop.effect.impl_expr_0.eval();
        a.prop.effect.impl_expr_1.eval();
        a.prop.effect.impl_expr_2.eval();
        a.prop.effect.impl_expr_3.eval();
        a.prop.effect.impl_expr_4.eval();
        a.prop.effect.impl_expr_5.eval();
        a.prop.effect.impl_expr_6.eval();
        a.prop.effect.impl_expr_9.Register();
        a.prop.effect.impl_expr_10.Register();
        a.prop.effect.impl_expr_11.Register();
    }
}

/// <summary>
/// (defn merge-items [ctx {:user/keys [name]} items props]): the props as entity transactions,
/// then the user with their ids added to the user's :user/items.
/// </summary>
public class MergeItemsFn : AFunction
{
    internal static Keyword UserItemsKey = Keyword.intern("user", "items");
    internal static Keyword PropIdKey = Keyword.intern("prop", "id");

    public override object invoke(object context, object user, object items, object props)
    {
        object ids = RT.var("clojure.core", "map").invoke(PropIdKey, props);
        return RT.conj((IPersistentCollection)RT.var("clojure.core", "vec").invoke(props), RT.mapUniqueKeys(ItemsTransform.UserNameKey, RT.get(user, ItemsTransform.UserNameKey),
            UserItemsKey, RT.var("clojure.core", "into").invoke(RT.var("clojure.core", "set").invoke(items), ids)));
    }

    public override bool HasArity(int arity) => arity == 4;
}

/// <summary>
/// The dispatch of transform: the entry's key.
/// </summary>
public class TransformDispatch : AFunction
{
    public override object invoke(object k, object v, object context, object user) => k;

    public override bool HasArity(int arity) => arity == 4;
}

namespace a.prop.effect
{
    public static class impl_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.prop.effect.impl"));
            ((IFn)new GdNamespaceLoader()).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.prop.effect.impl") });
        }
    }

    public static class impl_expr_1
    {
        public static void eval() => RT.var("nornerio.prop.effect.impl", "tx-type").bindRoot(new TxTypeClassifier());
    }

    public static class impl_expr_2
    {
        public static void eval() => RT.var("nornerio.prop.effect.impl", "db-effect").bindRoot(new CollectUserItems());
    }

    public static class impl_expr_3
    {
        public static void eval() => RT.var("nornerio.prop.effect.impl", "merge-items").bindRoot(new MergeItemsFn());
    }

    /// <summary>(defmulti transform (fn [k v ctx user] k)), kept when the var holds one already.</summary>
    public static class impl_expr_4
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.prop.effect.impl", "transform");
            if (!(v.hasRoot() && v.getRawRoot() is MultiFn))
                v.bindRoot(new MultiFn("transform", new TransformDispatch(), Keyword.intern(null, "default"), (IRef)RT.var("clojure.core", "global-hierarchy")));
        }
    }

    /// <summary>(defn user-effect [ctx user]): {:db txs} of one user map.</summary>
    public static class impl_expr_5
    {
        public static void eval() => RT.var("nornerio.prop.effect.impl", "user-effect").bindRoot(new BuildDbEffect());
    }

    /// <summary>(defn effect [ctx users]): {:db txs} of every user map.</summary>
    public static class impl_expr_6
    {
        public static void eval() => RT.var("nornerio.prop.effect.impl", "effect").bindRoot(new MergeUserEffects());
    }
}
