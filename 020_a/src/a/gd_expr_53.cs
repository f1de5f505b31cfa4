/*
 * Moves one card between two players and returns the updated players collection. The transfer
 * argument, either a map or a seq of alternating keys and values, supplies :from-pos, :to-pos and
 * :card. The receiver at to-pos is updated first through AddCardToHand, then the giver at from-pos
 * through RemoveCardFromPlayer; each captures the card and the other side's position.
 * gd_expr_53.eval binds this function as the root of transfer-cards, which TransferCardsStep and
 * AcceptTribute call through.
 */
using clojure.lang;

using Magic;

public class TransferCards
    : AFunction
{

    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword CardKey;
    internal static Keyword LineKey;
    internal static Keyword ToPosKey;
    internal static Keyword CardsKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Keyword FromPosKey;
    internal static Var ConjVar;
    internal static Var AssocVar;
    internal static Var SeqVar;
    internal static Var NotEqualsVar;
    internal static Var UpdateVar;
    internal static Var FilterVar;
    internal static Var SeqPredicateVar;

    static TransferCards()
    {
        StartLineKey = Keyword.intern((string)null, "start-line");
        SourceSpanKey = Keyword.intern((string)null, "source-span");
        EndColumnKey = Keyword.intern((string)null, "end-column");
        ColumnKey = Keyword.intern((string)null, "column");
        CardKey = Keyword.intern((string)null, "card");
        LineKey = Keyword.intern((string)null, "line");
        ToPosKey = Keyword.intern((string)null, "to-pos");
        CardsKey = Keyword.intern((string)null, "cards");
        EndLineKey = Keyword.intern((string)null, "end-line");
        StartColumnKey = Keyword.intern((string)null, "start-column");
        FromPosKey = Keyword.intern((string)null, "from-pos");
        ConjVar = RT.var("clojure.core", "conj");
        AssocVar = RT.var("clojure.core", "assoc");
        SeqVar = RT.var("clojure.core", "seq");
        NotEqualsVar = RT.var("clojure.core", "not=");
        UpdateVar = RT.var("clojure.core", "update");
        FilterVar = RT.var("clojure.core", "filter");
        SeqPredicateVar = RT.var("clojure.core", "seq?");
    }

    public TransferCards()
    {
    }

    /// <summary>
    /// Returns a new players value built from two persistent updates. The players argument itself
    /// is left unchanged, since update on Clojure collections does not mutate.
    /// </summary>
    public override object invoke(object players, object transferArg)
    {
        var transfer = transferArg;
        var isSeq = ((IFn)(SeqPredicateVar.getRawRoot())).invoke(transfer);
        // A seq such as (:from-pos 0 :to-pos 1 :card c) becomes a hash map, while a map is used
        // directly. Missing keys read as nil.
        var transferMap = (isSeq is bool ? (bool)isSeq : isSeq != null)
            ? PersistentHashMap.create((ISeq)((IFn)(SeqVar.getRawRoot())).invoke((ISeq)transfer))
            : transfer;
        // Positions are keys passed to update, so when players is a vector they are indices.
        var toPos = RT.get(transferMap, ToPosKey);
        var fromPos = RT.get(transferMap, FromPosKey);
        var card = RT.get(transferMap, CardKey);
        // The outer update sees the result of the inner one, so the add happens first. For
        // example, players [{:cards [a b]} {:cards [c]}] with from-pos 0, to-pos 1 and card b
        // gives [{:cards (a) :to-pos 1} {:cards [c b] :from-pos 0}]. If from-pos equals to-pos,
        // the card is added and then filtered out along with every equal card, leaving none.
        return ((IFn)(UpdateVar.getRawRoot()))
            .invoke(
                ((IFn)(UpdateVar.getRawRoot()))
                    .invoke(
                        players, toPos,
                        ((IObj)(new AddCardToHand
                            {
                                card = card, FromPos = fromPos
                            }))
                                .withMeta(
                                    (IPersistentMap)
                                    RT.mapUniqueKeys(
                                        LineKey, (object)652,
                                        ColumnKey, (object)23,
                                        SourceSpanKey,
                                        (APersistentMap)
                                        RT.mapUniqueKeys(
                                            StartLineKey, (object)652,
                                            StartColumnKey, (object)23,
                                            EndLineKey, (object)654,
                                            EndColumnKey, (object)56)))),
                fromPos,
                ((IObj)
                    (new RemoveCardFromPlayer
                    {
                        card = card, ToPos = toPos
                    }))
                    .withMeta(
                        (IPersistentMap)
                        RT.mapUniqueKeys(
                            LineKey, (object)655,
                            ColumnKey, (object)25,
                            SourceSpanKey,
                            (APersistentMap)
                            RT.mapUniqueKeys(
                                StartLineKey, (object)655,
                                StartColumnKey, (object)25,
                                EndLineKey, (object)657,
                                EndColumnKey, (object)54))));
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

    public static class gd_expr_53
    {
        public static void eval()
        {
            // Resolves or creates the transfer-cards var, and bindRoot makes the new TransferCards
            // its root. Callers read that root through getRawRoot on every call, so this must run
            // before accept-tribute or TransferCardsStep is invoked.
            var transferCardsVar = RT.var("nornerio.gd", "transfer-cards");
            transferCardsVar.bindRoot(new TransferCards());
            // setMeta replaces the var's metadata with arglists showing the destructured keys, a
            // doc string and the source position. It does not affect calls.
            transferCardsVar.setMeta(RT.mapUniqueKeys(
                (Keyword)Keyword.intern((string)null, "arglists"),
                (object)RT.list(
                    RT.vector(
                        (Symbol)Symbol.intern((string)null,
                            "players"),
                        RT.mapUniqueKeys(Keyword.intern((string)null, "keys"),
                            (APersistentVector)RT.vector(
                                (Symbol)Symbol.intern((string)null,
                                    "to-pos"),
                                (Symbol)Symbol.intern((string)null,
                                    "from-pos"),
                                (Symbol)Symbol.intern((string)null,
                                    "card")))))
                , (Keyword)Keyword.intern((string)null, "doc"), (object)"转移牌，用于进贡、还贡时从一个玩家手上转移牌到另一个玩家手上\n  返回转移牌后的players",
                (Keyword)Keyword.intern((string)null, "source-span"),
                RT.mapUniqueKeys((Keyword)Keyword.intern((string)null, "start-line"),
                    (object)647,
                    (Keyword)Keyword.intern((string)null, "start-column"),
                    (object)2,
                    (Keyword)Keyword.intern((string)null, "end-line"),
                    (object)657,
                    (Keyword)Keyword.intern((string)null, "end-column"),
                    (object)57),
                (Keyword)Keyword.intern((string)null, "column"), (object)2,
                (Keyword)Keyword.intern((string)null, "line"), (object)647,
                (Keyword)Keyword.intern((string)null, "file"),
                (object)"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
        }
    }
}
