/// <summary>
/// Adds authentication to a request map according to the :token entry of the options, which
/// defaults to :oauth when absent. Options may be a map or a key/value sequence. :none leaves the
/// request untouched, and :oauth stores the result of the supplied token function under
/// :oauth-token. Any other value raises an ex-info that carries the options map.
/// </summary>
public class OAuthTokenAuthenticator : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword OAuthKeyword;
    internal static clojure.lang.Keyword TokenKeyword;
    internal static clojure.lang.Keyword OAuthTokenKeyword;
    internal static clojure.lang.Keyword NoneKeyword;
    internal static clojure.lang.Var AssocVar;
    internal static clojure.lang.Var SeqVar;
    internal static clojure.lang.Var ExInfoVar;
    internal static clojure.lang.Var IsSeqVar;
    static OAuthTokenAuthenticator()
    {
        OAuthKeyword = clojure.lang.Keyword.intern(null, "oauth");
        TokenKeyword = clojure.lang.Keyword.intern(null, "token");
        OAuthTokenKeyword = clojure.lang.Keyword.intern(null, "oauth-token");
        NoneKeyword = clojure.lang.Keyword.intern(null, "none");
        AssocVar = clojure.lang.RT.var("clojure.core", "assoc");
        SeqVar = clojure.lang.RT.var("clojure.core", "seq");
        ExInfoVar = clojure.lang.RT.var("clojure.core", "ex-info");
        IsSeqVar = clojure.lang.RT.var("clojure.core", "seq?");
    }
    public OAuthTokenAuthenticator()
    {
    }
    public override object invoke(object req, object opts, object tokenFn)
    {
        object options = opts;
        object isSeq = ((clojure.lang.IFn) IsSeqVar.getRawRoot()).invoke(options);
        object optionsMap = (isSeq is bool ? (bool) isSeq : isSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq) ((clojure.lang.IFn) SeqVar.getRawRoot()).invoke((clojure.lang.ISeq) options)) : options;
        object spec = optionsMap;
        // Example: options {} give :oauth here, so tokenFn is called with the keyword :oauth
        // itself.
        object tokenType = clojure.lang.RT.get(optionsMap, TokenKeyword, OAuthKeyword);
        object tokenKey = tokenType;
        // Buckets the keyword on the low bit of its hash, then each case confirms with a reference
        // comparison against the interned keyword. A value that lands in a bucket but fails its
        // comparison falls through to the throw.
        switch (clojure.lang.Util.hasheq(tokenKey) & 1)
        {
        case 0:
            if (tokenKey == NoneKeyword)
            {
                return req;
            }

            break;
        case 1:
            if (tokenKey == OAuthKeyword)
            {
                return ((clojure.lang.IFn) AssocVar.getRawRoot()).invoke(req, OAuthTokenKeyword, ((clojure.lang.IFn) tokenFn).invoke(tokenType));
            }

            break;
        }

        // ex-info builds the exception object, which is cast to System.Exception and thrown with
        // the options map as its data.
        throw (System.Exception) ((clojure.lang.IFn) ExInfoVar.getRawRoot()).invoke("not support token type", spec);
    }
    public override bool HasArity(int arity)
    {
        if (arity != 3)
        {
            return false;
        }
        return true;
    }
}
