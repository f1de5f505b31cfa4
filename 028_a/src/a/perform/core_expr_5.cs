/*
 * Defines nornerio.perform.core/system-map as a fun-map with two entries. :performs is produced by
 * PerformFromDb from the map's :db-kv function. :perform-id->timelines is produced by
 * PerformsGetter as a lookup function over :performs. Each value function is wrapped with
 * fun-wrapper, then with trace-wrapper given nil, then with cache-wrapper, whose second argument
 * is an extractor (DbKvExtractor or PerformsExtractor) that picks out the one entry that value
 * reads. Both extractors accept a map or a seq of alternating keys and values and return a
 * one-element vector holding that entry.
 */
using clojure.lang;
namespace a.perform
{
  public static class core_expr_5
  {
    public static void eval()
    {
      var __cs_var0 = RT.var("nornerio.perform.core","system-map");
      // Neither entry defined here supplies :db-kv, so :performs can only be computed once a
      // :db-kv function is present in the map, and :perform-id->timelines in turn needs :performs.
      __cs_var0.bindRoot(((IFn)(RT.var("robertluo.fun-map","fun-map").getRawRoot())).invoke(((APersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null,"performs"),((IFn)(RT.var("robertluo.fun-map.wrapper","cache-wrapper").getRawRoot())).invoke(((IFn)(RT.var("robertluo.fun-map.wrapper","trace-wrapper").getRawRoot())).invoke(((IFn)(RT.var("robertluo.fun-map.wrapper","fun-wrapper").getRawRoot())).invoke(new PerformFromDb()),null),new DbKvExtractor()),Keyword.intern((string)null,"perform-id->timelines"),((IFn)(RT.var("robertluo.fun-map.wrapper","cache-wrapper").getRawRoot())).invoke(((IFn)(RT.var("robertluo.fun-map.wrapper","trace-wrapper").getRawRoot())).invoke(((IFn)(RT.var("robertluo.fun-map.wrapper","fun-wrapper").getRawRoot())).invoke(new PerformsGetter()),null),new PerformsExtractor())))));
      __cs_var0.setMeta(((IPersistentMap)((APersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null,"source-span"),((APersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null,"start-line"),(int)(51),Keyword.intern((string)null,"start-column"),(int)(2),Keyword.intern((string)null,"end-line"),(int)(54),Keyword.intern((string)null,"end-column"),(int)(71))),Keyword.intern((string)null,"column"),(int)(2),Keyword.intern((string)null,"line"),(int)(51),Keyword.intern((string)null,"file"),"/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/perform-master/src/nornerio/perform/core.clj"))));
    }
    
  }
  
  public class DbKvExtractor : AFunction
  {
    internal static Keyword DbKvKey;
    internal static Var SeqVar;
    internal static Var SeqPredicateVar;
    public DbKvExtractor(){}
    
    public APersistentVector invokeTyped(object funMap)
    {
      object isSeq = ((IFn)(SeqPredicateVar.getRawRoot())).invoke(funMap);
      
      // A bool result counts by its value and any other non-null result counts as true. A seq such
      // as (:db-kv f) becomes the map {:db-kv f}, because PersistentHashMap.create reads
      // alternating keys and values; a plain map passes through unchanged.
      object map = ((isSeq) is bool ? ((bool)(isSeq)) : isSeq != null) ? ((object)(PersistentHashMap.create((ISeq)((IFn)(SeqVar.getRawRoot())).invoke((ISeq)(funMap))))) : funMap;
      
      object dbKv = RT.get(map,((object)(DbKvKey)));
      
      // A missing :db-kv gives [nil] rather than an empty vector, so the result always has exactly
      // one element.
      return (APersistentVector)RT.vector(new object[]{
      dbKv});
    }
    
    public override object invoke(object funMap)
    {
      return invokeTyped(funMap);
    }
    
    public override bool HasArity(int arity){
      if(arity == 1)
        return true;
      else
        return false;
    }
    static DbKvExtractor(){ 
      DbKvKey = Keyword.intern(null,"db-kv");
      SeqVar = RT.var("clojure.core","seq");
      SeqPredicateVar = RT.var("clojure.core","seq?");
    }
  }
  
  public class PerformsGetter : AFunction
  {
    internal static Keyword PerformsKey;
    internal static Var PartialVar;
    internal static Var GetVar;
    public PerformsGetter(){}
    
    public override object invoke(object funMap, object performs)
    {
      object performsMap = RT.get(funMap,((object)(PerformsKey)));
      
      // Returns (partial get performsMap). If :performs is {:p1 t}, calling the result with :p1
      // returns t, and any unknown id returns nil.
      return ((IFn)(PartialVar.getRawRoot())).invoke(GetVar.getRawRoot(),performsMap);
    }
    
    public override bool HasArity(int arity){
      if(arity == 2)
        return true;
      else
        return false;
    }
    static PerformsGetter(){ 
      PerformsKey = Keyword.intern(null,"performs");
      PartialVar = RT.var("clojure.core","partial");
      GetVar = RT.var("clojure.core","get");
    }
  }
  
  public class PerformsExtractor : AFunction
  {
    internal static Keyword PerformsKey;
    internal static Var SeqVar;
    internal static Var SeqPredicateVar;
    public PerformsExtractor(){}
    
    public APersistentVector invokeTyped(object funMap)
    {
      object isSeq = ((IFn)(SeqPredicateVar.getRawRoot())).invoke(funMap);
      
      object map = ((isSeq) is bool ? ((bool)(isSeq)) : isSeq != null) ? ((object)(PersistentHashMap.create((ISeq)((IFn)(SeqVar.getRawRoot())).invoke((ISeq)(funMap))))) : funMap;
      
      // Uses the same seq-or-map handling as DbKvExtractor, but picks out :performs, the entry
      // PerformsGetter reads.
      object performs = RT.get(map,((object)(PerformsKey)));
      
      return (APersistentVector)RT.vector(new object[]{
      performs});
    }
    
    public override object invoke(object funMap)
    {
      return invokeTyped(funMap);
    }
    
    public override bool HasArity(int arity){
      if(arity == 1)
        return true;
      else
        return false;
    }
    /// <summary>
    /// The vars are resolved once here, but getRawRoot is read on each call, so the current roots
    /// of seq and seq? are used each time.
    /// </summary>
    static PerformsExtractor(){ 
      PerformsKey = Keyword.intern(null,"performs");
      SeqVar = RT.var("clojure.core","seq");
      SeqPredicateVar = RT.var("clojure.core","seq?");
    }
  }
}
