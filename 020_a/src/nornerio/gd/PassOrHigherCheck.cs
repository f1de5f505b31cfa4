/*
 * Filter predicate for following a play. A candidate whose -type is :pass is always kept; any
 * other candidate is kept only when -higher? ranks it above the stored table combination.
 */
using System.Numerics;
using clojure.lang;
using Magic;
namespace nornerio.gd
{
  public class PassOrHigherCheck : AFunction
  {
     internal static Keyword PassKey;
     internal static Var HigherPredicate;
     internal static Var CombiTypeFn;
     internal static Var EqualFn;
    /// <summary>
    /// The combination to beat. It must be assigned before the predicate is used, as
    /// CombiPlayMovesFunction does with its third argument.
    /// </summary>
    internal  object ComparedCombi;
    static PassOrHigherCheck()
    {
      PassKey = Keyword.intern(null, "pass");
      HigherPredicate = RT.var("nornerio.gd.combination","-higher?");
      CombiTypeFn = RT.var("nornerio.gd.combination","-type");
      EqualFn = RT.var("clojure.core","=");
    }

    public override  object invoke(object i)
    {
      object isPass = ((IFn)(object)EqualFn.getRawRoot()).invoke((object)PassKey, (object)((IFn)(object)CombiTypeFn.getRawRoot()).invoke(i));
      // For a pass, the true from = is returned directly. Otherwise -higher? is called with the
      // candidate first and ComparedCombi second.
      return ((bool)(isPass is bool ? (bool)isPass : isPass != null)) ? isPass : (object)((IFn)(object)HigherPredicate.getRawRoot()).invoke(i, this.ComparedCombi);
    }

    public override bool HasArity(int i)
    {
      if (i != 1)
        return false;
      return true;
    }
  }
}
