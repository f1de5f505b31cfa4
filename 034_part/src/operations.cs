/*
 * Builds the request-processing steps of an operations layer as Clojure function objects, each an
 * AFunction whose invoke calls clojure.core or namespace vars and whose HasArity accepts a single
 * argument count. Requests are maps that RequestPipeline threads through the with-* steps. Several
 * classes replace :context or :response by handing a one-argument updater to clojure.core/update.
 * PullRunner and PullMatcher call each other to match nested pull patterns, and BatchOpsHandler
 * runs common-handler once per request or once per batch op. Captured values live in internal
 * instance fields that the creating class sets before the object is invoked.
 */
using System.Runtime.CompilerServices;
using clojure.lang;

/// <summary>
/// The :context updater that EffectsAttacher builds. invoke receives the current context and folds
/// effects into it with clojure.core/reduce. The reducing function is an az instance whose nn is
/// set to Source, and the context is the starting value.
/// </summary>
public class MetaReducer : AFunction
{
	internal static clojure.lang.Keyword StartLineKey;

	internal static clojure.lang.Keyword SourceSpanKey;

	internal static clojure.lang.Keyword EndColumnKey;

	internal static clojure.lang.Keyword EffectContextKey;

	internal static clojure.lang.Keyword EffectPayloadKey;

	internal static clojure.lang.Keyword ColumnKey;

	internal static clojure.lang.Keyword EffectTypeKey;

	internal static clojure.lang.Keyword LineKey;

	internal static clojure.lang.Keyword EndLineKey;

	internal static clojure.lang.Keyword StartColumnKey;

	internal static clojure.lang.Var ReduceVar;

	internal static clojure.lang.Var NthVar;

	internal static clojure.lang.Var MergeVar;

	/// <summary>
	/// The second argument of EffectsAttacher.invoke, set right after construction; each call
	/// copies it into the az instance's nn.
	/// </summary>
	internal object Source;

	/// <summary>
	/// The request's :effects value, which reduce walks. A nil or empty value returns the context
	/// unchanged, because reduce with an initial value over no items returns that value.
	/// </summary>
	internal object effects;

	/// <summary>
	/// Interns the keywords and resolves the vars once per class. Calls read each var through
	/// getRawRoot, so they see a redefined root value but not thread-local bindings of that var.
	/// </summary>
	static MetaReducer()
	{
		MetaReducer.StartLineKey = clojure.lang.Keyword.intern((string)null, "start-line");
		MetaReducer.SourceSpanKey = clojure.lang.Keyword.intern((string)null, "source-span");
		MetaReducer.EndColumnKey = clojure.lang.Keyword.intern((string)null, "end-column");
		MetaReducer.EffectContextKey = clojure.lang.Keyword.intern("effect", "context");
		MetaReducer.EffectPayloadKey = clojure.lang.Keyword.intern("effect", "payload");
		MetaReducer.ColumnKey = clojure.lang.Keyword.intern((string)null, "column");
		MetaReducer.EffectTypeKey = clojure.lang.Keyword.intern("effect", "type");
		MetaReducer.LineKey = clojure.lang.Keyword.intern((string)null, "line");
		MetaReducer.EndLineKey = clojure.lang.Keyword.intern((string)null, "end-line");
		MetaReducer.StartColumnKey = clojure.lang.Keyword.intern((string)null, "start-column");
		MetaReducer.ReduceVar = RT.@var("clojure.core", "reduce");
		MetaReducer.NthVar = RT.@var("clojure.core", "nth");
		MetaReducer.MergeVar = RT.@var("clojure.core", "merge");
	}

	public MetaReducer()
	{
	}

	/// <summary>
	/// withMeta attaches a fixed map of :line, :column and :source-span entries to the az instance.
	/// The value reduce returns is what update stores under :context.
	/// </summary>
	public override object invoke(object context)
	{
		return ((IFn)MetaReducer.ReduceVar.getRawRoot()).invoke(((IObj)new az()
		{
			nn = this.Source
		}).withMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] { MetaReducer.LineKey, (object)299, MetaReducer.ColumnKey, (object)22, MetaReducer.SourceSpanKey, (APersistentMap)RT.mapUniqueKeys(new object[] { MetaReducer.StartLineKey, (object)299, MetaReducer.StartColumnKey, (object)22, MetaReducer.EndLineKey, (object)301, MetaReducer.EndColumnKey, (object)55 }) })), context, this.effects);
	}

	/// <summary>
	/// Accepts only one argument, because clojure.core/update calls its function with the old value
	/// alone when no extra arguments are given.
	/// </summary>
	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}

/// <summary>
/// Given a request and a function f, returns the request with its :context passed through a
/// MetaReducer that captures f and the request's :effects.
/// </summary>
public class EffectsAttacher : AFunction
{
	internal static clojure.lang.Keyword StartLineKey;

	internal static clojure.lang.Keyword SourceSpanKey;

	internal static clojure.lang.Keyword EndColumnKey;

	internal static clojure.lang.Keyword EffectContextKey;

	internal static clojure.lang.Keyword EffectPayloadKey;

	internal static clojure.lang.Keyword ColumnKey;

	internal static clojure.lang.Keyword EffectTypeKey;

	internal static clojure.lang.Keyword LineKey;

	internal static clojure.lang.Keyword EffectsKey;

	internal static clojure.lang.Keyword EndLineKey;

	internal static clojure.lang.Keyword StartColumnKey;

	internal static clojure.lang.Keyword ContextKey;

	internal static clojure.lang.Var ReduceVar;

	internal static clojure.lang.Var SeqVar;

	internal static clojure.lang.Var UpdateVar;

	internal static clojure.lang.Var NthVar;

	internal static clojure.lang.Var SeqPredVar;

	internal static clojure.lang.Var MergeVar;

