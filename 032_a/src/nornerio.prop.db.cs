using System;
using clojure.lang;

/// <summary>
/// nornerio.prop.db: the prop db, an atom holding entities by their identity attribute and value
/// ({:user/name {name user} :prop/id {id prop}}).
/// </summary>
public static class PropDbBootstrap
{
    public static void Initialize()
    {
        a.prop.db_expr_0.eval();
        a.prop.db_expr_1.eval();
        a.prop.db_expr_2.eval();
        a.prop.db_expr_3.eval();
    }
}

/// <summary>
/// (defn system [] {:db (atom {})})
/// </summary>
public class PropDbSystemFn : AFunction
{
    internal static Keyword DbKey = Keyword.intern(null, "db");

    public override object invoke() => RT.mapUniqueKeys(DbKey, new Atom(PersistentArrayMap.EMPTY));

    public override bool HasArity(int arity) => arity == 0;
}

/// <summary>
/// (defn context [sys] {:db-val @(:db sys)})
/// </summary>
public class PropDbContextFn : AFunction
{
    internal static Keyword DbValKey = Keyword.intern(null, "db-val");

    public override object invoke(object sys) => RT.mapUniqueKeys(DbValKey, ((IDeref)RT.get(sys, PropDbSystemFn.DbKey)).deref());

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// (defn transact [db-val txs]): each tx is merged into the entity it names, a user by its
/// :user/name, any other by its :prop/id.
/// </summary>
public class PropDbTransactFn : AFunction
{
    public override object invoke(object dbVal, object txs)
    {
        IFn updateIn = RT.var("clojure.core", "update-in"), merge = RT.var("clojure.core", "merge");
        for (ISeq s = RT.seq(txs); s != null; s = s.next())
        {
            object k = RT.get(s.first(), ItemsTransform.UserNameKey) != null ? ItemsTransform.UserNameKey : MergeItemsFn.PropIdKey;
            dbVal = updateIn.invoke(dbVal, RT.vector(k, RT.get(s.first(), k)), merge, s.first());
        }
        return dbVal;
    }

    public override bool HasArity(int arity) => arity == 2;
}

namespace a.prop
{
    public static class db_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.prop.db"));
            ((IFn)new GdNamespaceLoader()).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.prop.db") });
        }
    }

    public static class db_expr_1
    {
        public static void eval() => RT.var("nornerio.prop.db", "system").bindRoot(new PropDbSystemFn());
    }

    public static class db_expr_2
    {
        public static void eval() => RT.var("nornerio.prop.db", "context").bindRoot(new PropDbContextFn());
    }

    public static class db_expr_3
    {
        public static void eval() => RT.var("nornerio.prop.db", "transact").bindRoot(new PropDbTransactFn());
    }
}
