// Replacement for ClojureCLR's clojure.lang: maps (APersistentMap, PersistentArrayMap, PersistentHashMap, PersistentTreeMap).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;

namespace clojure.lang
{
    /// <summary>
    /// This stub map implements no IDictionary and supports no transients, unlike ClojureCLR, where
    /// APersistentMap is an IDictionary and the array and hash maps can be made transient.
    /// </summary>
    public abstract class APersistentMap : AFn, IPersistentMap, MapEquivalence, IHashEq, IObj, IEnumerable
    {
        int _hasheq;

        public abstract int count();
        public abstract object valAt(object key, object notFound);
        public abstract IMapEntry entryAt(object key);
        public abstract IPersistentMap assoc(object key, object val);
        public abstract IPersistentMap without(object key);
        public abstract ISeq seq();
        public abstract IPersistentMap meta();
        public abstract IObj withMeta(IPersistentMap meta);
        public abstract IPersistentCollection empty();

        public object valAt(object key) => valAt(key, null);
        public bool containsKey(object key) => entryAt(key) != null;
        Associative Associative.assoc(object key, object val) => assoc(key, val);

        public IPersistentMap assocEx(object key, object val)
        {
            if (containsKey(key)) throw new ArgumentException("Key already present");
            return assoc(key, val);
        }

        // Accepts a map entry, a [k v] vector, or a seq of entries (as Clojure's conj on maps).
        public IPersistentMap cons(object o)
        {
            if (o is IMapEntry e) return assoc(e.key(), e.val());
            if (o is IPersistentVector v)
            {
                if (v.count() != 2) throw new ArgumentException("Vector arg to map conj must be a pair");
                return assoc(v.nth(0), v.nth(1));
            }
            IPersistentMap ret = this;
            for (ISeq s = RT.seq(o); s != null; s = s.next())
            {
                IMapEntry me = (IMapEntry)s.first();
                ret = ret.assoc(me.key(), me.val());
            }
            return ret;
        }

        IPersistentCollection IPersistentCollection.cons(object o) => cons(o);

        public override object invoke(object key) => valAt(key);
        public override object invoke(object key, object notFound) => valAt(key, notFound);

        public IEnumerator GetEnumerator()
        {
            for (ISeq s = seq(); s != null; s = s.next()) yield return s.first();
        }

        public bool equiv(object o)
        {
            // Anything other than a persistent map marked MapEquivalence gives false here, whereas
            // ClojureCLR's equiv also compares against a plain IDictionary.
            if (!(o is IPersistentMap m) || !(o is MapEquivalence)) return false;
            if (m.count() != count()) return false;
            for (ISeq s = seq(); s != null; s = s.next())
            {
                IMapEntry e = (IMapEntry)s.first();
                if (!m.containsKey(e.key()) || !Util.equiv(e.val(), m.valAt(e.key()))) return false;
            }
            return true;
        }

        public override bool Equals(object o) => mapEquals(this, o);
        public int hasheq() => _hasheq != 0 ? _hasheq : (_hasheq = mapHasheq(this));
        /// <summary>
        /// GetHashCode returns hasheq in this stub, while ClojureCLR returns mapHash, the XOR-based
        /// hash, so the two can differ for the same map.
        /// </summary>
        public override int GetHashCode() => hasheq();
        public override string ToString() => RT.printString(this);

        // Same entries, whatever the map's kind (records included).
        public static bool mapEquals(IPersistentMap m1, object obj)
        {
            if (ReferenceEquals(m1, obj)) return true;
            // Only an IPersistentMap argument can compare equal here, while ClojureCLR's mapEquals
            // accepts any IDictionary.
            if (!(obj is IPersistentMap m)) return false;
            if (m.count() != m1.count()) return false;
            for (ISeq s = m1.seq(); s != null; s = s.next())
            {
                IMapEntry e = (IMapEntry)s.first();
                if (!m.containsKey(e.key()) || !Util.equals(e.val(), m.valAt(e.key()))) return false;
            }
            return true;
        }

        public static int mapHash(IPersistentMap m)
        {
            int hash = 0;
            for (ISeq s = m.seq(); s != null; s = s.next())
            {
                IMapEntry e = (IMapEntry)s.first();
                hash += Util.hash(e.key()) ^ Util.hash(e.val());
            }
            return hash;
        }

        // Murmur3 hashUnordered over the entries, each hashed as the vector [k v].
        public static int mapHasheq(IPersistentMap m)
        {
            int n = 0, hash = 0;
            for (ISeq s = m.seq(); s != null; s = s.next(), n++)
            {
                IMapEntry e = (IMapEntry)s.first();
                hash += Murmur3.mixCollHash(31 * (31 + Util.hasheq(e.key())) + Util.hasheq(e.val()), 2);
            }
            return Murmur3.mixCollHash(hash, n);
        }

