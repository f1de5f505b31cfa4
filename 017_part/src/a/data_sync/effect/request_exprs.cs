/*
 * Loads nornerio.data-sync.effect.request. It switches to the namespace, loads the string library
 * and runs ref setup in a transaction. It then binds twelve request-building steps, with arglists
 * but no docs. Most steps take the request map first, so a caller can thread one request through
 * them in turn.
 */
using clojure.lang;

namespace a.data_sync
{
    /// <summary>(ns nornerio.data-sync.effect.request (:require [clojure.string :as s]))</summary>
    public static class effect_expr_1
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.data-sync.effect.request"));
            ((IFn)new StringLibraryLoader()).invoke();
            // runInTransaction runs RefOperations inside an STM transaction and retries it on
            // conflict, so any ref changes it makes commit together.
            LockingTransaction.runInTransaction(new RefOperations());
        }
    }
}

namespace a.data_sync.effect
{
    /// <summary>
    /// The steps that turn a sync effect into a request map: each takes the request and returns it
    /// with one part added from the op's options (and the effect).
    /// </summary>
    static class RequestStep
    {
        internal static void Def(string name, AFunction f, params object[] arglist)
        {
            Var v = RT.var("nornerio.data-sync.effect.request", name);
            v.bindRoot(f);
            // Strings become symbols, while other objects pass through unchanged, so an arglist
            // may hold destructuring vectors or maps.
            object[] args = System.Array.ConvertAll(arglist, a => a is string s ? (object)Symbol.intern(null, s) : a);
            // Always replaces the var's metadata with just the arglists.
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(args) })));
        }
    }

    /// <summary>
    /// Its arglist takes only opts, so no request comes in to this step.
    /// </summary>
    public static class request_expr_0 { public static void eval() => RequestStep.Def("req-template", new HttpRequestDefaults(), "opts"); }
    public static class request_expr_1 { public static void eval() => RequestStep.Def("add-server-url", new AssignUrlIfPresent(), "req", "url"); }
    public static class request_expr_2 { public static void eval() => RequestStep.Def("append-url-path-args", new UrlPathArgsApplier(), "req", "opts", "effect"); }
    public static class request_expr_3 { public static void eval() => RequestStep.Def("add-url-query-args", new SourceSpanTracker(), "req", "opts", "effect"); }
    public static class request_expr_4 { public static void eval() => RequestStep.Def("add-op-name-to-body", new PullOpNameApplier(), "req", "opts"); }
    public static class request_expr_5 { public static void eval() => RequestStep.Def("add-op-pull-to-body", new PullBodyApplier(), "req", "opts", "effect"); }
    public static class request_expr_6 { public static void eval() => RequestStep.Def("add-pullable-to-body", new PullableWithApplier(), "req", "opts", "effect"); }
    public static class request_expr_7 { public static void eval() => RequestStep.Def("add-op-args-to-body", new PullArgsApplier(), "req", "opts", "effect"); }
    /// <summary>
    /// The encoder and decoder steps take their own encoder or decoder rather than opts.
    /// </summary>
    public static class request_expr_8 { public static void eval() => RequestStep.Def("update-body-by-encoder", new BodyEncoderApplier(), "req", "encoder"); }
    public static class request_expr_9 { public static void eval() => RequestStep.Def("add-result-decoder", new ResultDecoderSetter(), "req", "decoder"); }
    public static class request_expr_10 { public static void eval() => RequestStep.Def("add-error-decoder", new ErrorDecoderSetter(), "req", "decoder"); }
    public static class request_expr_11 { public static void eval() => RequestStep.Def("add-oauth-token", new OAuthTokenAuthenticator(), "req", "opts", "f-token"); }
}
