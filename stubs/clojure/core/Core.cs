// Replacement for ClojureCLR's clojure.core: shared helpers of the library vars, and the call that binds them all.
using System;
using System.Collections;
using System.Collections.Generic;
using clojure.lang;

namespace clojure.core
{
    public static partial class Core
    {
        static readonly object True = true, False = false;
        static readonly Random random = new Random();

        // Binds every clojure.core var; RT's static constructor calls this.
        public static void Bind()
        {
            BindSeqs();
            BindColls();
            BindFns();
            BindRefs();
            BindLoading();
        }

        static object B(bool b) => b ? True : False;

        static bool T(object o) => RT.booleanCast(o);

        static IFn F(object f) => (IFn)f;

        static void D(string name, object root) => RT.var("clojure.core", name).bindRoot(root);

        static ISeq Lz(Func<object> body) => new LazySeq(new Fn { F0 = body });

        static int I(object n) => RT.intCast(n);

        static long L(object n) => RT.longCast(n);

        // A fn used as a comparator: an IComparer as it is, any other fn by the bool-or-number rule.
        internal static IComparer Cmp(object c) =>
            c == null ? Comparer<object>.Create(Util.compare) : c as IComparer ?? new Fn { F2 = (x, y) => F(c).invoke(x, y) };

        static List<object> ToList(object coll)
        {
            var l = new List<object>();
            for (ISeq s = RT.seq(coll); s != null; s = s.next()) l.Add(s.first());
            return l;
        }

        static object Reduce(IFn f, object init, object coll)
        {
            for (ISeq s = RT.seq(coll); s != null; s = s.next()) init = f.invoke(init, s.first());
            return init;
        }

        // args[from..] as a seq, null when empty.
        static ISeq Rest(object[] args, int from) => from >= args.Length ? null : ArraySeq.create(args.AsSpan(from).ToArray());
    }
}
