/*
 * Binds the var nornerio.gd/match-play-moves to a new MatchPlayMovesFunction and attaches its
 * arglists, doc and source-location metadata, following the same steps as gd_expr_29.
 */
using System.Collections;
using System.Numerics;
using clojure.lang;
using Magic;
namespace a
{
  /// <summary>
  /// Holder for the one eval step that registers the matching move finder; PlayMovesDispatcher uses
  /// it when its match flag is truthy.
  /// </summary>
  public static class gd_expr_30
  {
    public static void eval()
    {
      var G__32804 = RT.var("nornerio.gd","match-play-moves");
      // The root must be bound before PlayMovesDispatcher runs, because the dispatcher
      // dereferences this var at call time.
      G__32804.bindRoot(new nornerio.gd.MatchPlayMovesFunction());
      // The arglists entry has the same four-parameter shape as combi-play-moves, so the
      // dispatcher can call either one with identical arguments.
      G__32804.setMeta(((APersistentMap)(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(((IList)(new object[]{((APersistentVector)(RT.vector(((APersistentMap)(RT.mapUniqueKeys(Keyword.intern(null, "keys"), ((APersistentVector)(RT.vector(Symbol.intern(null, "rules"), Symbol.intern(null, "players"), Symbol.intern(null, "on-turn"))))))), Symbol.intern(null, "pos"), Symbol.intern(null, "on-table-combi"), Symbol.intern(null, "robot?"))))}))), Keyword.intern(null, "doc"), "找出打牌的匹配类型牌的move", Keyword.intern(null, "source-span"), ((APersistentMap)(RT.mapUniqueKeys(Keyword.intern(null, "start-line"), 425, Keyword.intern(null, "start-column"), 2, Keyword.intern(null, "end-line"), 436, Keyword.intern(null, "end-column"), 51))), Keyword.intern(null, "column"), 2, Keyword.intern(null, "line"), 425, Keyword.intern(null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"))));
    }

  }
}
