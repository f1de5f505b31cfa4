// Replacement for ClojureCLR's clojure.lang: MultiFn, a fn choosing its method by the dispatch fn's value.
using System;

namespace clojure.lang
{
    // A method is found by equality with the dispatch value, else the default dispatch value's method.
    public class MultiFn : AFn
    {
        public readonly string name;
        readonly IFn dispatchFn;
        readonly object defaultDispatchVal;
        /// <summary>
        /// The hierarchy is kept but never read in this stub. ClojureCLR falls back to isa? matches
        /// through it and through class inheritance, settles ties with preferMethod and throws when
        /// a match is ambiguous; none of that happens here.
        /// </summary>
        readonly IRef hierarchy;
        /// <summary>
        /// This stub has no method cache, prefer table, preferMethod or reset, unlike ClojureCLR's
        /// MultiFn, which clears its cache whenever a method is added or removed.
        /// </summary>
        volatile IPersistentMap methodTable = PersistentHashMap.EMPTY;

        public MultiFn(string name, IFn dispatchFn, object defaultDispatchVal, IRef hierarchy)
        {
            this.name = name;
            this.dispatchFn = dispatchFn;
            this.defaultDispatchVal = defaultDispatchVal;
            this.hierarchy = hierarchy;
        }

        public MultiFn addMethod(object dispatchVal, IFn method)
        {
            lock (this) methodTable = methodTable.assoc(dispatchVal, method);
            return this;
        }

        public MultiFn removeMethod(object dispatchVal)
        {
            lock (this) methodTable = methodTable.without(dispatchVal);
            return this;
        }

        public IPersistentMap getMethodTable() => methodTable;

        public IFn getMethod(object dispatchVal)
        {
            var table = methodTable;
            return (IFn)(table.valAt(dispatchVal) ?? table.valAt(defaultDispatchVal));
        }

        IFn getFn(object dispatchVal) =>
            getMethod(dispatchVal) ?? throw new ArgumentException(
                "No method in multimethod '" + name + "' for dispatch value: " + RT.printString(dispatchVal));

        public override object applyTo(ISeq args) => getFn(dispatchFn.applyTo(args)).applyTo(args);

        public override object invoke() => getFn(dispatchFn.invoke()).invoke();
        public override object invoke(object a1) => getFn(dispatchFn.invoke(a1)).invoke(a1);
        public override object invoke(object a1, object a2) => getFn(dispatchFn.invoke(a1, a2)).invoke(a1, a2);
        public override object invoke(object a1, object a2, object a3) => getFn(dispatchFn.invoke(a1, a2, a3)).invoke(a1, a2, a3);
        public override object invoke(object a1, object a2, object a3, object a4) => getFn(dispatchFn.invoke(a1, a2, a3, a4)).invoke(a1, a2, a3, a4);
        public override object invoke(object a1, object a2, object a3, object a4, object a5) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5)).invoke(a1, a2, a3, a4, a5);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6)).invoke(a1, a2, a3, a4, a5, a6);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7)).invoke(a1, a2, a3, a4, a5, a6, a7);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8)).invoke(a1, a2, a3, a4, a5, a6, a7, a8);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19);
        public override object invoke(object a1, object a2, object a3, object a4, object a5, object a6, object a7, object a8, object a9, object a10, object a11, object a12, object a13, object a14, object a15, object a16, object a17, object a18, object a19, object a20) => getFn(dispatchFn.invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19, a20)).invoke(a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19, a20);
    }
}