        // A seq over a fixed array of entries.
        internal sealed class EntrySeq : ASeq, Counted
        {
            readonly IMapEntry[] _entries;
            readonly int _i;

            EntrySeq(IPersistentMap meta, IMapEntry[] entries, int i) : base(meta) { _entries = entries; _i = i; }

            internal static ISeq create(IMapEntry[] entries) => entries.Length == 0 ? null : new EntrySeq(null, entries, 0);

            public override object first() => _entries[_i];
            public override ISeq next() => _i + 1 < _entries.Length ? new EntrySeq(null, _entries, _i + 1) : null;
            public override int count() => _entries.Length - _i;
            public override IObj withMeta(IPersistentMap meta) => new EntrySeq(meta, _entries, _i);
        }
    }

    // Keeps insertion order; past 8 entries it becomes a PersistentHashMap.
    public sealed class PersistentArrayMap : APersistentMap
    {
        internal const int HashtableThreshold = 16;
        public static readonly PersistentArrayMap EMPTY = new PersistentArrayMap(null, new object[0]);

        readonly IPersistentMap _meta;
        readonly object[] _array;

        public PersistentArrayMap(object[] init) : this(null, init) { }
        PersistentArrayMap(IPersistentMap meta, object[] init) { _meta = meta; _array = init; }

        public static PersistentArrayMap createWithCheck(object[] init)
        {
            for (int i = 0; i < init.Length; i += 2)
                for (int j = i + 2; j < init.Length; j += 2)
                    if (Util.equiv(init[i], init[j])) throw new ArgumentException("Duplicate key: " + RT.printString(init[i]));
            return new PersistentArrayMap(init);
        }

        public static IPersistentMap createAsIfByAssoc(object[] init)
        {
            if ((init.Length & 1) == 1) throw new ArgumentException("No value supplied for key: " + RT.printString(init[init.Length - 1]));
            IPersistentMap m = EMPTY;
            for (int i = 0; i < init.Length; i += 2) m = m.assoc(init[i], init[i + 1]);
            return m;
        }

        int IndexOf(object key)
        {
            if (key is Keyword)
            {
                for (int i = 0; i < _array.Length; i += 2)
                    if (ReferenceEquals(key, _array[i])) return i;
                return -1;
            }
            for (int i = 0; i < _array.Length; i += 2)
                if (Util.equiv(key, _array[i])) return i;
            return -1;
        }

        public override int count() => _array.Length / 2;

        public override object valAt(object key, object notFound)
        {
            int i = IndexOf(key);
            return i >= 0 ? _array[i + 1] : notFound;
        }

        public override IMapEntry entryAt(object key)
        {
            int i = IndexOf(key);
            return i >= 0 ? MapEntry.create(_array[i], _array[i + 1]) : null;
        }

        public override IPersistentMap assoc(object key, object val)
        {
            int i = IndexOf(key);
            object[] a;
            if (i >= 0)
            {
                if (ReferenceEquals(_array[i + 1], val)) return this;
                a = (object[])_array.Clone();
                a[i + 1] = val;
                return new PersistentArrayMap(_meta, a);
            }
            if (_array.Length >= HashtableThreshold)
                return ((IPersistentMap)PersistentHashMap.create(_array).withMeta(_meta)).assoc(key, val);
            a = new object[_array.Length + 2];
            Array.Copy(_array, a, _array.Length);
            a[_array.Length] = key;
            a[_array.Length + 1] = val;
            return new PersistentArrayMap(_meta, a);
        }

        public override IPersistentMap without(object key)
        {
            int i = IndexOf(key);
            if (i < 0) return this;
            if (_array.Length == 2) return (IPersistentMap)empty();
            object[] a = new object[_array.Length - 2];
            Array.Copy(_array, a, i);
            Array.Copy(_array, i + 2, a, i, _array.Length - i - 2);
            return new PersistentArrayMap(_meta, a);
        }

        public override ISeq seq()
        {
            if (_array.Length == 0) return null;
            var es = new IMapEntry[_array.Length / 2];
            for (int i = 0; i < es.Length; i++) es[i] = MapEntry.create(_array[2 * i], _array[2 * i + 1]);
            return EntrySeq.create(es);
        }

        public override IPersistentMap meta() => _meta;
        public override IObj withMeta(IPersistentMap meta) => new PersistentArrayMap(meta, _array);
        public override IPersistentCollection empty() => (IPersistentCollection)EMPTY.withMeta(_meta);
    }

