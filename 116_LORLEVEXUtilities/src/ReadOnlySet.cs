/*
 * Wraps an ISet<T> as a read-only view. Queries, membership tests, counting, copying and
 * enumeration forward to the wrapped set. Each mutating ISet<T> and ICollection<T> member is
 * implemented explicitly and throws NotSupportedException, so mutators are reachable only through
 * an interface cast. The wrapper keeps a reference to the set rather than a copy, so changes made
 * through the original remain visible.
 */
using System.Collections.Generic;

namespace LORLEVEX.Utilities
{
	/// <summary>
	/// Provides an generic read-only set
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class ReadOnlySet<T> : ISet<T>, ICollection<T>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<T>, IReadOnlyCollection<T>
	{
		/// <summary>
		/// The only state; every non-throwing member reads through it.
		/// </summary>
		private ISet<T> m_set;

		/// <summary>
		/// No null check: a null set lets construction succeed, and the first forwarding call then
		/// throws NullReferenceException.
		/// </summary>
		public ReadOnlySet(ISet<T> set)
		{
			m_set = set;
		}
		#region ISet<T> explicit Members

		[System.Diagnostics.DebuggerStepThrough]
		bool ISet<T>.Add(T item)
		{
			// Throws for any argument, whether or not it is already present; the wrapped set is
			// not touched.
			throw new System.NotSupportedException();
		}

		[System.Diagnostics.DebuggerStepThrough]
		void ISet<T>.ExceptWith(System.Collections.Generic.IEnumerable<T> other)
		{
			throw new System.NotSupportedException();
		}

		[System.Diagnostics.DebuggerStepThrough]
		void ISet<T>.IntersectWith(System.Collections.Generic.IEnumerable<T> other)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// The subset and superset tests only read the set, so they forward unchanged; argument
		/// checks on other are left to the wrapped set.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		public bool IsProperSubsetOf(System.Collections.Generic.IEnumerable<T> other)
		{
			return m_set.IsProperSubsetOf(other);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public bool IsProperSupersetOf(System.Collections.Generic.IEnumerable<T> other)
		{
			return m_set.IsProperSupersetOf(other);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public bool IsSubsetOf(System.Collections.Generic.IEnumerable<T> other)
		{
			return m_set.IsSubsetOf(other);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public bool IsSupersetOf(System.Collections.Generic.IEnumerable<T> other)
		{
			return m_set.IsSupersetOf(other);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public bool Overlaps(System.Collections.Generic.IEnumerable<T> other)
		{
			return m_set.Overlaps(other);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public bool SetEquals(System.Collections.Generic.IEnumerable<T> other)
		{
			return m_set.SetEquals(other);
		}

		[System.Diagnostics.DebuggerStepThrough]
		void ISet<T>.SymmetricExceptWith(System.Collections.Generic.IEnumerable<T> other)
		{
			throw new System.NotSupportedException();
		}

		[System.Diagnostics.DebuggerStepThrough]
		void ISet<T>.UnionWith(System.Collections.Generic.IEnumerable<T> other)
		{
			throw new System.NotSupportedException();
		} 
		#endregion
		#region ICollection<T> explicit Members

		[System.Diagnostics.DebuggerStepThrough]
		void ICollection<T>.Add(T item)
		{
			throw new System.NotSupportedException();
		}

		[System.Diagnostics.DebuggerStepThrough]
		void ICollection<T>.Clear()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Reports true even when the wrapped set itself is writable.
		/// </summary>
		public bool IsReadOnly
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return true; }
		}

		[System.Diagnostics.DebuggerStepThrough]
		bool ICollection<T>.Remove(T item)
		{
			throw new System.NotSupportedException();
		} 
		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Enumerators come straight from the wrapped set, so its rules on changes made during
			// enumeration apply.
			return m_set.GetEnumerator();
		} 
		#endregion
		#region IEnumerable<T> Members

		System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
		{
			return m_set.GetEnumerator();
		}
		#endregion

		#region ICollection<T> Members

		[System.Diagnostics.DebuggerStepThrough]
		public bool Contains(T item)
		{
			return m_set.Contains(item);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public void CopyTo(T[] array, int arrayIndex)
		{
			// Bounds and null checks on array are left to the wrapped set.
			m_set.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_set.Count; }
		}
		#endregion
	}
}
