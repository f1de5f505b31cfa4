using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Components.WorldInput
{
    /// <summary>
    /// Values by key, several to a key, in the order added.
    /// </summary>
    public class MultiHashMap<TKey, TValue> : IEnumerable<KeyValuePair<TKey, IEnumerable<TValue>>>
    {
        private readonly Dictionary<TKey, List<TValue>> _map = new Dictionary<TKey, List<TValue>>();

        public void Add(TKey key, TValue value)
        {
            if (!_map.TryGetValue(key, out var values)) _map[key] = values = new List<TValue>();
            values.Add(value);
        }

        /// <summary>A key left with no value goes.</summary>
        public void Remove(TKey key, TValue value)
        {
            if (!_map.TryGetValue(key, out var values)) return;
            values.Remove(value);
            if (values.Count == 0) _map.Remove(key);
        }

        public IEnumerable<TKey> Keys => _map.Keys;

        /// <summary>The key's values; none for a key not in the map.</summary>
        public IEnumerable<TValue> this[TKey key] => _map.TryGetValue(key, out var values) ? values.ToArray() : new TValue[0];

        public bool IsEmpty => _map.Count == 0;

        public IEnumerator<KeyValuePair<TKey, IEnumerable<TValue>>> GetEnumerator() =>
            _map.Select(kv => new KeyValuePair<TKey, IEnumerable<TValue>>(kv.Key, kv.Value.ToArray())).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