    // A hash array mapped trie keyed by Util.hasheq, so it iterates in Clojure's order.
    public sealed class PersistentHashMap : APersistentMap
    {
        /// <summary>
        /// Nodes in this stub are only bitmap-indexed; ClojureCLR also switches a crowded node to a
        /// 32-slot array node, which is never built here.
        /// </summary>
        sealed class Leaf
        {
            public readonly int Hash;
            public readonly object Key, Val;
            public Leaf(int hash, object key, object val) { Hash = hash; Key = key; Val = val; }
        }

        sealed class Collision
        {
            public readonly int Hash;
            public readonly Leaf[] Leaves;
            public Collision(int hash, Leaf[] leaves) { Hash = hash; Leaves = leaves; }
        }

        sealed class Node
        {
            public readonly int Bitmap;
            public readonly object[] Slots;
            public Node(int bitmap, object[] slots) { Bitmap = bitmap; Slots = slots; }

            static int Bit(int hash, int shift) => 1 << (int)(((uint)hash >> shift) & 31);
            int Index(int bit) => BitOperations.PopCount((uint)(Bitmap & (bit - 1)));

            Node WithSlot(int idx, object slot)
            {
                object[] s = (object[])Slots.Clone();
                s[idx] = slot;
                return new Node(Bitmap, s);
            }

            public Leaf Find(int shift, int hash, object key)
            {
                int bit = Bit(hash, shift);
                if ((Bitmap & bit) == 0) return null;
                switch (Slots[Index(bit)])
                {
                    case Leaf l: return Util.equiv(key, l.Key) ? l : null;
                    case Node n: return n.Find(shift + 5, hash, key);
                    case Collision c:
                        if (c.Hash != hash) return null;
                        foreach (Leaf l in c.Leaves) if (Util.equiv(key, l.Key)) return l;
                        return null;
                }
                return null;
            }

            public Node Assoc(int shift, Leaf leaf, ref bool added)
            {
                int bit = Bit(leaf.Hash, shift), idx = Index(bit);
                if ((Bitmap & bit) == 0)
                {
                    object[] s = new object[Slots.Length + 1];
                    Array.Copy(Slots, s, idx);
                    s[idx] = leaf;
                    Array.Copy(Slots, idx, s, idx + 1, Slots.Length - idx);
                    added = true;
                    return new Node(Bitmap | bit, s);
                }
                switch (Slots[idx])
                {
                    case Leaf l:
                        if (Util.equiv(l.Key, leaf.Key))
                            return ReferenceEquals(l.Val, leaf.Val) ? this : WithSlot(idx, new Leaf(l.Hash, l.Key, leaf.Val));
                        added = true;
                        return WithSlot(idx, Merge(shift + 5, l, l.Hash, leaf));
                    case Node n:
                        Node nn = n.Assoc(shift + 5, leaf, ref added);
                        return ReferenceEquals(nn, n) ? this : WithSlot(idx, nn);
                    default:
                        Collision c = (Collision)Slots[idx];
                        if (c.Hash != leaf.Hash)
                        {
                            added = true;
                            return WithSlot(idx, Merge(shift + 5, c, c.Hash, leaf));
                        }
                        Leaf[] ls = c.Leaves;
                        for (int i = 0; i < ls.Length; i++)
                            if (Util.equiv(ls[i].Key, leaf.Key))
                            {
                                if (ReferenceEquals(ls[i].Val, leaf.Val)) return this;
                                ls = (Leaf[])ls.Clone();
                                ls[i] = new Leaf(leaf.Hash, ls[i].Key, leaf.Val);
                                return WithSlot(idx, new Collision(c.Hash, ls));
                            }
                        Array.Resize(ref ls, ls.Length + 1);
                        ls[ls.Length - 1] = leaf;
                        added = true;
                        return WithSlot(idx, new Collision(c.Hash, ls));
                }
            }

            // Puts an existing leaf or collision and a new leaf with another key under one slot.
            static object Merge(int shift, object existing, int existingHash, Leaf leaf)
            {
                if (existingHash == leaf.Hash)
                    return new Collision(leaf.Hash, new[] { (Leaf)existing, leaf });
                bool added = false;
                return new Node(Bit(existingHash, shift), new[] { existing }).Assoc(shift, leaf, ref added);
            }

