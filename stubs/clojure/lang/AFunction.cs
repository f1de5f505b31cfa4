// Replacement for ClojureCLR's clojure.lang: AFunction, the base of compiled fns, with metadata.
namespace clojure.lang
{
    public abstract class AFunction : AFn, IObj
    {
        public virtual IPersistentMap meta() => null;

        public virtual IObj withMeta(IPersistentMap m) => new MetaFn(this, m);

        // The same fn with other metadata: every call goes to the original.
        sealed class MetaFn : AFunction
        {
            readonly AFunction fn;
            readonly IPersistentMap _meta;

            public MetaFn(AFunction fn, IPersistentMap meta) { this.fn = fn; _meta = meta; }

            public override IPersistentMap meta() => _meta;
            public override IObj withMeta(IPersistentMap m) => new MetaFn(fn, m);
            public override bool HasArity(int arity) => fn.HasArity(arity);
            public override int Compare(object x, object y) => fn.Compare(x, y);
            public override object applyTo(ISeq args) => fn.applyTo(args);
            public override object invoke() => fn.invoke();
            public override object invoke(object a1) => fn.invoke(a1);
            public override object invoke(object a1, object a2) => fn.invoke(a1, a2);
            public override object invoke(object a1, object a2, object a3) => fn.invoke(a1, a2, a3);
            public override object invoke(object a1, object a2, object a3, object a4) => fn.invoke(a1, a2, a3, a4);
            public override object invoke(object a1, object a2, object a3, object a4, object a5) => fn.invoke(a1, a2, a3, a4, a5);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6) => fn.invoke(a1, a2, a3, a4, a5, a6);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7) => fn.invoke(a1, a2, a3, a4, a5, a6, a7);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19);
            public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19, object a20) => fn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19, a20);
        }
    }
}
