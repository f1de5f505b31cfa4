/*
 * Predicate that is true for any value other than the keyword :pass. CombiPlayMovesFunction uses
 * it to remove :pass from the rules' legal combination types before enumerating.
 */
using System.Numerics;
using clojure.lang;
using Magic;
namespace nornerio.gd
{
  public class NotPassChecker : AFunction, Magic.Function<bool, object>
  {
     internal static Keyword PassKey;
     internal static Var NotEqualFn;
    static NotPassChecker()
    {
      PassKey = Keyword.intern(null, "pass");
      NotEqualFn = RT.var("clojure.core","not=");
    }

    /// <summary>
    /// Unboxed form of the test; the truthiness check also maps a nil result to false.
    /// </summary>
    public bool invokeTyped(object i)
    {
      object b = ((IFn)(object)NotEqualFn.getRawRoot()).invoke((object)PassKey, i);
      return ((bool)(b is bool ? (bool)b : b != null));
    }

    public override  object invoke(object i)
    {
      // Boxes the result through the shared Constants.True and Constants.False objects.
      return invokeTyped(i) ? (object)Constants.True : (object)Constants.False;
    }

    public override bool HasArity(int i)
    {
      if (i != 1)
        return false;
      return true;
    }
  }
}
