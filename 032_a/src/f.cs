/*
 * Implements nornerio.prop functions as Clojure function objects. Each object resolves its vars
 * once in a static constructor and reads their roots at call time, so redefinitions are seen on
 * the next call. A system map is built from db/system and selected config keys. Its request
 * handler comes from operations/mk-handler, which is given a closure that merges sys with a newly
 * built context on each call and an effect dispatcher that routes each effect through effect-map
 * by its :effect/type. Requests are wrapped as {:params ...} and passed to that handler. Small
 * predicates test for maps and for namespaced keys such as :user/name and :prop/id.
 */
using System;

/// <summary>
/// Returns (merge m (f m)): f is called with m, and its result is merged over m, so any key it
/// returns wins. With m {:a 1 :b 2} and f returning {:b 3}, the result is {:a 1 :b 3}. If f returns
/// nil, m comes back unchanged.
/// </summary>
public class MergeWithResult : clojure.lang.AFunction {
internal static clojure.lang.Var MergeVar;
static MergeWithResult(){
 MergeVar = clojure.lang.RT.var("clojure.core", "merge");
}
public MergeWithResult() {
}

/// <summary>
/// f must be a function: a null f throws NullReferenceException, and a non-function such as a
/// number throws InvalidCastException.
/// </summary>
public override object invoke(object m, object f) {
    return ((clojure.lang.IFn)(Object)MergeVar.getRawRoot()).invoke(m, ((clojure.lang.IFn)f).invoke(m));
}
/// <summary>
/// HasArity reports the arities that invoke is overridden for, here only two. The same check in the
/// classes below names each class's own count.
/// </summary>
public override bool HasArity(int arity) {
    if (arity != 2) {
    return false;
    }
return true;
}}
/// <summary>
/// Yields a new random System.Guid on each call. Through Magic.Function&lt;Guid&gt;, typed callers
/// can use invokeTyped and get the struct itself, while invoke boxes it for ordinary Clojure
/// callers.
/// </summary>
public class GuidGenerator : clojure.lang.AFunction, Magic.Function<System.Guid> {
public GuidGenerator() {
}

public System.Guid invokeTyped() {
    return System.Guid.NewGuid();
}
public override object invoke() {
    return invokeTyped();
}
public override bool HasArity(int arity) {
    if (arity != 0) {
    return false;
    }
return true;
}}
/// <summary>
/// The static fields hold keywords and vars that are looked up once. Each invoke reads the vars'
/// current roots, so redefining db/context, model/context or merge-back takes effect on the next
/// call.
/// </summary>
public class ContextMerger : clojure.lang.AFunction {
internal static clojure.lang.Keyword NowKeyword;
internal static clojure.lang.Keyword LuckyNumKeyword;
internal static clojure.lang.Keyword UuidFKeyword;
internal static clojure.lang.Var DbContextVar;
internal static clojure.lang.Var RandVar;
internal static clojure.lang.Var MergeBackVar;
internal static clojure.lang.Var ModelContextVar;
internal static clojure.lang.Var MapMergeVar;
internal static clojure.lang.Var MinusVar;
static ContextMerger(){
NowKeyword = clojure.lang.Keyword.intern((string)null, "now");
LuckyNumKeyword = clojure.lang.Keyword.intern((string)null, "lucky-num");
UuidFKeyword = clojure.lang.Keyword.intern((string)null, "uuid-f");
DbContextVar = clojure.lang.RT.var("nornerio.prop.db", "context");
RandVar = clojure.lang.RT.var("clojure.core", "rand");
MergeBackVar = clojure.lang.RT.var("nornerio.prop", "merge-back");
ModelContextVar = clojure.lang.RT.var("nornerio.prop.model", "context");
MapMergeVar = clojure.lang.RT.var("clojure.core", "merge");
MinusVar = clojure.lang.RT.var("clojure.core", "-");
}
public ContextMerger() {
}

/// <summary>
/// (defn context [sys]): :now (milliseconds since the Unix epoch), a :lucky-num in [0, 1) and a
/// :uuid-f for new ids, with the db context of sys, then the model context derived from them.
/// </summary>
public override object invoke(object sys) {
    // Ticks count 100-nanosecond units, so dividing the difference from the Unix epoch by 10000
    // gives whole milliseconds, truncated. One second after the epoch is 10,000,000 ticks, which
    // gives 1000. The epoch DateTime has no kind set, but only its tick count is used, against
    // UtcNow.
    Object now = clojure.lang.Numbers.quotient(DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0, 0).Ticks, 10000L);
    // The map of fresh values comes first in merge, so any :now, :lucky-num or :uuid-f key that
    // db/context returns for sys replaces the fresh value. :uuid-f holds a GuidGenerator instance,
    // which is a function rather than a Guid, so each id asked of it is new.
    Object m = ((clojure.lang.IFn)(Object)MapMergeVar.getRawRoot()).invoke(clojure.lang.RT.mapUniqueKeys(NowKeyword, now, LuckyNumKeyword, ((clojure.lang.IFn)(Object)RandVar.getRawRoot()).invoke(), UuidFKeyword, new GuidGenerator()), ((clojure.lang.IFn)(Object)DbContextVar.getRawRoot()).invoke(sys));
    // The merged map and the root value of model/context are handed to merge-back, and its result
    // is returned. model/context is passed as a value and is not called here.
    return ((clojure.lang.IFn)(Object)MergeBackVar.getRawRoot()).invoke(m, ModelContextVar.getRawRoot());
}

