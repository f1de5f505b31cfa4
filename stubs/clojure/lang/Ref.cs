// Replacement for ClojureCLR's clojure.lang: Ref and LockingTransaction. Transactions run one at a time under one lock.
using System;
using System.Collections.Generic;

namespace clojure.lang
{
    public sealed class Ref : ARef
    {
        internal object val;

        public Ref(object initVal) { val = initVal; }
        public Ref(object initVal, IPersistentMap meta) : base(meta) { val = initVal; }

        public override object deref() => val;

        public object set(object v) => LockingTransaction.getEx().doSet(this, v);

        public object alter(IFn fn, ISeq args) => set(fn.applyTo(RT.cons(val, args)));

        // With one transaction at a time, commute is alter.
        public object commute(IFn fn, ISeq args) => alter(fn, args);

        internal void Validate() => validate(val);
    }

    public sealed class LockingTransaction
    {
        static readonly object gate = new object();
        [ThreadStatic] static LockingTransaction current;

        // The value each changed ref had before this transaction.
        readonly Dictionary<Ref, object> originals = new Dictionary<Ref, object>();

        public static bool isRunning() => current != null;

        public static LockingTransaction getEx() =>
            current ?? throw new InvalidOperationException("No transaction running");

        // Runs fn as a transaction; a nested call joins the running one. If fn or a validator
        // throws, every ref gets its old value back.
        public static object runInTransaction(IFn fn)
        {
            if (current != null) return fn.invoke();
            lock (gate)
            {
                var tx = current = new LockingTransaction();
                try
                {
                    object ret = fn.invoke();
                    foreach (var r in tx.originals.Keys) r.Validate();
                    current = null;
                    foreach (var kv in tx.originals) kv.Key.notifyWatches(kv.Value, kv.Key.val);
                    return ret;
                }
                catch
                {
                    if (current == tx) foreach (var kv in tx.originals) kv.Key.val = kv.Value;
                    throw;
                }
                finally { current = null; }
            }
        }

        internal object doSet(Ref r, object v)
        {
            if (!originals.ContainsKey(r)) originals[r] = r.val;
            r.val = v;
            return v;
        }
    }
}
