using System.Collections.Generic;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A dictionary in which several keys can map to one value, with the reverse view from each
    /// value to the keys that map to it.
    /// </summary>
    public interface IManyToOneDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        IDictionary<TValue, ICollection<TKey>> ValueKeys { get; }
    }
}
