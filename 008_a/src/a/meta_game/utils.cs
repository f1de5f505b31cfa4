using System;
using clojure.lang;

/// <summary>
/// datafy of norsavel.meta-game.utils: clojure.datafy/datafy, so a Datafiable value (a game record)
/// becomes its data, marked with its class as :clojure.datafy/class, and any other value is returned
/// as it is, so it can be walked over nested properties.
/// </summary>
public class MetaGameDatafyFunction : AFunction
{
    public MetaGameDatafyFunction() : base() { }

    public override object invoke(object x)
    {
        return ((IFn)RT.var("clojure.datafy", "datafy").getRawRoot()).invoke(x);
    }

    public override bool HasArity(int arity)
    {
        return arity == 1;
    }
}

public static class MetaGameUtilsBootstrap
{
    public static void Initialize()
    {
        a.meta_game.utils_expr_0.eval();
        a.meta_game.utils_expr_1.eval();
    }
}

namespace a.meta_game
{
    public static class utils_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.meta-game.utils"));
        }
    }

    public static class utils_expr_1
    {
        public static void eval()
        {
            Var v = ((Var)(RT.var("norsavel.meta-game.utils", "datafy")));
            v.bindRoot(new MetaGameDatafyFunction());
            v.setMeta(((IPersistentMap)(RT.mapUniqueKeys(new object[4]
            {
                RT.keyword(null, "arglists"), PersistentList.create((System.Collections.IList)new object[1] { RT.vector(Symbol.intern(null, "x")) }),
                RT.keyword(null, "doc"), "datafy x when it is Datafiable, else return x"
            }))));
        }
    }
}
