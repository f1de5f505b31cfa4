using clojure.lang;

/// <summary>
/// Namespace norsavel.big-two.combination.type: the combination types. A types-def names the
/// types in play, weakest first; create-types makes the type table from it, each type as
/// {:name :count :strength}, the strength being its place in types-def. A five-card type beats
/// the five-card types before it.
/// </summary>
public static class BTCombinationTypeInitializer
{
    public static void Initialize()
    {
        global::a.big_two.combination.type_expr_0.eval();
        global::a.big_two.combination.type_expr_1.eval();
    }
}

/// <summary>
/// create-types: the type table of types-def.
/// </summary>
public class CreateTypesFunction : AFunction
{
    internal static Keyword NameKey = Keyword.intern(null, "name");
    internal static Keyword CountKey = Keyword.intern(null, "count");
    internal static Keyword StrengthKey = Keyword.intern(null, "strength");
    internal static Keyword TypeKey = Keyword.intern(null, "type");
    internal static Var ExInfoVar = RT.var("clojure.core", "ex-info");

    static long CardCount(object name) => ((Keyword)name).Name switch
    {
        "single" => 1,
        "pair" => 2,
        "triple" => 3,
        "straight" or "flush" or "full-house" or "four-of-a-kind" or "straight-flush" => 5,
        _ => 0,
    };

    public override object invoke(object typesDef)
    {
        IPersistentVector table = PersistentVector.EMPTY;
        for (ISeq s = RT.seq(typesDef); s != null; s = s.next())
        {
            long n = s.first() is Keyword ? CardCount(s.first()) : 0;
            if (n == 0)
            {
                throw (System.Exception)((IFn)ExInfoVar.getRawRoot()).invoke("Unknown combination type", RT.mapUniqueKeys(TypeKey, s.first()));
            }
            table = table.cons(RT.mapUniqueKeys(NameKey, s.first(), CountKey, n, StrengthKey, (long)table.count()));
        }
        return table;
    }

    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// cnt-type: the types of the table made of cnt cards, the strongest first.
/// </summary>
public class CntTypeFunction : AFunction
{
    internal static Keyword CountKey = Keyword.intern(null, "count");

    public override object invoke(object typeTable, object cnt)
    {
        ISeq types = null;
        for (ISeq s = RT.seq(typeTable); s != null; s = s.next())
        {
            if (Util.equiv(((IFn)CountKey).invoke(s.first()), cnt)) types = RT.cons(s.first(), types);
        }
        return types;
    }

    public override bool HasArity(int n) => n == 2;
}

namespace a.big_two.combination
{
    public static class type_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.big-two.combination.type"));
            ((IFn)RT.var("clojure.core", "refer").getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
        }
    }

    public static class type_expr_1
    {
        public static void eval()
        {
            object typesDef = RT.vector(Keyword.intern(null, "single"), Keyword.intern(null, "pair"), Keyword.intern(null, "triple"), Keyword.intern(null, "straight"),
                Keyword.intern(null, "flush"), Keyword.intern(null, "full-house"), Keyword.intern(null, "four-of-a-kind"), Keyword.intern(null, "straight-flush"));
            RT.var("norsavel.big-two.combination.type", "default-types-def").bindRoot(typesDef);
            RT.var("norsavel.big-two.combination.type", "create-types").bindRoot(new CreateTypesFunction());
            RT.var("norsavel.big-two.combination.type", "cnt-type").bindRoot(new CntTypeFunction());
        }
    }
}
