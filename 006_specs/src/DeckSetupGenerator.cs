/*
 * Second step of the setup generator chain: it takes a drawn deck, picks a player count and hands
 * both to SetupMapBuilder, which builds the setup map. SetupGenerator makes one instance per drawn
 * value and fills Seed before bind calls invoke. invoke reads the chooser and the player bounds
 * from their vars on each call. getRawRoot ignores thread-local bindings, so only root rebinding
 * takes effect.
 */
using clojure.lang;

public class DeckSetupGenerator : AFunction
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
    internal static Var ChooseVar;
    internal static Var DefaultTypesDefVar;
    internal static Var MaxPlayerVar;
    internal static Var ReturnVar;
    internal static Var StartCardVar;
    internal static Var GeneratorPredicateVar;
    internal static Var BindVar;
    internal static Var MinPlayerVar;
    internal static Var CardVar;
    internal static Var SomeVar;

    /// <summary>
    /// Set by SetupGenerator to the value it received, then copied into each SetupMapBuilder this
    /// instance creates.
    /// </summary>
    internal object Seed;

    static DeckSetupGenerator()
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
        ChooseVar = RT.var("clojure.spec.gen.alpha", "choose");
        DefaultTypesDefVar = RT.var("norsavel.big-two.combination.type", "default-types-def");
        MaxPlayerVar = RT.var("norsavel.big-two.specs.utils", "max-player");
        ReturnVar = RT.var("clojure.test.check.generators", "return");
        StartCardVar = RT.var("norsavel.big-two.specs.generators", "start-card");
        GeneratorPredicateVar = RT.var("clojure.test.check.generators", "generator?");
        BindVar = RT.var("clojure.test.check.generators", "bind");
        MinPlayerVar = RT.var("norsavel.big-two.specs.utils", "min-player");
        CardVar = RT.var("norsavel.poker-utils.card", "card");
        SomeVar = RT.var("clojure.core", "some");
    }

    public DeckSetupGenerator()
    {
    }

    /// <summary>
    /// Called by bind with the value drawn from cards-cg, and returns a generator rather than a
    /// setup. choose draws an integer between min-player and max-player inclusive, and bind feeds
    /// that integer to a fresh SetupMapBuilder holding this deck. For example, bounds of 2 and 4
    /// would give setups with 2, 3 or 4 players.
    /// </summary>
    public override object invoke(object deck)
    {
        return ((IFn) BindVar.getRawRoot()).invoke(
            ((IFn) ChooseVar.getRawRoot()).invoke(
                MinPlayerVar.getRawRoot(), MaxPlayerVar.getRawRoot()), (object) new SetupMapBuilder()
        {
            Seed = Seed,
            deck = deck
        });
    }

    /// <summary>
    /// Only one-argument calls are accepted, matching the single value bind passes in.
    /// </summary>
    public override bool HasArity(int arity)
    {
        if (arity != 1)
            return false;

        return true;
    }
}