public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
public class EffectValidator : clojure.lang.AFunction {
internal static clojure.lang.Keyword EffectTypeKeyword;
internal static clojure.lang.Keyword EffectKeyword;
internal static clojure.lang.Var SeqVar;
internal static clojure.lang.Var EffectMapVar;
internal static clojure.lang.Var ExInfoVar;
internal static clojure.lang.Var SeqPredicateVar;
static EffectValidator(){
// :effect/type is a namespaced keyword, distinct from a plain :type key. The error map uses the
// plain keyword :effect.
EffectTypeKeyword = clojure.lang.Keyword.intern("effect", "type");
EffectKeyword = clojure.lang.Keyword.intern((string)null, "effect");
SeqVar = clojure.lang.RT.var("clojure.core", "seq");
EffectMapVar = clojure.lang.RT.var("nornerio.prop", "effect-map");
ExInfoVar = clojure.lang.RT.var("clojure.core", "ex-info");
SeqPredicateVar = clojure.lang.RT.var("clojure.core", "seq?");
}
public EffectValidator() {
}

/// <summary>
/// (defn effect [{:effect/keys [type] :as e}]): applies the effect-map entry of the effect's type
/// to it; a type with no entry is refused with ex-info "invalid effect" {:effect type}.
/// </summary>
public override object invoke(object effect) {
    // A seq argument is accepted the way Clojure map destructuring accepts one. A seq such as
    // (:effect/type :move :to 3) becomes the map {:effect/type :move, :to 3} before the lookup,
    // while maps and other values pass through unchanged.
    Object isSeq = ((clojure.lang.IFn)(Object)SeqPredicateVar.getRawRoot()).invoke(effect);
    // The test follows Clojure truthiness: only null and false count as false. The same pattern
    // recurs in the predicates below.
    Object e = (isSeq is bool ? (bool)isSeq : isSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(Object)SeqVar.getRawRoot()).invoke(effect)) : effect;
    Object type = clojure.lang.RT.get(e, EffectTypeKeyword);
    // effect-map is read at call time and indexed by the type. The handler found there receives
    // the map form e, not the original seq. A missing :effect/type gives a null type, which is
    // looked up like any other key.
    Object f = clojure.lang.RT.get(EffectMapVar.getRawRoot(), type);
    // Only a null lookup is refused. The ex-info map carries the offending type under :effect, and
    // that value is null when the effect had no :effect/type.
    if (f == null) {
    throw (Exception)((clojure.lang.IFn)(Object)ExInfoVar.getRawRoot()).invoke("invalid effect", clojure.lang.RT.mapUniqueKeys(EffectKeyword, type));
    }
return ((clojure.lang.IFn)f).invoke(e);
}

