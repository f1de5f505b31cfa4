/*
 * Filter predicate used by MatchPlayMovesFunction. A match whose :combi-type is :pass is kept;
 * others are kept only when match-higher? accepts them against the table combination and the
 * level-card number.
 */
using System.Numerics;
using clojure.lang;
using Magic;
namespace nornerio.gd
{
  public class PassOrMatchHigher : AFunction
  {
     internal static Keyword CombiTypeKey;
     internal static Keyword PassKey;
     internal static Var EqualFn;
     internal static Var MatchHigherPredicate;
    /// <summary>
    /// Holds the combination already on the table and is set before filtering; each candidate
    /// arrives as invoke's argument.
    /// </summary>
    internal  object Candidate;
    /// <summary>
    /// Level-card number from the rules, passed through unchanged as match-higher?'s third
    /// argument.
    /// </summary>
    internal  object LevelCardNum;
    static PassOrMatchHigher()
    {
      CombiTypeKey = Keyword.intern(null, "combi-type");
      PassKey = Keyword.intern(null, "pass");
      EqualFn = RT.var("clojure.core","=");
      MatchHigherPredicate = RT.var("nornerio.gd.combination","match-higher?");
    }

    public override  object invoke(object i)
    {
      object isPass = ((IFn)(object)EqualFn.getRawRoot()).invoke((object)PassKey, (object)((IFn)(object)CombiTypeKey).invoke(i));
      // Unlike PassOrHigherCheck, the pass test reads the :combi-type key directly instead of
      // calling -type.
      return ((bool)(isPass is bool ? (bool)isPass : isPass != null)) ? isPass : (object)((IFn)(object)MatchHigherPredicate.getRawRoot()).invoke(i, this.Candidate, this.LevelCardNum);
    }

    public override bool HasArity(int i)
    {
      if (i != 1)
        return false;
      return true;
    }
  }
}
