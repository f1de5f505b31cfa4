// Replacement for ClojureCLR's clojure.lang: seqs (ASeq, Cons, LazySeq, ArraySeq, StringSeq, EnumeratorSeq, chunks, lists).
using System;
using System.Collections;
using System.Collections.Generic;

namespace clojure.lang
{
    /// <summary>
    /// Every seq here is built on first and next. ASeq adds counting, element-wise equality and a
    /// cached ordered hash on top of them. LazySeq calls its function once under a lock and unwraps
    /// nested LazySeqs before taking the seq. Array and string seqs step an index, and the
    /// enumerator seq caches each next cell so the enumerator is read once. PersistentList stores
    /// the count in every cell, and ChunkedCons drops through its chunk before moving on to the
    /// rest.
    /// </summary>
    public abstract class ASeq : ISeq, Sequential, IHashEq, IObj, IEnumerable
    {
        protected readonly IPersistentMap _meta;
        int _hasheq;

        protected ASeq() { }
        protected ASeq(IPersistentMap meta) { _meta = meta; }

        public abstract object first();
        public abstract ISeq next();
        public virtual ISeq more() => next() ?? (ISeq)PersistentList.EMPTY;
        public virtual ISeq seq() => this;
        public virtual ISeq cons(object o) => new Cons(o, this);
        IPersistentCollection IPersistentCollection.cons(object o) => cons(o);
        public virtual IPersistentCollection empty() => PersistentList.EMPTY;

        public virtual int count()
        {
            int i = 1;
            for (ISeq s = next(); s != null; s = s.next(), i++)
                if (s is Counted c) return i + c.count();
            return i;
        }

        public IPersistentMap meta() => _meta;
        public virtual IObj withMeta(IPersistentMap meta) => new Cons(meta, first(), more());

        public virtual bool equiv(object o) => SeqEquiv(this, o);
        public override bool Equals(object o) => SeqEquiv(this, o);
        public int hasheq() => _hasheq != 0 ? _hasheq : (_hasheq = Murmur3.hashOrdered(this));
        public override int GetHashCode() => hasheq();
        public override string ToString() => RT.printString(this);
        public IEnumerator GetEnumerator() => new SeqEnumerator(this);

        // Element-wise = of a seq against any sequential thing.
        internal static bool SeqEquiv(ISeq s, object o)
        {
            if (!(o is Sequential || o is IList)) return false;
            ISeq ms = RT.seq(o);
            for (; s != null; s = s.next(), ms = ms.next())
                if (ms == null || !Util.equiv(s.first(), ms.first())) return false;
            return ms == null;
        }
    }

    public sealed class Cons : ASeq
    {
        readonly object _first;
        readonly ISeq _more;

        public Cons(object first, ISeq more) { _first = first; _more = more; }
        public Cons(IPersistentMap meta, object first, ISeq more) : base(meta) { _first = first; _more = more; }

        public override object first() => _first;
        public override ISeq next() => _more?.seq();
        public override ISeq more() => _more ?? (ISeq)PersistentList.EMPTY;
        public override IObj withMeta(IPersistentMap meta) => new Cons(meta, _first, _more);
    }

    public sealed class LazySeq : ISeq, Sequential, IPending, IHashEq, IObj, IEnumerable
    {
        readonly IPersistentMap _meta;
        IFn _fn;
        object _sv;
        ISeq _s;

        public LazySeq(IFn fn) { _fn = fn; }
        LazySeq(IPersistentMap meta, ISeq s) { _meta = meta; _s = s; }

        object sval()
        {
            lock (this)
            {
                if (_fn != null)
                {
                    _sv = _fn.invoke();
                    _fn = null;
                }
                return _sv ?? _s;
            }
        }

        public ISeq seq()
        {
            lock (this)
            {
                sval();
                if (_sv != null)
                {
                    object ls = _sv;
                    _sv = null;
                    while (ls is LazySeq l) ls = l.sval();
                    _s = RT.seq(ls);
                }
                return _s;
            }
        }

