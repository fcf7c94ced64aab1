namespace TORLELIX.Utility
{
    #region References
    using System;
    using System.Collections.Generic;
    using System.Linq;
    #endregion

    /// <summary>
    /// Class which extends System.Collections.Generic.IEnumerable&lt;T&gt; interface.
    /// </summary>
    public class FuncEqualityComparer<T> : IEqualityComparer<T>
    {
        /// <summary>
        /// The comparer used to verify whether two objects are equal.
        /// </summary>
        private readonly Func<T, T, bool> comparer_;

        /// <summary>
        /// The function used to generate hash code.
        /// </summary>
        private readonly Func<T, int> hash_;

        /// <summary>
        /// Initializes a new instance of FuncEqualityComparer with only customized comparer function.
        /// </summary>
        /// <param name="comparer">The comparer customized.</param>
        public FuncEqualityComparer(Func<T, T, bool> comparer)
            : this(comparer, t => t.GetHashCode())
        {
        }

        /// <summary>
        /// Initializes a new instance of FuncEqualityComparer with customized comparer function and hash function.
        /// </summary>
        /// <param name="comparer">The comparer customized.</param>
        /// <param name="hash">The hash customized.</param>
        public FuncEqualityComparer(Func<T, T, bool> comparer, Func<T, int> hash)
        {
            this.comparer_ = comparer;
            this.hash_ = hash;
        }

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="x">The first object of type T to compare.</param>
        /// <param name="y">The second object of type T to compare.</param>
        /// <returns>trur if the specified objects are equal; otherwise, false.</returns>
        public bool Equals(T x, T y)
        {
            // The comparer must agree with the hash: equal items must give equal hash codes for
            // hashed collections.
            return this.comparer_(x, y);
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> for which a hash code is to be returned.</param>
        /// <returns>A hash code for the specified object.</returns>
        /// <exception cref="T:System.ArgumentNullException">The type of <paramref name="obj"/> is a reference type and <paramref name="obj"/> is null.</exception>
        public int GetHashCode(T obj)
        {
            return this.hash_(obj);
        }
    }

    /// <summary>
    /// Class which is a static class which extends functions of System.Collections.Generic.IEnumerable&lt;T&gt; interface.
    /// </summary>
    public static class SequenceEqualExtensions
    {
        /// <summary>
        /// Determines whether two sequences are equal by comparing the objects returned by each object in the sequences by using the specified comparer.
        /// </summary>
        /// <typeparam name="T">The type of the sequences.</typeparam>
        /// <param name="first">A System.Collections.Generic.IEnumerable&lt;T&gt; to compare to second.</param>
        /// <param name="second">A System.Collections.Generic.IEnumerable&lt;T&gt; to compare to the first sequence.</param>
        /// <param name="comparer">The function representing the comparer to use to test whether values are equal.</param>
        /// <returns>true if the two context are equal; otherwise, false.</returns>
        public static bool SequenceEqual<T>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, T, bool> comparer)
        {
            // SequenceEqual only calls Equals, so the hash function is not used here.
            return first.SequenceEqual(second, new FuncEqualityComparer<T>(comparer));
        }

        /// <summary>
        /// Determines whether two sequences are equal by comparing the objects returned by each object in the sequences by using the specified comparer and hash functions.
        /// </summary>
        /// <typeparam name="T">The type of the sequences.</typeparam>
        /// <param name="first">A System.Collections.Generic.IEnumerable&lt;T&gt; to compare to second.</param>
        /// <param name="second">A System.Collections.Generic.IEnumerable&lt;T&gt; to compare to the first sequence.</param>
        /// <param name="comparer">The function representing the comparer to use to test whether values are equal.</param>
        /// <param name="hash">The function representing the hash to generate to test whether values are equal.</param>
        /// <returns>true if the two context are equal; otherwise, false.</returns>
        public static bool SequenceEqual<T>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, T, bool> comparer, Func<T, int> hash)
        {
            // Both sequences must be non-null; the library throws ArgumentNullException otherwise.
            return first.SequenceEqual(second, new FuncEqualityComparer<T>(comparer, hash));
        }
    }
}
