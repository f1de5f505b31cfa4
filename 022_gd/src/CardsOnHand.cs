/*
 * Checks whether a group of cards can come from a hand by comparing only their :id values. The ids
 * of the cards become a set. If that set is smaller than the card count, some id repeats and the
 * answer is false. Otherwise the answer is whether that set is a subset of the hand's id set.
 * invokeTyped does the work, and invoke boxes its bool for Clojure callers.
 */
#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

public class CardsOnHand : clojure.lang.AFunction, Magic.Function<bool, object, object> {
    internal readonly static Keyword IdKey;
    internal readonly static Var SetVar;
    internal readonly static Var SubsetVar;
    internal readonly static Var EqualsVar;
    internal readonly static Var MapVar;
    internal readonly static Var CountVar;
    static CardsOnHand() {
        IdKey = Keyword.intern((string)null, "id");
        SetVar = RT.var("clojure.core", "set");
        SubsetVar = RT.var("clojure.set", "subset?");
        EqualsVar = RT.var("clojure.core", "=");
        MapVar = RT.var("clojure.core", "map");
        CountVar = RT.var("clojure.core", "count");

    }

    public CardsOnHand() {
    }

    public bool invokeTyped(object cards, object hand_cards)
    {
        object ids = ((IFn)SetVar.getRawRoot()).invoke(((IFn)MapVar.getRawRoot()).invoke(IdKey, cards));
        // Example: ids [5 5] give a count of 2 but a one-element set, so the result is false.
        // Empty cards give 0 and 0 and go on to the subset test, which is true.
        bool sameCount = RT.count(cards) == RT.count(ids);
        if (!sameCount) {
            return sameCount;
        }
        object subset = ((IFn)SubsetVar.getRawRoot()).invoke(ids, ((IFn)SetVar.getRawRoot()).invoke(((IFn)MapVar.getRawRoot()).invoke(IdKey, hand_cards)));
        return subset is bool ? (bool)subset : subset != null;
    }

    public override object invoke(object cards, object hand_cards)
    {
        return invokeTyped(cards, hand_cards) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
    }

    public override bool HasArity(int c) {
        if (c != 2) {
            return false;
        }
        return true;
    }
}