            public Node Without(int shift, int hash, object key)
            {
                int bit = Bit(hash, shift);
                if ((Bitmap & bit) == 0) return this;
                int idx = Index(bit);
                object slot = Slots[idx], repl;
                switch (slot)
                {
                    case Leaf l:
                        if (!Util.equiv(key, l.Key)) return this;
                        repl = null;
                        break;
                    case Node n:
                        Node nn = n.Without(shift + 5, hash, key);
                        if (ReferenceEquals(nn, n)) return this;
                        repl = nn;
                        break;
                    default:
                        Collision c = (Collision)slot;
                        if (c.Hash != hash) return this;
                        var rest = new List<Leaf>();
                        foreach (Leaf x in c.Leaves) if (!Util.equiv(key, x.Key)) rest.Add(x);
                        if (rest.Count == c.Leaves.Length) return this;
                        repl = rest.Count == 1 ? (object)rest[0] : new Collision(c.Hash, rest.ToArray());
                        break;
                }
                if (repl != null) return WithSlot(idx, repl);
                if (Bitmap == bit) return null;
                object[] s = new object[Slots.Length - 1];
                Array.Copy(Slots, s, idx);
                Array.Copy(Slots, idx + 1, s, idx, Slots.Length - idx - 1);
                return new Node(Bitmap ^ bit, s);
            }

            public void Collect(List<IMapEntry> into)
            {
                foreach (object slot in Slots)
                    switch (slot)
                    {
                        case Leaf l: into.Add(MapEntry.create(l.Key, l.Val)); break;
                        case Node n: n.Collect(into); break;
                        case Collision c: foreach (Leaf x in c.Leaves) into.Add(MapEntry.create(x.Key, x.Val)); break;
                    }
            }
        }

        public static readonly PersistentHashMap EMPTY = new PersistentHashMap(null, 0, null, false, null);

        readonly IPersistentMap _meta;
        readonly int _count;
        readonly Node _root;
        readonly bool _hasNull;
        readonly object _nullValue;
        IMapEntry[] _entries;

        PersistentHashMap(IPersistentMap meta, int count, Node root, bool hasNull, object nullValue)
        {
            _meta = meta;
            _count = count;
            _root = root;
            _hasNull = hasNull;
            _nullValue = nullValue;
        }

        public static PersistentHashMap create(params object[] init)
        {
            if ((init.Length & 1) == 1) throw new ArgumentException("No value supplied for key: " + RT.printString(init[init.Length - 1]));
            IPersistentMap m = EMPTY;
            for (int i = 0; i < init.Length; i += 2) m = m.assoc(init[i], init[i + 1]);
            return (PersistentHashMap)m;
        }

        public static PersistentHashMap create(ISeq items)
        {
            IPersistentMap m = EMPTY;
            for (ISeq s = items; s != null; s = s.next().next())
            {
                if (s.next() == null) throw new ArgumentException("No value supplied for key: " + RT.printString(s.first()));
                m = m.assoc(s.first(), RT.second(s));
            }
            return (PersistentHashMap)m;
        }

        public static PersistentHashMap create(IDictionary other)
        {
            IPersistentMap m = EMPTY;
            foreach (DictionaryEntry e in other) m = m.assoc(e.Key, e.Value);
            return (PersistentHashMap)m;
        }

        public override int count() => _count;

        public override object valAt(object key, object notFound)
        {
            if (key == null) return _hasNull ? _nullValue : notFound;
            Leaf l = _root?.Find(0, Util.hasheq(key), key);
            return l != null ? l.Val : notFound;
        }

        public override IMapEntry entryAt(object key)
        {
            if (key == null) return _hasNull ? MapEntry.create(null, _nullValue) : null;
            Leaf l = _root?.Find(0, Util.hasheq(key), key);
            return l != null ? MapEntry.create(l.Key, l.Val) : null;
        }

        public override IPersistentMap assoc(object key, object val)
        {
            if (key == null)
            {
                if (_hasNull && ReferenceEquals(val, _nullValue)) return this;
                return new PersistentHashMap(_meta, _hasNull ? _count : _count + 1, _root, true, val);
            }
            bool added = false;
            Node root = (_root ?? new Node(0, new object[0])).Assoc(0, new Leaf(Util.hasheq(key), key, val), ref added);
            if (ReferenceEquals(root, _root)) return this;
            return new PersistentHashMap(_meta, added ? _count + 1 : _count, root, _hasNull, _nullValue);
        }

        public override IPersistentMap without(object key)
        {
            if (key == null) return _hasNull ? new PersistentHashMap(_meta, _count - 1, _root, false, null) : this;
            if (_root == null) return this;
            Node root = _root.Without(0, Util.hasheq(key), key);
            return ReferenceEquals(root, _root) ? this : new PersistentHashMap(_meta, _count - 1, root, _hasNull, _nullValue);
        }

