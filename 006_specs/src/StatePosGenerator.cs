/*
 * Takes a generated state, draws a position from next-pos-cg over the state's :players, and pairs
 * state and position through StatePosReturner; state-pos-cg binds state-cg to this step.
 */
using clojure.lang;

public class StatePosGenerator : AFunction
{
    internal static Keyword PlayersKey;

    internal static Var ReturnVar;

    internal static Var GeneratorPredicateVar;

    internal static Var BindVar;

    internal static Var NextPosCgVar;

    static StatePosGenerator()
    {
        PlayersKey = Keyword.intern((string) null, "players");
        ReturnVar = RT.var("clojure.test.check.generators", "return");
        GeneratorPredicateVar = RT.var("clojure.test.check.generators", "generator?");
        BindVar = RT.var("clojure.test.check.generators", "bind");
        NextPosCgVar = RT.var("norsavel.big-two.specs.generators", "next-pos-cg");
    }

    public StatePosGenerator()
    {
    }

    /// <summary>
    /// Invoking the keyword looks up :players in the state and gives nil if it is absent. Each call
    /// captures the state in a fresh StatePosReturner, so every draw keeps its own state.
    /// </summary>
    public override object invoke(object @state)
    {
        return ((IFn) BindVar.getRawRoot()).invoke(
            ((IFn) NextPosCgVar.getRawRoot()).invoke(
                ((IFn) PlayersKey).invoke(@state)), (object) new StatePosReturner()
        {
            state = @state
        });
    }

    public override bool HasArity(int arity)
    {
        if (arity != 1)
            return false;

        return true;
    }
}
