/*
 * Sets up the nornerio.data-sync.effect namespace and the functions that turn sync effects into
 * HTTP-style requests, run them, and record the running requests in the db. Start-up runs first:
 * the namespace is made current, its libraries are required under the aliases p, r, edn and
 * syncer, and its name is added to *loaded-libs*. The request builder first checks that the op is
 * supported. It then finds a server and its url, resolves the body encoder and the result and
 * error decoders, and passes the finished request to execute-sync-req. Success and failure are
 * both dispatched as :raw-op-id/data-sync-resp events. The tx builder wraps that per effect,
 * disposing an op's earlier request and storing the new one at [:sync-conn op-id].
 */
using System;
using clojure.lang;

/// <summary>
/// Zero-argument function that refers clojure.core into the current namespace and requires the
/// protocol, request, clojure.edn and sync-game namespaces under short aliases; it must run after
/// in-ns has made nornerio.data-sync.effect current, because refer and require act on the current
/// namespace.
/// </summary>
public class EffectNamespaceLoader : clojure.lang.AFunction
{
    internal static clojure.lang.Var RequireVar;
    internal static clojure.lang.Var ReferVar;

    static EffectNamespaceLoader()
    {
        RequireVar = clojure.lang.RT.var("clojure.core", "require");
        ReferVar = clojure.lang.RT.var("clojure.core", "refer");
    }

    public EffectNamespaceLoader() : base()
    {
    }

    public override object invoke()
    {
        // Pushes an empty binding frame so that the refer and require calls run inside their own
        // frame, which is always popped in the finally block below.
        clojure.lang.Var.pushThreadBindings((clojure.lang.Associative) clojure.lang.PersistentArrayMap.EMPTY);
        try
        {
            ((clojure.lang.IFn) ReferVar.getRawRoot()).invoke((object) clojure.lang.Symbol.intern((string) null, "clojure.core"));
            // Each vector is [lib :as alias], so the namespace afterwards resolves p/, r/, edn/
            // and syncer/ to these libraries; the value returned is whatever require returns.
            return ((clojure.lang.IFn) RequireVar.getRawRoot()).invoke((object) (clojure.lang.APersistentVector) clojure.lang.RT.vector((object) clojure.lang.Symbol.intern((string) null, "nornerio.data-sync.effect.protocol"), (object) clojure.lang.Keyword.intern((string) null, "as"), (object) clojure.lang.Symbol.intern((string) null, "p")), (object) (clojure.lang.APersistentVector) clojure.lang.RT.vector((object) clojure.lang.Symbol.intern((string) null, "nornerio.data-sync.effect.request"), (object) clojure.lang.Keyword.intern((string) null, "as"), (object) clojure.lang.Symbol.intern((string) null, "r")), (object) (clojure.lang.APersistentVector) clojure.lang.RT.vector((object) clojure.lang.Symbol.intern((string) null, "clojure.edn"), (object) clojure.lang.Keyword.intern((string) null, "as"), (object) clojure.lang.Symbol.intern((string) null, "edn")), (object) (clojure.lang.APersistentVector) clojure.lang.RT.vector((object) clojure.lang.Symbol.intern((string) null, "nornerio.sync-game"), (object) clojure.lang.Keyword.intern((string) null, "as"), (object) clojure.lang.Symbol.intern((string) null, "syncer")));
        }
        finally
        {
            // Runs even when require throws, so the pushed frame never outlives this call and the
            // caller's thread bindings stay balanced.
            clojure.lang.Var.popThreadBindings();
        }
    }

    /// <summary>
    /// Only the zero-argument call is supported, matching the invoke override above.
    /// </summary>
    public override bool HasArity(int p)
    {
        if (p != 0)
            return false;
        return true;
    }
}

public class LoadedLibsRegistrar : clojure.lang.AFunction
{
    internal static clojure.lang.Var ConjVar;
    internal static clojure.lang.Var CommuteVar;
    internal static clojure.lang.Var DerefVar;

    static LoadedLibsRegistrar()
    {
        ConjVar = clojure.lang.RT.var("clojure.core", "conj");
        CommuteVar = clojure.lang.RT.var("clojure.core", "commute");
        DerefVar = clojure.lang.RT.var("clojure.core", "deref");
    }

    public LoadedLibsRegistrar() : base()
    {
    }

    public override object invoke()
    {
        // Computes (commute @#'*loaded-libs* conj 'nornerio.data-sync.effect). commute only works
        // inside a transaction, so this function has to be run through
        // LockingTransaction.runInTransaction, as eval does.
        return ((clojure.lang.IFn) CommuteVar.getRawRoot()).invoke((object) ((clojure.lang.IFn) DerefVar.getRawRoot()).invoke((object) clojure.lang.RT.var("clojure.core", "*loaded-libs*")), (object) ConjVar.getRawRoot(), (object) clojure.lang.Symbol.intern((string) null, "nornerio.data-sync.effect"));
    }

    public override bool HasArity(int p)
    {
        if (p != 0)
            return false;
        return true;
    }
}

