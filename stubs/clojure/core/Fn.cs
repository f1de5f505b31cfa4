// Replacement for ClojureCLR's clojure.core: Fn, a library fn made of one delegate per arity.
using System;
using clojure.lang;

namespace clojure.core
{
    // F0..F4 serve their arities; V takes all the arguments of any other call (a variadic fn), which
    // RestFn gathers into the rest seq.
    public sealed class Fn : RestFn
    {
        public Func<object> F0;
        public Func<object, object> F1;
        public Func<object, object, object> F2;
        public Func<object, object, object, object> F3;
        public Func<object, object, object, object, object> F4;
        public Func<object[], object> V;

        object Var(object[] args) => V != null ? V(args) : throwArity(args.Length);

        Delegate Fixed(int n) => n switch { 0 => F0, 1 => F1, 2 => F2, 3 => F3, 4 => F4, _ => null };

        public override int getRequiredArity() => 0;

        public override object doInvoke(object args) => Var(RT.seqToArray((ISeq)args));

        public override bool HasArity(int n) => V != null || Fixed(n) != null;

        public override object applyTo(ISeq args) =>
            Fixed(RT.boundedLength(args, 5)) != null ? applyToHelper(this, args) : Var(RT.seqToArray(RT.seq(args)));

        public override object invoke() => F0 != null ? F0() : Var(Array.Empty<object>());
        public override object invoke(object a1) => F1 != null ? F1(a1) : Var(new[] { a1 });
        public override object invoke(object a1, object a2) => F2 != null ? F2(a1, a2) : Var(new[] { a1, a2 });
        public override object invoke(object a1, object a2, object a3) => F3 != null ? F3(a1, a2, a3) : Var(new[] { a1, a2, a3 });
        public override object invoke(object a1, object a2, object a3, object a4) => F4 != null ? F4(a1, a2, a3, a4) : Var(new[] { a1, a2, a3, a4 });
    }
}
