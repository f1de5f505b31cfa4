/*
 * Refers clojure.core and then requires clojure.edn as edn. Both run inside an empty
 * thread-binding frame, and the frame is popped in finally, so a require that throws still leaves
 * the binding stack balanced.
 */
using clojure.lang;

public class RequireReferFn : AFunction
{
  internal static Var RequireFn;
  internal static Var ReferFn;
  static RequireReferFn()
  {
    RequireFn = RT.var("clojure.core", "require");
    ReferFn = RT.var("clojure.core", "refer");
  }
  public RequireReferFn()
  {
  }
  public override object invoke()
  {
    Var.pushThreadBindings(PersistentArrayMap.EMPTY);
    try
    {
      ((IFn)(object)ReferFn.getRawRoot()).invoke((object)Symbol.intern((string)null, "clojure.core"));
      return ((IFn)(object)RequireFn.getRawRoot()).invoke((object)RT.vector(Symbol.intern((string)null, "clojure.edn"), Keyword.intern((string)null, "as"), Symbol.intern((string)null, "edn")));
    }
    finally
    {
      Var.popThreadBindings();
    }
  }
  public override bool HasArity(int arity)
  {
    if (arity != 0)
    {
      return false;
    }
    return true;
  }
}