public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Returns (map? value) as is, a bool: any map gives true, while nil, vectors and seqs give false.
/// </summary>
public class IsMapFilter : clojure.lang.AFunction {
internal static clojure.lang.Var MapPredicateVar;
static IsMapFilter(){
 MapPredicateVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapFilter() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapPredicateVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Returns (contains? value :user/name), which is true when the key is present even if its value is
/// nil. No map? check comes first, so the result for a non-map is left to contains? alone.
/// </summary>
public class HasUserNameKey : clojure.lang.AFunction {
internal static clojure.lang.Keyword UserNameKeyword;
internal static clojure.lang.Var ContainsVar;
static HasUserNameKey(){
 UserNameKeyword = clojure.lang.Keyword.intern("user", "name");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasUserNameKey() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)UserNameKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Same shape as the :user/name test but for the namespaced key :seed/id. A plain :id key does not
/// count.
/// </summary>
public class HasSeedId : clojure.lang.AFunction {
internal static clojure.lang.Keyword SeedIdKeyword;
internal static clojure.lang.Var ContainsVar;
static HasSeedId(){
 SeedIdKeyword = clojure.lang.Keyword.intern("seed", "id");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasSeedId() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)SeedIdKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Tests that value is a map holding both :user/name and :seed/id. Each check runs only when the
/// one before it passed.
/// </summary>
public class SeedIdOrNameResolver : clojure.lang.AFunction {
internal static clojure.lang.Keyword SeedIdKeyword;
internal static clojure.lang.Keyword UserNameKeyword;
internal static clojure.lang.Var ContainsVar;
internal static clojure.lang.Var MapPredicateVar;
static SeedIdOrNameResolver(){
SeedIdKeyword = clojure.lang.Keyword.intern("seed", "id");
UserNameKeyword = clojure.lang.Keyword.intern("user", "name");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
 MapPredicateVar = clojure.lang.RT.var("clojure.core", "map?");
}
public SeedIdOrNameResolver() {
}

public override object invoke(object value) {
    {
     Object isMap = ((clojure.lang.IFn)(Object)MapPredicateVar.getRawRoot()).invoke(value);
     Object result =  isMap;
// This is an and-chain. When map? fails, its false result is returned. When :user/name is missing,
// that false is returned without testing :seed/id. For {:user/name "a" :seed/id 7} the result is
// true, for {:seed/id 7} it is false, and for a vector it is false.
if ((isMap is bool ? (bool)isMap : isMap != null)){
{
Object hasKey = ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)UserNameKeyword);
result = (hasKey is bool ? (bool)hasKey : hasKey != null) ? ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)SeedIdKeyword) : hasKey;
}
} else {
  result =  isMap;
}
return result;
}
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Plain map? wrapper that gives, for any value, the same result as IsMapFilter.
/// </summary>
public class IsMapCheckOne : clojure.lang.AFunction {
internal static clojure.lang.Var MapVar;
static IsMapCheckOne(){
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapCheckOne() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Another plain map? wrapper. Its own static Var field is filled by its static constructor before
/// first use.
/// </summary>
public class IsMapCheckTwo : clojure.lang.AFunction {
internal static clojure.lang.Var MapVar;
static IsMapCheckTwo(){
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapCheckTwo() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Plain map? wrapper with the same behaviour as the two before it.
/// </summary>
public class IsMapCheckThree : clojure.lang.AFunction {
internal static clojure.lang.Var MapVar;
static IsMapCheckThree(){
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapCheckThree() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Tests for the unqualified keyword :tx-data, so a namespaced key with the same name part does not
/// match.
/// </summary>
public class HasTxData : clojure.lang.AFunction {
internal static clojure.lang.Keyword TxDataKeyword;
internal static clojure.lang.Var ContainsVar;
static HasTxData(){
 TxDataKeyword = clojure.lang.Keyword.intern((string)null, "tx-data");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasTxData() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)TxDataKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Short-circuits like Clojure and: a non-map returns map?'s false without calling contains?.
/// </summary>
public class TxDataPresence : clojure.lang.AFunction {
internal static clojure.lang.Keyword TxDataKeyword;
internal static clojure.lang.Var ContainsVar;
internal static clojure.lang.Var MapVar;
static TxDataPresence(){
TxDataKeyword = clojure.lang.Keyword.intern((string)null, "tx-data");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public TxDataPresence() {
}

public override object invoke(object value) {
    {
     Object isMap = ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
     Object result =  isMap;
// {:tx-data []} gives true, {} gives false, and a string gives false from map? alone.
return (isMap is bool ? (bool)isMap : isMap != null) ?  ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)TxDataKeyword) : result;
}
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Plain map? wrapper, equal in result to IsMapCheckOne.
/// </summary>
public class IsMapCheckFour : clojure.lang.AFunction {
internal static clojure.lang.Var MapVar;
static IsMapCheckFour(){
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapCheckFour() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Plain map? wrapper; nil gives false here.
/// </summary>
public class IsMapCheckFive : clojure.lang.AFunction {
internal static clojure.lang.Var MapVar;
static IsMapCheckFive(){
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapCheckFive() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Plain map? wrapper; an empty map {} gives true.
/// </summary>
public class IsMapCheckSix : clojure.lang.AFunction {
internal static clojure.lang.Var MapVar;
static IsMapCheckSix(){
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapCheckSix() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Tests for the namespaced key :entity/id. Presence counts even when the value stored under it is
/// nil.
/// </summary>
public class HasEntityId : clojure.lang.AFunction {
internal static clojure.lang.Keyword EntityIdKeyword;
internal static clojure.lang.Var ContainsVar;
static HasEntityId(){
 EntityIdKeyword = clojure.lang.Keyword.intern("entity", "id");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasEntityId() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)EntityIdKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
public class EntityIdIfMap : clojure.lang.AFunction {
internal static clojure.lang.Keyword EntityIdKeyword;
internal static clojure.lang.Var ContainsVar;
internal static clojure.lang.Var MapVar;
static EntityIdIfMap(){
EntityIdKeyword = clojure.lang.Keyword.intern("entity", "id");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public EntityIdIfMap() {
}

public override object invoke(object value) {
    {
     Object isMap = ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
     Object result =  isMap;
// Returns false for non-maps, and otherwise whether :entity/id is present, so {:entity/id nil}
// still gives true.
return (isMap is bool ? (bool)isMap : isMap != null) ?  ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)EntityIdKeyword) : result;
}
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Plain map? wrapper, equal in result to the others of its kind.
/// </summary>
public class IsMapCheckSeven : clojure.lang.AFunction {
internal static clojure.lang.Var MapVar;
static IsMapCheckSeven(){
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapCheckSeven() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Tests for the namespaced key :target/user, with no map? guard before contains?.
/// </summary>
public class HasTargetUser : clojure.lang.AFunction {
internal static clojure.lang.Keyword TargetUserKeyword;
internal static clojure.lang.Var ContainsVar;
static HasTargetUser(){
 TargetUserKeyword = clojure.lang.Keyword.intern("target", "user");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasTargetUser() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)TargetUserKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
public class TargetUserIfMap : clojure.lang.AFunction {
internal static clojure.lang.Keyword TargetUserKeyword;
internal static clojure.lang.Var ContainsVar;
internal static clojure.lang.Var MapVar;
static TargetUserIfMap(){
TargetUserKeyword = clojure.lang.Keyword.intern("target", "user");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public TargetUserIfMap() {
}

public override object invoke(object value) {
    {
     Object isMap = ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
     Object result =  isMap;
// Non-maps stop at map? with false. For a map the answer is whether :target/user is present, so
// {:target/user 5} gives true and {:user 5} gives false.
return (isMap is bool ? (bool)isMap : isMap != null) ?  ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)TargetUserKeyword) : result;
}
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Plain map? wrapper; a seq of pairs gives false, since it is not converted here.
/// </summary>
public class IsMapCheckEight : clojure.lang.AFunction {
internal static clojure.lang.Var MapVar;
static IsMapCheckEight(){
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapCheckEight() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Tests for the namespaced key :prop/id; a plain :id or :prop key does not match.
/// </summary>
public class HasPropId : clojure.lang.AFunction {
internal static clojure.lang.Keyword PropIdKeyword;
internal static clojure.lang.Var ContainsVar;
static HasPropId(){
 PropIdKeyword = clojure.lang.Keyword.intern("prop", "id");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasPropId() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)PropIdKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Same test for :user/name as HasUserNameKey, with its own interned keyword field that holds the
/// same shared instance.
/// </summary>
public class HasUserNameEntry : clojure.lang.AFunction {
internal static clojure.lang.Keyword UserNameKeyword;
internal static clojure.lang.Var ContainsVar;
static HasUserNameEntry(){
 UserNameKeyword = clojure.lang.Keyword.intern("user", "name");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasUserNameEntry() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)UserNameKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Tests that value is a map holding both :prop/id and :user/name.
/// </summary>
public class PropIdOrNameResolver : clojure.lang.AFunction {
internal static clojure.lang.Keyword PropIdKeyword;
internal static clojure.lang.Keyword UserNameKeyword;
internal static clojure.lang.Var ContainsVar;
internal static clojure.lang.Var MapVar;
static PropIdOrNameResolver(){
PropIdKeyword = clojure.lang.Keyword.intern("prop", "id");
UserNameKeyword = clojure.lang.Keyword.intern("user", "name");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public PropIdOrNameResolver() {
}

public override object invoke(object value) {
    {
     Object isMap = ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
     Object result =  isMap;
if ((isMap is bool ? (bool)isMap : isMap != null)){
{
Object hasKey = ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)PropIdKeyword);
// The order is the reverse of SeedIdOrNameResolver's: :prop/id is checked first, and :user/name
// only when :prop/id is present. So {:user/name "a"} stops at the first test with false.
result = (hasKey is bool ? (bool)hasKey : hasKey != null) ? ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)UserNameKeyword) : hasKey;
}
} else {
  result =  isMap;
}
return result;
}
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Plain map? wrapper.
/// </summary>
public class IsMapCheckNine : clojure.lang.AFunction {
internal static clojure.lang.Var MapVar;
static IsMapCheckNine(){
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapCheckNine() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Another :user/name presence test with no map? guard; same result as HasUserNameKey.
/// </summary>
public class HasUserNameEntryAlt : clojure.lang.AFunction {
internal static clojure.lang.Keyword UserNameKeyword;
internal static clojure.lang.Var ContainsVar;
static HasUserNameEntryAlt(){
 UserNameKeyword = clojure.lang.Keyword.intern("user", "name");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasUserNameEntryAlt() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)UserNameKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
public class UserNameIfMap : clojure.lang.AFunction {
internal static clojure.lang.Keyword UserNameKeyword;
internal static clojure.lang.Var ContainsVar;
internal static clojure.lang.Var MapVar;
static UserNameIfMap(){
UserNameKeyword = clojure.lang.Keyword.intern("user", "name");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public UserNameIfMap() {
}

public override object invoke(object value) {
    {
     Object isMap = ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
     Object result =  isMap;
// Non-maps return map?'s false, and maps return whether :user/name is present. {:user/name "a"}
// gives true and {} gives false.
return (isMap is bool ? (bool)isMap : isMap != null) ?  ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)UserNameKeyword) : result;
}
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Plain map? wrapper.
/// </summary>
public class IsMapCheckTen : clojure.lang.AFunction {
internal static clojure.lang.Var MapVar;
static IsMapCheckTen(){
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapCheckTen() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// :user/name presence test again; keyword interning makes its field the same Keyword instance as
/// in the other classes.
/// </summary>
public class HasUserNameEntryThird : clojure.lang.AFunction {
internal static clojure.lang.Keyword UserNameKeyword;
internal static clojure.lang.Var ContainsVar;
static HasUserNameEntryThird(){
 UserNameKeyword = clojure.lang.Keyword.intern("user", "name");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasUserNameEntryThird() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)UserNameKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// :seed/id presence test without a map? guard, like HasSeedId.
/// </summary>
public class HasSeedIdEntry : clojure.lang.AFunction {
internal static clojure.lang.Keyword SeedIdKeyword;
internal static clojure.lang.Var ContainsVar;
static HasSeedIdEntry(){
 SeedIdKeyword = clojure.lang.Keyword.intern("seed", "id");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasSeedIdEntry() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)SeedIdKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Same checks and order as SeedIdOrNameResolver: a map, then :user/name, then :seed/id.
/// </summary>
public class SeedIdOrNameFallback : clojure.lang.AFunction {
internal static clojure.lang.Keyword SeedIdKeyword;
internal static clojure.lang.Keyword UserNameKeyword;
internal static clojure.lang.Var ContainsVar;
internal static clojure.lang.Var MapVar;
static SeedIdOrNameFallback(){
SeedIdKeyword = clojure.lang.Keyword.intern("seed", "id");
UserNameKeyword = clojure.lang.Keyword.intern("user", "name");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public SeedIdOrNameFallback() {
}

public override object invoke(object value) {
    {
     Object isMap = ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
     Object result =  isMap;
if ((isMap is bool ? (bool)isMap : isMap != null)){
{
Object hasKey = ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)UserNameKeyword);
// {:user/name "a" :seed/id 1} gives true. {:user/name "a"} gives false from the :seed/id test.
// {:seed/id 1} gives false without that test being run.
result = (hasKey is bool ? (bool)hasKey : hasKey != null) ? ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)SeedIdKeyword) : hasKey;
}
} else {
  result =  isMap;
}
return result;
}
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Plain map? wrapper.
/// </summary>
public class IsMapCheckEleven : clojure.lang.AFunction {
internal static clojure.lang.Var MapVar;
static IsMapCheckEleven(){
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public IsMapCheckEleven() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// :prop/id presence test without a map? guard, like HasPropId.
/// </summary>
public class HasPropIdEntry : clojure.lang.AFunction {
internal static clojure.lang.Keyword PropIdKeyword;
internal static clojure.lang.Var ContainsVar;
static HasPropIdEntry(){
 PropIdKeyword = clojure.lang.Keyword.intern("prop", "id");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasPropIdEntry() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)PropIdKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// :user/name presence test, the same as HasUserNameEntry.
/// </summary>
public class HasUserNameEntryFourth : clojure.lang.AFunction {
internal static clojure.lang.Keyword UserNameKeyword;
internal static clojure.lang.Var ContainsVar;
static HasUserNameEntryFourth(){
 UserNameKeyword = clojure.lang.Keyword.intern("user", "name");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
}
public HasUserNameEntryFourth() {
}

public override object invoke(object value) {
    return ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)UserNameKeyword);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// Same checks and order as PropIdOrNameResolver: a map, then :prop/id, then :user/name.
/// </summary>
public class PropIdOrUserNameResolver : clojure.lang.AFunction {
internal static clojure.lang.Keyword PropIdKeyword;
internal static clojure.lang.Keyword UserNameKeyword;
internal static clojure.lang.Var ContainsVar;
internal static clojure.lang.Var MapVar;
static PropIdOrUserNameResolver(){
PropIdKeyword = clojure.lang.Keyword.intern("prop", "id");
UserNameKeyword = clojure.lang.Keyword.intern("user", "name");
 ContainsVar = clojure.lang.RT.var("clojure.core", "contains?");
 MapVar = clojure.lang.RT.var("clojure.core", "map?");
}
public PropIdOrUserNameResolver() {
}

public override object invoke(object value) {
    {
     Object isMap = ((clojure.lang.IFn)(Object)MapVar.getRawRoot()).invoke(value);
     Object result =  isMap;
if ((isMap is bool ? (bool)isMap : isMap != null)){
{
Object hasKey = ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)PropIdKeyword);
// {:prop/id 2 :user/name "a"} gives true. Without :prop/id the result is false, whatever else the
// map holds.
result = (hasKey is bool ? (bool)hasKey : hasKey != null) ? ((clojure.lang.IFn)(Object)ContainsVar.getRawRoot()).invoke(value, (Object)UserNameKeyword) : hasKey;
}
} else {
  result =  isMap;
}
return result;
}
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
/// <summary>
/// A zero-argument function closing over a sys map. Each call builds (merge sys (context sys)), so
/// the values that context makes, such as :now, are new on each call while sys stays fixed.
/// </summary>
public class PropertyContextMerger : clojure.lang.AFunction {
internal static clojure.lang.Var ContextVar;
internal static clojure.lang.Var MergeVar;
    /// <summary>
    /// Set through an object initializer right after construction. If left unset it is null, and
    /// both merge and context receive null.
    /// </summary>
    internal Object SystemState;
static PropertyContextMerger(){
 ContextVar = clojure.lang.RT.var("nornerio.prop", "context");
 MergeVar = clojure.lang.RT.var("clojure.core", "merge");
}
public PropertyContextMerger() {
}

public override object invoke() {
    // context is read from its var at each call. The keys it returns override same-named keys of
    // sys, such as a :now already present in sys.
    return ((clojure.lang.IFn)(Object)MergeVar.getRawRoot()).invoke(SystemState, ((clojure.lang.IFn)(Object)ContextVar.getRawRoot()).invoke(SystemState));
}
public override bool HasArity(int arity) {
    if (arity != 0) {
    return false;
    }
return true;
}}
public class EffectHandlerMerger : clojure.lang.AFunction {
internal static clojure.lang.Keyword ContextFnKeyword;
internal static clojure.lang.Keyword EffectFnKeyword;
internal static clojure.lang.Keyword OpMapKeyword;
internal static clojure.lang.Keyword LogHandlerKeyword;
internal static clojure.lang.Var EffectVar;
internal static clojure.lang.Var ContextVar;
internal static clojure.lang.Var MkHandlerVar;
internal static clojure.lang.Var MergeVar;
static EffectHandlerMerger(){
ContextFnKeyword = clojure.lang.Keyword.intern((string)null, "context-fn");
EffectFnKeyword = clojure.lang.Keyword.intern((string)null, "effect-fn");
OpMapKeyword = clojure.lang.Keyword.intern((string)null, "op-map");
LogHandlerKeyword = clojure.lang.Keyword.intern((string)null, "log-handler");
 EffectVar = clojure.lang.RT.var("nornerio.prop", "effect");
 ContextVar = clojure.lang.RT.var("nornerio.prop", "context");
 MkHandlerVar = clojure.lang.RT.var("nornerio.prop.operations", "mk-handler");
 MergeVar = clojure.lang.RT.var("clojure.core", "merge");
}
public EffectHandlerMerger() {
}

/// <summary>
/// (defn req-handler [sys op-map]): the request handler of sys: its context is sys merged with
/// (context sys), made anew for each request, its effects go through effect, and it logs to the
/// :log-handler of sys.
/// </summary>
public override object invoke(object sys, object opMap) {
    // The root of the effect var is read once here and stored under :effect-fn, so a later
    // redefinition of effect does not reach handlers already built. :context-fn, by contrast,
    // reaches context through its var on every call. :log-handler is nil when sys has none.
    return ((clojure.lang.IFn)(Object)MkHandlerVar.getRawRoot()).invoke(clojure.lang.RT.mapUniqueKeys(ContextFnKeyword, new PropertyContextMerger() { SystemState = sys }, EffectFnKeyword, EffectVar.getRawRoot(), OpMapKeyword, opMap, LogHandlerKeyword, clojure.lang.RT.get(sys, LogHandlerKeyword)));
}

public override bool HasArity(int arity) {
    if (arity != 2) {
    return false;
    }
return true;
}}
public class ServerStateSelector : clojure.lang.AFunction {
internal static clojure.lang.Keyword DbKeyword;
internal static clojure.lang.Keyword ReqHandlerKeyword;
internal static clojure.lang.Keyword GameServersKeyword;
internal static clojure.lang.Keyword ZoneIdKeyword;
internal static clojure.lang.Keyword LogHandlerKeyword;
internal static clojure.lang.Var SelectKeysVar;
internal static clojure.lang.Var ReqHandlerVar;
internal static clojure.lang.Var SystemVar;
internal static clojure.lang.Var MergeVar;
internal static clojure.lang.Var OpMapVar;
static ServerStateSelector(){
DbKeyword = clojure.lang.Keyword.intern((string)null, "db");
ReqHandlerKeyword = clojure.lang.Keyword.intern((string)null, "req-handler");
GameServersKeyword = clojure.lang.Keyword.intern((string)null, "game-servers");
ZoneIdKeyword = clojure.lang.Keyword.intern((string)null, "zone-id");
LogHandlerKeyword = clojure.lang.Keyword.intern((string)null, "log-handler");
 SelectKeysVar = clojure.lang.RT.var("clojure.core", "select-keys");
 ReqHandlerVar = clojure.lang.RT.var("nornerio.prop", "req-handler");
 SystemVar = clojure.lang.RT.var("nornerio.prop.db", "system");
 MergeVar = clojure.lang.RT.var("clojure.core", "merge");
 OpMapVar = clojure.lang.RT.var("nornerio.prop", "op-map");
}
public ServerStateSelector() {
}

/// <summary>
/// (defn system [config]): a new db, or the config's :db, with the config's :game-servers,
/// :zone-id and :log-handler, and the :req-handler over op-map.
/// </summary>
public override object invoke(object config) {
    // select-keys keeps only those of the four keys that are present in config, and merge lets
    // them override db/system's result. Other config keys are dropped. With config {:zone-id 3
    // :port 80}, sys is db/system's map plus :zone-id 3, without :port. db/system is called even
    // when config supplies :db.
    Object sys = ((clojure.lang.IFn)(Object)MergeVar.getRawRoot()).invoke(((clojure.lang.IFn)(Object)SystemVar.getRawRoot()).invoke(), ((clojure.lang.IFn)(Object)SelectKeysVar.getRawRoot()).invoke(config, clojure.lang.RT.vector(DbKeyword, GameServersKeyword, ZoneIdKeyword, LogHandlerKeyword)));
    // req-handler receives sys before :req-handler is added. So the sys inside the handler, and
    // the context built from it, carries no :req-handler key unless db/system put one there.
    // op-map is passed as its root value.
    return ((clojure.lang.IFn)(Object)MergeVar.getRawRoot()).invoke(sys, clojure.lang.RT.mapUniqueKeys(ReqHandlerKeyword, ((clojure.lang.IFn)(Object)ReqHandlerVar.getRawRoot()).invoke(sys, OpMapVar.getRawRoot())));
}

public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
public partial class SourceLocationKeys : clojure.lang.AFunction {
/// <summary>
/// These keywords are interned once in the static constructor. Interning the same name again yields
/// the same Keyword instance, so these fields compare by reference.
/// </summary>
internal static clojure.lang.Keyword StartLineKeyword;
internal static clojure.lang.Keyword SourceSpanKeyword;
internal static clojure.lang.Keyword FileKeyword;
internal static clojure.lang.Keyword EndColumnKeyword;
internal static clojure.lang.Keyword ColumnKeyword;
internal static clojure.lang.Keyword DynamicKeyword;
internal static clojure.lang.Keyword LineKeyword;
internal static clojure.lang.Keyword EndLineKeyword;
internal static clojure.lang.Keyword StartColumnKeyword;
static SourceLocationKeys(){
StartLineKeyword = clojure.lang.Keyword.intern((string)null, "start-line");
SourceSpanKeyword = clojure.lang.Keyword.intern((string)null, "source-span");
FileKeyword = clojure.lang.Keyword.intern((string)null, "file");
EndColumnKeyword = clojure.lang.Keyword.intern((string)null, "end-column");
ColumnKeyword = clojure.lang.Keyword.intern((string)null, "column");
DynamicKeyword = clojure.lang.Keyword.intern((string)null, "dynamic");
LineKeyword = clojure.lang.Keyword.intern((string)null, "line");
EndLineKeyword = clojure.lang.Keyword.intern((string)null, "end-line");
StartColumnKeyword = clojure.lang.Keyword.intern((string)null, "start-column");
}
public SourceLocationKeys() {
}

/// <summary>
/// The untyped one-argument entry forwards to invokeTyped, so both give the same result for the
/// same system.
/// </summary>
public override object invoke(object system) {
    return invokeTyped(system);
}
public override bool HasArity(int arity) {
    if (arity != 1) {
    return false;
    }
return true;
}}
public class ParamsRequestHandler : clojure.lang.AFunction {
internal static clojure.lang.Keyword ParamsKeyword;
internal static clojure.lang.Keyword ReqHandlerKeyword;
internal static clojure.lang.Var SysVar;
internal static clojure.lang.Var SeqVar;
internal static clojure.lang.Var SeqPredicateVar;
static ParamsRequestHandler(){
ParamsKeyword = clojure.lang.Keyword.intern((string)null, "params");
ReqHandlerKeyword = clojure.lang.Keyword.intern((string)null, "req-handler");
 // The sys var is looked up by name in nornerio.prop, and its value is read on each one-argument
 // call.
 SysVar = clojure.lang.RT.var("nornerio.prop", "sys");
 SeqVar = clojure.lang.RT.var("clojure.core", "seq");
 SeqPredicateVar = clojure.lang.RT.var("clojure.core", "seq?");
}
public ParamsRequestHandler() {
}

public override object invoke(object @params) {
    // The one-argument form uses deref on the sys var. deref sees a thread-local binding of sys if
    // one is in place, unlike the getRawRoot reads elsewhere, which see only the root.
    return ((clojure.lang.IFn)(Object)this).invoke(SysVar.deref(), @params);
}

/// <summary>
/// The two-argument form runs the request {:params params} through the :req-handler of sys.
/// </summary>
public override object invoke(object sys, object @params) {
    // As in effect dispatch, a seq of key-value pairs given as sys is first made into a hash map
    // so that :req-handler can be looked up.
    Object isSeq = ((clojure.lang.IFn)(Object)SeqPredicateVar.getRawRoot()).invoke(sys);
    Object sysMap = (isSeq is bool ? (bool)isSeq : isSeq != null) ? clojure.lang.PersistentHashMap.create((clojure.lang.ISeq)((clojure.lang.IFn)(Object)SeqVar.getRawRoot()).invoke(sys)) : sys;
    // sys must hold a function under :req-handler: a missing key gives null, and the call throws
    // NullReferenceException. For params {:op :ping} the handler receives {:params {:op :ping}}.
    return ((clojure.lang.IFn)clojure.lang.RT.get(sysMap, ReqHandlerKeyword)).invoke(clojure.lang.RT.mapUniqueKeys(ParamsKeyword, @params));
}
public override bool HasArity(int arity) {
    // Both one and two arguments are accepted, matching the two invoke overrides.
    if (arity != 1 && arity != 2) {
    return false;
    }
return true;
}}
