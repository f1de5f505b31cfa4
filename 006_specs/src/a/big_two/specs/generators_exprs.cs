using System.Collections.Generic;
using clojure.lang;

/// <summary>
/// Namespace norsavel.big-two.specs.generators: test.check generators of setups, states and moves.
/// </summary>
public static class BigTwoGeneratorsInitializer
{
    public static void Initialize()
    {
        a.big_two.specs.generators_expr_0.eval();
        a.big_two.specs.generators_expr_1.eval();
        a.big_two.specs.generators_expr_2.eval();
        a.big_two.specs.generators_expr_3.eval();
        a.big_two.specs.generators_expr_4.eval();
        a.big_two.specs.generators_expr_5.eval();
        a.big_two.specs.generators_expr_7.eval();
        a.big_two.specs.generators_expr_8.eval();
        a.big_two.specs.generators_expr_9.eval();
        a.big_two.specs.generators_expr_10.eval();
        a.big_two.specs.generators_expr_11.eval();
        a.big_two.specs.generators_expr_12.eval();
        a.big_two.specs.generators_expr_13.eval();
        a.big_two.specs.generators_expr_14.eval();
        a.big_two.specs.generators_expr_15.eval();
    }
}

/// <summary>
/// Namespace norsavel.big-two.specs.utils: the bounds of the player count.
/// </summary>
public static class BigTwoSpecsUtilsInitializer
{
    public static void Initialize()
    {
        ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.big-two.specs.utils"));
        RT.var("norsavel.big-two.specs.utils", "min-player").bindRoot(2L);
        RT.var("norsavel.big-two.specs.utils", "max-player").bindRoot(4L);
    }
}

/// <summary>
/// The 52 cards of a deck, shuffled.
/// </summary>
static class ShuffledDeck
{
    internal static List<object> Cards()
    {
        var cards = new List<object>();
        object deck = ((IFn)RT.var("clojure.core", "shuffle").getRawRoot()).invoke(((IFn)RT.var("norsavel.poker-utils.card", "all-decks").getRawRoot()).invoke(1L));
        for (ISeq s = RT.seq(deck); s != null; s = s.next())
            if (((Keyword)RT.get(s.first(), Keyword.intern(null, "suit"))).Name != "j") cards.Add(s.first());
        return cards;
    }
}

/// <summary>
/// Bound over a count k: k cards of a shuffled deck.
/// </summary>
public class DeckPartGenerator : AFunction
{
    public override object invoke(object k) =>
        ((IFn)RT.var("clojure.test.check.generators", "return").getRawRoot()).invoke(PersistentVector.create(ShuffledDeck.Cards().GetRange(0, RT.intCast(k))));

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// Bound over a player count n: a shuffled deck dealt into n hands of up to 13 cards (as
/// BTCombinations of the default types) and, last, a single card for the table.
/// </summary>
public class CombisDealer : AFunction
{
    public override object invoke(object n)
    {
        List<object> cards = ShuffledDeck.Cards();
        int players = RT.intCast(n), size = System.Math.Min(13, (cards.Count - 1) / players);
        object typesDef = RT.var("norsavel.big-two.combination.type", "default-types-def").getRawRoot();
        IFn combi = (IFn)RT.var("norsavel.big-two.combination", "->BTCombination").getRawRoot();
        IFn sort = (IFn)RT.var("norsavel.big-two.combination.rank", "sort-cards").getRawRoot();
        IPersistentVector combis = PersistentVector.EMPTY;
        for (int i = 0; i < players; i++)
            combis = combis.cons(combi.invoke(typesDef, PersistentVector.create(RT.seq(sort.invoke(PersistentVector.create(cards.GetRange(1 + i * size, size)))))));
        return ((IFn)RT.var("clojure.test.check.generators", "return").getRawRoot()).invoke(combis.cons(combi.invoke(typesDef, RT.vector(cards[0]))));
    }

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// players-cg: the players holding the hands combis.
/// </summary>
public class PlayersGenerator : AFunction
{
    public override object invoke(object combis)
    {
        IPersistentVector players = PersistentVector.EMPTY;
        for (ISeq s = RT.seq(combis); s != null; s = s.next()) players = players.cons(RT.mapUniqueKeys(Keyword.intern(null, "combi"), s.first()));
        return ((IFn)RT.var("clojure.test.check.generators", "return").getRawRoot()).invoke(players);
    }

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// Bound over k: the table with combi's cards on top followed by k - 1 passes (k entries); empty
/// (a fresh table) when k is 0.
/// </summary>
public class OnTableRepeater : AFunction
{
    internal object combi;

