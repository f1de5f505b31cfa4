/*
 * Implements sub-map?, which is true when every key of map1 is present in map2 with an equal
 * value. SubMapPredicate walks map1's keys with every?, testing each one through a
 * SubMapEntryComparer that holds both maps. An empty map1 has no keys, so every? returns true.
 * core_expr_31 installs the predicate as the var's root.
 */
using clojure.lang;

public class SubMapEntryComparer : AFunction
{
    internal static Var ContainsVar;
    internal static Var EqualsVar;
    internal object Map2;
    internal object Map1;

    static SubMapEntryComparer()
    {
        ContainsVar = RT.var("clojure.core", "contains?");
        EqualsVar = RT.var("clojure.core", "=");
    }

    public SubMapEntryComparer()
    {
    }

    public override object invoke(object key)
    {
        // contains? is checked before comparing values because get returns null both for an absent
        // key and for a key mapped to null. With map1 {:a nil} and map2 {}, the test gives false
        // instead of a false match.
        object contained = ((IFn)ContainsVar.getRawRoot()).invoke(Map2, key);
        // When the key is missing, the falsy contains? result is returned as is, which stops
        // every? at this key.
        return (contained is bool ? (bool)contained : contained != null)
            ? ((IFn)EqualsVar.getRawRoot()).invoke(RT.get(Map1, key), RT.get(Map2, key))
            : contained;
    }

    public override bool HasArity(int arity)
    {
        return arity == 1;
    }
}

public class SubMapPredicate : AFunction, Magic.Function<bool, object, object>
{
    internal static Var ContainsVar;
    internal static Var KeysVar;
    internal static Var EqualsVar;
    internal static Var EveryVar;

    static SubMapPredicate()
    {
        ContainsVar = RT.var("clojure.core", "contains?");
        KeysVar = RT.var("clojure.core", "keys");
        EqualsVar = RT.var("clojure.core", "=");
        EveryVar = RT.var("clojure.core", "every?");
    }

    public SubMapPredicate()
    {
    }

    public bool invokeTyped(object map1, object map2)
    {
        IFn every = (IFn)EveryVar.getRawRoot();
        SubMapEntryComparer sameEntry = new SubMapEntryComparer();
        sameEntry.Map2 = map2;
        sameEntry.Map1 = map1;
        // every? stops at the first key whose test is falsy, so later keys are not compared.
        object result = every.invoke(sameEntry, ((IFn)KeysVar.getRawRoot()).invoke(map1));
        // The every? result is reduced to a bool by Clojure truthiness for the typed entry point.
        return result is bool ? (bool)result : result != null;
    }

    public override object invoke(object map1, object map2)
    {
        return invokeTyped(map1, map2) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
    }

    public override bool HasArity(int arity)
    {
        return arity == 2;
    }
}

namespace a.gd
{
    public static class core_expr_31
    {
        public static void eval()
        {
            Var subMap = RT.var("nornerio.gd.core", "sub-map?");
            subMap.bindRoot(new SubMapPredicate());
            subMap.setMeta((IPersistentMap)RT.mapUniqueKeys(new object[] {
                Keyword.intern(null, "arglists"), PersistentList.create(new object[] {
                    RT.vector(new object[] {
                        Symbol.intern(null, "map1"),
                        Symbol.intern(null, "map2") }) }),
                Keyword.intern(null, "doc"), "判断第一个参数map是不是第二个参数map的子集",
                Keyword.intern(null, "source-span"), RT.mapUniqueKeys(new object[] {
                    Keyword.intern(null, "start-line"), 240,
                    Keyword.intern(null, "start-column"), 2,
                    Keyword.intern(null, "end-line"), 245,
                    Keyword.intern(null, "end-column"), 24 }),
                Keyword.intern(null, "column"), 2,
                Keyword.intern(null, "line"), 240,
                Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc" }));
        }
    }
}