namespace a
{
    /// <summary>
    /// Start-up step that makes the namespace current, loads its dependencies and registers it as
    /// loaded, in that order.
    /// </summary>
    public static class data_sync_expr_0
    {
        /// <summary>
        /// in-ns must come first: the loader refers and requires into whatever namespace is
        /// current, and the registrar records this namespace's name.
        /// </summary>
        public static void eval()
        {
            ((clojure.lang.IFn) RT.var("clojure.core", "in-ns").getRawRoot())
                .invoke((object) Symbol.intern((string) null, "nornerio.data-sync.effect"));
            ((clojure.lang.IFn) new EffectNamespaceLoader()).invoke();
            // The two symbols differ, so the comparison is false and the registration always runs
            // in a transaction; the result is kept in a local and not used.
            object p = Util.equiv(Symbol.intern((string) null, "nornerio.data-sync.effect"),
                    Symbol.intern((string) null, "clojure.core"))
                ? null
                : LockingTransaction.runInTransaction((clojure.lang.IFn) new LoadedLibsRegistrar());
        }
    }
}
/// <summary>
/// (find-server source effect): picks the server an effect talks to, from the sync source's
/// settings.
/// </summary>
public class ServerFinder : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword GetServerKeyword;
    internal static clojure.lang.Keyword ServerKeyword;
    internal static clojure.lang.Keyword ServersKeyword;

    static ServerFinder()
    {
        GetServerKeyword = clojure.lang.Keyword.intern((string) null, "get-server");
        ServerKeyword = clojure.lang.Keyword.intern((string) null, "server");
        ServersKeyword = clojure.lang.Keyword.intern((string) null, "servers");
    }

    public ServerFinder() : base()
    {
    }

    /// <summary>
    /// A truthy :server on the source wins outright. Otherwise the :get-server function is taken
    /// from the effect, falling back to the source's own, and is called with (:servers source) and
    /// the effect. If neither supplies one, the result is nil.
    /// </summary>
    public override object invoke(object source, object effect)
    {
        object server = ((clojure.lang.IFn) ServerKeyword).invoke(source);
        if (RT.isTrue(server))
            return server;
        // The effect's :get-server is tried before the source's, so a single effect can override
        // how its server is chosen.
        object getServer = ((clojure.lang.IFn) GetServerKeyword).invoke(effect);
        if (!RT.isTrue(getServer))
            getServer = ((clojure.lang.IFn) GetServerKeyword).invoke(source);
        // Example: for a source {:servers [s1 s2] :get-server g} and an effect with no
        // :get-server, the result is (g [s1 s2] effect).
        return RT.isTrue(getServer)
            ? ((clojure.lang.IFn) getServer).invoke((object) ((clojure.lang.IFn) ServersKeyword).invoke(source), effect)
            : null;
    }

    public override bool HasArity(int p)
    {
        if (p != 2)
            return false;
        return true;
    }
}

/// <summary>
/// Two-argument function that calls its first argument on each element of the second and returns
/// the first non-nil result, or nil.
/// </summary>
public class FirstServerMatcher : clojure.lang.AFunction
{
    internal static clojure.lang.Var TakeVar;
    internal static clojure.lang.Var FilterVar;
    internal static clojure.lang.Var MapVar;
    internal static clojure.lang.Var SomePredicateVar;
    internal static clojure.lang.Var FirstVar;

    static FirstServerMatcher()
    {
        TakeVar = clojure.lang.RT.var("clojure.core", "take");
        FilterVar = clojure.lang.RT.var("clojure.core", "filter");
        MapVar = clojure.lang.RT.var("clojure.core", "map");
        SomePredicateVar = clojure.lang.RT.var("clojure.core", "some?");
        FirstVar = clojure.lang.RT.var("clojure.core", "first");
    }

    public FirstServerMatcher() : base()
    {
    }

    /// <summary>
    /// server is used as a function and p as a collection. Without a truthy server the result is
    /// nil at once, and p is never walked.
    /// </summary>
    public override object invoke(object server, object p)
    {
        object v = server;
        // Computes (first (take 1 (filter some? (map server p)))). Because map is lazy, server is
        // called only until the first non-nil value, in chunks for chunked collections. Example:
        // if server gives nil, nil, 7, 8 for p's four elements, the result is 7. false counts as a
        // match here, since some? only rejects nil.
        return (v is bool ? (bool) v : v != null)
            ? ((clojure.lang.IFn) FirstVar.getRawRoot()).invoke((object) ((clojure.lang.IFn) TakeVar.getRawRoot()).invoke((object) 1L, (object) ((clojure.lang.IFn) FilterVar.getRawRoot()).invoke((object) SomePredicateVar.getRawRoot(), (object) ((clojure.lang.IFn) MapVar.getRawRoot()).invoke(server, p)))) : null;
    }

    public override bool HasArity(int p)
    {
        if (p != 2)
            return false;
        return true;
    }
}

/// <summary>
/// (get-encoder encoder): maps a body-encoder keyword to the function that turns a request body
/// into text.
/// </summary>
public class EncoderResolver : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword StringKeyword;
    internal static clojure.lang.Keyword RecordCompressedKeyword;
    internal static clojure.lang.Var CompVar;
    internal static clojure.lang.Var ExInfoVar;
    internal static clojure.lang.Var RecordInFormToStringVar;
    internal static clojure.lang.Var StrVar;

    static EncoderResolver()
    {
        StringKeyword = clojure.lang.Keyword.intern((string) null, "string");
        RecordCompressedKeyword = clojure.lang.Keyword.intern((string) null, "record-compressed-clojure");
        CompVar = clojure.lang.RT.var("clojure.core", "comp");
        ExInfoVar = clojure.lang.RT.var("clojure.core", "ex-info");
        RecordInFormToStringVar = clojure.lang.RT.var("nornerio.sync-game", "record-in-form->string");
        StrVar = clojure.lang.RT.var("clojure.core", "str");
    }

    public EncoderResolver() : base()
    {
    }

    public override object invoke(object encoder)
    {
        object p = encoder;
        // A nil or false encoder defaults to :string.
        object v = (p is bool ? (bool) p : p != null) ? p : StringKeyword;
        object fn;
        // Keywords are interned, so the identity check is enough to match them. :string gives str.
        // :record-compressed-clojure gives (comp str record-in-form->string), which first runs
        // record-in-form->string and then str on its result. Any other value throws ex-info with
        // the message "not support encoder type " plus the value that was passed in.
        if (Util.identical(v, StringKeyword))
            fn = StrVar.getRawRoot();
        else if (Util.identical(v, RecordCompressedKeyword))
            fn = ((clojure.lang.IFn) CompVar.getRawRoot()).invoke((object) StrVar.getRawRoot(), (object) RecordInFormToStringVar.getRawRoot());
        else
            throw (Exception) ((clojure.lang.IFn) ExInfoVar.getRawRoot()).invoke((object) (string) ((clojure.lang.IFn) StrVar.getRawRoot()).invoke((object) "not support encoder type ", encoder), (object) PersistentArrayMap.EMPTY);

        return fn;
    }

    public override bool HasArity(int p)
    {
        if (p != 1)
            return false;
        return true;
    }
}

