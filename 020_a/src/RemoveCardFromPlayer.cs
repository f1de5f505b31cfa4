/*
 * TransferCards applies this to the giving player's map. It replaces :cards with the cards left
 * after removing every one equal to the captured card, then records the receiver's position under
 * :to-pos. The line and column keywords exist only to build source-position metadata for the inner
 * filter function. The caller must set card and ToPos before invoking it.
 */
using clojure.lang;

public class RemoveCardFromPlayer
    : AFunction
{

    internal static Keyword StartLineKey;
    internal static Keyword SourceSpanKey;
    internal static Keyword EndColumnKey;
    internal static Keyword ColumnKey;
    internal static Keyword LineKey;
    internal static Keyword ToPosKey;
    internal static Keyword CardsKey;
    internal static Keyword EndLineKey;
    internal static Keyword StartColumnKey;
    internal static Var AssocVar;
    internal static Var NotEqualsVar;
    internal static Var UpdateVar;
    internal static Var FilterVar;

    /// <summary>
    /// Both fields are filled by the object initializer in TransferCards. If they are left unset,
    /// card is null, so only nil entries are filtered out, and :to-pos is set to nil.
    /// </summary>
    internal object card;
    internal object ToPos;

    static RemoveCardFromPlayer()
    {
        StartLineKey = Keyword.intern((string)null, "start-line");
        SourceSpanKey = Keyword.intern((string)null, "source-span");
        EndColumnKey = Keyword.intern((string)null, "end-column");
        ColumnKey = Keyword.intern((string)null, "column");
        LineKey = Keyword.intern((string)null, "line");
        ToPosKey = Keyword.intern((string)null, "to-pos");
        CardsKey = Keyword.intern((string)null, "cards");
        EndLineKey = Keyword.intern((string)null, "end-line");
        StartColumnKey = Keyword.intern((string)null, "start-column");
        AssocVar = RT.var("clojure.core", "assoc");
        NotEqualsVar = RT.var("clojure.core", "not=");
        UpdateVar = RT.var("clojure.core", "update");
        FilterVar = RT.var("clojure.core", "filter");
    }

    public RemoveCardFromPlayer()
    {
    }

    public override object invoke(object player)
    {
        // update passes the old :cards to FilterOutCard, so the new :cards is a lazy seq rather
        // than a vector. For example, [a b a] with card a gives (b).
        return ((IFn)(AssocVar.getRawRoot()))
            .invoke(
                ((IFn)(UpdateVar.getRawRoot()))
                    .invoke(
                        player, CardsKey,
                        ((IObj)new FilterOutCard
                            {
                                card = card
                            })
                            .withMeta(
                                (IPersistentMap)
                                RT.mapUniqueKeys(
                                    LineKey, (object)656,
                                    ColumnKey, (object)53,
                                    SourceSpanKey,
                                    (APersistentMap)
                                    RT.mapUniqueKeys(
                                        StartLineKey, (object)656,
                                        StartColumnKey, (object)53,
                                        EndLineKey, (object)656,
                                        EndColumnKey, (object)94)))),
                ToPosKey, ToPos);
    }

    public override bool HasArity(int i)
    {
        if (i != 1)
        {
            return false;
        }
        return true;
    }
}
