/*
 * Returns the index at which the value pos appears in players. It zips each player with 0..n-1 and
 * looks pos up in the resulting map. A missing value gives null, and for repeated values the later
 * index wins because zipmap overwrites earlier keys.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class SeatLookup : clojure.lang.AFunction {
    internal readonly static Var RangeVar;
    internal readonly static Var ZipmapVar;
    internal readonly static Var CountVar;
    static SeatLookup() {
        RangeVar = RT.var("clojure.core", "range");
        ZipmapVar = RT.var("clojure.core", "zipmap");
        CountVar = RT.var("clojure.core", "count");

    }

    public SeatLookup() {
    }

    public override object invoke(object players, object pos)
    {
        return RT.get(((IFn)ZipmapVar.getRawRoot()).invoke(players, ((IFn)RangeVar.getRawRoot()).invoke(RT.count(players))), pos);;
    }

    public override bool HasArity(int c) {
        if (c != 2) {
            return false;
        }
        return true;
    }
}