/// <summary>
/// (get-decoder decoder): maps a decoder keyword to the function that turns a response body or an
/// error body back into data.
/// </summary>
public class DecoderResolver : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword ClojureKeyword;
    internal static clojure.lang.Keyword StringKeyword;
    internal static clojure.lang.Keyword RecordCompressedKeyword;
    internal static clojure.lang.Var StrToEdnVar;
    internal static clojure.lang.Var CompVar;
    internal static clojure.lang.Var StringInFormToRecordVar;
    internal static clojure.lang.Var ExInfoVar;
    internal static clojure.lang.Var EdnReadStringVar;
    internal static clojure.lang.Var StrVar;
    internal static clojure.lang.Var IdentityVar;

    static DecoderResolver()
    {
        ClojureKeyword = clojure.lang.Keyword.intern((string) null, "clojure");
        StringKeyword = clojure.lang.Keyword.intern((string) null, "string");
        RecordCompressedKeyword = clojure.lang.Keyword.intern((string) null, "record-compressed-clojure");
        StrToEdnVar = clojure.lang.RT.var("nornerio.sync-game", "str->edn");
        CompVar = clojure.lang.RT.var("clojure.core", "comp");
        StringInFormToRecordVar = clojure.lang.RT.var("nornerio.sync-game", "string-in-form->record");
        ExInfoVar = clojure.lang.RT.var("clojure.core", "ex-info");
        EdnReadStringVar = clojure.lang.RT.var("clojure.edn", "read-string");
        StrVar = clojure.lang.RT.var("clojure.core", "str");
        IdentityVar = clojure.lang.RT.var("clojure.core", "identity");
    }

    public DecoderResolver() : base()
    {
    }

    public override object invoke(object decoder)
    {
        object p = decoder;
        // A nil or false decoder defaults to :clojure, so responses are read as EDN unless an op
        // says otherwise.
        object v = (p is bool ? (bool) p : p != null) ? p : ClojureKeyword;
        object fn;
        // :clojure gives edn/read-string and :string gives identity. :record-compressed-clojure
        // gives (comp string-in-form->record str->edn), which applies str->edn first and then
        // string-in-form->record. Anything else throws ex-info with the original value in the
        // message.
        if (Util.identical(v, ClojureKeyword))
            fn = EdnReadStringVar.getRawRoot();
        else if (Util.identical(v, StringKeyword))
            fn = IdentityVar.getRawRoot();
        else if (Util.identical(v, RecordCompressedKeyword))
            fn = ((clojure.lang.IFn) CompVar.getRawRoot()).invoke((object) StringInFormToRecordVar.getRawRoot(), (object) StrToEdnVar.getRawRoot());
        else
            throw (Exception) ((clojure.lang.IFn) ExInfoVar.getRawRoot()).invoke((object) (string) ((clojure.lang.IFn) StrVar.getRawRoot()).invoke((object) "not support decoder type ", decoder), (object) PersistentArrayMap.EMPTY);

        return fn;
    }

    public override bool HasArity(int p)
    {
        if (p != 1)
            return false;
        return true;
    }
}

/// <summary>
/// (sync-effect-&gt;db-conn-path effect): the db path under which an effect's running request is
/// kept.
/// </summary>
public class SyncConnExtractor : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword OpIdKeyword;
    internal static clojure.lang.Keyword SyncConnKeyword;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var SeqPredicateVar;

    static SyncConnExtractor()
    {
        OpIdKeyword = clojure.lang.Keyword.intern((string) null, "op-id");
        SyncConnKeyword = clojure.lang.Keyword.intern((string) null, "sync-conn");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        SeqPredicateVar = clojure.lang.RT.var("clojure.core", "seq?");
    }

    public SyncConnExtractor() : base()
    {
    }

    public clojure.lang.APersistentVector invokeTyped(object effect)
    {
        object p = effect;
        // A seq effect is treated as keyword arguments and turned into a hash map, so both {:op-id
        // x} and (:op-id x) resolve the same way.
        object v = RT.isTrue(((clojure.lang.IFn) SeqPredicateVar.getRawRoot()).invoke(p))
            ? PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke((object) (ISeq) p))
            : (object) p;
        object opId = RT.get(v, (object) OpIdKeyword);
        // Example: an effect {:op-id :load-user} gives [:sync-conn :load-user]. With no :op-id the
        // path is [:sync-conn nil], so all such effects share one slot.
        return (clojure.lang.APersistentVector) RT.vector((object) SyncConnKeyword, (object) opId);
    }

    public override object invoke(object effect)
    {
        return this.invokeTyped(effect);
    }

    public override bool HasArity(int p)
    {
        if (p != 1)
            return false;
        return true;
    }
}

/// <summary>
/// (build-db-tx-effect v path): a list holding a single db transaction that stores v at path.
/// </summary>
public class AssocInTxBuilder : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword AssocInKeyword;

    static AssocInTxBuilder()
    {
        AssocInKeyword = clojure.lang.Keyword.intern("db", "assoc-in");
    }

    public AssocInTxBuilder() : base()
    {
    }

    public clojure.lang.APersistentVector invokeTyped(object v, object path)
    {
        // Example: v = {:dispose-delegate f} and path = [:sync-conn :x] give [[:db/assoc-in
        // [:sync-conn :x] {:dispose-delegate f}]]. The outer vector lets callers concat the
        // results of many effects.
        return (clojure.lang.APersistentVector) RT.vector((object) (clojure.lang.APersistentVector) RT.vector((object) AssocInKeyword, (object) path, (object) v));
    }

    public override object invoke(object v, object path)
    {
        return this.invokeTyped(v, path);
    }

    public override bool HasArity(int p)
    {
        if (p != 2)
            return false;
        return true;
    }
}

