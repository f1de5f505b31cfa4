using System;
using System.Collections.Generic;
using clojure.lang;

/// <summary>
/// Namespace norsavel.poker-utils.card: cards as maps {:id :suit :num}. A card is written as a
/// suit letter (d c h s, j for jokers) and a num (2-9 t j q k a; b and r for the black and red
/// joker), e.g. "d3", "st", "jr". An unknown (hidden) card has :suit and :num :x.
/// </summary>
public static class PokerUtilsCardInitializer {
    public static void Initialize() {
        global::a.poker_utils.card_expr_0.eval();
        global::a.poker_utils.card_expr_1.eval();
    }
}
/// <summary>
/// (card s) and (card s id): the card written s, with :id id (s itself by default).
/// </summary>
public class CardFromString : AFunction {
    internal static Keyword IdKey = Keyword.intern(null, "id");
    internal static Keyword SuitKey = Keyword.intern(null, "suit");
    internal static Keyword NumKey = Keyword.intern(null, "num");

    public override object invoke(object s) => invoke(s, s);

    public override object invoke(object s, object id) {
        string str = (string) s;
        if (str.Length != 2 || "dchsj".IndexOf(str[0]) < 0 || (str[0] == 'j' ? "br" : "23456789tjqka").IndexOf(str[1]) < 0) {
            throw new ArgumentException("Not a card: " + str);
        }
        return RT.mapUniqueKeys(IdKey, id, SuitKey, Keyword.intern(null, str.Substring(0, 1)), NumKey, Keyword.intern(null, str.Substring(1)));
    }

    public override bool HasArity(int n) => n == 1 || n == 2;
}
/// <summary>
/// (unknown-card card): the card with its suit and num hidden; the :id stays so the card can still
/// be followed.
/// </summary>
public class UnknownCardFn : AFunction {
    internal static Keyword IdKey = Keyword.intern(null, "id");
    internal static Keyword SuitKey = Keyword.intern(null, "suit");
    internal static Keyword NumKey = Keyword.intern(null, "num");
    internal static Keyword XKey = Keyword.intern(null, "x");

    public override object invoke(object card) => RT.mapUniqueKeys(IdKey, ((IFn) IdKey).invoke(card), SuitKey, XKey, NumKey, XKey);

    public override bool HasArity(int n) => n == 1;
}
public class UnknownCardPredicate : AFunction {
    internal static Keyword NumKey = Keyword.intern(null, "num");
    internal static Keyword XKey = Keyword.intern(null, "x");

    public override object invoke(object card) => Util.identical(XKey, ((IFn) NumKey).invoke(card));

    public override bool HasArity(int n) => n == 1;
}
/// <summary>
/// (str->cards s): the cards written in s, separated by spaces or commas. A card written again gets
/// the id of its copy in the next deck ("d3", "d3-1", ...), as in all-decks.
/// </summary>
public class StrToCards : AFunction {
    internal static Var CardVar = RT.var("norsavel.poker-utils.card", "card");

    public override object invoke(object s) {
        var seen = new Dictionary<string, int>();
        IPersistentVector cards = PersistentVector.EMPTY;
        foreach (string w in ((string) s).Split(new[] { ' ', ',', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries)) {
            seen.TryGetValue(w, out int copy);
            seen[w] = copy + 1;
            cards = cards.cons(((IFn) CardVar.getRawRoot()).invoke(w, copy == 0 ? w : w + "-" + copy));
        }
        return cards;
    }

    public override bool HasArity(int n) => n == 1;
}
/// <summary>
/// (all-decks n): n full decks of 54 cards (52 and the two jokers) in one vector. The first deck's
/// ids are the cards' names ("d3"), deck k's have "-k" appended.
/// </summary>
public class AllDecks : AFunction {
    internal static Var CardVar = RT.var("norsavel.poker-utils.card", "card");

    public override object invoke(object n) {
        IPersistentVector cards = PersistentVector.EMPTY;
        for (long k = 0; k < RT.longCast(n); k++) {
            foreach (char suit in "dchs") {
                foreach (char num in "23456789tjqka") {
                    cards = Add(cards, "" + suit + num, k);
                }
            }
            cards = Add(Add(cards, "jb", k), "jr", k);
        }
        return cards;
    }

    static IPersistentVector Add(IPersistentVector cards, string s, long k) => cards.cons(((IFn) CardVar.getRawRoot()).invoke(s, k == 0 ? s : s + "-" + k));

    public override bool HasArity(int n) => n == 1;
}
namespace a.poker_utils {
    public static class card_expr_0 {
        public static void eval() {
            ((IFn) RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.poker-utils.card"));
            ((IFn) RT.var("clojure.core", "refer").getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
        }
    }
    public static class card_expr_1 {
        public static void eval() {
            RT.var("norsavel.poker-utils.card", "card").bindRoot(new CardFromString());
            RT.var("norsavel.poker-utils.card", "unknown-card").bindRoot(new UnknownCardFn());
            RT.var("norsavel.poker-utils.card", "unknown-card?").bindRoot(new UnknownCardPredicate());
            RT.var("norsavel.poker-utils.card", "str->cards").bindRoot(new StrToCards());
            RT.var("norsavel.poker-utils.card", "all-decks").bindRoot(new AllDecks());
        }
    }
}
