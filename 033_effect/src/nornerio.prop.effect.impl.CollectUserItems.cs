/*
 * Splits a collection of transactions into two groups by tx-type: :user entries and :tx-or-entity
 * entries. All :user maps are merged into a single map, with later keys winning, and that map is
 * conj'ed onto the :tx-or-entity group. The result is a lazy sequence with nils filtered out.
 */
using clojure.lang;

public class CollectUserItems : clojure.lang.AFunction
{
    static CollectUserItems()
    {
        TxTypeVar = RT.var("nornerio.prop.effect.impl", "tx-type");
        SeqVar = RT.var("clojure.core", "seq");
        GroupByVar = RT.var("clojure.core", "group-by");
        FilterVar = RT.var("clojure.core", "filter");
        SomePredicateVar = RT.var("clojure.core", "some?");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
        ConjVar = RT.var("clojure.core", "conj");
        ApplyVar = RT.var("clojure.core", "apply");
        MergeVar = RT.var("clojure.core", "merge");
        TxOrEntityKey = Keyword.intern(null, "tx-or-entity");
        UserKey = Keyword.intern(null, "user");
    }

    internal static Keyword TxOrEntityKey;
    internal static Keyword UserKey;
    internal static Var TxTypeVar;
    internal static Var SeqVar;
    internal static Var GroupByVar;
    internal static Var FilterVar;
    internal static Var SomePredicateVar;
    internal static Var SeqPredicateVar;
    internal static Var ConjVar;
    internal static Var ApplyVar;
    internal static Var MergeVar;

    public override object invoke(object k)
    {
        object updateGroups = ((IFn)(object)GroupByVar.getRawRoot()).invoke((object)TxTypeVar.getRawRoot(), k);
        
        // group-by returns a map, so this seq? check normally takes the else branch. A seq result
        // would be read as alternating keys and values.
        object groupsIsSeq = ((IFn)(object)SeqPredicateVar.getRawRoot()).invoke(updateGroups);
        bool groupsIsSeqTruthy = groupsIsSeq is bool ? (bool)groupsIsSeq : groupsIsSeq != null;
        object groupsMap = groupsIsSeqTruthy ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)(object)((IFn)(object)SeqVar.getRawRoot()).invoke((object)(clojure.lang.ISeq)updateGroups)) : updateGroups;
        
        object users = RT.get(groupsMap, (object)UserKey);
        
        object entities = RT.get(groupsMap, (object)TxOrEntityKey);
        
        // Example: if tx-type classifies [{:user/name "a" :x 1} {:db/id 2} {:user/name "a" :y 3}]
        // as user, entity, user, the result is ({:db/id 2} {:user/name "a" :x 1 :y 3}). With no
        // users, merge gives nil, conj appends nil and filter drops it. With no entities, conj
        // onto nil builds a one-element list.
        return ((IFn)(object)FilterVar.getRawRoot()).invoke((object)SomePredicateVar.getRawRoot(), (object)((IFn)(object)ConjVar.getRawRoot()).invoke(entities, (object)((IFn)(object)ApplyVar.getRawRoot()).invoke((object)MergeVar.getRawRoot(), users)));
    }

    public override bool HasArity(int args)
    {
        if (args != 1)
        {
            return false;
        }
        return true;
    }
}
