/*
 * ValidationDictionary wraps an IDictionary and raises Validating before each add, indexer set,
 * remove and clear. Handlers receive mutable event args and can rewrite the key and value before
 * the wrapped dictionary is changed, while reads pass straight through. ReadOnlyDictionaryWrap
 * presents a live dictionary whose values are a derived type as an IReadOnlyDictionary of the base
 * value type, converting each value as it is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Key and Value have public setters so Validating handlers can replace them; IsRemoving is
    /// fixed when the args are constructed.
    /// </summary>
    public class ValidationDictionaryEventArgs<TKey, TValue> : EventArgs
    {
        public TKey Key { get; set; }
        public TValue Value { get; set; }
        public bool IsRemoving { get; private set; }

        public ValidationDictionaryEventArgs(TKey key, TValue value, bool isRemoving)
        {
            Key = key;
            Value = value;
            IsRemoving = isRemoving;
        }
    }

    /// <summary>
    /// The TWrappedValue : TValue constraint lets each stored value convert implicitly on read.
    /// Nothing is copied, so the view always reflects the wrapped dictionary's current contents.
    /// </summary>
    public class ReadOnlyDictionaryWrap<TKey, TValue, TWrappedValue> : IReadOnlyDictionary<TKey, TValue>
        where TWrappedValue : TValue
    {
        private IDictionary<TKey, TWrappedValue> m_dictionary;

        public ReadOnlyDictionaryWrap(IDictionary<TKey, TWrappedValue> dictionary)
        {
            m_dictionary = dictionary;
        }

        public bool ContainsKey(TKey key)
        {
            return m_dictionary.ContainsKey(key);
        }

        public IEnumerable<TKey> Keys
        {
            [DebuggerStepThrough]
            get { return m_dictionary.Keys; }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            TWrappedValue tmpVal;

            var result = m_dictionary.TryGetValue(key, out tmpVal);
            // On a miss, tmpVal is default(TWrappedValue), which is what the caller receives.
            value = tmpVal;

            return result;
        }

        public IEnumerable<TValue> Values
        {
            get
            {
                // A lazy iterator: each enumeration reads the wrapped dictionary at that moment.
                foreach (var item in m_dictionary.Values)
                {
                    yield return item;
                }
            }
        }

        public TValue this[TKey key]
        {
            [DebuggerStepThrough]
            get { return m_dictionary[key]; }
        }

        public int Count
        {
            [DebuggerStepThrough]
            get { return m_dictionary.Count; }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            foreach (var item in m_dictionary)
            {
                yield return new KeyValuePair<TKey, TValue>(item.Key, item.Value);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

	public class ValidationDictionary<TKey, TValue> : IDictionary<TKey, TValue>, IReadOnlyDictionary<TKey, TValue>
	{
		public IDictionary<TKey, TValue> Dictionary { get; private set; }
		public event EventHandler<ValidationDictionaryEventArgs<TKey, TValue>> Validating;

		[DebuggerStepThrough]
		public ValidationDictionary(IDictionary<TKey, TValue> dictionary)
		{
			Dictionary = dictionary;
		}

		/// <summary>
		/// All handlers get this one args object, so each sees earlier handlers' changes. Whatever
		/// Key and Value hold afterwards is written back to the caller's variables.
		/// </summary>
		protected void Validate(ref TKey key, ref TValue value, bool isRemoving)
		{
			var eventArgs = new ValidationDictionaryEventArgs<TKey, TValue>(key, value, isRemoving);
			Validating.RaiseEvent(this, eventArgs);

			key = eventArgs.Key;
			value = eventArgs.Value;
		}

		public void Add(TKey key, TValue value)
		{
			Validate(ref key, ref value, false);
			Dictionary.Add(key, value);
		}

		[DebuggerStepThrough]
		public bool ContainsKey(TKey key)
		{
			return Dictionary.ContainsKey(key);
		}

		public ICollection<TKey> Keys
		{
			[DebuggerStepThrough]
			get { return Dictionary.Keys; }
		}

		public bool Remove(TKey key)
		{
            TValue val = default(TValue);
			// A removal knows no value, so handlers see default(TValue). They may rewrite the key,
			// but any value they set is ignored.
			Validate(ref key, ref val, true);
			return Dictionary.Remove(key);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			// Lookups, like the other read members, are never validated.
			return Dictionary.TryGetValue(key, out value);
		}

		public ICollection<TValue> Values
		{
			[DebuggerStepThrough]
			get { return Dictionary.Values; }
		}

		public TValue this[TKey key]
		{
			[DebuggerStepThrough]
			get
			{
				return Dictionary[key];
			}
			set
			{
				// An indexer set is validated as a non-removal, exactly like Add.
				Validate(ref key, ref value, false);
				Dictionary[key] = value;
			}
		}

		public void Add(KeyValuePair<TKey, TValue> item)
		{
			var key = item.Key;
			var value = item.Value;
			Validate(ref key, ref value, false);
			Dictionary.Add(new KeyValuePair<TKey, TValue>(key, value));
		}

		public void Clear()
		{
			// Each existing key is validated as a removal before anything is cleared. Keys
			// rewritten by handlers are ignored, and every entry is then cleared.
			foreach (var item in this)
			{
				var key = item.Key;
				TValue val = default(TValue);
				Validate(ref key, ref val, true);
			}
			Dictionary.Clear();
		}

		public bool Contains(KeyValuePair<TKey, TValue> item)
		{
			return Dictionary.Contains(item);
		}

		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			Dictionary.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			[DebuggerStepThrough]
			get { return Dictionary.Count; }
		}

		public bool IsReadOnly
		{
			[DebuggerStepThrough]
			get { return Dictionary.IsReadOnly; }
		}

		public bool Remove(KeyValuePair<TKey, TValue> item)
		{
			var key = item.Key;
            TValue val = default(TValue);
			Validate(ref key, ref val, true);
			// The pair removed uses the possibly rewritten key but the caller's original value; a
			// value set by a handler has no effect.
			return Dictionary.Remove(new KeyValuePair<TKey, TValue>(key, item.Value));
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			// Enumeration hands out the wrapped dictionary's own enumerator, without validation.
			return Dictionary.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable)Dictionary).GetEnumerator();
		}

		IEnumerable<TKey> IReadOnlyDictionary<TKey, TValue>.Keys
		{
			[DebuggerStepThrough]
			get { return Dictionary.Keys; }
		}

		IEnumerable<TValue> IReadOnlyDictionary<TKey, TValue>.Values
		{
			[DebuggerStepThrough]
			get { return Dictionary.Values; }
		}
	}
}
