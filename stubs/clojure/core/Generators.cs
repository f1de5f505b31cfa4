// Replacement for clojure.test.check.generators and clojure.spec.gen.alpha: generators as fns of a Random.
using System;
using clojure.lang;

namespace clojure.core
{
    public static class Generators
    {
        public sealed class Generator
        {
            public readonly Func<Random, object> Gen;

            public Generator(Func<Random, object> gen) { Gen = gen; }
        }

        static Generator Return(object x) => new Generator(_ => x);

        // A generator of the value the generator made by f from gen's value generates.
        static Generator Bind(object gen, object f) => new Generator(r => ((Generator)((IFn)f).invoke(((Generator)gen).Gen(r))).Gen(r));

        // A long from lo to hi, both included.
        static Generator Choose(object lo, object hi) => new Generator(r => r.NextInt64(RT.longCast(lo), RT.longCast(hi) + 1));

        public static void Bind()
        {
            RT.var("clojure.test.check.generators", "return", new Fn { F1 = x => Return(x) });
            RT.var("clojure.test.check.generators", "bind", new Fn { F2 = (g, f) => Bind(g, f) });
            RT.var("clojure.test.check.generators", "generator?", new Fn { F1 = x => x is Generator });
            RT.var("clojure.spec.gen.alpha", "return", new Fn { F1 = x => Return(x) });
            RT.var("clojure.spec.gen.alpha", "choose", new Fn { F2 = (lo, hi) => Choose(lo, hi) });
            RT.var("clojure.spec.gen.alpha", "generate", new Fn { F1 = g => ((Generator)g).Gen(new Random()) });
        }
    }
}
