/*
 * Adapts two caller-supplied delegates into an IEqualityComparer<T>: Equals and GetHashCode
 * forward straight to them.
 */
using System;
using System.Collections.Generic;

namespace LORLEVEX.Utilities
{
	/// <summary>
	/// Implements equality comparison based on provided delegate
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class DelegateEqualityComparer<T> : IEqualityComparer<T>
	{
		private Func<T, T, bool> m_equalityComparer;
		private Func<T, int> m_hashCodeProvider;

		public DelegateEqualityComparer(Func<T, T, bool> equalityComparer, Func<T, int> hashCodeProvider)
		{
			// Checked here because Equals and GetHashCode invoke the delegates with no null test;
			// the two must agree, with equal items giving equal hash codes.
			Guard.ArgumentNotNull(equalityComparer, "equalityComparer");
			Guard.ArgumentNotNull(hashCodeProvider, "hashCodeProvider");

			m_equalityComparer = equalityComparer;
			m_hashCodeProvider = hashCodeProvider;
		}
		public bool Equals(T x, T y)
		{
			return m_equalityComparer(x, y);
		}

		public int GetHashCode(T obj)
		{
			return m_hashCodeProvider(obj);
		}
	}
}
