/*
 * Lists play moves for the player at pos, taking candidates from find-combi-matches instead of
 * plain enumeration. It follows the same flow as CombiPlayMovesFunction: destructure the state,
 * choose candidates by whether the turn already has a play, then map a per-move function over
 * them. There are two differences. The level-card number from the rules feeds PassOrMatchHigher's
 * comparison. Moves are made by PlayActMerger, which merges the whole match and adds no auto-pass
 * label.
 */
using System.Numerics;
using clojure.lang;
using Magic;
namespace nornerio.gd
{
  public class MatchPlayMovesFunction : AFunction
  {
     internal static Keyword SingleKey;
     internal static Keyword OnTurnKey;
     internal static Keyword PosKey;
     internal static Keyword TypeKey;
     internal static Keyword KingBombKey;
     internal static Keyword ActKey;
     internal static Keyword RulesKey;
     internal static Keyword StraightFlushKey;
     internal static Keyword CombiTypeKey;
     internal static Keyword CardsKey;
     internal static Keyword PlayersKey;
     internal static Keyword LegalCombiTypesKey;
     internal static Keyword PassKey;
     internal static Keyword PlayKey;
     internal static Keyword LevelCardNumKey;
     internal static Keyword BombKey;
     internal static Var FindCombiMatchesFn;
     internal static Var TurnFirstPlayFn;
     internal static Var SeqFn;
     internal static Var EqualFn;
     internal static Var NotEqualFn;
     internal static Var FilterFn;
     internal static Var MapFn;
     internal static Var NthFn;
     internal static Var IsSeqFn;
     internal static Var MatchHigherPredicate;
     internal static Var MergeFn;
    static MatchPlayMovesFunction()
    {
      SingleKey = Keyword.intern(null, "single");
      OnTurnKey = Keyword.intern(null, "on-turn");
      PosKey = Keyword.intern(null, "pos");
      TypeKey = Keyword.intern(null, "type");
      KingBombKey = Keyword.intern(null, "king-bomb");
      ActKey = Keyword.intern(null, "act");
      RulesKey = Keyword.intern(null, "rules");
      StraightFlushKey = Keyword.intern(null, "straight-flush");
      CombiTypeKey = Keyword.intern(null, "combi-type");
      CardsKey = Keyword.intern(null, "cards");
      PlayersKey = Keyword.intern(null, "players");
      LegalCombiTypesKey = Keyword.intern(null, "legal-combi-types");
      PassKey = Keyword.intern(null, "pass");
      PlayKey = Keyword.intern(null, "play");
      LevelCardNumKey = Keyword.intern(null, "level-card-num");
      BombKey = Keyword.intern(null, "bomb");
      FindCombiMatchesFn = RT.var("nornerio.gd.combination","find-combi-matches");
      TurnFirstPlayFn = RT.var("nornerio.gd.core","turn-first-play?");
      SeqFn = RT.var("clojure.core","seq");
      EqualFn = RT.var("clojure.core","=");
      NotEqualFn = RT.var("clojure.core","not=");
      FilterFn = RT.var("clojure.core","filter");
      MapFn = RT.var("clojure.core","map");
      NthFn = RT.var("clojure.core","nth");
      IsSeqFn = RT.var("clojure.core","seq?");
      MatchHigherPredicate = RT.var("nornerio.gd.combination","match-higher?");
      MergeFn = RT.var("clojure.core","merge");
    }

    /// <summary>
    /// Four arguments, in the same order as combi-play-moves, so PlayMovesDispatcher can call
    /// either one interchangeably.
    /// </summary>
    public override  object invoke(object state, object pos, object i, object robot)
    {
      object m = state;
      object mP = ((IFn)(object)IsSeqFn.getRawRoot()).invoke(m);
      object map = (mP is bool ? (bool)mP : mP != null) ? PersistentHashMap.create((ISeq)((IFn)(object)SeqFn.getRawRoot()).invoke((object)(ISeq)m)) : (object)m;
      object rules = RT.get(map,RulesKey);
      object players = RT.get(map,PlayersKey);
      object onTurn = RT.get(map,OnTurnKey);
      object cards = ((IFn)(object)CardsKey).invoke((object)((IFn)(object)NthFn.getRawRoot()).invoke(players,pos,(object)null));
      object rulesP = ((IFn)(object)IsSeqFn.getRawRoot()).invoke(rules);
      // rules is destructured the same way as state, so rules given as a key/value seq still
      // yields legal-combi-types and level-card-num. find-combi-matches is still passed rules as
      // given, not the converted map.
      object rulesMap = (rulesP is bool ? (bool)rulesP : rulesP != null) ? PersistentHashMap.create((ISeq)((IFn)(object)SeqFn.getRawRoot()).invoke((object)(ISeq)rules)) : (object)rules;
      object legalCombiTypes = RT.get(rulesMap,LegalCombiTypesKey);
      object levelCardNum = RT.get(rulesMap,LevelCardNumKey);
      // One merger carries pos for every move. It puts {:pos pos :act :play} underneath each
      // match, so keys present in the match win.
      PlayActMerger merger = new PlayActMerger();
      merger.pos = pos;
      object firstPlay = ((IFn)(object)TurnFirstPlayFn.getRawRoot()).invoke(players,onTurn);
      object combis;
      if (!(firstPlay is bool ? (bool)firstPlay : firstPlay != null))
      {
        // Following a play: PassOrMatchHigher keeps passes and any match that beats i under
        // match-higher?, which also takes the level-card number.
        PassOrMatchHigher higher = new PassOrMatchHigher();
        higher.Candidate = i;
        higher.LevelCardNum = levelCardNum;
        // The requested types are the table combination's :type, :pass, :bomb, :king-bomb and
        // :straight-flush, the same list the enumerating path uses.
        combis = ((IFn)(object)FilterFn.getRawRoot()).invoke((object)higher, (object)((IFn)(object)FindCombiMatchesFn.getRawRoot()).invoke(rules,cards,(object)(APersistentVector)(RT.vector(((IFn)(object)TypeKey).invoke(i), PassKey, BombKey, KingBombKey, StraightFlushKey))));
      }
      else
      {
        // Opening the turn: a truthy robot asks only for :single matches. Otherwise NotPassMatcher
        // strips :pass from legal-combi-types; a nil legal-combi-types becomes an empty type list.
        combis = (robot is bool ? (bool)robot : robot != null) ? ((IFn)(object)FindCombiMatchesFn.getRawRoot()).invoke(rules,cards,(object)(APersistentVector)(RT.vector(SingleKey))) : ((IFn)(object)FindCombiMatchesFn.getRawRoot()).invoke(rules,cards,(object)((IFn)(object)FilterFn.getRawRoot()).invoke((object)new NotPassMatcher(), legalCombiTypes));
      }
      // Lazy sequence with one merged move map per match that survived.
      return ((IFn)(object)MapFn.getRawRoot()).invoke((object)merger, combis);
    }

    /// <summary>
    /// Only the four-argument form is accepted.
    /// </summary>
    public override bool HasArity(int i)
    {
      if (i != 4)
        return false;
      return true;
    }
  }
}
