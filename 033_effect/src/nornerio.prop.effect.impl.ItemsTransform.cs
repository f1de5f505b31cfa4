using clojure.lang;
using RT = clojure.lang.RT;
/// <summary>
/// Handles the user/items branch of transform: looks up the stored items for the user's name and
/// wraps the merge result under :db.
/// </summary>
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

    public APersistentMap invokeTyped(object k, object v, object p__39124, object p__39125)
    {
        object m = p__39124;
        
        // A seq argument is destructured by turning its key/value pairs into a hash map, so
        // callers may pass either a map or a flat key/value seq.
        object contextIsSeq = ((IFn)(object)SeqPredicateVar.getRawRoot()).invoke(m);
        // Clojure truthiness: only false and nil count as false, so any non-bool result is true
        // when non-null.
        bool contextIsSeqTruthy = contextIsSeq is bool ? (bool)contextIsSeq : contextIsSeq != null;
        object contextMap = contextIsSeqTruthy ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(object)((IFn)(object)SeqVar.getRawRoot()).invoke((object)(clojure.lang.ISeq)m)) : m;
        
        object context = contextMap;
        
        object userItems = RT.get(contextMap, (object)UserItemsKey);
        
        object fs = p__39125;
        
        object fsIsSeq = ((IFn)(object)SeqPredicateVar.getRawRoot()).invoke(fs);
        bool fsIsSeqTruthy = fsIsSeq is bool ? (bool)fsIsSeq : fsIsSeq != null;
        object fsMap = fsIsSeqTruthy ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(object)((IFn)(object)SeqVar.getRawRoot()).invoke((object)(clojure.lang.ISeq)fs)) : fs;
        
        object db = fsMap;
        
        object userName = RT.get(fsMap, (object)UserNameKey);
        
        object name = userName;
        
        // user-items is called as a function of the name, so it must be callable (a map or fn); a
        // null value throws here.
        object existingItems = ((IFn)userItems).invoke(name);
        
        // The result always has exactly one key, :db, so combining per-user effects can rely on
        // that shape.
        return (APersistentMap)RT.mapUniqueKeys(new object[] { DbKey, ((IFn)(object)MergeItemsVar.getRawRoot()).invoke(context, db, existingItems, v) });
    }

    public override object invoke(object k, object v, object p__39124, object p__39125)
    {
        return invokeTyped(k, v, p__39124, p__39125);
    }

    public override bool HasArity(int args)
    {
        // Only the four-argument call is supported.
        if (args != 4)
        {
            return false;
        }
        return true;
    }
}
