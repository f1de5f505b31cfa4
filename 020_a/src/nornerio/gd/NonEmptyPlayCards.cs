/*
 * Predicate over on-turn records. It is truthy only for a :play act with at least one card, and
 * PlayMovesDispatcher uses it to pick out real plays from the turn's history.
 */
using System.Numerics;
using clojure.lang;
using Magic;
namespace nornerio.gd
{
  public class NonEmptyPlayCards : AFunction
  {
     internal static Keyword ActKey;
     internal static Keyword CardsKey;
     internal static Keyword PlayKey;
     internal static Var NotEmptyFn;
     internal static Var EqualFn;
    static NonEmptyPlayCards()
    {
      ActKey = Keyword.intern(null, "act");
      CardsKey = Keyword.intern(null, "cards");
      PlayKey = Keyword.intern(null, "play");
      NotEmptyFn = RT.var("clojure.core","not-empty");
      EqualFn = RT.var("clojure.core","=");
    }

    public override  object invoke(object i)
    {
      object p = ((IFn)(object)EqualFn.getRawRoot()).invoke((object)PlayKey, (object)((IFn)(object)ActKey).invoke(i));
      // For any other act it returns the false produced by =. When cards is nil or empty it
      // returns nil from not-empty. Otherwise it returns the cards collection itself, which counts
      // as truthy.
      return ((bool)(p is bool ? (bool)p : p != null)) ? (object)((IFn)(object)NotEmptyFn.getRawRoot()).invoke((object)((IFn)(object)CardsKey).invoke(i)) : p;
    }

    public override bool HasArity(int i)
    {
      if (i != 1)
        return false;
      return true;
    }
  }
}