/// <summary>
/// Callback given to the request executor. It turns an outcome map into a :raw-op-id/data-sync-resp
/// event and dispatches it through the context.
/// </summary>
public class SyncEventContext : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword EventIdKeyword;
    internal static clojure.lang.Keyword DataSyncRespKeyword;
    internal static clojure.lang.Keyword FromUserKeyword;
    internal static clojure.lang.Keyword UsernameKeyword;
    internal static clojure.lang.Keyword FromEffectKeyword;
    internal static clojure.lang.Keyword DispatchEventKeyword;
    internal static clojure.lang.Var AssocVar;
    internal static clojure.lang.Var MergeVar;
    /// <summary>
    /// context, Payload and effect are not set by the constructor. EffectRequestBuilder fills them
    /// through an object initializer, and invoke needs all three: context must hold a
    /// :dispatch-event function.
    /// </summary>
    internal object context;
    internal object Payload;
    internal object effect;

    static SyncEventContext()
    {
        EventIdKeyword = clojure.lang.Keyword.intern((string) null, "event-id");
        DataSyncRespKeyword = clojure.lang.Keyword.intern("raw-op-id", "data-sync-resp");
        FromUserKeyword = clojure.lang.Keyword.intern((string) null, "from-user");
        UsernameKeyword = clojure.lang.Keyword.intern((string) null, "username");
        FromEffectKeyword = clojure.lang.Keyword.intern((string) null, "from-effect");
        DispatchEventKeyword = clojure.lang.Keyword.intern((string) null, "dispatch-event");
        AssocVar = clojure.lang.RT.var("clojure.core", "assoc");
        MergeVar = clojure.lang.RT.var("clojure.core", "merge");
    }

    public SyncEventContext() : base()
    {
    }

    /// <summary>
    /// Called with the outcome of the request ({:sync-result .. :sync-data ..}); dispatches it
    /// into the system as :raw-op-id/data-sync-resp with the user who asked and the effect.
    /// </summary>
    public override object invoke(object outcome)
    {
        // Payload holds {:from-user name}. outcome is merged over it, so any key in the outcome
        // replaces the payload's value for that key.
        object e = ((clojure.lang.IFn) MergeVar.getRawRoot()).invoke(Payload, outcome);
        // Set after the merge, so :event-id and :from-effect always carry these values even if the
        // outcome held keys of the same name.
        e = ((clojure.lang.IFn) AssocVar.getRawRoot()).invoke(e, EventIdKeyword, DataSyncRespKeyword, FromEffectKeyword, effect);
        // The value returned is whatever the context's :dispatch-event function returns for the
        // event.
        return ((clojure.lang.IFn) RT.get(context, DispatchEventKeyword)).invoke(e);
    }

    public override bool HasArity(int p)
    {
        if (p != 1)
            return false;
        return true;
    }
}

