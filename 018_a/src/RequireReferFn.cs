using clojure.lang;

/// <summary>
/// Zero-argument function that pulls in this namespace's dependencies; only arity 0 is accepted.
/// </summary>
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
  public override bool HasArity(int f)
  {
    if (f != 0)
    {
      return false;
    }
    return true;
  }
}
