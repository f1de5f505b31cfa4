// Replacement for ClojureCLR's clojure.lang: RestFn, the base of variadic fns (the rest arrives as a seq).
using System;

namespace clojure.lang
{
    /// <summary>
    /// Every invoke overload packs its arguments into an array and checks there are at least
    /// getRequiredArity() of them, or throws an arity error. The fixed arguments and an ArraySeq of
    /// the rest go to the doInvoke with the matching parameter count; the rest is null when nothing
    /// is left over. applyTo takes the same path, reading the fixed arguments off the front of a
    /// seq.
    /// </summary>
    public abstract class RestFn : AFunction
    {
        // The number of fixed arguments before the rest seq.
        public abstract int getRequiredArity();

        public virtual object doInvoke(object args) => null;
        public virtual object doInvoke(object a1, object args) => null;
        public virtual object doInvoke(object a1, object a2, object args) => null;
        public virtual object doInvoke(object a1, object a2, object a3, object args) => null;
        public virtual object doInvoke(object a1, object a2, object a3, object a4, object args) => null;

        // Calls doInvoke with the fixed arguments and the rest as an ArraySeq (null when empty).
        object Call(object[] args)
        {
            int req = getRequiredArity();
            if (args.Length < req) return throwArity(args.Length);
            ISeq rest = ArraySeq.create(args.AsSpan(req).ToArray());
            return Dispatch(req, i => args[i], rest, args.Length);
        }

        object Dispatch(int req, Func<int, object> arg, ISeq rest, int n)
        {
            switch (req)
            {
                case 0: return doInvoke(rest);
                case 1: return doInvoke(arg(0), rest);
                case 2: return doInvoke(arg(0), arg(1), rest);
                case 3: return doInvoke(arg(0), arg(1), arg(2), rest);
                case 4: return doInvoke(arg(0), arg(1), arg(2), arg(3), rest);
                // Only required arities 0 through 4 are dispatched in this stub, so a larger
                // required arity throws an arity error even when enough arguments are given,
                // whereas ClojureCLR's RestFn dispatches fixed arities up to 20.
                default: return throwArity(n);
            }
        }

        public override object applyTo(ISeq args)
        {
            int req = getRequiredArity();
            if (RT.boundedLength(args, req) < req) return throwArity(RT.boundedLength(args, 20));
            var fixedArgs = new object[req];
            ISeq s = args;
            for (int i = 0; i < req; i++, s = s.next()) fixedArgs[i] = s.first();
            return Dispatch(req, i => fixedArgs[i], RT.seq(s), req);
        }

        public override object invoke() => Call(System.Array.Empty<object>());
        public override object invoke(object a1) => Call(new object[] { a1 });
        public override object invoke(object a1, object a2) => Call(new object[] { a1, a2 });
        public override object invoke(object a1, object a2, object a3) => Call(new object[] { a1, a2, a3 });
        public override object invoke(object a1, object a2, object a3, object a4) => Call(new object[] { a1, a2, a3, a4 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5) => Call(new object[] { a1, a2, a3, a4, a5 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6) => Call(new object[] { a1, a2, a3, a4, a5, a6 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19 });
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19, object a20) => Call(new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19, a20 });
    }
}
