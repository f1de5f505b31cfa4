using clojure.lang;

/// <summary>
/// Arity-1 helper whose references point to filter, not-empty and some?, which suggests it drops
/// empty entries.
/// </summary>
public class FilterNonEmptyFn : AFunction
{
  internal static Var NotEmptyVar;
  internal static Var FilterVar;
  internal static Var NthVar;
  internal static Var SomePredicateVar;
  static FilterNonEmptyFn()
  {
    NotEmptyVar = RT.var("clojure.core", "not-empty");
    FilterVar = RT.var("clojure.core", "filter");
    NthVar = RT.var("clojure.core", "nth");
    SomePredicateVar = RT.var("clojure.core", "some?");
  }
  public FilterNonEmptyFn()
  {
  }
  public override object invoke(object
  entry)
  {
    // (fn [[_ v]] (some? v)): a map entry is kept when its value is there; false counts as there.
    object v = ((IFn)(object)NthVar.getRawRoot()).invoke((object)entry, (object)1, (object)null);
    return ((IFn)(object)SomePredicateVar.getRawRoot()).invoke((object)v);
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
