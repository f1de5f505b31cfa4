/*
 * Works as a reducing step, (assoc acc (:field/id hs) hs), that files a map under its own
 * :field/id.
 */
using clojure.lang;

public class AssocFieldIdFn : AFunction
{
  internal static Keyword FieldIdKey;
  internal static Var AssocVar;
  static AssocFieldIdFn()
  {
    FieldIdKey = Keyword.intern("field", "id");
    AssocVar = RT.var("clojure.core", "assoc");
  }
  public AssocFieldIdFn()
  {
  }
  public override object invoke(object
  acc, object hs)
  {
    // Example: acc {} and hs {:field/id 7} give {7 {:field/id 7}}. A later map with the same id
    // replaces the earlier one, and a map with no :field/id is filed under nil.
    return ((IFn)(object)AssocVar.getRawRoot()).invoke((object)acc, (object)((IFn)(object)(Keyword)FieldIdKey).invoke((object)hs), (object)hs);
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