/// <summary>
/// (sync-effect-&gt;sync-event context effect): builds one request from an effect and its sync
/// source, starts it, and routes its result back as an event.
/// </summary>
public class EffectRequestBuilder : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword ResultDecoderKeyword;
    internal static clojure.lang.Keyword EventIdKeyword;
    internal static clojure.lang.Keyword DataSyncRespKeyword;
    internal static clojure.lang.Keyword ReqTemplateKeyword;
    internal static clojure.lang.Keyword StartLineKeyword;
    internal static clojure.lang.Keyword SourceSpanKeyword;
    internal static clojure.lang.Keyword FTokenKeyword;
    internal static clojure.lang.Keyword ServerKeyword;
    internal static clojure.lang.Keyword FromUserKeyword;
    internal static clojure.lang.Keyword UsernameKeyword;
    internal static clojure.lang.Keyword EndColumnKeyword;
    internal static clojure.lang.Keyword BodyEncoderKeyword;
    internal static clojure.lang.Keyword FromEffectKeyword;
    internal static clojure.lang.Keyword OpKeyword;
    internal static clojure.lang.Keyword SourceKeyword;
    internal static clojure.lang.Keyword ServerUrlKeyword;
    internal static clojure.lang.Keyword ColumnKeyword;
    internal static clojure.lang.Keyword ErrorDecoderKeyword;
    internal static clojure.lang.Keyword LineKeyword;
    internal static clojure.lang.Keyword SupportOpKeyword;
    internal static clojure.lang.Keyword UrlKeyword;
    internal static clojure.lang.Keyword EndLineKeyword;
    internal static clojure.lang.Keyword StartColumnKeyword;
    internal static clojure.lang.Keyword ContextKeyword;
    internal static clojure.lang.Keyword DispatchEventKeyword;
    internal static clojure.lang.Keyword EffectKeyword;
    internal static clojure.lang.Keyword NetworkKeyword;
    internal static clojure.lang.Keyword OpIdKeyword;
    internal static clojure.lang.Keyword FSyncSourceKeyword;
    internal static clojure.lang.Var GetDecoderVar;
    internal static clojure.lang.Var AddPullableToBodyVar;
    internal static clojure.lang.Var AddOpNameToBodyVar;
    internal static clojure.lang.Var FindServerVar;
    internal static clojure.lang.Var AddResultDecoderVar;
    internal static clojure.lang.Var AssocVar;
    internal static clojure.lang.Var AddOpPullToBodyVar;
    internal static clojure.lang.Var AddOauthTokenVar;
    internal static clojure.lang.Var ReqTemplateVar;
    internal static clojure.lang.Var ServerUrlVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var GetEncoderVar;
    internal static clojure.lang.Var ExInfoVar;
    internal static clojure.lang.Var AppendUrlPathArgsVar;
    internal static clojure.lang.Var AddServerUrlVar;
    internal static clojure.lang.Var AddUrlQueryArgsVar;
    internal static clojure.lang.Var SeqPredicateVar;
    internal static clojure.lang.Var UpdateBodyByEncoderVar;
    internal static clojure.lang.Var SomeVar;
    internal static clojure.lang.Var UrlKeysVar;
    internal static clojure.lang.Var NilPredicateVar;
    internal static clojure.lang.Var ExecuteSyncReqVar;
    internal static clojure.lang.Var AddOpArgsToBodyVar;
    internal static clojure.lang.Var GetInVar;
    internal static clojure.lang.Var MergeVar;
    internal static clojure.lang.Var BuildDbTxEffectVar;
    internal static clojure.lang.Var SyncEffectToDbConnPathVar;
    internal static clojure.lang.Var AddErrorDecoderVar;

    static EffectRequestBuilder()
    {
        ResultDecoderKeyword = clojure.lang.Keyword.intern((string) null, "result-decoder");
        EventIdKeyword = clojure.lang.Keyword.intern((string) null, "event-id");
        DataSyncRespKeyword = clojure.lang.Keyword.intern("raw-op-id", "data-sync-resp");
        ReqTemplateKeyword = clojure.lang.Keyword.intern((string) null, "f-req-template");
        StartLineKeyword = clojure.lang.Keyword.intern((string) null, "start-line");
        SourceSpanKeyword = clojure.lang.Keyword.intern((string) null, "source-span");
        FTokenKeyword = clojure.lang.Keyword.intern((string) null, "f-token");
        ServerKeyword = clojure.lang.Keyword.intern((string) null, "server");
        FromUserKeyword = clojure.lang.Keyword.intern((string) null, "from-user");
        UsernameKeyword = clojure.lang.Keyword.intern((string) null, "username");
        EndColumnKeyword = clojure.lang.Keyword.intern((string) null, "end-column");
        BodyEncoderKeyword = clojure.lang.Keyword.intern((string) null, "body-encoder");
        FromEffectKeyword = clojure.lang.Keyword.intern((string) null, "from-effect");
        OpKeyword = clojure.lang.Keyword.intern((string) null, "op");
        SourceKeyword = clojure.lang.Keyword.intern((string) null, "source");
        ServerUrlKeyword = clojure.lang.Keyword.intern((string) null, "server-url");
        ColumnKeyword = clojure.lang.Keyword.intern((string) null, "column");
        ErrorDecoderKeyword = clojure.lang.Keyword.intern((string) null, "error-decoder");
        LineKeyword = clojure.lang.Keyword.intern((string) null, "line");
        SupportOpKeyword = clojure.lang.Keyword.intern((string) null, "support-op");
        UrlKeyword = clojure.lang.Keyword.intern((string) null, "url");
        EndLineKeyword = clojure.lang.Keyword.intern((string) null, "end-line");
        StartColumnKeyword = clojure.lang.Keyword.intern((string) null, "start-column");
        ContextKeyword = clojure.lang.Keyword.intern((string) null, "context");
        DispatchEventKeyword = clojure.lang.Keyword.intern((string) null, "dispatch-event");
        EffectKeyword = clojure.lang.Keyword.intern((string) null, "effect");
        NetworkKeyword = clojure.lang.Keyword.intern((string) null, "network");
        OpIdKeyword = clojure.lang.Keyword.intern((string) null, "op-id");
        FSyncSourceKeyword = clojure.lang.Keyword.intern((string) null, "f-sync-source");
        GetDecoderVar = clojure.lang.RT.var("nornerio.data-sync.effect", "get-decoder");
        AddPullableToBodyVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "add-pullable-to-body");
        AddOpNameToBodyVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "add-op-name-to-body");
        FindServerVar = clojure.lang.RT.var("nornerio.data-sync.effect", "find-server");
        AddResultDecoderVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "add-result-decoder");
        AssocVar = clojure.lang.RT.var("clojure.core", "assoc");
        AddOpPullToBodyVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "add-op-pull-to-body");
        AddOauthTokenVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "add-oauth-token");
        ReqTemplateVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "req-template");
        ServerUrlVar = clojure.lang.RT.var("nornerio.data-sync.effect", "server-url");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        GetEncoderVar = clojure.lang.RT.var("nornerio.data-sync.effect", "get-encoder");
        ExInfoVar = clojure.lang.RT.var("clojure.core", "ex-info");
        AppendUrlPathArgsVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "append-url-path-args");
        AddServerUrlVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "add-server-url");
        AddUrlQueryArgsVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "add-url-query-args");
        SeqPredicateVar = clojure.lang.RT.var("clojure.core", "seq?");
        UpdateBodyByEncoderVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "update-body-by-encoder");
        SomeVar = clojure.lang.RT.var("clojure.core", "some");
        UrlKeysVar = clojure.lang.RT.var("nornerio.data-sync.effect", "url-keys");
        NilPredicateVar = clojure.lang.RT.var("clojure.core", "nil?");
        ExecuteSyncReqVar = clojure.lang.RT.var("nornerio.data-sync.effect.protocol", "execute-sync-req");
        AddOpArgsToBodyVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "add-op-args-to-body");
        GetInVar = clojure.lang.RT.var("clojure.core", "get-in");
        MergeVar = clojure.lang.RT.var("clojure.core", "merge");
        BuildDbTxEffectVar = clojure.lang.RT.var("nornerio.data-sync.effect", "build-db-tx-effect");
        SyncEffectToDbConnPathVar = clojure.lang.RT.var("nornerio.data-sync.effect", "sync-effect->db-conn-path");
        AddErrorDecoderVar = clojure.lang.RT.var("nornerio.data-sync.effect.request", "add-error-decoder");
    }

    public EffectRequestBuilder() : base()
    {
    }

    /// <summary>
    /// Calls a Var's root function with the given arguments through applyTo, so any arity can be
    /// passed as a plain argument list.
    /// </summary>
    static object Call(clojure.lang.Var v, params object[] args) => ((clojure.lang.IFn) v.getRawRoot()).applyTo(RT.seq(args));

    /// <summary>
    /// (sync-effect->sync-event context effect): builds the request of the effect's op from its
    /// sync source (the op's options, the server url, the body, the decoders and the token), runs
    /// it, and dispatches the outcome as :raw-op-id/data-sync-resp: {:sync-result true :sync-data
    /// decoded-body} or {:sync-result false :sync-data error-data}. Returns what the executor
    /// returns (the running request).
    /// </summary>
    public override object invoke(object context, object effect)
    {
        // The context carries :f-token, which is used twice: once for the request's auth, and once
        // called with :username to name the requesting user.
        object fToken = RT.get(context, FTokenKeyword);
        object opId = RT.get(effect, OpIdKeyword);
        // The sync source is not fixed: :f-sync-source in the context is a function that picks one
        // for each effect.
        object source = ((clojure.lang.IFn) RT.get(context, FSyncSourceKeyword)).invoke(effect);
        // Computes (some #{op-id} (:support-op source)), so the op must appear in the source's
        // :support-op list. A nil op-id always fails, because the set #{nil} returns nil even when
        // it finds nil.
        if (!RT.isTrue(Call(SomeVar, RT.set(opId), RT.get(source, SupportOpKeyword))))
            throw (Exception) Call(ExInfoVar, "not support op " + opId, RT.mapUniqueKeys(OpIdKeyword, opId, EffectKeyword, effect));
        // Options are {:network (:network source)} merged with the source's [:op op-id] map.
        // Op-level keys win, including its own :network if present.
        object opts = Call(MergeVar, RT.mapUniqueKeys(NetworkKeyword, RT.get(source, NetworkKeyword)), Call(GetInVar, source, RT.vector(OpKeyword, opId)));
        // The url comes from the server chosen by find-server, read through url-keys.
        object url = Call(ServerUrlVar, Call(FindServerVar, source, effect), UrlKeysVar.getRawRoot());
        // A nil url aborts before any request is built; the ex-info data carries both the effect
        // and the source.
        if (RT.isTrue(Call(NilPredicateVar, url)))
            throw (Exception) Call(ExInfoVar, "no server url", RT.mapUniqueKeys(EffectKeyword, effect, SourceKeyword, source));
        // An effect may bring its own :f-req-template; otherwise the default req-template is used.
        // Either one is called with the options to produce the starting request map.
        object req = ((clojure.lang.IFn) (RT.get(effect, ReqTemplateKeyword) ?? ReqTemplateVar.getRawRoot())).invoke(opts);
        // Each step returns a new request map. The server url is set before the path and query
        // arguments are added, and the body is filled by op name, pull, pullable and args before
        // the encoder runs, so the encoded body contains every part.
        req = Call(AddServerUrlVar, req, url);
        req = Call(AppendUrlPathArgsVar, req, opts, effect);
        req = Call(AddUrlQueryArgsVar, req, opts, effect);
        req = Call(AddOpNameToBodyVar, req, opts);
        req = Call(AddOpPullToBodyVar, req, opts, effect);
        req = Call(AddPullableToBodyVar, req, opts, effect);
        req = Call(AddOpArgsToBodyVar, req, opts, effect);
        // The encoder named by the op's :body-encoder, defaulting to :string, turns the built body
        // into text.
        req = Call(UpdateBodyByEncoderVar, req, Call(GetEncoderVar, RT.get(opts, BodyEncoderKeyword)));
        // Both decoders are stored on the request, and the callbacks below read them back from it.
        // The result decoder defaults to :clojure, as does the error decoder.
        req = Call(AddResultDecoderVar, req, Call(GetDecoderVar, RT.get(opts, ResultDecoderKeyword)));
        req = Call(AddErrorDecoderVar, req, Call(GetDecoderVar, RT.get(opts, ErrorDecoderKeyword)));
        // Auth is added last, once the op options and the token are known.
        req = Call(AddOauthTokenVar, req, opts, fToken);
        // The :from-user entry is computed now, when the request is built, by calling the token
        // with :username, not when a response arrives.
        var respond = new SyncEventContext { context = context, effect = effect, Payload = RT.mapUniqueKeys(FromUserKeyword, ((clojure.lang.IFn) fToken).invoke(UsernameKeyword)) };
        // Read back from the finished request, so the callbacks use whatever decoders the add-*
        // steps left there.
        var resultDecoder = (clojure.lang.IFn) RT.get(req, ResultDecoderKeyword);
        var errorDecoder = (clojure.lang.IFn) RT.get(req, ErrorDecoderKeyword);
        // A response comes as {:status :body}, an event stream's message as its text.
        object succeeded = new clojure.core.Fn { F1 = resp => respond.invoke(RT.mapUniqueKeys(SyncResultKeyword, true, SyncDataKeyword, resultDecoder.invoke(resp is string ? resp : RT.get(resp, BodyKeyword)))) };
        // Failure callback: it takes the exception's ex-data. When that data has a :body, the body
        // is decoded with the error decoder. Otherwise the raw ex-data map itself becomes
        // :sync-data, and it is nil if the exception carries no data.
        object failed = new clojure.core.Fn
        {
            F1 = ex =>
            {
                object data = ((clojure.lang.IFn) RT.var("clojure.core", "ex-data").getRawRoot()).invoke(ex);
                object body = RT.get(data, BodyKeyword);
                // Example: if ex-data is {:status 500 :body "{:msg \"x\"}"} and the error decoder
                // is read-string, then :sync-data is {:msg "x"} and :sync-result is false.
                return respond.invoke(RT.mapUniqueKeys(SyncResultKeyword, false, SyncDataKeyword, body != null ? errorDecoder.invoke(body) : data));
            },
        };
        // The executor gets the request and the two callbacks. Its return value, the running
        // request, is what this function returns.
        return Call(ExecuteSyncReqVar, req, succeeded, failed);
    }

    /// <summary>
    /// These keys name the outcome map that both callbacks hand to SyncEventContext.
    /// </summary>
    internal static clojure.lang.Keyword SyncResultKeyword = clojure.lang.Keyword.intern((string) null, "sync-result");
    internal static clojure.lang.Keyword SyncDataKeyword = clojure.lang.Keyword.intern((string) null, "sync-data");
    internal static clojure.lang.Keyword BodyKeyword = clojure.lang.Keyword.intern((string) null, "body");

    public override bool HasArity(int p)
    {
        if (p != 2)
            return false;
        return true;
    }
}

