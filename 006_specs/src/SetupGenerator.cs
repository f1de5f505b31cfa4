/*
 * First step of the setup generator chain: it takes the value drawn from an outer generator, draws
 * a card collection from cards-cg and passes it on to DeckSetupGenerator. In setup-cg the outer
 * generator is return of true, so the value received there is always true. Each call makes a new
 * DeckSetupGenerator, so draws share no instance state. Only the static keywords and vars are
 * common to all instances, and these are resolved once in the static constructor.
 */
using clojure.lang;

public class SetupGenerator : AFunction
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

    internal static Var CardsCgVar;

    internal static Var MinPlayerVar;

    internal static Var CardVar;

    internal static Var SomeVar;

    /// <summary>
    /// RT.var finds or creates each namespace and var by name, so this works before those
    /// namespaces are loaded. The vars' values are read later, at invoke time.
    /// </summary>
    static SetupGenerator()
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
        CardsCgVar = RT.var("norsavel.big-two.specs.generators", "cards-cg");
        MinPlayerVar = RT.var("norsavel.big-two.specs.utils", "min-player");
        CardVar = RT.var("norsavel.poker-utils.card", "card");
        SomeVar = RT.var("clojure.core", "some");
    }

    public SetupGenerator()
    {
    }

    /// <summary>
    /// The argument is the value bind drew; it is stored as Seed in the next step rather than used
    /// here. The root of cards-cg is read on each call. The result draws cards and then continues
    /// in DeckSetupGenerator.invoke with them.
    /// </summary>
    public override object invoke(object deck)
    {
        return ((IFn) BindVar.getRawRoot()).invoke(
            CardsCgVar.getRawRoot(), (object) new DeckSetupGenerator()
        {
            Seed = deck
        });
    }

    public override bool HasArity(int arity)
    {
        if (arity != 1)
            return false;

        return true;
    }
}
