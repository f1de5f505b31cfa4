/*
 * Sets the root of the Clojure var nornerio.perform.core/on-timeline-stop to a PerformEventBuilder
 * and attaches metadata giving its argument list and its source span. The argument list is two
 * destructured maps, one with keys perform-id->timelines and one with keys timeline. PerformFromDb
 * is a two-argument Clojure function that fetches the :db-kv entry from its first argument and
 * calls it with the :perform keyword.
 */
using clojure.lang;
namespace a.perform
{
  public static class core_expr_4
  {
    public static void eval()
    {
      var __cs_var0 = RT.var("nornerio.perform.core","on-timeline-stop");
      __cs_var0.bindRoot(new PerformEventBuilder());
      __cs_var0.setMeta(((IPersistentMap)((APersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null,"arglists"),((IPersistentList)PersistentList.create(new object[]{((APersistentVector)RT.vector(new object[]{((APersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null,"keys"),((APersistentVector)RT.vector(new object[]{Symbol.intern((string)null,"perform-id->timelines")})))),((APersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null,"keys"),((APersistentVector)RT.vector(new object[]{Symbol.intern((string)null,"timeline")}))))}))})),Keyword.intern((string)null,"source-span"),((APersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null,"start-line"),(int)(37),Keyword.intern((string)null,"start-column"),(int)(2),Keyword.intern((string)null,"end-line"),(int)(49),Keyword.intern((string)null,"end-column"),(int)(49))),Keyword.intern((string)null,"column"),(int)(2),Keyword.intern((string)null,"line"),(int)(37),Keyword.intern((string)null,"file"),"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/perform-master/src/nornerio/perform/core.clj"))));
    }
    
  }
  
  public class PerformFromDb : AFunction
  {
    internal static Keyword DbKvKey;
    internal static Keyword PerformKey;
    public PerformFromDb(){}
    
    public override object invoke(object funMap, object db_kv)
    {
      // The :db-kv value must be callable as an IFn, because the next line casts it and invokes it
      // with :perform.
      object dbKvFn = RT.get(funMap,((object)(DbKvKey)));
      
      return ((IFn)(dbKvFn)).invoke(((object)(PerformKey)));
    }
    
    /// <summary>
    /// Only the two-argument form is reported as supported.
    /// </summary>
    public override bool HasArity(int arity){
      if(arity == 2)
        return true;
      else
        return false;
    }
    /// <summary>
    /// Interns both keywords once per type, so every call reuses the same Keyword instances.
    /// </summary>
    static PerformFromDb(){ 
      DbKvKey = Keyword.intern(null,"db-kv");
      PerformKey = Keyword.intern(null,"perform");
    }
  }
}