        public override ISeq seq()
        {
            if (_count == 0) return null;
            if (_entries == null)
            {
                var l = new List<IMapEntry>(_count);
                if (_hasNull) l.Add(MapEntry.create(null, _nullValue));
                _root?.Collect(l);
                _entries = l.ToArray();
            }
            return EntrySeq.create(_entries);
        }

        public override IPersistentMap meta() => _meta;
        public override IObj withMeta(IPersistentMap meta) => new PersistentHashMap(meta, _count, _root, _hasNull, _nullValue);
        public override IPersistentCollection empty() => (IPersistentCollection)EMPTY.withMeta(_meta);
    }

    // A sorted map kept as sorted key and value arrays, ordered by a comparator.
    public sealed class PersistentTreeMap : APersistentMap, Sorted
    {
        sealed class DefaultComparer : IComparer
        {
            public int Compare(object x, object y) => Util.compare(x, y);
        }

        public static readonly PersistentTreeMap EMPTY = new PersistentTreeMap(null, new DefaultComparer(), new object[0], new object[0]);

        readonly IPersistentMap _meta;
        readonly IComparer _comp;
        readonly object[] _keys, _vals;

        PersistentTreeMap(IPersistentMap meta, IComparer comp, object[] keys, object[] vals)
        {
            _meta = meta;
            _comp = comp;
            _keys = keys;
            _vals = vals;
        }

        public PersistentTreeMap(IComparer comp) : this(null, comp, new object[0], new object[0]) { }

        public static PersistentTreeMap create(IComparer comp, ISeq items)
        {
            IPersistentMap m = new PersistentTreeMap(comp);
            for (ISeq s = items; s != null; s = s.next().next())
            {
                if (s.next() == null) throw new ArgumentException("No value supplied for key: " + RT.printString(s.first()));
                m = m.assoc(s.first(), RT.second(s));
            }
            return (PersistentTreeMap)m;
        }

        public static PersistentTreeMap create(ISeq items) => create(EMPTY._comp, items);

        int Search(object key)
        {
            int lo = 0, hi = _keys.Length - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1, c = _comp.Compare(_keys[mid], key);
                if (c == 0) return mid;
                if (c < 0) lo = mid + 1; else hi = mid - 1;
            }
            return ~lo;
        }

        public IComparer comparator() => _comp;
        public object entryKey(object entry) => ((IMapEntry)entry).key();
        public override int count() => _keys.Length;

        public override object valAt(object key, object notFound)
        {
            int i = Search(key);
            return i >= 0 ? _vals[i] : notFound;
        }

        public override IMapEntry entryAt(object key)
        {
            int i = Search(key);
            return i >= 0 ? MapEntry.create(_keys[i], _vals[i]) : null;
        }

        public override IPersistentMap assoc(object key, object val)
        {
            int i = Search(key);
            if (i >= 0)
            {
                if (ReferenceEquals(_vals[i], val)) return this;
                object[] v = (object[])_vals.Clone();
                v[i] = val;
                return new PersistentTreeMap(_meta, _comp, _keys, v);
            }
            i = ~i;
            return new PersistentTreeMap(_meta, _comp, Insert(_keys, i, key), Insert(_vals, i, val));
        }

        static object[] Insert(object[] a, int i, object x)
        {
            object[] r = new object[a.Length + 1];
            Array.Copy(a, r, i);
            r[i] = x;
            Array.Copy(a, i, r, i + 1, a.Length - i);
            return r;
        }

        static object[] Remove(object[] a, int i)
        {
            object[] r = new object[a.Length - 1];
            Array.Copy(a, r, i);
            Array.Copy(a, i + 1, r, i, a.Length - i - 1);
            return r;
        }

        public override IPersistentMap without(object key)
        {
            int i = Search(key);
            return i < 0 ? this : new PersistentTreeMap(_meta, _comp, Remove(_keys, i), Remove(_vals, i));
        }

        public ISeq seq(bool ascending)
        {
            var es = new IMapEntry[_keys.Length];
            for (int i = 0; i < es.Length; i++)
            {
                int j = ascending ? i : es.Length - 1 - i;
                es[i] = MapEntry.create(_keys[j], _vals[j]);
            }
            return EntrySeq.create(es);
        }

        public override ISeq seq() => seq(true);
        public override IPersistentMap meta() => _meta;
        public override IObj withMeta(IPersistentMap meta) => new PersistentTreeMap(meta, _comp, _keys, _vals);
        public override IPersistentCollection empty() => new PersistentTreeMap(_meta, _comp, new object[0], new object[0]);
    }
}
