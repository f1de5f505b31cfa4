/*
 * Lists every play move open to the player at pos, building candidates by enumerating combinations
 * from that player's hand. The state map supplies rules, players and the on-turn record. When the
 * turn already has a play, the third argument is the combination that candidates must beat.
 * Candidates come from find-combis and are narrowed by PassOrHigherCheck when following a play. A
 * PlayMoveBuilder that carries pos and the auto-pass flag turns each candidate into a move map.
 * The result is a lazy sequence built with clojure.core/map.
 */
using System.Numerics;
using clojure.lang;
using Magic;
namespace nornerio.gd
{
  public class CombiPlayMovesFunction : AFunction
  {
     internal static Keyword StartLineKey;
     internal static Keyword SourceSpanKey;
     internal static Keyword SingleKey;
     internal static Keyword OnTurnKey;
     internal static Keyword ReplaceKey;
     internal static Keyword EndColumnKey;
     internal static Keyword PosKey;
     internal static Keyword TypeKey;
     internal static Keyword KingBombKey;
     internal static Keyword ActKey;
     internal static Keyword RulesKey;
     internal static Keyword ColumnKey;
     internal static Keyword StraightFlushKey;
     internal static Keyword LineKey;
     internal static Keyword AutoPassWhenLackKey;
     internal static Keyword LabelKey;
     internal static Keyword CombiTypeKey;
     internal static Keyword CardsKey;
     internal static Keyword EndLineKey;
     internal static Keyword StartColumnKey;
     internal static Keyword PlayersKey;
     internal static Keyword LegalCombiTypesKey;
     internal static Keyword PassKey;
     internal static Keyword PlayKey;
     internal static Keyword AutoKey;
     internal static Keyword BombKey;
     internal static Var HigherPredicate;
     internal static Var CanAutoPassFn;
     internal static Var CombiTypeFn;
     internal static Var TurnFirstPlayFn;
     internal static Var SeqFn;
     internal static Var FindCombisFn;
     internal static Var EqualFn;
     internal static Var NotEqualFn;
     internal static Var FilterFn;
     internal static Var MapFn;
     internal static Var NthFn;
     internal static Var IsSeqFn;
     internal static Var MergeFn;
     internal static Var IsEmptyFn;
    /// <summary>
    /// Interns the keywords and resolves the vars once per type. The vars are read with getRawRoot
    /// at call time, so rebinding a var's root takes effect on the next call.
    /// </summary>
    static CombiPlayMovesFunction()
    {
      StartLineKey = Keyword.intern(null, "start-line");
      SourceSpanKey = Keyword.intern(null, "source-span");
      SingleKey = Keyword.intern(null, "single");
      OnTurnKey = Keyword.intern(null, "on-turn");
      ReplaceKey = Keyword.intern(null, "replace");
      EndColumnKey = Keyword.intern(null, "end-column");
      PosKey = Keyword.intern(null, "pos");
      TypeKey = Keyword.intern(null, "type");
      KingBombKey = Keyword.intern(null, "king-bomb");
      ActKey = Keyword.intern(null, "act");
      RulesKey = Keyword.intern(null, "rules");
      ColumnKey = Keyword.intern(null, "column");
      StraightFlushKey = Keyword.intern(null, "straight-flush");
      LineKey = Keyword.intern(null, "line");
      AutoPassWhenLackKey = Keyword.intern(null, "auto-pass-when-lack?");
      LabelKey = Keyword.intern(null, "label");
      CombiTypeKey = Keyword.intern(null, "combi-type");
      CardsKey = Keyword.intern(null, "cards");
      EndLineKey = Keyword.intern(null, "end-line");
      StartColumnKey = Keyword.intern(null, "start-column");
      PlayersKey = Keyword.intern(null, "players");
      LegalCombiTypesKey = Keyword.intern(null, "legal-combi-types");
      PassKey = Keyword.intern(null, "pass");
      PlayKey = Keyword.intern(null, "play");
      AutoKey = Keyword.intern(null, "auto");
      BombKey = Keyword.intern(null, "bomb");
      HigherPredicate = RT.var("nornerio.gd.combination","-higher?");
      CanAutoPassFn = RT.var("nornerio.gd","can-auto-pass?");
      CombiTypeFn = RT.var("nornerio.gd.combination","-type");
      TurnFirstPlayFn = RT.var("nornerio.gd.core","turn-first-play?");
      SeqFn = RT.var("clojure.core","seq");
      FindCombisFn = RT.var("nornerio.gd.combination","find-combis");
      EqualFn = RT.var("clojure.core","=");
      NotEqualFn = RT.var("clojure.core","not=");
      FilterFn = RT.var("clojure.core","filter");
      MapFn = RT.var("clojure.core","map");
      NthFn = RT.var("clojure.core","nth");
      IsSeqFn = RT.var("clojure.core","seq?");
      MergeFn = RT.var("clojure.core","merge");
      IsEmptyFn = RT.var("clojure.core","empty?");
    }

