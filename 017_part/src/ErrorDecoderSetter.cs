/// <summary>
/// Stores the given decoder under :error-decoder in a request map with clojure.core/assoc, with no
/// condition. A nil decoder is stored as nil, and any earlier :error-decoder entry is replaced.
/// </summary>
public class ErrorDecoderSetter : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword ErrorDecoderKeyword;
    internal static clojure.lang.Var AssocVar;
    static ErrorDecoderSetter()
    {
        ErrorDecoderKeyword = clojure.lang.Keyword.intern(null, "error-decoder");
        AssocVar = clojure.lang.RT.var("clojure.core", "assoc");
    }
    public ErrorDecoderSetter()
    {
    }
    public override object invoke(object req, object decoder)
    {
        return ((clojure.lang.IFn) AssocVar.getRawRoot()).invoke(req, ErrorDecoderKeyword, decoder);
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