	static EffectsAttacher()
	{
		EffectsAttacher.StartLineKey = clojure.lang.Keyword.intern((string)null, "start-line");
		EffectsAttacher.SourceSpanKey = clojure.lang.Keyword.intern((string)null, "source-span");
		EffectsAttacher.EndColumnKey = clojure.lang.Keyword.intern((string)null, "end-column");
		EffectsAttacher.EffectContextKey = clojure.lang.Keyword.intern("effect", "context");
		EffectsAttacher.EffectPayloadKey = clojure.lang.Keyword.intern("effect", "payload");
		EffectsAttacher.ColumnKey = clojure.lang.Keyword.intern((string)null, "column");
		EffectsAttacher.EffectTypeKey = clojure.lang.Keyword.intern("effect", "type");
		EffectsAttacher.LineKey = clojure.lang.Keyword.intern((string)null, "line");
		EffectsAttacher.EffectsKey = clojure.lang.Keyword.intern((string)null, "effects");
		EffectsAttacher.EndLineKey = clojure.lang.Keyword.intern((string)null, "end-line");
		EffectsAttacher.StartColumnKey = clojure.lang.Keyword.intern((string)null, "start-column");
		EffectsAttacher.ContextKey = clojure.lang.Keyword.intern((string)null, "context");
		EffectsAttacher.ReduceVar = RT.@var("clojure.core", "reduce");
		EffectsAttacher.SeqVar = RT.@var("clojure.core", "seq");
		EffectsAttacher.UpdateVar = RT.@var("clojure.core", "update");
		EffectsAttacher.NthVar = RT.@var("clojure.core", "nth");
		EffectsAttacher.SeqPredVar = RT.@var("clojure.core", "seq?");
		EffectsAttacher.MergeVar = RT.@var("clojure.core", "merge");
	}

	public EffectsAttacher()
	{
	}

	public override object invoke(object request, object f)
	{
		object arg = request;
		// A request that is a seq, a list of alternating keys and values, is first made into a
		// hash map, so (:effects e) becomes {:effects e}; a map or nil is used as it is. The test
		// follows Clojure truthiness, where only nil and false count as false.
		object isSeq = ((IFn)EffectsAttacher.SeqPredVar.getRawRoot()).invoke(arg);
		object map = ((!(isSeq is bool ? (bool)isSeq : isSeq != null)) ? arg : PersistentHashMap.create((ISeq)((IFn)EffectsAttacher.SeqVar.getRawRoot()).invoke((ISeq)arg)));
		object req = map;
		// Read here, before update, so the reducer holds the effects even though it runs later,
		// when update passes it the old :context.
		object effects = RT.get(map, (object)EffectsAttacher.EffectsKey);
		IFn update = (IFn)EffectsAttacher.UpdateVar.getRawRoot();
		object target = req;
		clojure.lang.Keyword keyword = EffectsAttacher.ContextKey;
		MetaReducer reducer = new MetaReducer();
		reducer.Source = f;
		reducer.effects = effects;
		// A request without :context gives the reducer nil as its starting value. The value
		// returned is the converted map, never the original seq.
		return update.invoke(target, keyword, ((IObj)reducer).withMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] { EffectsAttacher.LineKey, (object)298, EffectsAttacher.ColumnKey, (object)12, EffectsAttacher.SourceSpanKey, (APersistentMap)RT.mapUniqueKeys(new object[] { EffectsAttacher.StartLineKey, (object)298, EffectsAttacher.StartColumnKey, (object)12, EffectsAttacher.EndLineKey, (object)302, EffectsAttacher.EndColumnKey, (object)38 }) })));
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

/// <summary>
/// Calls f on v directly, or maps f over v when v is sequential. With f = inc, 1 gives 2 and [1 2]
/// gives the lazy seq (2 3); a map or a set is not sequential, so f receives it whole.
/// </summary>
public class MapOrApply : AFunction
{
	internal static clojure.lang.Var SequentialPredVar;

	internal static clojure.lang.Var MapVar;

	static MapOrApply()
	{
		MapOrApply.SequentialPredVar = RT.@var("clojure.core", "sequential?");
		MapOrApply.MapVar = RT.@var("clojure.core", "map");
	}

	public MapOrApply()
	{
	}

