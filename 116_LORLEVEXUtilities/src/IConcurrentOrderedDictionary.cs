using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A thread-safe dictionary that keeps its entries in order, with the members of
    /// ConcurrentDictionary on top of the dictionary and list views.
    /// </summary>
    public interface IConcurrentOrderedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, IReadOnlyDictionary<TKey, TValue>,
        IList<KeyValuePair<TKey, TValue>>, IDictionary, IList, IProducerConsumerCollection<KeyValuePair<TKey, TValue>>
    {
        new ICollection<TKey> Keys { get; }
        new ICollection<TValue> Values { get; }
        new int Count { get; }
        new TValue this[TKey key] { get; set; }
        new bool ContainsKey(TKey key);
        new bool TryGetValue(TKey key, out TValue value);
        new void Clear();
        new IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator();
        new void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex);

        bool IsEmpty { get; }
        TValue AddOrUpdate(TKey key, Func<TKey, TValue> addValueFactory, Func<TKey, TValue, TValue> updateValueFactory);
        TValue AddOrUpdate(TKey key, TValue addValue, Func<TKey, TValue, TValue> updateValueFactory);
        TValue GetOrAdd(TKey key, Func<TKey, TValue> valueFactory);
        TValue GetOrAdd(TKey key, TValue value);
        bool TryAdd(TKey key, TValue value);
        bool TryRemove(TKey key, out TValue value);
        bool TryUpdate(TKey key, TValue newValue, TValue comparisonValue);
    }
}
