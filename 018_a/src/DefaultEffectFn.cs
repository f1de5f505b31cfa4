/*
 * Acts as the :default method of effect-as-data-sync and returns nil for any event type that has
 * no method of its own.
 */
using clojure.lang;

public class DefaultEffectFn : AFunction
{
  public DefaultEffectFn()
  {
  }
  public override object invoke(object
  context, object evt)
  {
    return null;
  }
  public override bool HasArity(int arity)
  {
    if (arity != 2)
    {
      return false;
    }
    return true;
  }
}
