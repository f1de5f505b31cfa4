/*
 * Decides whether tribute can be refused. The paying players together must hold exactly two cards
 * whose :num is :r; the doc string calls these the big jokers. RefuseTributePredicate gathers
 * every payer's cards with mapcat over CardsOfPlayerGetter, filters them with RankEqualsPredicate
 * and compares the count with 2. core_expr_29 installs it as the refuse-tribute? var.
 */
using clojure.lang;

public class RankEqualsPredicate : AFunction
{
    internal static Keyword NumKeyword;
    internal static Keyword RKeyword;
    internal static Var EqualsVar;

    static RankEqualsPredicate()
    {
        NumKeyword = Keyword.intern(null, "num");
        RKeyword = Keyword.intern(null, "r");
        EqualsVar = RT.var("clojure.core", "=");
    }

    public RankEqualsPredicate()
    {
    }

    /// <summary>
    /// Returns a boxed boolean from =. A card with no :num gives null, which is not equal to :r.
    /// </summary>
    public override object invoke(object card)
    {
        return ((IFn)EqualsVar.getRawRoot()).invoke(RKeyword, ((IFn)NumKeyword).invoke(card));
    }

    public override bool HasArity(int arity)
    {
        return arity == 1;
    }
}

/// <summary>
/// Looks up a player by position with nth and returns that player's :cards. The players field must
/// be set before invoke. nth with no default throws on an out-of-range position.
/// </summary>
public class CardsOfPlayerGetter : AFunction
{
    internal static Keyword CardsKeyword;
    internal static Var NthVar;
    internal object players;

    static CardsOfPlayerGetter()
    {
        CardsKeyword = Keyword.intern(null, "cards");
        NthVar = RT.var("clojure.core", "nth");
    }

    public CardsOfPlayerGetter()
    {
    }

    public override object invoke(object position)
    {
        return ((IFn)CardsKeyword).invoke(((IFn)NthVar.getRawRoot()).invoke(players, position));
    }

    public override bool HasArity(int arity)
    {
        return arity == 1;
    }
}

public class RefuseTributePredicate : AFunction, Magic.Function<bool, object, object>
{
    internal static Keyword NumKeyword;
    internal static Keyword RKeyword;
    internal static Keyword CardsKeyword;
    internal static Var MapcatVar;
    internal static Var EqualsVar;
    internal static Var FilterVar;
    internal static Var CountVar;
    internal static Var NthVar;

    static RefuseTributePredicate()
    {
        NumKeyword = Keyword.intern(null, "num");
        RKeyword = Keyword.intern(null, "r");
        CardsKeyword = Keyword.intern(null, "cards");
        MapcatVar = RT.var("clojure.core", "mapcat");
        EqualsVar = RT.var("clojure.core", "=");
        FilterVar = RT.var("clojure.core", "filter");
        CountVar = RT.var("clojure.core", "count");
        NthVar = RT.var("clojure.core", "nth");
    }

    public RefuseTributePredicate()
    {
    }

    public bool invokeTyped(object players, object payersPositions)
    {
        IFn filter = (IFn)FilterVar.getRawRoot();
        RankEqualsPredicate isRedJoker = new RankEqualsPredicate();
        IFn mapcat = (IFn)MapcatVar.getRawRoot();
        CardsOfPlayerGetter cardsOf = new CardsOfPlayerGetter();
        cardsOf.players = players;
        // The count is taken over all payers combined. Two payers holding one :r card each gives 2
        // and returns true, while three such cards returns false. A position listed twice counts
        // that player's cards twice. RT.count forces the lazy filter.
        return 2L == RT.count(filter.invoke(isRedJoker, mapcat.invoke(cardsOf, payersPositions)));
    }

    public override object invoke(object players, object payersPositions)
    {
        // The typed bool is boxed into the shared true/false constants for Clojure callers.
        return invokeTyped(players, payersPositions) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
    }

    public override bool HasArity(int arity)
    {
        return arity == 2;
    }
}

namespace a.gd
{
    public static class core_expr_29
    {
        public static void eval()
        {
            Var refuseTribute = RT.var("nornerio.gd.core", "refuse-tribute?");
            refuseTribute.bindRoot(new RefuseTributePredicate());
            refuseTribute.setMeta((IPersistentMap)RT.mapUniqueKeys(new object[] {
                Keyword.intern(null, "arglists"), PersistentList.create(new object[] {
                    RT.vector(new object[] {
                        Symbol.intern(null, "players"),
                        Symbol.intern(null, "payers-poss") }) }),
                Keyword.intern(null, "doc"), "是否可以抗贡，要进贡的人抓到两张大王可以抗贡",
                Keyword.intern(null, "source-span"), RT.mapUniqueKeys(new object[] {
                    Keyword.intern(null, "start-line"), 220,
                    Keyword.intern(null, "start-column"), 2,
                    Keyword.intern(null, "end-line"), 226,
                    Keyword.intern(null, "end-column"), 15 }),
                Keyword.intern(null, "column"), 2,
                Keyword.intern(null, "line"), 220,
                Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd/core.cljc" }));
        }
    }
}
