/*
 * Collects each player's :finish-order into a vector in the order of the players collection, so
 * index i holds the value for the i-th player. A player without the key contributes null.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class FinishOrders : clojure.lang.AFunction {
    internal readonly static Keyword FinishOrderKey;
    internal readonly static Var MapvVar;
    static FinishOrders() {
        FinishOrderKey = Keyword.intern((string)null, "finish-order");
        MapvVar = RT.var("clojure.core", "mapv");

    }

    public FinishOrders() {
    }

    public override object invoke(object players)
    {
        return ((IFn)MapvVar.getRawRoot()).invoke(FinishOrderKey, players);;
    }

    public override bool HasArity(int c) {
        if (c != 1) {
            return false;
        }
        return true;
    }
}
