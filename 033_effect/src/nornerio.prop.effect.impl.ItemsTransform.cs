/*
 * Transform method for :user/items entries. It looks up the current user's existing items and
 * returns a {:db ...} map built by merge-items from the context, the fourth argument, those
 * existing items and the entry's value.
 */
using clojure.lang;
using RT = clojure.lang.RT;
public class ItemsTransform : clojure.lang.AFunction
{
    static ItemsTransform()
    {
        MergeItemsVar = RT.var("nornerio.prop.effect.impl", "merge-items");
        SeqVar = RT.var("clojure.core", "seq");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
        UserItemsKey = Keyword.intern(null, "user-items");
        DbKey = Keyword.intern(null, "db");
        UserNameKey = Keyword.intern("user", "name");
    }

    internal static Keyword UserItemsKey;
    internal static Keyword DbKey;
    internal static Keyword UserNameKey;
    internal static Var MergeItemsVar;
    internal static Var SeqVar;
    internal static Var SeqPredicateVar;

    public APersistentMap invokeTyped(object k, object v, object context, object db)
    {
        // A context given as a seq of alternating keys and values is turned into a hash map first,
        // so the keyword lookups below work on either form.
        object contextIsSeq = ((IFn)SeqPredicateVar.getRawRoot()).invoke(context);
        bool contextIsSeqTruthy = contextIsSeq is bool ? (bool)contextIsSeq : contextIsSeq != null;
        object contextMap = contextIsSeqTruthy ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((IFn)SeqVar.getRawRoot()).invoke((object)(clojure.lang.ISeq)context)) : context;
        
        object userItems = RT.get(contextMap, (object)UserItemsKey);
        
        // The fourth argument receives the user map in BuildDbEffect's call. It is normalised the
        // same way before :user/name is read from it.
        object dbIsSeq = ((IFn)SeqPredicateVar.getRawRoot()).invoke(db);
        bool dbIsSeqTruthy = dbIsSeq is bool ? (bool)dbIsSeq : dbIsSeq != null;
        object dbMap = dbIsSeqTruthy ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((IFn)SeqVar.getRawRoot()).invoke((object)(clojure.lang.ISeq)db)) : db;
        
        object userName = RT.get(dbMap, (object)UserNameKey);
        
        // :user-items is called as a function of the user name. For example, with {:user-items
        // {"a" [1]}} and {:user/name "a"}, existingItems is [1]. If :user-items is absent, this
        // call throws.
        object existingItems = ((IFn)userItems).invoke(userName);
        
        return (APersistentMap)RT.mapUniqueKeys(new object[] { DbKey, ((IFn)MergeItemsVar.getRawRoot()).invoke(contextMap, dbMap, existingItems, v) });
    }

    public override object invoke(object k, object v, object context, object db)
    {
        return invokeTyped(k, v, context, db);
    }

    public override bool HasArity(int args)
    {
        if (args != 4)
        {
            return false;
        }
        return true;
    }
}
