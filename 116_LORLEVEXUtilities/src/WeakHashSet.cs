/*
 * Holds a set of objects without keeping them alive. Each item is stored as a WeakRefKey, a
 * WeakReference that also carries the hash code taken when it was added. These keys sit in a
 * HashSet whose WeakEqualityComparer uses that stored hash, so an entry keeps its bucket after its
 * target is collected. Add and Remove purge dead entries first; Count and CopyTo may still include
 * dead ones, while enumeration skips them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LORLEVEX.Utilities
{
	/// <summary>
	/// Implements an in-memory HashSet of weak references that supports garbage collection
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class WeakHashSet<T> : ICollection<T>, IEnumerable<T> where T : class
	{
		private HashSet<WeakRefKey> m_hashSet;
		private IEqualityComparer<T> m_equalityComparer;

		public WeakHashSet() : this(RefEqualityComparer<T>.Instance) { }

		public WeakHashSet(IEqualityComparer<T> comparer)
		{
			if (comparer == null)
			{
				throw new ArgumentNullException("comparer");
			}
			m_equalityComparer = comparer;
			m_hashSet = new HashSet<WeakRefKey>(new WeakEqualityComparer(comparer));
		}

		#region Garbage Collection

		public void RemoveWeakReferences()
		{
			m_hashSet.RemoveWhere(item => !item.IsAlive);
		}
		#endregion

		#region ICollection<T> Members

		public void Add(T item)
		{
			RemoveWeakReferences();
			// The hash is computed now, while item is strongly held, and is not recomputed later.
			m_hashSet.Add(new WeakRefKey(item, m_equalityComparer.GetHashCode(item)));
		}

		public void Clear()
		{
			m_hashSet.Clear();
		}

		public bool Contains(T item)
		{
			return m_hashSet.Contains(new WeakRefKey(item, m_equalityComparer.GetHashCode(item)));
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			foreach (var item in m_hashSet)
			{
				// A collected entry not yet purged writes null here.
				array[arrayIndex] = item.Target;
				++arrayIndex;
			}
		}

		public int Count
		{
			get { return m_hashSet.Count; }
		}

		bool ICollection<T>.IsReadOnly
		{
			get
			{
				return ((ICollection<WeakRefKey>)m_hashSet).IsReadOnly;
			}
		}

		public bool Remove(T item)
		{
			RemoveWeakReferences();
			return m_hashSet.Remove(new WeakRefKey(item, m_equalityComparer.GetHashCode(item)));
		}
		#endregion

		#region IEnumerable<T> Members

		public IEnumerator<T> GetEnumerator()
		{
			foreach (var item in m_hashSet)
			{
				// Target is copied to a local before IsAlive is checked, so a live object can't be
				// collected between the check and the yield.
				T target = item.Target;
				if (item.IsAlive)
				{
					yield return target;
				}
			}
		}
		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		} 
		#endregion

		#region WeakRefKey

		[System.Diagnostics.DebuggerStepThrough]
		internal class WeakRefKey : WeakReference
		{
			public readonly Int32 HashCode;

			/// <summary>
			/// false makes this a short weak reference: Target turns null once the object is
			/// collected.
			/// </summary>
			public WeakRefKey(T value, Int32 hash) : base(value, false) { HashCode = hash; }

			public WeakRefKey() : base(null) { HashCode = 0; }
			public new T Target
			{
				get
				{
					return base.Target as T;
				}
				set
				{
					base.Target = value;
				}
			}
		}

		#endregion
		#region WeakEqualityComparer

		/// <summary>
		/// An IEqualityComparer that assesses equality between a WeakRefKey and another
		/// </summary>
		internal class WeakEqualityComparer : IEqualityComparer<WeakRefKey>
		{
			private IEqualityComparer<T> m_comparer;

			public WeakEqualityComparer(IEqualityComparer<T> comparer)
			{
				m_comparer = comparer;
			}

			#region Equals

			public new bool Equals(WeakRefKey x, WeakRefKey y)
			{
				if (x.HashCode != y.HashCode)
				{
					return false;
				}
				T xtar = x.Target, ytar = y.Target;
				// Targets are read into locals first so they stay alive while compared; a dead key
				// never matches a live one, even with the same hash.
				if (x.IsAlive != y.IsAlive) { return false; }
				return m_comparer.Equals(xtar, ytar);
			}
			#endregion
			#region GetHashCode

			[System.Diagnostics.DebuggerStepThrough]
			public int GetHashCode(WeakRefKey obj)
			{
				return obj.HashCode;
			} 
			#endregion
		} 
		#endregion
	}
}
