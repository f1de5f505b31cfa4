// Replacement for ClojureCLR's clojure.lang: vectors (APersistentVector, PersistentVector, MapEntry).
using System;
using System.Collections;

namespace clojure.lang
{
    /// <summary>
    /// Vectors are read only through nth and count; the base class builds integer-key lookup,
    /// forward and reverse seqs, equality, cached Murmur3 hashing and ordering (length first, then
    /// elements) on top of them. PersistentVector shares one array between versions. A shared fill
    /// counter decides whether cons may write past its count in place or must copy into a new array
    /// of double size, at least 4. MapEntry is a fixed pair that becomes a PersistentVector for any
    /// change or metadata.
    /// </summary>
    public abstract class APersistentVector : AFn, IPersistentVector, IHashEq, IObj, IEnumerable, IComparable
    {
        int _hasheq;

        public abstract object nth(int i);
        public abstract int count();
        public abstract IPersistentVector cons(object o);
        public abstract IPersistentVector assocN(int i, object val);
        public abstract IPersistentStack pop();
        public abstract IPersistentMap meta();
        public abstract IObj withMeta(IPersistentMap meta);
        public virtual IPersistentCollection empty() => (IPersistentCollection)PersistentVector.EMPTY.withMeta(meta());

        IPersistentCollection IPersistentCollection.cons(object o) => cons(o);

        public object nth(int i, object notFound) => i >= 0 && i < count() ? nth(i) : notFound;
        public int length() => count();
        public object peek() => count() > 0 ? nth(count() - 1) : null;
        public ISeq seq() => count() > 0 ? new VecSeq(this, 0) : null;
        public ISeq rseq() => count() > 0 ? new RVecSeq(this, count() - 1) : null;

        static bool IndexOf(object key, int count, out int i)
        {
            i = -1;
            if (!Util.isInteger(key)) return false;
            long l = Numbers.ToLong(key);
            if (l < 0 || l >= count) return false;
            i = (int)l;
            return true;
        }

        public bool containsKey(object key) => IndexOf(key, count(), out _);
        public IMapEntry entryAt(object key) => IndexOf(key, count(), out int i) ? MapEntry.create(key, nth(i)) : null;
        public object valAt(object key) => valAt(key, null);
        public object valAt(object key, object notFound) => IndexOf(key, count(), out int i) ? nth(i) : notFound;

        public Associative assoc(object key, object val)
        {
            if (!Util.isInteger(key)) throw new ArgumentException("Key must be integer");
            return assocN((int)Numbers.ToLong(key), val);
        }

        public override object invoke(object key)
        {
            if (!Util.isInteger(key)) throw new ArgumentException("Key must be integer");
            long l = Numbers.ToLong(key);
            if (l < 0 || l >= count()) throw new ArgumentOutOfRangeException(nameof(key));
            return nth((int)l);
        }

        // Called by name through reflection.
        public int IndexOf(object o)
        {
            for (int i = 0; i < count(); i++)
                if (Util.equiv(nth(i), o)) return i;
            return -1;
        }

        public bool equiv(object o)
        {
            if (ReferenceEquals(this, o)) return true;
            if (o is IPersistentVector v)
            {
                if (v.count() != count()) return false;
                for (int i = 0; i < count(); i++)
                    if (!Util.equiv(nth(i), v.nth(i))) return false;
                return true;
            }
            if (!(o is Sequential || o is IList)) return false;
            ISeq ms = RT.seq(o);
            for (int i = 0; i < count(); i++, ms = ms.next())
                if (ms == null || !Util.equiv(nth(i), ms.first())) return false;
            return ms == null;
        }

