using System.Collections.Generic;

namespace LORLEVEX.Utilities
{
	/// <summary>
	/// Simple comparer that reverses the order of the wrapped forward comparer 
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[System.Diagnostics.DebuggerStepThrough]
	public class ReverseComparer<T> : IComparer<T>
	{
		private IComparer<T> m_forwardComparer;

		public static ReverseComparer<T> Default { get; private set; }
		/// <summary>
		/// Default wraps Comparer&lt;T&gt;.Default, one instance per T.
		/// </summary>
		static ReverseComparer() { Default = new ReverseComparer<T>(Comparer<T>.Default); }

		public ReverseComparer(IComparer<T> forwardComparer)
		{
			m_forwardComparer = forwardComparer;
		}

		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns>
		/// A signed integer that indicates the relative values of x and y, as shown in the following table.
		///  Value Meaning 
		///  Less than zero  x is greater than y.
		///  Zero  x equals y.  
		///  Greater than zero  x is less than y. 
		/// </returns>
		public int Compare(T x, T y)
		{
			// Negating swaps the order; a forward result of int.MinValue stays negative when
			// negated.
			return -m_forwardComparer.Compare(x, y);
		}
	}
}
