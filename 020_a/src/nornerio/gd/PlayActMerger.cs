/*
 * Turns one combination match into a play move for a fixed seat by merging {:pos pos :act :play}
 * with the match. MatchPlayMovesFunction maps it over its candidates.
 */
using System.Numerics;
using clojure.lang;
using Magic;
namespace nornerio.gd
{
  public class PlayActMerger : AFunction
  {
     internal static Keyword PosKey;
     internal static Keyword ActKey;
     internal static Keyword PlayKey;
     internal static Var MergeFn;
    internal  object pos;
    static PlayActMerger()
    {
      PosKey = Keyword.intern(null, "pos");
      ActKey = Keyword.intern(null, "act");
      PlayKey = Keyword.intern(null, "play");
      MergeFn = RT.var("clojure.core","merge");
    }

    public override  object invoke(object i)
    {
      // merge lets later maps win, so a match that carries its own :pos or :act replaces these
      // values. A nil match yields just the base map.
      return ((IFn)(object)MergeFn.getRawRoot()).invoke((object)(APersistentMap)(RT.mapUniqueKeys(PosKey, this.pos, ActKey, PlayKey)), i);
    }

    public override bool HasArity(int i)
    {
      if (i != 1)
        return false;
      return true;
    }
  }
}