    public override object invoke(object k)
    {
        var table = new List<object>();
        for (long i = 0; i < RT.longCast(k); i++) table.Add(RT.mapUniqueKeys(Keyword.intern(null, "pos"), null, Keyword.intern(null, "cards"), RT.get(combi, Keyword.intern(null, "cards"))));
        return ((IFn)RT.var("clojure.test.check.generators", "return").getRawRoot()).invoke(PersistentList.create(table));
    }

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// on-table-cg: a table of combi for n players, fresh or with fewer than n entries.
/// </summary>
public class OnTableGenerator : AFunction
{
    public override object invoke(object combi, object n) =>
        ((IFn)RT.var("clojure.test.check.generators", "bind").getRawRoot()).invoke(
            ((IFn)RT.var("clojure.spec.gen.alpha", "choose").getRawRoot()).invoke(0L, RT.longCast(n) - 1), new OnTableRepeater { combi = combi });

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// on-turn-cg: the moves of the current trick of on-table: its top play, none on a fresh table.
/// </summary>
public class OnTurnGenerator : AFunction
{
    public override object invoke(object onTable, object nextPos) =>
        ((IFn)RT.var("clojure.test.check.generators", "return").getRawRoot()).invoke(RT.seq(onTable) == null ? (object)PersistentList.EMPTY : RT.list(RT.first(onTable)));

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// next-pos-cg: a seat of players.
/// </summary>
public class n : AFunction
{
    public override object invoke(object players) => ((IFn)RT.var("clojure.spec.gen.alpha", "choose").getRawRoot()).invoke(0L, (long)RT.count(players) - 1);

    public override bool HasArity(int arity) => arity == 1;
}

namespace a.big_two.specs
{
    public static class generators_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.big-two.specs.generators"));
            ((IFn)RT.var("clojure.core", "refer").getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            ((IFn)RT.var("clojure.core", "require").getRawRoot()).invoke(Symbol.intern(null, "norsavel.poker-utils.card"), Symbol.intern(null, "norsavel.big-two.combination"),
                Symbol.intern(null, "norsavel.big-two.state"), Symbol.intern(null, "norsavel.big-two.specs.utils"));
        }
    }

    public static class generators_expr_1
    {
        public static void eval() => RT.var("norsavel.big-two.specs.generators", "cards-cg").bindRoot(((IFn)RT.var("clojure.test.check.generators", "bind").getRawRoot()).invoke(
            ((IFn)RT.var("clojure.spec.gen.alpha", "choose").getRawRoot()).invoke(13L, 52L), new DeckPartGenerator()));
    }

    public static class generators_expr_2
    {
        public static void eval() => RT.var("norsavel.big-two.specs.generators", "players-cg").bindRoot(new PlayersGenerator());
    }

    public static class generators_expr_3
    {
        public static void eval() => RT.var("norsavel.big-two.specs.generators", "combis-cg").bindRoot(((IFn)RT.var("clojure.test.check.generators", "bind").getRawRoot()).invoke(
            ((IFn)RT.var("clojure.spec.gen.alpha", "choose").getRawRoot()).invoke(RT.var("norsavel.big-two.specs.utils", "min-player").getRawRoot(), RT.var("norsavel.big-two.specs.utils", "max-player").getRawRoot()),
            new CombisDealer()));
    }

    public static class generators_expr_4
    {
        public static void eval() => RT.var("norsavel.big-two.specs.generators", "on-table-cg").bindRoot(new OnTableGenerator());
    }

    public static class generators_expr_5
    {
        public static void eval() => RT.var("norsavel.big-two.specs.generators", "on-turn-cg").bindRoot(new OnTurnGenerator());
    }
}
