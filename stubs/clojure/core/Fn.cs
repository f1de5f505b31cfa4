// Replacement for ClojureCLR's clojure.core: Fn, a library fn made of one delegate per arity.
using System;
using clojure.lang;

namespace clojure.core
{
    // F0..F4 serve their arities; V takes all the arguments of any other call (a variadic fn).
    public sealed class Fn : AFunction
    {
        public Func<object> F0;
        public Func<object, object> F1;
        public Func<object, object, object> F2;
        public Func<object, object, object, object> F3;
        public Func<object, object, object, object, object> F4;
        public Func<object[], object> V;

        object Var(object[] args) => V != null ? V(args) : throwArity(args.Length);

        Delegate Fixed(int n) => n switch { 0 => F0, 1 => F1, 2 => F2, 3 => F3, 4 => F4, _ => null };

        public override bool HasArity(int n) => V != null || Fixed(n) != null;

        public override object applyTo(ISeq args) =>
            Fixed(RT.boundedLength(args, 5)) != null ? applyToHelper(this, args) : Var(RT.seqToArray(RT.seq(args)));

        public override object invoke() => F0 != null ? F0() : Var(Array.Empty<object>());
        public override object invoke(object a1) => F1 != null ? F1(a1) : Var(new[] { a1 });
        public override object invoke(object a1, object a2) => F2 != null ? F2(a1, a2) : Var(new[] { a1, a2 });
        public override object invoke(object a1, object a2, object a3) => F3 != null ? F3(a1, a2, a3) : Var(new[] { a1, a2, a3 });
        public override object invoke(object a1, object a2, object a3, object a4) => F4 != null ? F4(a1, a2, a3, a4) : Var(new[] { a1, a2, a3, a4 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5) => Var(new object[] { a1, a2, a3, a4, a5 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6) => Var(new object[] { a1, a2, a3, a4, a5, a6 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19, object a20) => Var(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19, a20 });
    }
}