	public override object invoke(object f, object v)
	{
		object flag = ((IFn)MapOrApply.SequentialPredVar.getRawRoot()).invoke(v);
		// nil is not sequential, so f is called with nil.
		if (!(flag is bool ? (bool)flag : flag != null))
		{
			return ((IFn)f).invoke(v);
		}
		return ((IFn)MapOrApply.MapVar.getRawRoot()).invoke(f, v);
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

/// <summary>
/// Resolves the request's :db/eid with functions taken from the options. A reference of the form
/// [:prop/id x] goes through :prop and then with-prop-owner together with :user/info; any other eid
/// goes through :entity.
/// </summary>
public class PropOwnerResolver : AFunction
{
	internal static clojure.lang.Keyword DbEidKey;

	internal static clojure.lang.Keyword PropIdKey;

	internal static clojure.lang.Keyword ElseKey;

	internal static clojure.lang.Keyword PropKey;

	internal static clojure.lang.Keyword EntityKey;

	internal static clojure.lang.Keyword UserInfoKey;

	internal static clojure.lang.Var SequentialPredVar;

	internal static clojure.lang.Var SeqVar;

	internal static clojure.lang.Var EqualsVar;

	internal static clojure.lang.Var SeqPredVar;

	internal static clojure.lang.Var WithPropOwnerVar;

	internal static clojure.lang.Var SecondVar;

	internal static clojure.lang.Var FirstVar;

	static PropOwnerResolver()
	{
		PropOwnerResolver.DbEidKey = clojure.lang.Keyword.intern("db", "eid");
		PropOwnerResolver.PropIdKey = clojure.lang.Keyword.intern("prop", "id");
		PropOwnerResolver.ElseKey = clojure.lang.Keyword.intern((string)null, "else");
		PropOwnerResolver.PropKey = clojure.lang.Keyword.intern((string)null, "prop");
		PropOwnerResolver.EntityKey = clojure.lang.Keyword.intern((string)null, "entity");
		PropOwnerResolver.UserInfoKey = clojure.lang.Keyword.intern("user", "info");
		PropOwnerResolver.SequentialPredVar = RT.@var("clojure.core", "sequential?");
		PropOwnerResolver.SeqVar = RT.@var("clojure.core", "seq");
		PropOwnerResolver.EqualsVar = RT.@var("clojure.core", "=");
		PropOwnerResolver.SeqPredVar = RT.@var("clojure.core", "seq?");
		PropOwnerResolver.WithPropOwnerVar = RT.@var("nornerio.prop.core", "with-prop-owner");
		PropOwnerResolver.SecondVar = RT.@var("clojure.core", "second");
		PropOwnerResolver.FirstVar = RT.@var("clojure.core", "first");
	}

	public PropOwnerResolver()
	{
	}

	public override object invoke(object options, object request)
	{
		// Both options and request may be key/value seqs; each is made into a hash map in the same
		// way before its keys are read.
		object optionsArg = options;
		object optionsIsSeq = ((IFn)PropOwnerResolver.SeqPredVar.getRawRoot()).invoke(optionsArg);
		object optionsMap = ((!(optionsIsSeq is bool ? (bool)optionsIsSeq : optionsIsSeq != null)) ? optionsArg : PersistentHashMap.create((ISeq)((IFn)PropOwnerResolver.SeqVar.getRawRoot()).invoke((ISeq)optionsArg)));
		object userInfo = RT.get(optionsMap, (object)PropOwnerResolver.UserInfoKey);
		object entity = RT.get(optionsMap, (object)PropOwnerResolver.EntityKey);
		object prop = RT.get(optionsMap, (object)PropOwnerResolver.PropKey);
		object requestArg = request;
		object requestIsSeq = ((IFn)PropOwnerResolver.SeqPredVar.getRawRoot()).invoke(requestArg);
		object requestMap = ((!(requestIsSeq is bool ? (bool)requestIsSeq : requestIsSeq != null)) ? requestArg : PersistentHashMap.create((ISeq)((IFn)PropOwnerResolver.SeqVar.getRawRoot()).invoke((ISeq)requestArg)));
		object req = requestMap;
		object eid = RT.get(requestMap, (object)PropOwnerResolver.DbEidKey);
		// With no :db/eid (nil or false), the request map itself is returned, not an entity.
		if (!(eid is bool ? (bool)eid : eid != null))
		{
			return req;
		}
		// isPropRef holds the result of = only when eid is sequential; otherwise it keeps the
		// false from sequential?, so first is never called on a non-collection.
		object isSequential = ((IFn)PropOwnerResolver.SequentialPredVar.getRawRoot()).invoke(eid);
		object isPropRef = ((isSequential is bool ? (bool)isSequential : isSequential != null) ? ((IFn)PropOwnerResolver.EqualsVar.getRawRoot()).invoke(PropOwnerResolver.PropIdKey, ((IFn)PropOwnerResolver.FirstVar.getRawRoot()).invoke(eid)) : isSequential);
		// With eid [:prop/id 42], prop is called with 42 and its result is passed with userInfo to
		// with-prop-owner. With eid 17 or [:other 5], entity is called with the whole eid.
		// Whichever function the branch needs must be callable.
		return ((isPropRef is bool ? (bool)isPropRef : isPropRef != null) ? ((IFn)PropOwnerResolver.WithPropOwnerVar.getRawRoot()).invoke(((IFn)prop).invoke(((IFn)PropOwnerResolver.SecondVar.getRawRoot()).invoke(eid)), userInfo) : ((IFn)entity).invoke(eid));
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

/// <summary>
/// A one-argument function that passes its captured context and its argument to resolve-resp.
/// </summary>
public class ResolveRespFn : AFunction
{
	internal static clojure.lang.Var ResolveRespVar;

	/// <summary>
	/// Set by ApplyRespFn when it creates this object.
	/// </summary>
	internal object context;

	static ResolveRespFn()
	{
		ResolveRespFn.ResolveRespVar = RT.@var("nornerio.prop.operations", "resolve-resp");
	}

	public ResolveRespFn()
	{
	}

	/// <summary>
	/// The context goes first in the call and the argument second.
	/// </summary>
	public override object invoke(object f)
	{
		return ((IFn)ResolveRespFn.ResolveRespVar.getRawRoot()).invoke(this.context, f);
	}

	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}

/// <summary>
/// Runs resolve-resp over a response through apply-f, using the context held in this object.
/// </summary>
public class ApplyRespFn : AFunction
{
	internal static clojure.lang.Var ResolveRespVar;

	internal static clojure.lang.Var ApplyFVar;

	internal object context;

	static ApplyRespFn()
	{
		ApplyRespFn.ResolveRespVar = RT.@var("nornerio.prop.operations", "resolve-resp");
		ApplyRespFn.ApplyFVar = RT.@var("nornerio.prop.operations", "apply-f");
	}

	public ApplyRespFn()
	{
	}

	/// <summary>
	/// Creates a new ResolveRespFn on every call, each holding the same context.
	/// </summary>
	public override object invoke(object resp)
	{
		return ((IFn)ApplyRespFn.ApplyFVar.getRawRoot()).invoke(new ResolveRespFn()
		{
			context = this.context
		}, resp);
	}

	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}

/// <summary>
/// Replaces the request's :response with the result of an ApplyRespFn. That function's context is
/// the request's :context merged with whatever f returns.
/// </summary>
public class OperationsApplyEffectsFn : AFunction
{
	internal static clojure.lang.Keyword ResponseKey;

	internal static clojure.lang.Keyword StartLineKey;

	internal static clojure.lang.Keyword SourceSpanKey;

	internal static clojure.lang.Keyword EndColumnKey;

	internal static clojure.lang.Keyword ColumnKey;

	internal static clojure.lang.Keyword LineKey;

	internal static clojure.lang.Keyword EndLineKey;

	internal static clojure.lang.Keyword StartColumnKey;

	internal static clojure.lang.Keyword ContextKey;

	internal static clojure.lang.Var ResolveRespVar;

	internal static clojure.lang.Var SeqVar;

	internal static clojure.lang.Var UpdateVar;

	internal static clojure.lang.Var ApplyFVar;

	internal static clojure.lang.Var SeqPredVar;

	internal static clojure.lang.Var MergeVar;

	static OperationsApplyEffectsFn()
	{
		OperationsApplyEffectsFn.ResponseKey = clojure.lang.Keyword.intern((string)null, "response");
		OperationsApplyEffectsFn.StartLineKey = clojure.lang.Keyword.intern((string)null, "start-line");
		OperationsApplyEffectsFn.SourceSpanKey = clojure.lang.Keyword.intern((string)null, "source-span");
		OperationsApplyEffectsFn.EndColumnKey = clojure.lang.Keyword.intern((string)null, "end-column");
		OperationsApplyEffectsFn.ColumnKey = clojure.lang.Keyword.intern((string)null, "column");
		OperationsApplyEffectsFn.LineKey = clojure.lang.Keyword.intern((string)null, "line");
		OperationsApplyEffectsFn.EndLineKey = clojure.lang.Keyword.intern((string)null, "end-line");
		OperationsApplyEffectsFn.StartColumnKey = clojure.lang.Keyword.intern((string)null, "start-column");
		OperationsApplyEffectsFn.ContextKey = clojure.lang.Keyword.intern((string)null, "context");
		OperationsApplyEffectsFn.ResolveRespVar = RT.@var("nornerio.prop.operations", "resolve-resp");
		OperationsApplyEffectsFn.SeqVar = RT.@var("clojure.core", "seq");
		OperationsApplyEffectsFn.UpdateVar = RT.@var("clojure.core", "update");
		OperationsApplyEffectsFn.ApplyFVar = RT.@var("nornerio.prop.operations", "apply-f");
		OperationsApplyEffectsFn.SeqPredVar = RT.@var("clojure.core", "seq?");
		OperationsApplyEffectsFn.MergeVar = RT.@var("clojure.core", "merge");
	}

	public OperationsApplyEffectsFn()
	{
	}

	public override object invoke(object request, object f)
	{
		object arg = request;
		object isSeq = ((IFn)OperationsApplyEffectsFn.SeqPredVar.getRawRoot()).invoke(arg);
		object map = ((!(isSeq is bool ? (bool)isSeq : isSeq != null)) ? arg : PersistentHashMap.create((ISeq)((IFn)OperationsApplyEffectsFn.SeqVar.getRawRoot()).invoke((ISeq)arg)));
		object req = map;
		// Read from the converted map, so key/value seq requests work as well.
		object context = RT.get(map, (object)OperationsApplyEffectsFn.ContextKey);
		// f is called once with no arguments, while the updater is built and before update runs.
		// On shared keys its map wins, so {:a 1 :b 2} merged with {:b 3} gives {:a 1 :b 3}. A nil
		// :context yields f's map, and if both are nil the context is nil.
		return ((IFn)OperationsApplyEffectsFn.UpdateVar.getRawRoot()).invoke(req, OperationsApplyEffectsFn.ResponseKey, ((IObj)new ApplyRespFn()
		{
			context = ((IFn)OperationsApplyEffectsFn.MergeVar.getRawRoot()).invoke(context, ((IFn)f).invoke())
		}).withMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] { OperationsApplyEffectsFn.LineKey, (object)322, OperationsApplyEffectsFn.ColumnKey, (object)28, OperationsApplyEffectsFn.SourceSpanKey, (APersistentMap)RT.mapUniqueKeys(new object[] { OperationsApplyEffectsFn.StartLineKey, (object)322, OperationsApplyEffectsFn.StartColumnKey, (object)28, OperationsApplyEffectsFn.EndLineKey, (object)322, OperationsApplyEffectsFn.EndColumnKey, (object)79 }) })));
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

/// <summary>
/// Pulls one data value with a fixed sub-pattern. PullMatcher passes it, together with the data
/// found under a key, to apply-f.
/// </summary>
public class PullWithValue : AFunction
{
	/// <summary>
	/// The PullRunner behind the enclosing PullMatcher, so nested patterns recurse through the same
	/// runner.
	/// </summary>
	internal object pull;

	/// <summary>
	/// The sub-pattern taken from one entry of a map pattern element.
	/// </summary>
	internal object Value;

	public PullWithValue()
	{
	}

	/// <summary>
	/// f is the data value, or one element of it, and becomes the data argument of pull.
	/// </summary>
	public override object invoke(object f)
	{
		return ((IFn)this.pull).invoke(f, this.Value);
	}

	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}

/// <summary>
/// The reducing function PullRunner uses. data is the structure being pulled from, and pull is the
/// runner used for nested patterns.
/// </summary>
public class PullMatcher : AFunction
{
	internal static clojure.lang.Keyword ElseKey;

	internal static clojure.lang.Var KeywordPredVar;

	internal static clojure.lang.Var StringPredVar;

	internal static clojure.lang.Var CollPredVar;

	internal static clojure.lang.Var ContainsVar;

	internal static clojure.lang.Var SelectKeysVar;

	internal static clojure.lang.Var MapPredVar;

	internal static clojure.lang.Var EqualsVar;

	internal static clojure.lang.Var ApplyFVar;

	internal static clojure.lang.Var CountVar;

	internal static clojure.lang.Var NthVar;

	internal static clojure.lang.Var MergeVar;

	internal static clojure.lang.Var FirstVar;

	internal object data;

	internal object pull;

	static PullMatcher()
	{
		PullMatcher.ElseKey = clojure.lang.Keyword.intern((string)null, "else");
		PullMatcher.KeywordPredVar = RT.@var("clojure.core", "keyword?");
		PullMatcher.StringPredVar = RT.@var("clojure.core", "string?");
		PullMatcher.CollPredVar = RT.@var("clojure.core", "coll?");
		PullMatcher.ContainsVar = RT.@var("clojure.core", "contains?");
		PullMatcher.SelectKeysVar = RT.@var("clojure.core", "select-keys");
		PullMatcher.MapPredVar = RT.@var("clojure.core", "map?");
		PullMatcher.EqualsVar = RT.@var("clojure.core", "=");
		PullMatcher.ApplyFVar = RT.@var("nornerio.prop.operations", "apply-f");
		PullMatcher.CountVar = RT.@var("clojure.core", "count");
		PullMatcher.NthVar = RT.@var("clojure.core", "nth");
		PullMatcher.MergeVar = RT.@var("clojure.core", "merge");
		PullMatcher.FirstVar = RT.@var("clojure.core", "first");
	}

	public PullMatcher()
	{
	}

	/// <summary>
	/// Adds one pattern element to acc: a key (keyword or string) takes that entry of data; a map
	/// {k pattern} takes each k that data holds, pulled with its pattern (element by element when
	/// the value is sequential). Any other element adds nothing.
	/// </summary>
	public override object invoke(object acc, object p)
	{
		object isKey = ((IFn)PullMatcher.KeywordPredVar.getRawRoot()).invoke(p);
		// The keyword test uses truthiness, while the string? and map? results are cast straight
		// to bool because those predicates return booleans.
		if ((isKey is bool ? (bool)isKey : isKey != null) || (bool)((IFn)PullMatcher.StringPredVar.getRawRoot()).invoke(p))
		{
			// select-keys with a one-key vector gives {} when data lacks the key, so acc is
			// unchanged; a key whose value is nil is kept. With data {:a 1 :b 2}, p = :a merges
			// {:a 1}.
			return ((IFn)PullMatcher.MergeVar.getRawRoot()).invoke(acc, ((IFn)PullMatcher.SelectKeysVar.getRawRoot()).invoke(this.data, RT.vector(p)));
		}
		if (!(bool)((IFn)PullMatcher.MapPredVar.getRawRoot()).invoke(p))
		{
			// Numbers, vectors, nil and any other non-map element return acc unchanged.
			return acc;
		}
		// Entries are visited in the map's seq order; each one is a key/value pair read with nth 0
		// and nth 1.
		for (ISeq s = RT.seq(p); s != null; s = s.next())
		{
			object k = ((IFn)PullMatcher.NthVar.getRawRoot()).invoke(s.first(), 0L);
			// Uses contains? rather than a truthiness test, so a key whose data value is nil or
			// false is still pulled. Keys that data lacks are skipped and add no entry.
			if ((bool)((IFn)PullMatcher.ContainsVar.getRawRoot()).invoke(this.data, k))
			{
				// The data value under k and the sub-pattern go to apply-f through a
				// PullWithValue, and the result is merged in under k. Because a later merge wins,
				// the pattern [:b {:b [:c]}] first stores the whole :b value and then replaces it
				// with the pulled result.
				acc = ((IFn)PullMatcher.MergeVar.getRawRoot()).invoke(acc, RT.mapUniqueKeys(k, ((IFn)PullMatcher.ApplyFVar.getRawRoot()).invoke(new PullWithValue()
				{
					pull = this.pull,
					Value = ((IFn)PullMatcher.NthVar.getRawRoot()).invoke(s.first(), 1L)
				}, RT.get(this.data, k))));
			}
		}
		return acc;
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

/// <summary>
/// Pulls data with a pattern by reducing a PullMatcher over the pattern's elements, starting from
/// an empty map.
/// </summary>
public class PullRunner : AFunction
{
	internal static clojure.lang.Keyword StartLineKey;

	internal static clojure.lang.Keyword SourceSpanKey;

	internal static clojure.lang.Keyword ElseKey;

	internal static clojure.lang.Keyword EndColumnKey;

	internal static clojure.lang.Keyword ColumnKey;

	internal static clojure.lang.Keyword LineKey;

	internal static clojure.lang.Keyword EndLineKey;

	internal static clojure.lang.Keyword StartColumnKey;

	internal static clojure.lang.Var KeywordPredVar;

	internal static clojure.lang.Var StringPredVar;

	internal static clojure.lang.Var CollPredVar;

	internal static clojure.lang.Var ContainsVar;

	internal static clojure.lang.Var SelectKeysVar;

	internal static clojure.lang.Var ReduceVar;

	internal static clojure.lang.Var MapPredVar;

	internal static clojure.lang.Var EqualsVar;

	internal static clojure.lang.Var ApplyFVar;

	internal static clojure.lang.Var CountVar;

	internal static clojure.lang.Var NthVar;

	internal static clojure.lang.Var MergeVar;

	internal static clojure.lang.Var FirstVar;

	static PullRunner()
	{
		PullRunner.StartLineKey = clojure.lang.Keyword.intern((string)null, "start-line");
		PullRunner.SourceSpanKey = clojure.lang.Keyword.intern((string)null, "source-span");
		PullRunner.ElseKey = clojure.lang.Keyword.intern((string)null, "else");
		PullRunner.EndColumnKey = clojure.lang.Keyword.intern((string)null, "end-column");
		PullRunner.ColumnKey = clojure.lang.Keyword.intern((string)null, "column");
		PullRunner.LineKey = clojure.lang.Keyword.intern((string)null, "line");
		PullRunner.EndLineKey = clojure.lang.Keyword.intern((string)null, "end-line");
		PullRunner.StartColumnKey = clojure.lang.Keyword.intern((string)null, "start-column");
		PullRunner.KeywordPredVar = RT.@var("clojure.core", "keyword?");
		PullRunner.StringPredVar = RT.@var("clojure.core", "string?");
		PullRunner.CollPredVar = RT.@var("clojure.core", "coll?");
		PullRunner.ContainsVar = RT.@var("clojure.core", "contains?");
		PullRunner.SelectKeysVar = RT.@var("clojure.core", "select-keys");
		PullRunner.ReduceVar = RT.@var("clojure.core", "reduce");
		PullRunner.MapPredVar = RT.@var("clojure.core", "map?");
		PullRunner.EqualsVar = RT.@var("clojure.core", "=");
		PullRunner.ApplyFVar = RT.@var("nornerio.prop.operations", "apply-f");
		PullRunner.CountVar = RT.@var("clojure.core", "count");
		PullRunner.NthVar = RT.@var("clojure.core", "nth");
		PullRunner.MergeVar = RT.@var("clojure.core", "merge");
		PullRunner.FirstVar = RT.@var("clojure.core", "first");
	}

	public PullRunner()
	{
	}

	public override object invoke(object data, object pattern)
	{
		// Setting pull to this makes nested map patterns recurse through this same runner, by way
		// of PullWithValue.
		PullMatcher matcher = new PullMatcher()
		{
			data = data,
			pull = this
		};
		// An empty or nil pattern gives {}. Elements apply from left to right, so when a key
		// appears twice the later element wins. With data {:a 1 :b 2 :c 3}, the pattern [:a :c]
		// gives {:a 1 :c 3}.
		return ((IFn)PullRunner.ReduceVar.getRawRoot()).invoke(((IObj)matcher).withMeta((IPersistentMap)(APersistentMap)RT.mapUniqueKeys(new object[] { PullRunner.LineKey, (object)327, PullRunner.ColumnKey, (object)12, PullRunner.SourceSpanKey, (APersistentMap)RT.mapUniqueKeys(new object[] { PullRunner.StartLineKey, (object)327, PullRunner.StartColumnKey, (object)12, PullRunner.EndLineKey, (object)339, PullRunner.EndColumnKey, (object)24 }) })), PersistentArrayMap.EMPTY, pattern);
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

/// <summary>
/// Calls the pull var with its argument as the data and the captured pattern.
/// </summary>
public class PullWithPattern : AFunction
{
	internal static clojure.lang.Var PullVar;

	internal object pattern;

	static PullWithPattern()
	{
		PullWithPattern.PullVar = RT.@var("nornerio.prop.operations", "pull");
	}

	public PullWithPattern()
	{
	}

	/// <summary>
	/// Goes through the pull var, not through a PullRunner instance, so it uses whatever pull's
	/// root value is at call time.
	/// </summary>
	public override object invoke(object f)
	{
		return ((IFn)PullWithPattern.PullVar.getRawRoot()).invoke(f, this.pattern);
	}

	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}

/// <summary>
/// The :response updater: passes a PullWithPattern over the same pattern, and the response, to
/// apply-f.
/// </summary>
public class ApplyPullFn : AFunction
{
	internal static clojure.lang.Var ApplyFVar;

	internal static clojure.lang.Var PullVar;

	internal object pattern;

	static ApplyPullFn()
	{
		ApplyPullFn.ApplyFVar = RT.@var("nornerio.prop.operations", "apply-f");
		ApplyPullFn.PullVar = RT.@var("nornerio.prop.operations", "pull");
	}

	public ApplyPullFn()
	{
	}

	public override object invoke(object resp)
	{
		return ((IFn)ApplyPullFn.ApplyFVar.getRawRoot()).invoke(new PullWithPattern()
		{
			pattern = this.pattern
		}, resp);
	}

	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}

public class PullParamsNormalizer : AFunction
{
	internal static clojure.lang.Keyword ResponseKey;

	internal static clojure.lang.Keyword StartLineKey;

	internal static clojure.lang.Keyword SourceSpanKey;

	internal static clojure.lang.Keyword PullOpKey;

	internal static clojure.lang.Keyword EndColumnKey;

	internal static clojure.lang.Keyword ParamsKey;

	internal static clojure.lang.Keyword ColumnKey;

	internal static clojure.lang.Keyword LineKey;

	internal static clojure.lang.Keyword EndLineKey;

	internal static clojure.lang.Keyword StartColumnKey;

	internal static clojure.lang.Var VectorPredVar;

	internal static clojure.lang.Var UpdateVar;

	internal static clojure.lang.Var ApplyFVar;

	internal static clojure.lang.Var GetInVar;

	internal static clojure.lang.Var PullVar;

	static PullParamsNormalizer()
	{
		PullParamsNormalizer.ResponseKey = clojure.lang.Keyword.intern((string)null, "response");
		PullParamsNormalizer.StartLineKey = clojure.lang.Keyword.intern((string)null, "start-line");
		PullParamsNormalizer.SourceSpanKey = clojure.lang.Keyword.intern((string)null, "source-span");
		PullParamsNormalizer.PullOpKey = clojure.lang.Keyword.intern("op", "pull");
		PullParamsNormalizer.EndColumnKey = clojure.lang.Keyword.intern((string)null, "end-column");
		PullParamsNormalizer.ParamsKey = clojure.lang.Keyword.intern((string)null, "params");
		PullParamsNormalizer.ColumnKey = clojure.lang.Keyword.intern((string)null, "column");
		PullParamsNormalizer.LineKey = clojure.lang.Keyword.intern((string)null, "line");
		PullParamsNormalizer.EndLineKey = clojure.lang.Keyword.intern((string)null, "end-line");
		PullParamsNormalizer.StartColumnKey = clojure.lang.Keyword.intern((string)null, "start-column");
		PullParamsNormalizer.VectorPredVar = RT.@var("clojure.core", "vector?");
		PullParamsNormalizer.UpdateVar = RT.@var("clojure.core", "update");
		PullParamsNormalizer.ApplyFVar = RT.@var("nornerio.prop.operations", "apply-f");
		PullParamsNormalizer.GetInVar = RT.@var("clojure.core", "get-in");
		PullParamsNormalizer.PullVar = RT.@var("nornerio.prop.operations", "pull");
	}

	public PullParamsNormalizer()
	{
	}

	/// <summary>
	/// With a vector under [:params :op/pull], pulls the response (each of its elements when it is
	/// sequential) with that pattern; any other request is returned as it is.
	/// </summary>
	public override object invoke(object req)
	{
		// get-in gives nil when :params or :op/pull is missing. nil, lists, maps and keywords all
		// fail vector?, so the request comes back unchanged.
		object pattern = ((IFn)PullParamsNormalizer.GetInVar.getRawRoot()).invoke(req, RT.vector(PullParamsNormalizer.ParamsKey, PullParamsNormalizer.PullOpKey));
		if (!(bool)((IFn)PullParamsNormalizer.VectorPredVar.getRawRoot()).invoke(pattern))
		{
			return req;
		}
		// update stores apply-f's result under :response; a request with no :response gives
		// ApplyPullFn nil.
		return ((IFn)PullParamsNormalizer.UpdateVar.getRawRoot()).invoke(req, PullParamsNormalizer.ResponseKey, new ApplyPullFn()
		{
			pattern = pattern
		});
	}

	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}

/// <summary>
/// Turns any seq, such as a list, lazy seq or cons, into a vector and returns anything else as it
/// is. Vectors, maps and nil are not seqs, so '(1 2) gives [1 2] while {:a 1} is unchanged.
/// </summary>
public class SeqToVector : AFunction
{
	internal static clojure.lang.Var SeqPredVar;

	internal static clojure.lang.Var VecVar;

	static SeqToVector()
	{
		SeqToVector.SeqPredVar = RT.@var("clojure.core", "seq?");
		SeqToVector.VecVar = RT.@var("clojure.core", "vec");
	}

	public SeqToVector()
	{
	}

	public override object invoke(object f)
	{
		object flag = ((IFn)SeqToVector.SeqPredVar.getRawRoot()).invoke(f);
		if (!(flag is bool ? (bool)flag : flag != null))
		{
			return f;
		}
		return ((IFn)SeqToVector.VecVar.getRawRoot()).invoke(f);
	}

	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}

/// <summary>
/// Returns the request's :response with every nested seq turned into a vector.
/// </summary>
public class VectorizeWalker : AFunction
{
	internal static clojure.lang.Keyword ResponseKey;

	internal static clojure.lang.Var SeqPredVar;

	internal static clojure.lang.Var PostwalkVar;

	internal static clojure.lang.Var VecVar;

	static VectorizeWalker()
	{
		VectorizeWalker.ResponseKey = clojure.lang.Keyword.intern((string)null, "response");
		VectorizeWalker.SeqPredVar = RT.@var("clojure.core", "seq?");
		VectorizeWalker.PostwalkVar = RT.@var("clojure.walk", "postwalk");
		VectorizeWalker.VecVar = RT.@var("clojure.core", "vec");
	}

	public VectorizeWalker()
	{
	}

	public override object invoke(object req)
	{
		// postwalk works bottom-up, so inner seqs are converted before the seq that holds them,
		// and ((1 2) (3)) becomes [[1 2] [3]]. Invoking ResponseKey reads :response from req. The
		// result is the walked response alone, not a request map, and a request without :response
		// gives nil.
		return ((IFn)VectorizeWalker.PostwalkVar.getRawRoot()).invoke(new SeqToVector(), ((IFn)VectorizeWalker.ResponseKey).invoke(req));
	}

	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}

public class OptionalApply : AFunction
{
	public OptionalApply()
	{
	}

	/// <summary>
	/// Calls f with req only when f is truthy, for its side effects. It returns req itself whatever
	/// f returns, and a nil f calls nothing.
	/// </summary>
	public override object invoke(object req, object f)
	{
		object fn = f;
		object result = null;
		if (fn is bool ? (bool)fn : fn != null)
		{
			result = ((IFn)f).invoke(req);
		}
		return req;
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

/// <summary>
/// Produces a processed request by threading req through the namespace's with-* steps, using
/// functions taken from the options.
/// </summary>
public class RequestPipeline : AFunction
{
	internal static clojure.lang.Keyword ContextFnKey;

	internal static clojure.lang.Keyword EffectFnKey;

	internal static clojure.lang.Keyword OpMapKey;

	internal static clojure.lang.Keyword LogHandlerKey;

	internal static clojure.lang.Var WithPullVar;

	internal static clojure.lang.Var WithOutputVar;

	internal static clojure.lang.Var WithResponseVar;

	internal static clojure.lang.Var WithOpMapVar;

	internal static clojure.lang.Var SeqVar;

	internal static clojure.lang.Var SeqPredVar;

	internal static clojure.lang.Var WithOperationVar;

	internal static clojure.lang.Var WithApplyEffectsVar;

	internal static clojure.lang.Var WithExtractEntityVar;

	static RequestPipeline()
	{
		RequestPipeline.ContextFnKey = clojure.lang.Keyword.intern((string)null, "context-fn");
		RequestPipeline.EffectFnKey = clojure.lang.Keyword.intern((string)null, "effect-fn");
		RequestPipeline.OpMapKey = clojure.lang.Keyword.intern((string)null, "op-map");
		RequestPipeline.LogHandlerKey = clojure.lang.Keyword.intern((string)null, "log-handler");
		RequestPipeline.WithPullVar = RT.@var("nornerio.prop.operations", "with-pull");
		RequestPipeline.WithOutputVar = RT.@var("nornerio.prop.operations", "with-output");
		RequestPipeline.WithResponseVar = RT.@var("nornerio.prop.operations", "with-response");
		RequestPipeline.WithOpMapVar = RT.@var("nornerio.prop.operations", "with-op-map");
		RequestPipeline.SeqVar = RT.@var("clojure.core", "seq");
		RequestPipeline.SeqPredVar = RT.@var("clojure.core", "seq?");
		RequestPipeline.WithOperationVar = RT.@var("nornerio.prop.operations", "with-operation");
		RequestPipeline.WithApplyEffectsVar = RT.@var("nornerio.prop.operations", "with-apply-effects");
		RequestPipeline.WithExtractEntityVar = RT.@var("nornerio.prop.operations", "with-extract-entity");
	}

	public RequestPipeline()
	{
	}

	public override object invoke(object options, object req)
	{
		object arg = options;
		object isSeq = ((IFn)RequestPipeline.SeqPredVar.getRawRoot()).invoke(arg);
		// Options may be a key/value seq; any option that is missing comes through as nil.
		object map = ((!(isSeq is bool ? (bool)isSeq : isSeq != null)) ? arg : PersistentHashMap.create((ISeq)((IFn)RequestPipeline.SeqVar.getRawRoot()).invoke((ISeq)arg)));
		object opMap = RT.get(map, (object)RequestPipeline.OpMapKey);
		object effectFn = RT.get(map, (object)RequestPipeline.EffectFnKey);
		object contextFn = RT.get(map, (object)RequestPipeline.ContextFnKey);
		object logHandler = RT.get(map, (object)RequestPipeline.LogHandlerKey);
		// Steps run from the innermost call outward: with-op-map with opMap, with-operation,
		// with-apply-effects with effectFn, with-extract-entity with contextFn, with-output with
		// logHandler, with-pull, then with-response. Each step receives the previous step's
		// result, so reordering the nesting changes which keys each step sees.
		return ((IFn)RequestPipeline.WithResponseVar.getRawRoot()).invoke(((IFn)RequestPipeline.WithPullVar.getRawRoot()).invoke(((IFn)RequestPipeline.WithOutputVar.getRawRoot()).invoke(((IFn)RequestPipeline.WithExtractEntityVar.getRawRoot()).invoke(((IFn)RequestPipeline.WithApplyEffectsVar.getRawRoot()).invoke(((IFn)RequestPipeline.WithOperationVar.getRawRoot()).invoke(((IFn)RequestPipeline.WithOpMapVar.getRawRoot()).invoke(req, opMap)), effectFn), contextFn), logHandler)));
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

/// <summary>
/// Sets :context to the result of calling f with no arguments, replacing any earlier :context. f
/// runs on every call.
/// </summary>
public class AssocContext : AFunction
{
	internal static clojure.lang.Keyword ContextKey;

	internal static clojure.lang.Var AssocVar;

	static AssocContext()
	{
		AssocContext.ContextKey = clojure.lang.Keyword.intern((string)null, "context");
		AssocContext.AssocVar = RT.@var("clojure.core", "assoc");
	}

	public AssocContext()
	{
	}

	public override object invoke(object req, object f)
	{
		return ((IFn)AssocContext.AssocVar.getRawRoot()).invoke(req, AssocContext.ContextKey, ((IFn)f).invoke());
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

/// <summary>
/// The per-op function BatchOpsHandler maps over :batch/ops: it builds one request for the op and
/// passes it to Inner.
/// </summary>
public class ParamsContextUpdater : AFunction
{
	internal static clojure.lang.Keyword ParamsKey;

	internal static clojure.lang.Var UpdateVar;

	internal static clojure.lang.Var WithContextVar;

	internal static clojure.lang.Var MergeVar;

	/// <summary>
	/// common-handler with the handler's opts already applied.
	/// </summary>
	internal object Inner;

	/// <summary>
	/// The whole batch request, which every op shares.
	/// </summary>
	internal object req;

	/// <summary>
	/// Passed to with-context together with req for each op.
	/// </summary>
	internal object Context;

	static ParamsContextUpdater()
	{
		ParamsContextUpdater.ParamsKey = clojure.lang.Keyword.intern((string)null, "params");
		ParamsContextUpdater.UpdateVar = RT.@var("clojure.core", "update");
		ParamsContextUpdater.WithContextVar = RT.@var("nornerio.prop.operations", "with-context");
		ParamsContextUpdater.MergeVar = RT.@var("clojure.core", "merge");
	}

	public ParamsContextUpdater()
	{
	}

	public override object invoke(object f)
	{
		// with-context is applied to the batch request first, then the op f is merged over :params
		// so its keys win. Params {:op/name :op/batch :y 0} with op {:op/name :get :y 1} become
		// {:op/name :get :y 1}, plus :batch/ops. An op without :op/name keeps :op/batch, and
		// with-context runs again for each op.
		return ((IFn)this.Inner).invoke(((IFn)ParamsContextUpdater.UpdateVar.getRawRoot()).invoke(((IFn)ParamsContextUpdater.WithContextVar.getRawRoot()).invoke(this.req, this.Context), ParamsContextUpdater.ParamsKey, ParamsContextUpdater.MergeVar.getRawRoot(), f));
	}

	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}

public class BatchOpsHandler : AFunction
{
	internal static clojure.lang.Keyword ParamsKey;

	internal static clojure.lang.Keyword BatchOpsKey;

	internal static clojure.lang.Keyword OpBatchKey;

	internal static clojure.lang.Keyword OpNameKey;

	internal static clojure.lang.Var SeqVar;

	internal static clojure.lang.Var UpdateVar;

	internal static clojure.lang.Var PartialVar;

	internal static clojure.lang.Var MapvVar;

	internal static clojure.lang.Var CommonHandlerVar;

	internal static clojure.lang.Var SeqPredVar;

	internal static clojure.lang.Var GetInVar;

	internal static clojure.lang.Var WithContextVar;

	internal static clojure.lang.Var MergeVar;

	/// <summary>
	/// Given to with-context as its second argument, on both the single and the batch path.
	/// </summary>
	internal object Handler;

	/// <summary>
	/// Applied as the first argument of common-handler on every request.
	/// </summary>
	internal object opts;

	static BatchOpsHandler()
	{
		BatchOpsHandler.ParamsKey = clojure.lang.Keyword.intern((string)null, "params");
		BatchOpsHandler.BatchOpsKey = clojure.lang.Keyword.intern("batch", "ops");
		BatchOpsHandler.OpBatchKey = clojure.lang.Keyword.intern("op", "batch");
		BatchOpsHandler.OpNameKey = clojure.lang.Keyword.intern("op", "name");
		BatchOpsHandler.SeqVar = RT.@var("clojure.core", "seq");
		BatchOpsHandler.UpdateVar = RT.@var("clojure.core", "update");
		BatchOpsHandler.PartialVar = RT.@var("clojure.core", "partial");
		BatchOpsHandler.MapvVar = RT.@var("clojure.core", "mapv");
		BatchOpsHandler.CommonHandlerVar = RT.@var("nornerio.prop.operations", "common-handler");
		BatchOpsHandler.SeqPredVar = RT.@var("clojure.core", "seq?");
		BatchOpsHandler.GetInVar = RT.@var("clojure.core", "get-in");
		BatchOpsHandler.WithContextVar = RT.@var("nornerio.prop.operations", "with-context");
		BatchOpsHandler.MergeVar = RT.@var("clojure.core", "merge");
	}

	public BatchOpsHandler()
	{
	}

	/// <summary>
	/// The request handler mk-handler makes: a request whose [:params :op/name] is :op/batch runs
	/// each of its :batch/ops (merged over its params) through common-handler with a context made
	/// for it, in order, and gives the vector of their responses; any other request runs once.
	/// Handler holds the options' context fn.
	/// </summary>
	public override object invoke(object req)
	{
		// The partial is rebuilt on each request from common-handler's current root value.
		IFn handler = (IFn)((IFn)BatchOpsHandler.PartialVar.getRawRoot()).invoke(BatchOpsHandler.CommonHandlerVar.getRawRoot(), this.opts);
		// Util.equiv compares with Clojure equality. A missing :params or :op/name gives nil and
		// takes the single-run path.
		if (!Util.equiv(BatchOpsHandler.OpBatchKey, ((IFn)BatchOpsHandler.GetInVar.getRawRoot()).invoke(req, RT.vector(BatchOpsHandler.ParamsKey, BatchOpsHandler.OpNameKey))))
		{
			return handler.invoke(((IFn)BatchOpsHandler.WithContextVar.getRawRoot()).invoke(req, this.Handler));
		}
		// mapv is eager, so every op runs, in :batch/ops order, before the vector is returned.
		// With no :batch/ops the result is [] and the handler never runs.
		return ((IFn)BatchOpsHandler.MapvVar.getRawRoot()).invoke(new ParamsContextUpdater()
		{
			Inner = handler,
			req = req,
			Context = this.Handler
		}, ((IFn)BatchOpsHandler.GetInVar.getRawRoot()).invoke(req, RT.vector(BatchOpsHandler.ParamsKey, BatchOpsHandler.BatchOpsKey)));
	}

	public override bool HasArity(int arity)
	{
		if (arity != 1)
		{
			return false;
		}
		return true;
	}
}
