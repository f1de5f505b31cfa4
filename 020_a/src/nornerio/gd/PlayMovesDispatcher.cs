/*
 * Entry point for play-move generation. It finds the latest real play among the on-turn records,
 * rebuilds that play as a combination, and passes it to match-play-moves or combi-play-moves.
 * Arguments after the first three are optional flags, robot first and then match. Both targets are
 * looked up through their vars at call time, so the eval methods that bind those vars must run
 * before the first call.
 */
using System.Numerics;
using clojure.lang;
using Magic;
namespace nornerio.gd
{
  public class PlayMovesDispatcher : RestFn
  {
     internal static Keyword OnTurnKey;
     internal static Keyword ReplaceKey;
     internal static Keyword ActKey;
     internal static Keyword RulesKey;
     internal static Keyword CombiTypeKey;
     internal static Keyword CardsKey;
     internal static Keyword PlayKey;
     internal static Var NotEmptyFn;
     internal static Var MatchPlayMovesFn;
     internal static Var SeqFn;
     internal static Var EqualFn;
     internal static Var FilterFn;
     internal static Var NthFn;
     internal static Var IsSeqFn;
     internal static Var FirstFn;
     internal static Var CardsToCombisFn;
     internal static Var LastFn;
     internal static Var CombiPlayMovesFn;
    static PlayMovesDispatcher()
    {
      OnTurnKey = Keyword.intern(null, "on-turn");
      ReplaceKey = Keyword.intern(null, "replace");
      ActKey = Keyword.intern(null, "act");
      RulesKey = Keyword.intern(null, "rules");
      CombiTypeKey = Keyword.intern(null, "combi-type");
      CardsKey = Keyword.intern(null, "cards");
      PlayKey = Keyword.intern(null, "play");
      NotEmptyFn = RT.var("clojure.core","not-empty");
      MatchPlayMovesFn = RT.var("nornerio.gd","match-play-moves");
      SeqFn = RT.var("clojure.core","seq");
      EqualFn = RT.var("clojure.core","=");
      FilterFn = RT.var("clojure.core","filter");
      NthFn = RT.var("clojure.core","nth");
      IsSeqFn = RT.var("clojure.core","seq?");
      FirstFn = RT.var("clojure.core","first");
      CardsToCombisFn = RT.var("nornerio.gd.combination","cards->combis");
      LastFn = RT.var("clojure.core","last");
      CombiPlayMovesFn = RT.var("nornerio.gd","combi-play-moves");
    }

    /// <summary>
    /// Works on the destructured map throughout and passes that map, not the raw state, to the
    /// chosen move finder.
    /// </summary>
    public object invokeTyped(object state, object pos, object i, ISeq rest)
    {
      object m = state;
      object mP = ((IFn)(object)IsSeqFn.getRawRoot()).invoke(m);
      object map = (mP is bool ? (bool)mP : mP != null) ? PersistentHashMap.create((ISeq)((IFn)(object)SeqFn.getRawRoot()).invoke((object)(ISeq)m)) : (object)m;
      object rules = RT.get(map,RulesKey);
      object onTurn = RT.get(map,OnTurnKey);
      object args = rest;
      // nth with a nil default makes both flags optional. With no extra arguments, rest is nil and
      // robot and match are both nil; with one extra argument, only robot is set.
      object robot = ((IFn)(object)NthFn.getRawRoot()).invoke(args,(object)0L,(object)null);
      object match = ((IFn)(object)NthFn.getRawRoot()).invoke(args,(object)1L,(object)null);
      // Keeps the on-turn records whose act is :play with non-empty cards and takes the last one,
      // the latest real play. If there is none, lastPlay is nil, and cards, replace and combi-type
      // all come out nil.
      object lastPlay = ((IFn)(object)LastFn.getRawRoot()).invoke((object)((IFn)(object)FilterFn.getRawRoot()).invoke((object)new NonEmptyPlayCards(), onTurn));
      object lastPlayP = ((IFn)(object)IsSeqFn.getRawRoot()).invoke(lastPlay);
      object lastPlayMap = (lastPlayP is bool ? (bool)lastPlayP : lastPlayP != null) ? PersistentHashMap.create((ISeq)((IFn)(object)SeqFn.getRawRoot()).invoke((object)(ISeq)lastPlay)) : (object)lastPlay;
      object cards = RT.get(lastPlayMap,CardsKey);
      object replace = RT.get(lastPlayMap,ReplaceKey);
      // cards->combis is asked only for the recorded combi-type together with the recorded replace
      // value, and its first result is used as the combination on the table.
      object onTableCombi = ((IFn)(object)FirstFn.getRawRoot()).invoke((object)((IFn)(object)CardsToCombisFn.getRawRoot()).invoke(rules,cards,(object)(APersistentVector)(RT.vector(RT.get(lastPlayMap,CombiTypeKey))),replace));
      // A truthy match selects match-play-moves; otherwise combi-play-moves is used. Both receive
      // map, pos, the table combination and robot, which fits their four-argument arity.
      return ((IFn)((match is bool ? (bool)match : match != null) ? (object)MatchPlayMovesFn.getRawRoot() : (object)CombiPlayMovesFn.getRawRoot())).invoke(map,pos,onTableCombi,robot);
    }

    /// <summary>
    /// RestFn entry point: rest holds the arguments after the third as a seq, or nil when there are
    /// none.
    /// </summary>
    public override  object doInvoke(object state, object pos, object i, object rest)
    {
      return invokeTyped(state, pos, i, (ISeq)rest);
    }

    /// <summary>
    /// Any call with three or more arguments is accepted.
    /// </summary>
    public override bool HasArity(int i)
    {
      if (i < 3)
        return false;
      return true;
    }

    /// <summary>
    /// The first three arguments are required; everything after them goes into rest.
    /// </summary>
    public override int getRequiredArity()
    {
      return 3;
    }
  }
}
