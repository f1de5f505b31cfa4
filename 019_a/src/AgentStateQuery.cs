/*
 * Answers a state query for a URI by passing all values currently held in the events atom to
 * nornerio.event/query-state.
 */
using clojure.lang;

public class AgentStateQuery : clojure.lang.AFunction
{
    static AgentStateQuery()
    {
        QueryStateVar = ((clojure.lang.Var) (RT.var("nornerio.event", "query-state")));
        DerefVar = ((clojure.lang.Var) (RT.var("clojure.core", "deref")));
        ValsVar = ((clojure.lang.Var) (RT.var("clojure.core", "vals")));
    }
    public AgentStateQuery()
    {
    }

    public override object invoke(object uri)
    {
        // events must be set to an atom before the first call, which StreamAppFactory does right
        // after construction; deref takes a snapshot, so entries added later are not seen here.
        var currentEvents = ((clojure.lang.IFn)DerefVar.getRawRoot()).invoke(events);
        var apps = ((clojure.lang.IFn)ValsVar.getRawRoot()).invoke(currentEvents);
        return ((clojure.lang.IFn)QueryStateVar.getRawRoot()).invoke(apps
            , uri);
    }

    public override bool HasArity(int @as)
    {
        if (@as != 1)
            return false;
        return true;
    }

    internal static Var QueryStateVar;
    internal static Var DerefVar;
    internal static Var ValsVar;
    internal object events;
}
