/*
 * Last step of the setup generator chain: it takes a player count plus the deck held from the step
 * before, and returns a constant generator of a setup map. In that map, :deck holds a card with
 * the same :id as :start-card.
 */
using clojure.lang;

public class SetupMapBuilder : AFunction
{
    internal static Keyword PenaltyCardKey;

    internal static Keyword DeckKey;

    internal static Keyword PenaltySingleKey;

    internal static Keyword FinalKey;

    internal static Keyword NbPlayersKey;

    internal static Keyword ShuffleKey;

    internal static Keyword ScoreStrategyKey;

    internal static Keyword StartCardKey;

    internal static Keyword RoundsKey;

    internal static Keyword RemainKey;

    internal static Keyword TypesDefKey;

    internal static Keyword BeatEachOtherKey;

    internal static Var ConjVar;

    internal static Var DefaultTypesDefVar;

    internal static Var ReturnVar;

    internal static Var StartCardVar;

    internal static Var GeneratorPredicateVar;

    internal static Var CardVar;

    internal static Var SomeVar;

    internal object Seed;
    /// <summary>
    /// Card collection drawn by cards-cg and set by DeckSetupGenerator before invoke runs. RT.seq
    /// lets it be any seqable, nil included.
    /// </summary>
    internal object deck;

    static SetupMapBuilder()
    {
        PenaltyCardKey = Keyword.intern((string) null, "penalty-card");
        DeckKey = Keyword.intern((string) null, "deck");
        PenaltySingleKey = Keyword.intern((string) null, "penalty-single");
        FinalKey = Keyword.intern((string) null, "final");
        NbPlayersKey = Keyword.intern((string) null, "nb-players");
        ShuffleKey = Keyword.intern((string) null, "shuffle?");
        ScoreStrategyKey = Keyword.intern((string) null, "score-strategy");
        StartCardKey = Keyword.intern((string) null, "start-card");
        RoundsKey = Keyword.intern((string) null, "rounds");
        RemainKey = Keyword.intern((string) null, "remain");
        TypesDefKey = Keyword.intern((string) null, "types-def");
        BeatEachOtherKey = Keyword.intern((string) null, "beat-each-other");
        ConjVar = RT.var("clojure.core", "conj");
        DefaultTypesDefVar = RT.var("norsavel.big-two.combination.type", "default-types-def");
        ReturnVar = RT.var("clojure.test.check.generators", "return");
        StartCardVar = RT.var("norsavel.big-two.specs.generators", "start-card");
        GeneratorPredicateVar = RT.var("clojure.test.check.generators", "generator?");
        CardVar = RT.var("norsavel.poker-utils.card", "card");
        SomeVar = RT.var("clojure.core", "some");
    }

    public SetupMapBuilder()
    {
    }

    /// <summary>
    /// Accepts only one argument, which is the single value drawn by bind.
    /// </summary>
    /// <summary>
    /// The setup map (the rules of norsavel.big-two/setup) of the deck, with the start card added
    /// when missing, for nbPlayers players.
    /// </summary>
    public override object invoke(object nbPlayers)
    {
        // The root of start-card is read on every call, so rebinding that var changes later
        // setups.
        object startCard = StartCardVar.getRawRoot();
        object cards = deck;
        bool hasStart = false;
        // Cards match by :id alone, so a deck card that differs from the start card in other keys
        // still counts. After a match, || skips further comparisons, but the walk still goes to
        // the end. An empty or nil deck leaves hasStart false.
        for (ISeq s = RT.seq(cards); s != null; s = s.next())
            hasStart = hasStart || Util.equiv(RT.get(s.first(), Keyword.intern(null, "id")), RT.get(startCard, Keyword.intern(null, "id")));
        // conj appends to a vector and prepends to a list or nil. A 13-card deck without the start
        // card becomes 14 cards, and a nil deck becomes a one-card list.
        if (!hasStart) cards = ((IFn) ConjVar.getRawRoot()).invoke(cards, startCard);
        // return wraps the map so bind gets the generator it needs. Only :deck and :nb-players
        // vary. The rest are fixed: shuffle on, default types-def, :remain 1, :penalty-card 2,
        // :penalty-single nil and :beat-each-other false.
        return ((IFn) ReturnVar.getRawRoot()).invoke(RT.mapUniqueKeys(DeckKey, cards, NbPlayersKey, nbPlayers, ShuffleKey, true, StartCardKey, startCard,
            TypesDefKey, DefaultTypesDefVar.getRawRoot(), RemainKey, 1L, PenaltyCardKey, 2L, PenaltySingleKey, null, BeatEachOtherKey, false));
    }

    public override bool HasArity(int arity)
    {
        if (arity != 1)
            return false;

        return true;
    }
}
