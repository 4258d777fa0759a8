using System;
using System.Collections.Generic;

namespace Alvavel.Libs.Utilities
{
    /// <summary>
    /// Several values under one key, each pair kept once. GetFirstItem and GetNextItem walk the
    /// values of a key and return the default value (0 for numbers) after the last one. Dispose
    /// empties the map, which stays usable.
    /// </summary>
    public class Multimap<K, V> : IDisposable
    {
        private readonly Dictionary<K, List<V>> _items = new Dictionary<K, List<V>>();
        private readonly Dictionary<K, int> _positions = new Dictionary<K, int>();

        public void Add(K key, V value)
        {
            List<V> values;
            if (!_items.TryGetValue(key, out values))
            {
                values = new List<V>();
                _items[key] = values;
            }
            if (!values.Contains(value))
            {
                values.Add(value);
            }
        }

        public void Delete(K key, V value)
        {
            List<V> values;
            if (_items.TryGetValue(key, out values))
            {
                values.Remove(value);
            }
        }

        public V GetFirstItem(K key)
        {
            _positions[key] = 0;
            return GetNextItem(key);
        }

        public V GetNextItem(K key)
        {
            List<V> values;
            int position;
            if (!_items.TryGetValue(key, out values) || !_positions.TryGetValue(key, out position) || position >= values.Count)
            {
                return default(V);
            }
            _positions[key] = position + 1;
            return values[position];
        }

        public void Dispose()
        {
            _items.Clear();
            _positions.Clear();
        }
    }
}
