// Replacement for ClojureCLR's clojure.lang: the enumerators that records use (RecordEnumerable, ImmutableDictionaryEnumerator).
using System;
using System.Collections;
using System.Collections.Generic;

namespace clojure.lang
{
    // Enumerates a record's entries: its basis fields in order, then its extension map's entries.
    public class RecordEnumerable : IEnumerable<object>, IEnumerator<object>
    {
        readonly ILookup _rec;
        readonly IPersistentVector _basis;
        readonly IEnumerator _ext;
        int _i = -1;
        object _current;

        public RecordEnumerable(ILookup rec, IPersistentVector basis, IEnumerator extmapEnum)
        {
            _rec = rec;
            _basis = basis;
            _ext = extmapEnum;
        }

        public IEnumerator<object> GetEnumerator() => this;
        IEnumerator IEnumerable.GetEnumerator() => this;

        public object Current => _current;

        public bool MoveNext()
        {
            if (_i + 1 < _basis.count())
            {
                _i++;
                object k = _basis.nth(_i);
                _current = MapEntry.create(k, _rec.valAt(k));
                return true;
            }
            _i = _basis.count();
            if (_ext != null && _ext.MoveNext())
            {
                _current = _ext.Current;
                return true;
            }
            return false;
        }

        public void Reset() => throw new NotSupportedException();
        public void Dispose() { }
    }
}

namespace clojure.lang.Runtime
{
    public class ImmutableDictionaryEnumerator : IDictionaryEnumerator
    {
        readonly IDictionary _dict;
        readonly object[] _keys;
        int _i = -1;

        public ImmutableDictionaryEnumerator(IDictionary dict)
        {
            _dict = dict;
            _keys = new object[dict.Count];
            dict.Keys.CopyTo(_keys, 0);
        }

        public DictionaryEntry Entry => _i >= 0 && _i < _keys.Length ? new DictionaryEntry(_keys[_i], _dict[_keys[_i]]) : throw new InvalidOperationException();
        public object Key => Entry.Key;
        public object Value => Entry.Value;
        public object Current => Entry;
        public bool MoveNext() => ++_i < _keys.Length;
        public void Reset() => _i = -1;
    }
}
