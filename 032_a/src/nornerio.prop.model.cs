using System;
using clojure.lang;

/// <summary>
/// nornerio.prop.model: the lookups of a db value that the prop operations read.
/// </summary>
public static class PropModelBootstrap
{
    public static void Initialize()
    {
        a.prop.model_expr_0.eval();
        a.prop.model_expr_1.eval();
    }
}

/// <summary>
/// (defn context [{:keys [db-val]}]): :entity of an eid ([:user/name n] or [:prop/id id]), :prop
/// and :user/info by id and by name, and :user-items of a user name.
/// </summary>
public class PropModelContextFn : AFunction
{
    internal static Keyword EntityKey = Keyword.intern(null, "entity");
    internal static Keyword PropKey = Keyword.intern(null, "prop");
    internal static Keyword UserInfoKey = Keyword.intern("user", "info");

    public override object invoke(object context)
    {
        object db = RT.get(context, PropDbContextFn.DbValKey);
        object users = RT.get(db, ItemsTransform.UserNameKey, PersistentArrayMap.EMPTY);
        return RT.mapUniqueKeys(EntityKey, RT.var("clojure.core", "partial").invoke(RT.var("clojure.core", "get-in").getRawRoot(), db),
            PropKey, RT.get(db, MergeItemsFn.PropIdKey, PersistentArrayMap.EMPTY), UserInfoKey, users,
            ItemsTransform.UserItemsKey, RT.var("clojure.core", "comp").invoke(MergeItemsFn.UserItemsKey, users));
    }

    public override bool HasArity(int arity) => arity == 1;
}

namespace a.prop
{
    public static class model_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.prop.model"));
            ((IFn)new GdNamespaceLoader()).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.prop.model") });
        }
    }

    public static class model_expr_1
    {
        public static void eval() => RT.var("nornerio.prop.model", "context").bindRoot(new PropModelContextFn());
    }
}
