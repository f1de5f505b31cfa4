/*
 * Turns a drawn position into a generator of the vector [state pos], using the state that
 * StatePosGenerator sets before bind calls invoke.
 */
using clojure.lang;

public class StatePosReturner : AFunction
{
    internal static Var ReturnVar;

    internal static Var GeneratorPredicateVar;

    internal object state;

    static StatePosReturner()
    {
        ReturnVar = RT.var("clojure.test.check.generators", "return");
        GeneratorPredicateVar = RT.var("clojure.test.check.generators", "generator?");
    }

    public StatePosReturner()
    {
    }

    public override object invoke(object pos)
    {
        APersistentVector result = 
            (APersistentVector) RT.vector(this.state, pos);
        object value = ((IFn) GeneratorPredicateVar.getRawRoot()).invoke((object) result);

        // This follows Clojure truthiness: false and nil fail and any other value passes. Either
        // branch therefore hands bind a generator.
        if (value is bool ? (bool) value : value != null)
            return (object) result;
        else
            return ((IFn) ReturnVar.getRawRoot()).invoke((object) result);

    }

    public override bool HasArity(int arity)
    {
        if (arity != 1)
            return false;

        return true;
    }
}