/// <summary>
/// Two-argument function: derefs a system, runs each effect through sync-effect-&gt;sync-event with
/// the derefed state, and passes each result to the state's :db-tx function.
/// </summary>
public class SyncEventMapper : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword DbTxKeyword;
    internal static clojure.lang.Var DoallVar;
    internal static clojure.lang.Var DerefVar;
    internal static clojure.lang.Var SyncEffectToSyncEventVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var PartialVar;
    internal static clojure.lang.Var MapVar;
    internal static clojure.lang.Var SeqPredicateVar;

    static SyncEventMapper()
    {
        DbTxKeyword = clojure.lang.Keyword.intern((string) null, "db-tx");
        DoallVar = clojure.lang.RT.var("clojure.core", "doall");
        DerefVar = clojure.lang.RT.var("clojure.core", "deref");
        SyncEffectToSyncEventVar = clojure.lang.RT.var("nornerio.data-sync.effect", "sync-effect->sync-event");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        PartialVar = clojure.lang.RT.var("clojure.core", "partial");
        MapVar = clojure.lang.RT.var("clojure.core", "map");
        SeqPredicateVar = clojure.lang.RT.var("clojure.core", "seq?");
    }

    public SyncEventMapper() : base()
    {
    }

    /// <summary>
    /// system must be derefable, and its derefed state is used as the context for every effect.
    /// </summary>
    public override object invoke(object system, object effects)
    {
        object v = ((clojure.lang.IFn) DerefVar.getRawRoot()).invoke(system);
        // As in SyncConnExtractor, a seq state is read as keyword arguments and turned into a map.
        object state = (RT.isTrue(((clojure.lang.IFn) SeqPredicateVar.getRawRoot()).invoke(v)))
            ? PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke((object) (ISeq) v))
            : (object) v;
        // Computes (doall (map (partial (:db-tx state) system) (map (partial
        // sync-effect->sync-event state) effects))). The doall forces every request to start now
        // rather than when the result is read. Empty effects give an empty list.
        return ((clojure.lang.IFn) DoallVar.getRawRoot()).invoke((object) ((clojure.lang.IFn) MapVar.getRawRoot())
            .invoke(((clojure.lang.IFn) PartialVar.getRawRoot()).invoke(RT.get(state, (object) DbTxKeyword), system), (object) ((clojure.lang.IFn) MapVar.getRawRoot())
            .invoke(((clojure.lang.IFn) PartialVar.getRawRoot()).invoke((object) SyncEffectToSyncEventVar.getRawRoot(), state), effects)));
    }

    public override bool HasArity(int p)
    {
        if (p != 2)
            return false;
        return true;
    }
}