        public override bool Equals(object o) => equiv(o);
        public int hasheq() => _hasheq != 0 ? _hasheq : (_hasheq = Murmur3.hashOrdered(this));
        /// <summary>
        /// GetHashCode returns hasheq in this stub, whereas in Clojure a vector's GetHashCode is
        /// the separate list-style hash, so there the two values can differ.
        /// </summary>
        public override int GetHashCode() => hasheq();
        public override string ToString() => RT.printString(this);

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < count(); i++) yield return nth(i);
        }

        public int CompareTo(object o)
        {
            IPersistentVector v = (IPersistentVector)o;
            if (count() != v.count()) return count() < v.count() ? -1 : 1;
            for (int i = 0; i < count(); i++)
            {
                int c = Util.compare(nth(i), v.nth(i));
                if (c != 0) return c;
            }
            return 0;
        }

        sealed class VecSeq : ASeq, IndexedSeq
        {
            readonly IPersistentVector _v;
            readonly int _i;

            public VecSeq(IPersistentVector v, int i) { _v = v; _i = i; }
            VecSeq(IPersistentMap meta, IPersistentVector v, int i) : base(meta) { _v = v; _i = i; }

            public override object first() => _v.nth(_i);
            public override ISeq next() => _i + 1 < _v.count() ? new VecSeq(_v, _i + 1) : null;
            public override int count() => _v.count() - _i;
            public int index() => _i;
            public override IObj withMeta(IPersistentMap meta) => new VecSeq(meta, _v, _i);
        }

        sealed class RVecSeq : ASeq, Counted
        {
            readonly IPersistentVector _v;
            readonly int _i;

            public RVecSeq(IPersistentVector v, int i) { _v = v; _i = i; }

            public override object first() => _v.nth(_i);
            public override ISeq next() => _i > 0 ? new RVecSeq(_v, _i - 1) : null;
            public override int count() => _i + 1;
        }
    }

    // An array-backed vector. Appending to the newest version of an array writes in place
    // (older versions never look past their own count), so building by conj is amortised O(1).
    public sealed class PersistentVector : APersistentVector
    {
        sealed class Fill { public int n; }

        public static readonly PersistentVector EMPTY = new PersistentVector(null, new object[0], 0, new Fill());

        readonly IPersistentMap _meta;
        readonly object[] _arr;
        readonly int _cnt;
        readonly Fill _fill;

        PersistentVector(IPersistentMap meta, object[] arr, int cnt, Fill fill)
        {
            _meta = meta;
            _arr = arr;
            _cnt = cnt;
            _fill = fill;
        }

        static PersistentVector Adopt(object[] items) =>
            items.Length == 0 ? EMPTY : new PersistentVector(null, items, items.Length, new Fill { n = items.Length });

        public static PersistentVector create(params object[] items) => Adopt((object[])(items ?? new object[0]).Clone());

        public static PersistentVector create(ISeq items)
        {
            var l = new ArrayList();
            for (ISeq s = RT.seq(items); s != null; s = s.next()) l.Add(s.first());
            return Adopt(l.ToArray());
        }

        public static PersistentVector create(IEnumerable items)
        {
            var l = new ArrayList();
            if (items != null) foreach (object o in items) l.Add(o);
            return Adopt(l.ToArray());
        }

        public override object nth(int i)
        {
            if (i < 0 || i >= _cnt) throw new ArgumentOutOfRangeException(nameof(i));
            return _arr[i];
        }

        public override int count() => _cnt;
        public override IPersistentMap meta() => _meta;
        public override IObj withMeta(IPersistentMap meta) => new PersistentVector(meta, _arr, _cnt, _fill);

        public override IPersistentVector cons(object o)
        {
            lock (_fill)
            {
                if (_fill.n == _cnt && _cnt < _arr.Length)
                {
                    _arr[_cnt] = o;
                    _fill.n++;
                    return new PersistentVector(_meta, _arr, _cnt + 1, _fill);
                }
            }
            object[] a = new object[Math.Max(4, _cnt * 2)];
            Array.Copy(_arr, a, _cnt);
            a[_cnt] = o;
            return new PersistentVector(_meta, a, _cnt + 1, new Fill { n = _cnt + 1 });
        }

        public override IPersistentVector assocN(int i, object val)
        {
            if (i == _cnt) return cons(val);
            if (i < 0 || i > _cnt) throw new ArgumentOutOfRangeException(nameof(i));
            object[] a = new object[_cnt];
            Array.Copy(_arr, a, _cnt);
            a[i] = val;
            return new PersistentVector(_meta, a, _cnt, new Fill { n = _cnt });
        }

        public override IPersistentStack pop()
        {
            if (_cnt == 0) throw new InvalidOperationException("Can't pop empty vector");
            if (_cnt == 1) return (IPersistentStack)EMPTY.withMeta(_meta);
            return new PersistentVector(_meta, _arr, _cnt - 1, _fill);
        }
    }

    public sealed class MapEntry : APersistentVector, IMapEntry
    {
        readonly object _key, _val;

        public MapEntry(object key, object val) { _key = key; _val = val; }

        public static MapEntry create(object key, object val) => new MapEntry(key, val);

        public object key() => _key;
        public object val() => _val;

        IPersistentVector AsVector() => PersistentVector.create(_key, _val);

        public override object nth(int i) => i == 0 ? _key : i == 1 ? _val : throw new ArgumentOutOfRangeException(nameof(i));
        public override int count() => 2;
        public override IPersistentMap meta() => null;
        public override IObj withMeta(IPersistentMap meta) => ((IObj)AsVector()).withMeta(meta);
        public override IPersistentVector cons(object o) => AsVector().cons(o);
        public override IPersistentVector assocN(int i, object val) => AsVector().assocN(i, val);
        public override IPersistentStack pop() => PersistentVector.create(_key);
    }
}
