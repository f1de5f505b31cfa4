using System;
using clojure.lang;

public partial class WinPoint {
/// <summary>
/// The winners' places as a set decide the points: {0 1} gives 3, {0 2} gives 2, {0 3} gives 1,
/// and anything else, such as a hand not yet decided, gives 0.
/// </summary>
public long invokeTyped(Object winCamp, Object finishOrders) {
ElementAtByIndex placeOf = new ElementAtByIndex();
placeOf.Collection = finishOrders;
Object places = ((IFn)SetVar.getRawRoot()).invoke(((IFn)MapVar.getRawRoot()).invoke(placeOf, winCamp));
if (Util.equiv(places, PersistentHashSet.create(0L, 1L))) return 3L;
if (Util.equiv(places, PersistentHashSet.create(0L, 2L))) return 2L;
if (Util.equiv(places, PersistentHashSet.create(0L, 3L))) return 1L;
return 0L;
}
}
