// Replacement for ClojureCLR's clojure.lang: sets (APersistentSet, PersistentHashSet, PersistentTreeSet).
using System;
using System.Collections;

namespace clojure.lang
{
    // A set is a map from each element to itself.
    public abstract class APersistentSet : AFn, IPersistentSet, IHashEq, IObj, ICollection
    {
        /// <summary>
        /// Each set wraps an immutable map whose keys are the elements, so containment, lookup and
        /// the seq all go to that map. Adding or removing an element builds a new set through Make,
        /// which keeps the concrete set type and the metadata. Hash sets and tree sets differ only
        /// in the map they start from.
        /// </summary>
        protected readonly IPersistentMap _impl;
        protected readonly IPersistentMap _meta;
        int _hasheq;

        protected APersistentSet(IPersistentMap meta, IPersistentMap impl) { _meta = meta; _impl = impl; }

        protected abstract APersistentSet Make(IPersistentMap meta, IPersistentMap impl);

        public int count() => _impl.count();
        public bool contains(object key) => _impl.containsKey(key);
        public object get(object key) => _impl.valAt(key);
        public ISeq seq() => RT.keys(_impl);
        public IPersistentMap meta() => _meta;
        public IObj withMeta(IPersistentMap meta) => Make(meta, _impl);
        public IPersistentCollection empty() => Make(_meta, (IPersistentMap)_impl.empty());

        public IPersistentSet disjoin(object key) => contains(key) ? Make(_meta, _impl.without(key)) : this;
        public IPersistentSet cons(object o) => contains(o) ? this : Make(_meta, _impl.assoc(o, o));
        IPersistentCollection IPersistentCollection.cons(object o) => cons(o);

        public override object invoke(object key) => _impl.valAt(key);
        public override object invoke(object key, object notFound) => _impl.valAt(key, notFound);

        public bool equiv(object o)
        {
            if (!(o is IPersistentSet s) || s.count() != count()) return false;
            foreach (object x in this) if (!s.contains(x)) return false;
            return true;
        }

        public override bool Equals(object o) => equiv(o);
        public int hasheq() => _hasheq != 0 ? _hasheq : (_hasheq = Murmur3.hashUnordered(this));
        public override int GetHashCode() => hasheq();
        public override string ToString() => RT.printString(this);

        public IEnumerator GetEnumerator()
        {
            for (ISeq s = seq(); s != null; s = s.next()) yield return s.first();
        }

        public int Count => count();
        public bool IsSynchronized => true;
        public object SyncRoot => this;

        public void CopyTo(Array array, int index)
        {
            foreach (object x in this) array.SetValue(x, index++);
        }
    }

    public sealed class PersistentHashSet : APersistentSet
    {
        public static readonly PersistentHashSet EMPTY = new PersistentHashSet(null, PersistentHashMap.EMPTY);

        PersistentHashSet(IPersistentMap meta, IPersistentMap impl) : base(meta, impl) { }

        protected override APersistentSet Make(IPersistentMap meta, IPersistentMap impl) => new PersistentHashSet(meta, impl);

        public static PersistentHashSet create(params object[] init) => create((IList)init);

        public static PersistentHashSet create(IList init)
        {
            IPersistentSet s = EMPTY;
            foreach (object o in init) s = (IPersistentSet)s.cons(o);
            return (PersistentHashSet)s;
        }

        public static PersistentHashSet create(ISeq items)
        {
            IPersistentSet s = EMPTY;
            for (; items != null; items = items.next()) s = (IPersistentSet)s.cons(items.first());
            return (PersistentHashSet)s;
        }

        public static PersistentHashSet createWithCheck(params object[] init)
        {
            IPersistentSet s = EMPTY;
            foreach (object o in init)
            {
                if (s.contains(o)) throw new ArgumentException("Duplicate key: " + RT.printString(o));
                s = (IPersistentSet)s.cons(o);
            }
            return (PersistentHashSet)s;
        }
    }

    public sealed class PersistentTreeSet : APersistentSet, Sorted
    {
        public static readonly PersistentTreeSet EMPTY = new PersistentTreeSet(null, PersistentTreeMap.EMPTY);

        PersistentTreeSet(IPersistentMap meta, IPersistentMap impl) : base(meta, impl) { }

        protected override APersistentSet Make(IPersistentMap meta, IPersistentMap impl) => new PersistentTreeSet(meta, impl);

        public static PersistentTreeSet create(IComparer comp, ISeq items)
        {
            IPersistentSet s = new PersistentTreeSet(null, new PersistentTreeMap(comp));
            for (; items != null; items = items.next()) s = (IPersistentSet)s.cons(items.first());
            return (PersistentTreeSet)s;
        }

        public static PersistentTreeSet create(ISeq items) => create(((Sorted)PersistentTreeMap.EMPTY).comparator(), items);

        public IComparer comparator() => ((Sorted)_impl).comparator();
        public object entryKey(object entry) => entry;
        public ISeq seq(bool ascending) => RT.keys(((Sorted)_impl).seq(ascending));
    }
}
