/// <summary>
/// Pairs an input with the result of the function held in effect, returning the two-element vector
/// [arg (effect arg)].
/// </summary>
public class EffectPairer : clojure.lang.AFunction
{
    /// <summary>
    /// Has to hold a callable before invoke runs, because invokeTyped calls it through IFn.
    /// </summary>
    internal object effect;
    public EffectPairer()
    {
    }
    public clojure.lang.APersistentVector invokeTyped(object arg)
    {
        return (clojure.lang.APersistentVector) clojure.lang.RT.vector(arg, ((clojure.lang.IFn) effect).invoke(arg));
    }
    public override object invoke(object arg)
    {
        return invokeTyped(arg);
    }
    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }
        return true;
    }
}