    /// <summary>
    /// Takes exactly four arguments: state, the seat index pos, the combination on the table (i),
    /// and a robot flag that is read by truthiness.
    /// </summary>
    public override  object invoke(object state, object pos, object i, object robot)
    {
      object m = state;
      // The checks of the form x is bool ? (bool)x : x != null follow Clojure truthiness: only
      // false and nil count as false.
      object mP = ((IFn)(object)IsSeqFn.getRawRoot()).invoke(m);
      // Keyword-argument destructuring. If state arrives as a seq of alternating keys and values,
      // it is poured into a hash map; otherwise it is used as given. A nil state gives nil for
      // rules, players and on-turn.
      object map = (mP is bool ? (bool)mP : mP != null) ? PersistentHashMap.create((ISeq)((IFn)(object)SeqFn.getRawRoot()).invoke((object)(ISeq)m)) : (object)m;
      object rules = RT.get(map,RulesKey);
      object players = RT.get(map,PlayersKey);
      object onTurn = RT.get(map,OnTurnKey);
      // nth with a nil default means a pos outside players gives a nil player, and so nil cards,
      // instead of throwing.
      object cards = ((IFn)(object)CardsKey).invoke((object)((IFn)(object)NthFn.getRawRoot()).invoke(players,pos,(object)null));
      object firstPlay = ((IFn)(object)TurnFirstPlayFn.getRawRoot()).invoke(players,onTurn);
      // The table combination is passed to can-auto-pass? only when the turn already has a play;
      // on a first play nil goes in its place. The rules flag auto-pass-when-lack? and the hand
      // are the other inputs.
      object autoPass = ((IFn)(object)CanAutoPassFn.getRawRoot()).invoke(((IFn)(object)AutoPassWhenLackKey).invoke(rules),(firstPlay is bool ? (bool)firstPlay : firstPlay != null) ? null : i,cards);
      PlayMoveBuilder builder = new PlayMoveBuilder();
      builder.pos = pos;
      builder.autoPass = autoPass;
      // Each move below is built by this function. Its pos and autoPass fields are set before
      // mapping because invoke reads them for every combination.
      IObj moveFn = ((IObj)(object)builder).withMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(LineKey, (object)420, ColumnKey, (object)16, SourceSpanKey, (object)(APersistentMap)(RT.mapUniqueKeys(StartLineKey, (object)420, StartColumnKey, (object)16, EndLineKey, (object)423, EndColumnKey, (object)72))));
      object combis;
      // Following an existing play: only passes and combinations that beat i can be offered.
      if (!(firstPlay is bool ? (bool)firstPlay : firstPlay != null))
      {
        PassOrHigherCheck higher = new PassOrHigherCheck();
        higher.ComparedCombi = i;
        // Example: if i has :type :pair, find-combis is asked for [:pair :pass :bomb :king-bomb
        // :straight-flush], and PassOrHigherCheck then keeps the passes and anything -higher? than
        // i.
        combis = ((IFn)(object)FilterFn.getRawRoot()).invoke((object)higher, (object)((IFn)(object)FindCombisFn.getRawRoot()).invoke(rules,cards,(object)(APersistentVector)(RT.vector(((IFn)(object)TypeKey).invoke(i), PassKey, BombKey, KingBombKey, StraightFlushKey))));
      }
      else
      {
        // Opening the turn: a truthy robot asks only for singles. Otherwise NotPassChecker removes
        // :pass from legal-combi-types, so no pass move is offered when leading.
        combis = (robot is bool ? (bool)robot : robot != null) ? ((IFn)(object)FindCombisFn.getRawRoot()).invoke(rules,cards,(object)(APersistentVector)(RT.vector(SingleKey))) : ((IFn)(object)FindCombisFn.getRawRoot()).invoke(rules,cards,(object)((IFn)(object)FilterFn.getRawRoot()).invoke((object)new NotPassChecker(), (object)((IFn)(object)LegalCombiTypesKey).invoke(rules)));
      }
      // map is lazy, so each move is built only when the caller walks the sequence, and any error
      // inside the builder appears at that point.
      return ((IFn)(object)MapFn.getRawRoot()).invoke((object)moveFn, combis);
    }

    /// <summary>
    /// Reports only arity 4, which matches the single invoke override.
    /// </summary>
    public override bool HasArity(int i)
    {
      if (i != 4)
        return false;
      return true;
    }
  }
}
