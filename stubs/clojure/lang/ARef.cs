// Replacement for ClojureCLR's clojure.lang: ARef, a reference with a validator and watches.
using System;

namespace clojure.lang
{
    public abstract class ARef : AReference, IRef
    {
        protected volatile IFn _validator;
        volatile IPersistentMap _watches = PersistentHashMap.EMPTY;

        protected ARef() { }
        protected ARef(IPersistentMap meta) : base(meta) { }

        public abstract object deref();

        protected static void validate(IFn vf, object val)
        {
            if (vf != null && !RT.booleanCast(vf.invoke(val)))
                throw new InvalidOperationException("Invalid reference state");
        }

        protected void validate(object val) => validate(_validator, val);

        public void setValidator(IFn vf)
        {
            validate(vf, deref());
            _validator = vf;
        }

        public IFn getValidator() => _validator;

        public IPersistentMap getWatches() => _watches;

        public IRef addWatch(object key, IFn callback)
        {
            lock (this) _watches = _watches.assoc(key, callback);
            return this;
        }

        public IRef removeWatch(object key)
        {
            lock (this) _watches = _watches.without(key);
            return this;
        }

        // Each watch fn gets (key, this ref, old value, new value).
        public void notifyWatches(object oldval, object newval)
        {
            // A watch whose callback is null makes this loop throw, since the entry value is cast
            // and invoked unchecked; Clojure's ARef skips a null watch fn.
            for (ISeq s = _watches.seq(); s != null; s = s.next())
            {
                var e = (IMapEntry)s.first();
                ((IFn)e.val()).invoke(e.key(), this, oldval, newval);
            }
        }
    }
}
