/*
 * Reduce step that merges one [pos data] entry into a players vector; AdvanceNewVersionMoveFn runs
 * it over :merge-players.
 */
using clojure.lang;
using RT = clojure.lang.RT;

public class PlayerEntryMerger : AFunction
{
    static PlayerEntryMerger()
    {
        UpdateVar = RT.var("clojure.core", "update");
        NthVar = RT.var("clojure.core", "nth");
        MergeVar = RT.var("clojure.core", "merge");
    }

    public PlayerEntryMerger()
    {
    }

    public override object invoke(object result, object entry)
    {
        object i = entry;
        // nth with a nil default gives nil for a short entry instead of failing. update then
        // merges data into the item at pos, and merging into a nil item yields just data.
        object pos = ((IFn)(object)NthVar.getRawRoot()).invoke(i, 0L, null);
        object data = ((IFn)(object)NthVar.getRawRoot()).invoke(i, 1L, null);
        return ((IFn)(object)UpdateVar.getRawRoot()).invoke(result, pos, MergeVar.getRawRoot(), data);
    }

    public override bool HasArity(int i)
    {
        if (i != 2)
        {
            return false;
        }
        return true;
    }

    internal static Var UpdateVar;
    internal static Var NthVar;
    internal static Var MergeVar;
}
