/// <summary>
/// Transform method for :user/name entries. It ignores all four arguments and returns nil, so it
/// adds nothing to the merged effect.
/// </summary>
public class NameTransform : clojure.lang.AFunction
{
    public override object invoke(object k, object m, object v, object @as)
    {
        return null;
    }

    public override bool HasArity(int args)
    {
        if (args != 4)
        {
            return false;
        }
        return true;
    }
}
