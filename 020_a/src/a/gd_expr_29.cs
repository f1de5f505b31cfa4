/*
 * Binds the var nornerio.gd/combi-play-moves to a new CombiPlayMovesFunction and attaches
 * arglists, doc and source-location metadata, so code that looks the var up by name reaches the
 * enumerating move finder.
 */
using System.Collections;
using System.Numerics;
using clojure.lang;
using Magic;
namespace a
{
  /// <summary>
  /// Registers combi-play-moves in nornerio.gd so callers that resolve the var by name, such as the
  /// play-move dispatcher, reach this implementation.
  /// </summary>
  public static class gd_expr_29
  {
    /// <summary>
    /// Must run before anything invokes the var, because PlayMovesDispatcher reads the var's root
    /// on each call and does not keep its own reference.
    /// </summary>
    public static void eval()
    {
      // RT.var interns the var, creating it in nornerio.gd if it is not there yet.
      var G__32803 = RT.var("nornerio.gd","combi-play-moves");
      G__32803.bindRoot(new nornerio.gd.CombiPlayMovesFunction());
      // The arglists entry describes one four-argument call shape: a state map destructured for
      // rules, players and on-turn, then pos, on-table-combi and robot?. This matches the single
      // arity that CombiPlayMovesFunction accepts.
      G__32803.setMeta(((APersistentMap)(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(((IList)(new object[]{((APersistentVector)(RT.vector(((APersistentMap)(RT.mapUniqueKeys(Keyword.intern(null, "keys"), ((APersistentVector)(RT.vector(Symbol.intern(null, "rules"), Symbol.intern(null, "players"), Symbol.intern(null, "on-turn"))))))), Symbol.intern(null, "pos"), Symbol.intern(null, "on-table-combi"), Symbol.intern(null, "robot?"))))}))), Keyword.intern(null, "doc"), "找出打牌的枚举类型牌的move", Keyword.intern(null, "source-span"), ((APersistentMap)(RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 406, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 423, Keyword.intern(null, "end-column"), 76))), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 406, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"))));
    }

  }
}