        public bool isRealized() { lock (this) return _fn == null; }
        public object first() => seq()?.first();
        public ISeq next() => seq()?.next();
        public ISeq more() => seq()?.more() ?? PersistentList.EMPTY;
        public ISeq cons(object o) => new Cons(o, this);
        IPersistentCollection IPersistentCollection.cons(object o) => cons(o);
        public IPersistentCollection empty() => PersistentList.EMPTY;
        public int count() => RT.count(seq());
        public bool equiv(object o) => seq() is ISeq s ? s.equiv(o) : (o is Sequential || o is IList) && RT.seq(o) == null;
        public override bool Equals(object o) => equiv(o);
        public int hasheq() => Murmur3.hashOrdered(this);
        public override int GetHashCode() => hasheq();
        public IPersistentMap meta() => _meta;
        public IObj withMeta(IPersistentMap meta) => new LazySeq(meta, seq());
        public IEnumerator GetEnumerator() => new SeqEnumerator(seq());
        public override string ToString() => RT.printString(this);
    }

    public sealed class ArraySeq : ASeq, IndexedSeq
    {
        readonly object[] _array;
        readonly int _i;

        ArraySeq(IPersistentMap meta, object[] array, int i) : base(meta) { _array = array; _i = i; }

        // Null for an empty array, as Clojure's ArraySeq.create.
        public static ArraySeq create(params object[] array) =>
            array == null || array.Length == 0 ? null : new ArraySeq(null, array, 0);

        public override object first() => _array[_i];
        public override ISeq next() => _i + 1 < _array.Length ? new ArraySeq(null, _array, _i + 1) : null;
        public override int count() => _array.Length - _i;
        public int index() => _i;
        public override IObj withMeta(IPersistentMap meta) => new ArraySeq(meta, _array, _i);
    }

    public sealed class StringSeq : ASeq, IndexedSeq
    {
        readonly string _s;
        readonly int _i;

        StringSeq(IPersistentMap meta, string s, int i) : base(meta) { _s = s; _i = i; }

        public static StringSeq create(string s) => string.IsNullOrEmpty(s) ? null : new StringSeq(null, s, 0);

        public override object first() => _s[_i];
        public override ISeq next() => _i + 1 < _s.Length ? new StringSeq(null, _s, _i + 1) : null;
        public override int count() => _s.Length - _i;
        public int index() => _i;
        public override IObj withMeta(IPersistentMap meta) => new StringSeq(meta, _s, _i);
    }

    // A seq over an enumerator; each element is read once and cached.
    public sealed class EnumeratorSeq : ASeq
    {
        readonly IEnumerator _e;
        readonly object _first;
        ISeq _rest;
        bool _restDone;

        EnumeratorSeq(IEnumerator e, object first) { _e = e; _first = first; }

        public static EnumeratorSeq create(IEnumerator e) => e.MoveNext() ? new EnumeratorSeq(e, e.Current) : null;

        public override object first() => _first;

        public override ISeq next()
        {
            lock (_e)
            {
                if (!_restDone)
                {
                    _rest = create(_e);
                    _restDone = true;
                }
                return _rest;
            }
        }
    }

    public sealed class SeqEnumerator : IEnumerator<object>
    {
        readonly ISeq _start;
        ISeq _cur;
        bool _started;

        public SeqEnumerator(ISeq s) { _start = s; }

        public object Current => _started && _cur != null ? _cur.first() : throw new InvalidOperationException();

        public bool MoveNext()
        {
            if (!_started) { _started = true; _cur = _start; }
            else if (_cur != null) _cur = _cur.next();
            return _cur != null;
        }

        public void Reset() { _started = false; _cur = null; }
        public void Dispose() { }
    }

    public sealed class EmptyList : IPersistentList, ISeq, Counted, IHashEq, IObj, IEnumerable
    {
        static readonly int Hasheq = Murmur3.hashOrdered(Array.Empty<object>());
        readonly IPersistentMap _meta;

        internal EmptyList(IPersistentMap meta) { _meta = meta; }

