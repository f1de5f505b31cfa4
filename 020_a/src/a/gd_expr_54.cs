/*
 * Applies a sequence of card transfers to the players collection in order and returns the result.
 * AcceptTribute reduces TransferCardsStep over directs with players as the starting value. Each
 * direct is one transfer handed to transfer-cards, and each step sees the players produced by the
 * one before. gd_expr_54.eval binds it as the root of accept-tribute.
 */
using clojure.lang;

using Magic;

public class AcceptTribute
    : AFunction
{

    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Var ReduceVar;
    internal static Var TransferCardsVar;

    static AcceptTribute()
    {
        StartLineKey = Keyword.intern((string)null, "start-line");
        SourceSpanKey = Keyword.intern((string)null, "source-span");
        EndColumnKey = Keyword.intern((string)null, "end-column");
        ColumnKey = Keyword.intern((string)null, "column");
        LineKey = Keyword.intern((string)null, "line");
        EndLineKey = Keyword.intern((string)null, "end-line");
        StartColumnKey = Keyword.intern((string)null, "start-column");
        ReduceVar = RT.var("clojure.core", "reduce");
        TransferCardsVar = RT.var("nornerio.gd", "transfer-cards");
    }

    public AcceptTribute()
    {
    }

    /// <summary>
    /// directs holds transfer maps or key/value seqs, as TransferCards accepts. Empty or nil
    /// directs make reduce return players unchanged. With directs [{:from-pos 0 :to-pos 2 :card x}
    /// {:from-pos 2 :to-pos 0 :card y}], x moves to player 2 first, then y moves from player 2 to
    /// player 0.
    /// </summary>
    public override object invoke(object players, object directs)
    {
        // The step is wrapped with source-position metadata. reduce calls it with two arguments,
        // matching its arity of 2.
        return ((IFn)(ReduceVar.getRawRoot()))
            .invoke(
                ((IObj)new TransferCardsStep())
                    .withMeta(
                        (IPersistentMap)
                        RT.mapUniqueKeys(
                            LineKey, (object)663,
                            ColumnKey, (object)12,
                            SourceSpanKey,
                            (APersistentMap)
                            RT.mapUniqueKeys(
                                StartLineKey, (object)663,
                                StartColumnKey, (object)12,
                                EndLineKey, (object)664,
                                EndColumnKey, (object)44))),
                players, directs);
    }

    public override bool HasArity(int i)
    {
        if (i != 2)
        {
            return false;
        }
        return true;
    }
}

namespace a {

    public static class gd_expr_54
    {
        public static void eval()
        {
            // Resolves the accept-tribute var. bindRoot installs the function, and setMeta records
            // arglists [players directs], a doc string and the source position.
            var acceptTributeVar = RT.var("nornerio.gd",
                "accept-tribute");
            // transfer-cards must also be bound by gd_expr_53.eval before this function is called,
            // since every step reads that var's root.
            acceptTributeVar.bindRoot(new AcceptTribute());
            acceptTributeVar.setMeta(RT.mapUniqueKeys(
                (Keyword)Keyword.intern((string)null,
                    "arglists"),
                (object)RT.list(
                    RT.vector(
                        (Symbol)Symbol.intern((string)null,
                            "players"),
                        (Symbol)Symbol.intern((string)null,
                            "directs")))
                , (Keyword)Keyword.intern((string)null, "doc"), (object)"接收贡牌，包括赢家接收进贡牌、输家接收还贡牌\n  返回交换了牌的新players",
                (Keyword)Keyword.intern((string)null,
                    "source-span"),
                RT.mapUniqueKeys(Keyword
                    .intern((string)null,
                        "start-line"), (object)659,
                    Keyword
                        .intern((string)null,
                            "start-column"),
                    (object)2,
                    (Keyword)Keyword.intern((string)null,
                        "end-line"),
                    (object)666,
                    (Keyword)Keyword.intern((string)null,
                        "end-column"),
                    (object)20),
                (Keyword)Keyword.intern((string)null,
                    "column"), (object)2,
                (Keyword)Keyword.intern((string)null,
                    "line"), (object)659,
                (Keyword)Keyword.intern((string)null,
                    "file"),
                (object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
        }
    }
}
