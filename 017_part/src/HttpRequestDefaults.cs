/// <summary>
/// Builds the base request map from an options map, keyed on its :network value. Options may come
/// as a map or as a sequence of alternating keys and values. The :network entry picks extra EDN
/// type entries, which are merged over a fixed base of a POST method and string response reading. A
/// :network other than the three handled keywords throws.
/// </summary>
public class HttpRequestDefaults : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword SseKeyword;
    internal static clojure.lang.Keyword ApiKeyword;
    internal static clojure.lang.Keyword MethodKeyword;
    internal static clojure.lang.Keyword AsKeyword;
    internal static clojure.lang.Keyword StringKeyword;
    internal static clojure.lang.Keyword ContentTypeKeyword;
    internal static clojure.lang.Keyword HttpKeyword;
    internal static clojure.lang.Keyword PostKeyword;
    internal static clojure.lang.Keyword NetworkKeyword;
    internal static clojure.lang.Keyword EdnKeyword;
    internal static clojure.lang.Keyword AcceptKeyword;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var IsSeqVar;
    internal static clojure.lang.Var MergeVar;
    static HttpRequestDefaults()
    {
        SseKeyword = clojure.lang.Keyword.intern(null, "sse");
        ApiKeyword = clojure.lang.Keyword.intern(null, "api");
        MethodKeyword = clojure.lang.Keyword.intern(null, "method");
        AsKeyword = clojure.lang.Keyword.intern(null, "as");
        StringKeyword = clojure.lang.Keyword.intern(null, "string");
        ContentTypeKeyword = clojure.lang.Keyword.intern(null, "content-type");
        HttpKeyword = clojure.lang.Keyword.intern(null, "http");
        PostKeyword = clojure.lang.Keyword.intern(null, "post");
        NetworkKeyword = clojure.lang.Keyword.intern(null, "network");
        EdnKeyword = clojure.lang.Keyword.intern("application", "edn");
        AcceptKeyword = clojure.lang.Keyword.intern(null, "accept");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
        MergeVar = clojure.lang.RT.var("clojure.core", "merge");
    }
    public HttpRequestDefaults()
    {
    }
    /// <summary>
    /// The request every sync effect starts from, by the :network of its options: a POST whose
    /// response is read as a string, with EDN content and accept types for :http and :api, and an
    /// EDN accept type for :sse.
    /// </summary>
    public override object invoke(object opts)
    {
        // A seq such as (:network :http) is turned into a hash map so that the keyword lookup
        // below works as it does on a map. A map or nil passes through as it is.
        object optionsMap = clojure.lang.RT.booleanCast(((clojure.lang.IFn) IsSeqVar.getRawRoot()).invoke(opts)) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke(opts)) : opts;
        object network = clojure.lang.RT.get(optionsMap, NetworkKeyword);
        // Compares by reference, which holds because keywords are interned. A string "http" or a
        // missing :network matches neither test and reaches the throw.
        object byNetwork = network == SseKeyword
            ? clojure.lang.RT.mapUniqueKeys(AcceptKeyword, EdnKeyword)
            : network == HttpKeyword || network == ApiKeyword
                ? clojure.lang.RT.mapUniqueKeys(ContentTypeKeyword, EdnKeyword, AcceptKeyword, EdnKeyword)
                : throw new System.ArgumentException("No matching clause: " + network);
        // Example: :network :http gives {:network :http, :method :post, :as :string, :content-type
        // :application/edn, :accept :application/edn}, and :sse gives the same without
        // :content-type. Merge puts byNetwork last, so its keys win on a clash.
        return ((clojure.lang.IFn) MergeVar.getRawRoot()).invoke(clojure.lang.RT.mapUniqueKeys(NetworkKeyword, network, MethodKeyword, PostKeyword, AsKeyword, StringKeyword), byNetwork);
    }
    public override bool HasArity(int arity)
    {
        if (arity != 1)
        {
            return false;
        }
        return true;
    }
}
