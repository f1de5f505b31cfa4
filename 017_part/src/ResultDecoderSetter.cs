/// <summary>
/// Stores the given decoder under :result-decoder in a request map with clojure.core/assoc,
/// whatever its value. A nil decoder is written as nil, and a previous :result-decoder is replaced.
/// </summary>
public class ResultDecoderSetter : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword ResultDecoderKeyword;
    internal static clojure.lang.Var AssocVar;
    static ResultDecoderSetter()
    {
        ResultDecoderKeyword = clojure.lang.Keyword.intern(null, "result-decoder");
        AssocVar = clojure.lang.RT.var("clojure.core", "assoc");
    }
    public ResultDecoderSetter()
    {
    }
    public override object invoke(object req, object decoder)
    {
        return ((clojure.lang.IFn) AssocVar.getRawRoot()).invoke(req, ResultDecoderKeyword, decoder);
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
