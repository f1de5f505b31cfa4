/*
 * Builds a play move map from one enumerated combination for CombiPlayMovesFunction. Unlike
 * PlayActMerger, it copies only :type (renamed to :combi-type), :cards and :replace. It adds the
 * auto label when the move qualifies for auto-pass. The pos and autoPass fields are set once per
 * combi-play-moves call and shared by every move that call maps.
 */
using System.Numerics;
using clojure.lang;
using Magic;
namespace nornerio.gd
{
  public class PlayMoveBuilder : AFunction
  {
     internal static Keyword ReplaceKey;
     internal static Keyword PosKey;
     internal static Keyword TypeKey;
     internal static Keyword ActKey;
     internal static Keyword LabelKey;
     internal static Keyword CombiTypeKey;
     internal static Keyword CardsKey;
     internal static Keyword PlayKey;
     internal static Keyword AutoKey;
     internal static Var SeqFn;
     internal static Var IsSeqFn;
     internal static Var MergeFn;
     internal static Var IsEmptyFn;
    internal  object pos;
    /// <summary>
    /// Result of can-auto-pass?, read by truthiness; any truthy value adds :label :auto to each
    /// move.
    /// </summary>
    internal  object autoPass;
    static PlayMoveBuilder()
    {
      ReplaceKey = Keyword.intern(null, "replace");
      PosKey = Keyword.intern(null, "pos");
      TypeKey = Keyword.intern(null, "type");
      ActKey = Keyword.intern(null, "act");
      LabelKey = Keyword.intern(null, "label");
      CombiTypeKey = Keyword.intern(null, "combi-type");
      CardsKey = Keyword.intern(null, "cards");
      PlayKey = Keyword.intern(null, "play");
      AutoKey = Keyword.intern(null, "auto");
      SeqFn = RT.var("clojure.core","seq");
      IsSeqFn = RT.var("clojure.core","seq?");
      MergeFn = RT.var("clojure.core","merge");
      IsEmptyFn = RT.var("clojure.core","empty?");
    }

    public override  object invoke(object combi)
    {
      object i = combi;
      object iP = ((IFn)(object)IsSeqFn.getRawRoot()).invoke(i);
      // A combination given as a key/value seq is turned into a map before its fields are read.
      object map = (iP is bool ? (bool)iP : iP != null) ? PersistentHashMap.create((ISeq)((IFn)(object)SeqFn.getRawRoot()).invoke((object)(ISeq)i)) : (object)i;
      object type = RT.get(map,TypeKey);
      object cards = RT.get(map,CardsKey);
      object replace = RT.get(map,ReplaceKey);
      // empty? is true for nil as well as for an empty collection, so a missing :replace adds
      // nothing.
      object replaceEmpty = ((IFn)(object)IsEmptyFn.getRawRoot()).invoke(replace);
      // merge skips the nil arguments, so each optional part appears only when it applies.
      // Example: {:type :pair :cards [a b] :replace []} with a falsy autoPass gives {:pos pos :act
      // :play :cards [a b] :combi-type :pair}. With :replace [x] and a truthy autoPass, the move
      // also has :label :auto and :replace [x].
      object m = ((IFn)(object)MergeFn.getRawRoot()).invoke((object)(APersistentMap)(RT.mapUniqueKeys(PosKey, this.pos, ActKey, PlayKey, CardsKey, cards, CombiTypeKey, type)),(this.autoPass is bool ? (bool)this.autoPass : this.autoPass != null) ? (object)(APersistentMap)(RT.mapUniqueKeys(LabelKey, AutoKey)) : null,(replaceEmpty is bool ? (bool)replaceEmpty : replaceEmpty != null) ? null : (object)(APersistentMap)(RT.mapUniqueKeys(ReplaceKey, replace)));
      return m;
    }

    public override bool HasArity(int i)
    {
      if (i != 1)
        return false;
      return true;
    }
  }
}
