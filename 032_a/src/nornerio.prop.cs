using System;
using clojure.lang;

/// <summary>
/// The effect-map entry of :effect/users: the payload's user maps become db transactions
/// (nornerio.prop.effect.impl/effect) that are applied to the context's db; gives the new db value
/// with its model context, for the next effect to see.
/// </summary>
public class UsersEffectFn : AFunction
{
    internal static Keyword EffectContextKey = Keyword.intern("effect", "context");
    internal static Keyword EffectPayloadKey = Keyword.intern("effect", "payload");

    public override object invoke(object effect)
    {
        object context = RT.get(effect, EffectContextKey);
        object txs = RT.get(RT.var("nornerio.prop.effect.impl", "effect").invoke(context, RT.get(effect, EffectPayloadKey)), PropDbSystemFn.DbKey);
        object dbVal = ((Atom)RT.get(context, PropDbSystemFn.DbKey)).swap(RT.var("nornerio.prop.db", "transact"), txs);
        return RT.var("nornerio.prop", "merge-back").invoke(RT.mapUniqueKeys(PropDbContextFn.DbValKey, dbVal), RT.var("nornerio.prop.model", "context").getRawRoot());
    }

    public override bool HasArity(int arity) => arity == 1;
}

namespace a
{
    public static class prop_expr_3
    {
        public static void eval() => RT.var("nornerio.prop", "merge-back").bindRoot(new MergeWithResult());
    }

    public static class prop_expr_4
    {
        public static void eval() => RT.var("nornerio.prop", "context").bindRoot(new ContextMerger());
    }

    /// <summary>(def effect-map {:effect/users ...}): effect type -> the fn that applies it.</summary>
    public static class prop_expr_5
    {
        public static void eval() => RT.var("nornerio.prop", "effect-map").bindRoot(RT.mapUniqueKeys(GeneratePropFn.UsersEffect, new UsersEffectFn()));
    }

    public static class prop_expr_6
    {
        public static void eval() => RT.var("nornerio.prop", "effect").bindRoot(new EffectValidator());
    }

    /// <summary>
    /// (def op-map {:prop/generate {:spec (s/keys :req [:user/name :seed/id]) :operation core/generate-prop}
    /// :prop/use {:spec (s/keys :req [:prop/id :user/name]) :operation core/use-prop}}), each spec
    /// being its keys predicate.
    /// </summary>
    public static class prop_expr_7
    {
        public static void eval() => RT.var("nornerio.prop", "op-map").bindRoot(RT.mapUniqueKeys(
            Keyword.intern("prop", "generate"), RT.mapUniqueKeys(WithOperationFn.SpecKey, new SeedIdOrNameResolver(), WithOperationFn.OperationKey, RT.var("nornerio.prop.core", "generate-prop").getRawRoot()),
            Keyword.intern("prop", "use"), RT.mapUniqueKeys(WithOperationFn.SpecKey, new PropIdOrNameResolver(), WithOperationFn.OperationKey, RT.var("nornerio.prop.core", "use-prop").getRawRoot())));
    }

    public static class prop_expr_8
    {
        public static void eval() => RT.var("nornerio.prop", "req-handler").bindRoot(new EffectHandlerMerger());
    }

    public static class prop_expr_9
    {
        public static void eval() => RT.var("nornerio.prop", "system").bindRoot(new ServerStateSelector());
    }

    public static class prop_expr_10
    {
        public static void eval() => RT.var("nornerio.prop", "set-sys!").bindRoot(new SourceLocationKeys());
    }

    /// <summary>(defn send ([params] (send sys params)) ([sys params] ...)): runs a prop request.</summary>
    public static class prop_expr_11
    {
        public static void eval() => RT.var("nornerio.prop", "send").bindRoot(new ParamsRequestHandler());
    }

    /// <summary>(set-sys! (system {})): a system of its own db until another is set.</summary>
    public static class prop_expr_12
    {
        public static void eval() => RT.var("nornerio.prop", "set-sys!").invoke(RT.var("nornerio.prop", "system").invoke(PersistentArrayMap.EMPTY));
    }
}
