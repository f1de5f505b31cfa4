/*
 * Sets up the nornerio.gd-api namespace: one eval enters it and runs its requires, and each
 * numbered eval binds vars there through GdApiVars.Def, which gives a var its root value plus
 * :arglists and :doc metadata. Expression 5 also imports the GdGame class before binding its two
 * factories.
 */
namespace a
{
  public static class integrated_client_expr_29
  {
    public static void eval()
    {
      ((clojure.@lang.IFn) clojure.@lang.RT.var("clojure.core", "in-ns").getRawRoot()).invoke(clojure.@lang.Symbol.intern(null, "nornerio.gd-api"));
      ((clojure.@lang.IFn) new RequireAndRefer()).invoke();
      if (!clojure.@lang.Symbol.intern(null, "nornerio.gd-api").Equals(clojure.@lang.Symbol.intern(null, "clojure.core")))
      {
        // runInTransaction runs TransactionOps inside an STM transaction, so any refs it changes
        // are committed together.
        clojure.@lang.LockingTransaction.runInTransaction(new TransactionOps());
      }
    }
  }

  internal static class GdApiVars
  {
    internal static void Def(string name, object root, string doc, params string[] args)
    {
      var syms = new object[args.Length];
      for (int i = 0; i < args.Length; i++) syms[i] = clojure.@lang.Symbol.intern(null, args[i]);
      clojure.@lang.Var v = clojure.@lang.RT.var("nornerio.gd-api", name);
      v.bindRoot(root);
      // setMeta replaces any earlier metadata; the arglists is a list holding one vector, so Def
      // with the names "move" and "f" records ([move f]) under :arglists.
      v.setMeta(clojure.@lang.RT.mapUniqueKeys(clojure.@lang.Keyword.intern(null, "arglists"), clojure.@lang.PersistentList.create(new object[] { clojure.@lang.RT.vector(syms) }), clojure.@lang.Keyword.intern(null, "doc"), doc));
    }
  }

  public static class gd_api_expr_1
  {
    public static void eval() => GdApiVars.Def("map-combi-type->keyword", new CombiTypeGetter(), "map form of a combination type to its keyword", "combi-type");
  }

  public static class gd_api_expr_2
  {
    public static void eval() => GdApiVars.Def("keyword-combi-type->map", new CombiStatsMerger(), "keyword combination type to its map form", "combi-type");
  }

  public static class gd_api_expr_3
  {
    public static void eval() => GdApiVars.Def("update-combi-type", new CombiTypeUpdater(), "update the :combi-type of a move with f", "move", "f");
  }

  public static class gd_api_expr_4
  {
    public static void eval() => GdApiVars.Def("batch-update-combi-type", new MapCombiTypeUpdate(), "update the :combi-type of each move with f", "moves", "f");
  }

  public static class gd_api_expr_5
  {
    public static void eval()
    {
      // The class is imported into whichever namespace is current at call time, so the import
      // lands in nornerio.gd-api only if the in-ns eval has run first.
      clojure.@lang.Compiler.CurrentNamespace.importClass(typeof(global::nornerio.gd_api.GdGame));
      GdApiVars.Def("->GdGame", new GdGameFactory(), "Positional factory function for class nornerio.gd_api.GdGame.", "state", "properties");
      GdApiVars.Def("map->GdGame", new GdGameFromMap(), "Factory function for class nornerio.gd_api.GdGame, taking a map of keywords to field values.", "m");
    }
  }
}
