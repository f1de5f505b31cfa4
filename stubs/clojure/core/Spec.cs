// Replacement for clojure.spec.alpha: a registry of specs named by keywords, valid? and explain-str for predicate specs.
using System;
using System.Collections.Concurrent;
using clojure.lang;

namespace clojure.core
{
    public static class Spec
    {
        static readonly ConcurrentDictionary<Keyword, (object form, object spec)> registry = new ConcurrentDictionary<Keyword, (object, object)>();

        // A keyword names a registered spec (possibly another keyword); anything else is a predicate.
        static object Resolve(object spec)
        {
            while (spec is Keyword k)
            {
                if (!registry.TryGetValue(k, out var entry)) throw new InvalidOperationException("Unable to resolve spec: " + k);
                spec = entry.spec;
            }
            return spec ?? throw new ArgumentException("nil is not a spec");
        }

        /// <summary>
        /// The resolved spec is called as a one-argument predicate, so unlike clojure.spec.alpha
        /// there are no spec objects such as and, keys or regex ops, and nothing is conformed.
        /// </summary>
        static bool Valid(object spec, object x) => RT.booleanCast(((IFn)Resolve(spec)).invoke(x));

        static string Describe(object spec)
        {
            while (spec is Keyword k && registry.TryGetValue(k, out var entry))
            {
                if (entry.form != null && !(entry.form is Keyword)) return RT.printString(entry.form);
                spec = entry.spec;
            }
            return spec is Var || spec is Keyword ? spec.ToString() : spec.GetType().Name;
        }

        static string ExplainStr(object spec, object x) =>
            Valid(spec, x) ? "Success!\n" : RT.printString(x) + " - failed: " + Describe(spec) + (spec is Keyword ? " spec: " + spec : "") + "\n";

        public static void Bind()
        {
            RT.var("clojure.spec.alpha", "def-impl", new Fn
            {
                F3 = (k, form, spec) =>
                {
                    if (spec == null) registry.TryRemove((Keyword)k, out _);
                    else registry[(Keyword)k] = (form, spec);
                    return k;
                },
            });
            RT.var("clojure.spec.alpha", "valid?", new Fn { F2 = (spec, x) => Valid(spec, x) });
            RT.var("clojure.spec.alpha", "explain-str", new Fn { F2 = (spec, x) => ExplainStr(spec, x) });
        }
    }
}