        public object first() => null;
        public ISeq next() => null;
        public ISeq more() => this;
        public ISeq seq() => null;
        public ISeq cons(object o) => new PersistentList(_meta, o, null, 1);
        IPersistentCollection IPersistentCollection.cons(object o) => cons(o);
        public IPersistentCollection empty() => this;
        public int count() => 0;
        public object peek() => null;
        public IPersistentStack pop() => throw new InvalidOperationException("Can't pop empty list");
        public bool equiv(object o) => (o is Sequential || o is IList) && RT.seq(o) == null;
        public override bool Equals(object o) => equiv(o);
        public int hasheq() => Hasheq;
        public override int GetHashCode() => Hasheq;
        public IPersistentMap meta() => _meta;
        public IObj withMeta(IPersistentMap meta) => new EmptyList(meta);
        public IEnumerator GetEnumerator() { yield break; }
        public override string ToString() => "()";
    }

    public sealed class PersistentList : ASeq, IPersistentList, Counted
    {
        public static readonly EmptyList EMPTY = new EmptyList(null);

        readonly object _first;
        readonly IPersistentList _rest;
        readonly int _count;

        internal PersistentList(IPersistentMap meta, object first, IPersistentList rest, int count) : base(meta)
        {
            _first = first;
            _rest = rest;
            _count = count;
        }

        public PersistentList(object first) : this(null, first, null, 1) { }

        public static IPersistentList create(IList init)
        {
            IPersistentList r = EMPTY;
            for (int i = init.Count - 1; i >= 0; i--) r = (IPersistentList)r.cons(init[i]);
            return r;
        }

        public override object first() => _first;
        public override ISeq next() => _count == 1 ? null : (ISeq)_rest;
        public override int count() => _count;
        public override ISeq cons(object o) => new PersistentList(_meta, o, this, _count + 1);
        public override IPersistentCollection empty() => (IPersistentCollection)EMPTY.withMeta(_meta);
        public object peek() => _first;
        public IPersistentStack pop() => _rest ?? (IPersistentStack)EMPTY.withMeta(_meta);
        public override IObj withMeta(IPersistentMap meta) => new PersistentList(meta, _first, _rest, _count);
    }

    public sealed class ArrayChunk : IChunk
    {
        readonly object[] _array;
        readonly int _off, _end;

        public ArrayChunk(object[] array) : this(array, 0, array.Length) { }
        public ArrayChunk(object[] array, int off, int end) { _array = array; _off = off; _end = end; }

        public object nth(int i) => _array[_off + i];
        public object nth(int i, object notFound) => i >= 0 && i < count() ? nth(i) : notFound;
        public int count() => _end - _off;

        public IChunk dropFirst()
        {
            if (_off == _end) throw new InvalidOperationException("dropFirst of empty chunk");
            return new ArrayChunk(_array, _off + 1, _end);
        }

        public object reduce(IFn f, object start)
        {
            object ret = start;
            for (int i = _off; i < _end; i++) ret = f.invoke(ret, _array[i]);
            return ret;
        }
    }

    public sealed class ChunkBuffer : Counted
    {
        object[] _buffer;
        int _end;

        public ChunkBuffer(int capacity) { _buffer = new object[capacity]; }

        public void add(object o) => _buffer[_end++] = o;

        public IChunk chunk()
        {
            ArrayChunk ret = new ArrayChunk(_buffer, 0, _end);
            _buffer = null;
            return ret;
        }

        public int count() => _end;
    }

    public sealed class ChunkedCons : ASeq, IChunkedSeq
    {
        readonly IChunk _chunk;
        readonly ISeq _more;

        public ChunkedCons(IChunk chunk, ISeq more) : this(null, chunk, more) { }
        ChunkedCons(IPersistentMap meta, IChunk chunk, ISeq more) : base(meta) { _chunk = chunk; _more = more; }

        public override object first() => _chunk.nth(0);
        public override ISeq next() => _chunk.count() > 1 ? new ChunkedCons(_chunk.dropFirst(), _more) : chunkedNext();
        public override ISeq more() => _chunk.count() > 1 ? new ChunkedCons(_chunk.dropFirst(), _more) : chunkedMore();
        public IChunk chunkedFirst() => _chunk;
        public ISeq chunkedNext() => chunkedMore().seq();
        public ISeq chunkedMore() => _more ?? PersistentList.EMPTY;
        public override IObj withMeta(IPersistentMap meta) => new ChunkedCons(meta, _chunk, _more);
    }
}
