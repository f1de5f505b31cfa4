/// <summary>
/// Sets the request map's :url to the given value when that value is truthy in Clojure's sense,
/// meaning neither nil nor false. Otherwise it returns the request unchanged, so a missing url
/// never overwrites an existing one.
/// </summary>
public class AssignUrlIfPresent : clojure.lang.AFunction
{
    internal static clojure.lang.Keyword UrlKeyword;
    internal static clojure.lang.Var AssocVar;
    static AssignUrlIfPresent()
    {
        UrlKeyword = clojure.lang.Keyword.intern(null, "url");
        AssocVar = clojure.lang.RT.var("clojure.core", "assoc");
    }
    public AssignUrlIfPresent()
    {
    }
    public override object invoke(object req, object url)
    {
        object urlValue = url;
        return (url is bool ? (bool) urlValue : urlValue != null) ? ((clojure.lang.IFn) AssocVar.getRawRoot()).invoke(req, UrlKeyword, url) : req;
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
