/*
 * Binds vars of nornerio.data-sync.effect: a vector of keys where a server's url may sit, and the
 * effect fns, each with one arglist of plain symbols. Each effect_expr class defines one var, and
 * EffectDef.Def does the binding.
 */
using clojure.lang;

namespace a.data_sync
{
    static class EffectDef
    {
        /// <summary>
        /// Binds the root, then sets metadata only when argument names are given, replacing any
        /// earlier metadata. url-keys passes none and so keeps whatever metadata it had.
        /// </summary>
        internal static void Def(string name, object value, params string[] arglist)
        {
            Var v = RT.var("nornerio.data-sync.effect", name);
            v.bindRoot(value);
            if (arglist.Length > 0)
                v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"),
                    PersistentList.create(new object[] { RT.vector(System.Array.ConvertAll(arglist, a => (object)Symbol.intern(null, a))) })));
        }
    }

    /// <summary>(def url-keys [:server/url :url :server-url]): where a server map keeps its url.</summary>
    public static class effect_expr_3
    {
        public static void eval() => EffectDef.Def("url-keys", RT.vector(Keyword.intern("server", "url"), Keyword.intern(null, "url"), Keyword.intern(null, "server-url")));
    }

    public static class effect_expr_4 { public static void eval() => EffectDef.Def("find-server", new ServerFinder(), "source", "effect"); }
    /// <summary>
    /// The arglist of server-url names url-keys as its second parameter.
    /// </summary>
    public static class effect_expr_5 { public static void eval() => EffectDef.Def("server-url", new FirstServerMatcher(), "server", "url-keys"); }
    public static class effect_expr_6 { public static void eval() => EffectDef.Def("get-encoder", new EncoderResolver(), "encoder"); }
    public static class effect_expr_7 { public static void eval() => EffectDef.Def("get-decoder", new DecoderResolver(), "decoder"); }
    public static class effect_expr_8 { public static void eval() => EffectDef.Def("sync-effect->db-conn-path", new SyncConnExtractor(), "effect"); }
    public static class effect_expr_9 { public static void eval() => EffectDef.Def("build-db-tx-effect", new AssocInTxBuilder(), "v", "path"); }
    public static class effect_expr_10 { public static void eval() => EffectDef.Def("sync-effect->sync-event", new EffectRequestBuilder(), "context", "effect"); }
    public static class effect_expr_11 { public static void eval() => EffectDef.Def("sync-effects->db-tx", new SyncEffectTxBuilder(), "context", "effects"); }
    public static class effect_expr_12 { public static void eval() => EffectDef.Def("sync-effects!", new SyncEventMapper(), "system", "effects"); }
}
