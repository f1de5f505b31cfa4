/// <summary>
/// Runs an encoder function over a request map's :body through clojure.core/update, so the encoder
/// receives the current body and its return value replaces it.
/// </summary>
public class BodyEncoderApplier : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword BodyKeyword;
    internal static clojure.lang.Var UpdateVar;
    static BodyEncoderApplier()
    {
        BodyKeyword = clojure.lang.Keyword.intern(null, "body");
        UpdateVar = clojure.lang.RT.var("clojure.core", "update");
    }
    public BodyEncoderApplier()
    {
    }
    public override object invoke(object req, object encoder)
    {
        // A nil or false body skips the encoder and returns the request as it is, so the encoder
        // is never called on an absent body.
        object body = ((clojure.lang.IFn) BodyKeyword).invoke(req);
        return (body is bool ? (bool) body : body != null) ? ((clojure.lang.IFn) UpdateVar.getRawRoot()).invoke(req, BodyKeyword, encoder) : req;
    }
    public override bool HasArity(int arity)
    {
        if (arity != 2)
        {
            return false;
        }
        return true;
    }
}