/// <summary>
/// One-argument function that pairs an argument list with the result of applying Callee to it.
/// </summary>
public class PairWithApplied : clojure.lang.AFunction
{
    internal static clojure.lang.Var ApplyVar;

    static PairWithApplied()
    {
        ApplyVar = clojure.lang.RT.var("clojure.core", "apply");
    }

    public PairWithApplied() : base()
    {
    }

    public clojure.lang.APersistentVector invokeTyped(object p)
    {
        // Example: with Callee = + and p = [1 2], the result is [[1 2] 3]. p must be seqable,
        // because apply spreads it into arguments.
        return (clojure.lang.APersistentVector) RT.vector((object) p, (object) ((clojure.lang.IFn) ApplyVar.getRawRoot()).invoke(Callee, p));
    }

    public override object invoke(object p)
    {
        return this.invokeTyped(p);
    }

    /// <summary>
    /// Set after construction. It must hold a function before invoke is called, or the apply call
    /// fails.
    /// </summary>
    internal object Callee;

    public override bool HasArity(int p)
    {
        if (p != 1)
            return false;
        return true;
    }
}

/// <summary>
/// The :data-sync effect handler: it turns a batch of sync effects into {:db-tx txs}, a list of db
/// transactions that store each running request.
/// </summary>
public class SyncEffectTxBuilder : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword DbKvKeyword;
    internal static clojure.lang.Keyword StartLineKeyword;
    internal static clojure.lang.Keyword SourceSpanKeyword;
    internal static clojure.lang.Keyword DisposeDelegateKeyword;
    internal static clojure.lang.Keyword EndColumnKeyword;
    internal static clojure.lang.Keyword ColumnKeyword;
    internal static clojure.lang.Keyword LineKeyword;
    internal static clojure.lang.Keyword EndLineKeyword;
    internal static clojure.lang.Keyword StartColumnKeyword;
    internal static clojure.lang.Keyword ContextKeyword;
    internal static clojure.lang.Keyword DbTxKeyword;
    internal static clojure.lang.Var DoallVar;
    internal static clojure.lang.Var CompVar;
    internal static clojure.lang.Var DerefVar;
    internal static clojure.lang.Var JuxtVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var PartialVar;
    internal static clojure.lang.Var MapVar;
    internal static clojure.lang.Var SeqPredicateVar;
    internal static clojure.lang.Var ApplyVar;
    internal static clojure.lang.Var SecondVar;
    internal static clojure.lang.Var FirstVar;
    internal static clojure.lang.Var BuildDbTxEffectVar;
    internal static clojure.lang.Var SyncEffectToDbConnPathVar;

    static SyncEffectTxBuilder()
    {
        DbKvKeyword = clojure.lang.Keyword.intern((string) null, "db-kv");
        StartLineKeyword = clojure.lang.Keyword.intern((string) null, "start-line");
        SourceSpanKeyword = clojure.lang.Keyword.intern((string) null, "source-span");
        DisposeDelegateKeyword = clojure.lang.Keyword.intern((string) null, "dispose-delegate");
        EndColumnKeyword = clojure.lang.Keyword.intern((string) null, "end-column");
        ColumnKeyword = clojure.lang.Keyword.intern((string) null, "column");
        LineKeyword = clojure.lang.Keyword.intern((string) null, "line");
        EndLineKeyword = clojure.lang.Keyword.intern((string) null, "end-line");
        StartColumnKeyword = clojure.lang.Keyword.intern((string) null, "start-column");
        ContextKeyword = clojure.lang.Keyword.intern((string) null, "context");
        DbTxKeyword = clojure.lang.Keyword.intern((string) null, "db-tx");
        DoallVar = clojure.lang.RT.var("clojure.core", "doall");
        CompVar = clojure.lang.RT.var("clojure.core", "comp");
        DerefVar = clojure.lang.RT.var("clojure.core", "deref");
        JuxtVar = clojure.lang.RT.var("clojure.core", "juxt");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        PartialVar = clojure.lang.RT.var("clojure.core", "partial");
        MapVar = clojure.lang.RT.var("clojure.core", "map");
        SeqPredicateVar = clojure.lang.RT.var("clojure.core", "seq?");
        ApplyVar = clojure.lang.RT.var("clojure.core", "apply");
        SecondVar = clojure.lang.RT.var("clojure.core", "second");
        FirstVar = clojure.lang.RT.var("clojure.core", "first");
        BuildDbTxEffectVar = clojure.lang.RT.var("nornerio.data-sync.effect", "build-db-tx-effect");
        SyncEffectToDbConnPathVar = clojure.lang.RT.var("nornerio.data-sync.effect", "sync-effect->db-conn-path");
    }

    public SyncEffectTxBuilder() : base()
    {
    }

    /// <summary>
    /// The :data-sync effect: runs each sync effect and keeps its running request in the db at
    /// [:sync-conn op-id] as {:dispose-delegate f :context effect}; the request an op had running
    /// there is disposed first.
    /// </summary>
    public override object invoke(object context, object effects)
    {
        // :db-kv in the context is a function that looks up the value stored at a path; it is used
        // to find the request an op already has running.
        object dbKv = RT.get(context, DbKvKeyword);
        // The juxt returns [path request] for one effect. Calling it starts the new request
        // through sync-event-effect, as part of the same call that gives the db path.
        object connOf = ((clojure.lang.IFn) JuxtVar.getRawRoot()).invoke(SyncEffectToDbConnPathVar.getRawRoot(),
            ((clojure.lang.IFn) PartialVar.getRawRoot()).invoke(RT.var("nornerio.data-sync.effect", "sync-effect->sync-event").getRawRoot(), context));
        // map is lazy: no effect is handled until the doall below realizes the list.
        object txs = ((clojure.lang.IFn) MapVar.getRawRoot()).invoke(new clojure.core.Fn
        {
            F1 = effect =>
            {
                // The new request has already been started here, before the earlier one found at
                // the same path is disposed.
                object pathAndConn = ((clojure.lang.IFn) connOf).invoke(effect);
                object path = RT.nth(pathAndConn, 0);
                // The path [:sync-conn op-id] is spread into arguments, so db-kv is called as
                // (db-kv :sync-conn op-id). Any :dispose-delegate stored there is then called with
                // no arguments, and a missing or non-function value is skipped.
                object running = ((clojure.lang.IFn) ApplyVar.getRawRoot()).invoke(dbKv, path);
                (RT.get(running, DisposeDelegateKeyword) as clojure.lang.IFn)?.invoke();
                // The executor's return value counts as disposable only if it implements
                // IDisposable. Otherwise the stored :dispose-delegate is nil, and a later effect
                // for the same op has nothing to stop.
                object conn = RT.nth(pathAndConn, 1);
                object dispose = conn is IDisposable d ? new clojure.core.Fn { F0 = () => { d.Dispose(); return null; } } : null;
                // The stored value is {:dispose-delegate f :context effect} at the op's path,
                // wrapped as a single-transaction list by build-db-tx-effect.
                return ((clojure.lang.IFn) BuildDbTxEffectVar.getRawRoot()).invoke(RT.mapUniqueKeys(DisposeDelegateKeyword, dispose, ContextKeyword, effect), path);
            },
        }, effects);
        // apply concat flattens the per-effect lists into one transaction list, and doall realizes
        // it, so every request starts inside this call. Example: two effects give {:db-tx
        // ([:db/assoc-in p1 v1] [:db/assoc-in p2 v2])}.
        return RT.mapUniqueKeys(DbTxKeyword, ((clojure.lang.IFn) DoallVar.getRawRoot()).invoke(((clojure.lang.IFn) ApplyVar.getRawRoot()).invoke(RT.var("clojure.core", "concat").getRawRoot(), txs)));
    }

    public override bool HasArity(int p)
    {
        if (p != 2)
            return false;
        return true;
    }
}

/// <summary>
/// Runs the namespace's start-up steps once, in a fixed order.
/// </summary>
public static class EffectInitializer
{
    public static void Initialize()
    {
        // Must run first: it makes nornerio.data-sync.effect current, loads the aliased libraries
        // and registers the namespace, and the eval calls after it depend on all of that.
        a.data_sync_expr_0.eval();
        a.data_sync.effect_expr_3.eval();
        a.data_sync.effect_expr_4.eval();
        a.data_sync.effect_expr_5.eval();
        a.data_sync.effect_expr_6.eval();
        a.data_sync.effect_expr_7.eval();
        a.data_sync.effect_expr_8.eval();
        a.data_sync.effect_expr_9.eval();
        a.data_sync.effect_expr_10.eval();
        a.data_sync.effect_expr_11.eval();
        a.data_sync.effect_expr_12.eval();
    }
}
