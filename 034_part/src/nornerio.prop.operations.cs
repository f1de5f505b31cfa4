using System;
using clojure.lang;

/// <summary>
/// nornerio.prop.operations: the prop request pipeline. A request {:params {:op/name ...}} gets a
/// context, its op from the op map, runs the op (which gives :effects and a :response), folds the
/// effects over the context, resolves the entities the response names, logs, pulls and answers.
/// </summary>
public static class PropOperationsBootstrap
{
    public static void Initialize()
    {
        a.prop.operations_expr_0.eval();
        a.prop.operations_expr_1.eval();
        a.prop.operations_expr_2.eval();
        a.prop.operations_expr_3.eval();
        a.prop.operations_expr_4.eval();
        a.prop.operations_expr_5.eval();
        a.prop.operations_expr_6.eval();
        a.prop.operations_expr_7.eval();
        a.prop.operations_expr_8.eval();
        a.prop.operations_expr_9.eval();
        a.prop.operations_expr_10.eval();
        a.prop.operations_expr_11.eval();
        a.prop.operations_expr_12.eval();
        a.prop.operations_expr_13.eval();
    }
}

/// <summary>
/// The step of the effects fold: (fn [ctx [type payload]] (merge ctx (effect-fn {:effect/type type
/// :effect/payload payload :effect/context ctx}))), nn being the effect fn.
/// </summary>
public class az : AFunction
{
    internal object nn;

    public override object invoke(object context, object effect)
    {
        IFn nth = (IFn)MetaReducer.NthVar.getRawRoot();
        return ((IFn)MetaReducer.MergeVar.getRawRoot()).invoke(context, ((IFn)this.nn).invoke(RT.mapUniqueKeys(MetaReducer.EffectTypeKey, nth.invoke(effect, 0L, null),
            MetaReducer.EffectPayloadKey, nth.invoke(effect, 1L, null), MetaReducer.EffectContextKey, context)));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (defn with-op-map [req op-map] (assoc req :op (op-map (get-in req [:params :op/name]))))
/// </summary>
public class WithOpMapFn : AFunction
{
    internal static Keyword OpKey = Keyword.intern(null, "op");

    public override object invoke(object req, object opMap)
    {
        return RT.assoc(req, OpKey, RT.get(opMap, RT.var("clojure.core", "get-in").invoke(req, RT.vector(PullParamsNormalizer.ParamsKey, BatchOpsHandler.OpNameKey))));
    }

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// (defn with-operation [{:keys [op params context] :as req}]): runs the op's :operation on the
/// context and params when the params meet the op's :spec, and merges what it gives (:effects,
/// :response) into req; an unknown op or params off the spec are refused with "bad params".
/// </summary>
public class WithOperationFn : AFunction
{
    internal static Keyword SpecKey = Keyword.intern(null, "spec");
    internal static Keyword OperationKey = Keyword.intern(null, "operation");

    public override object invoke(object req)
    {
        object op = RT.get(req, WithOpMapFn.OpKey), @params = RT.get(req, PullParamsNormalizer.ParamsKey);
        if (op == null || !RT.booleanCast(RT.var("clojure.spec.alpha", "valid?").invoke(RT.get(op, SpecKey), @params)))
            throw (Exception)RT.var("clojure.core", "ex-info").invoke("bad params", RT.mapUniqueKeys(PullParamsNormalizer.ParamsKey, @params));
        return RT.var("clojure.core", "merge").invoke(req, ((IFn)RT.get(op, OperationKey)).invoke(RT.get(req, AssocContext.ContextKey), @params));
    }

    public override bool HasArity(int arity) => arity == 1;
}

/// <summary>
/// (defn mk-handler [{:keys [context-fn] :as opts}]): the request handler over common-handler.
/// </summary>
public class MkHandlerFn : AFunction
{
    public override object invoke(object opts)
    {
        return new BatchOpsHandler { Handler = RT.get(opts, RequestPipeline.ContextFnKey), opts = opts };
    }

    public override bool HasArity(int arity) => arity == 1;
}

namespace a.prop
{
    public static class operations_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "nornerio.prop.operations"));
            ((IFn)new GdNamespaceLoader { Requires = new object[] { RT.vector(Symbol.intern(null, "clojure.walk")),
                RT.vector(Symbol.intern(null, "clojure.spec.alpha"), Keyword.intern(null, "as"), Symbol.intern(null, "s")), RT.vector(Symbol.intern(null, "nornerio.prop.core")) } }).invoke();
            LockingTransaction.runInTransaction(new GdLoadedLibsUpdater { Lib = Symbol.intern(null, "nornerio.prop.operations") });
        }
    }

    public static class operations_expr_1
    {
        public static void eval() => RT.var("nornerio.prop.operations", "apply-f").bindRoot(new MapOrApply());
    }

    public static class operations_expr_2
    {
        public static void eval() => RT.var("nornerio.prop.operations", "resolve-resp").bindRoot(new PropOwnerResolver());
    }

    public static class operations_expr_3
    {
        public static void eval() => RT.var("nornerio.prop.operations", "pull").bindRoot(new PullRunner());
    }

    public static class operations_expr_4
    {
        public static void eval() => RT.var("nornerio.prop.operations", "with-pull").bindRoot(new PullParamsNormalizer());
    }

    public static class operations_expr_5
    {
        public static void eval() => RT.var("nornerio.prop.operations", "with-output").bindRoot(new OptionalApply());
    }

    public static class operations_expr_6
    {
        public static void eval() => RT.var("nornerio.prop.operations", "with-response").bindRoot(new VectorizeWalker());
    }

    public static class operations_expr_7
    {
        public static void eval() => RT.var("nornerio.prop.operations", "with-op-map").bindRoot(new WithOpMapFn());
    }

    public static class operations_expr_8
    {
        public static void eval() => RT.var("nornerio.prop.operations", "with-operation").bindRoot(new WithOperationFn());
    }

    public static class operations_expr_9
    {
        public static void eval() => RT.var("nornerio.prop.operations", "with-apply-effects").bindRoot(new EffectsAttacher());
    }

    /// <summary>(defn with-extract-entity [req context-fn]): the response's entities read from the context after the effects.</summary>
    public static class operations_expr_10
    {
        public static void eval() => RT.var("nornerio.prop.operations", "with-extract-entity").bindRoot(new OperationsApplyEffectsFn());
    }

    public static class operations_expr_11
    {
        public static void eval() => RT.var("nornerio.prop.operations", "with-context").bindRoot(new AssocContext());
    }

    public static class operations_expr_12
    {
        public static void eval() => RT.var("nornerio.prop.operations", "common-handler").bindRoot(new RequestPipeline());
    }

    public static class operations_expr_13
    {
        public static void eval() => RT.var("nornerio.prop.operations", "mk-handler").bindRoot(new MkHandlerFn());
    }
}
