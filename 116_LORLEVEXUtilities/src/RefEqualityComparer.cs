using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Compares objects by reference only, ignoring any Equals/GetHashCode override.
    /// </summary>
    public sealed class RefEqualityComparer<T> : IEqualityComparer<T> where T : class
    {
        public static readonly RefEqualityComparer<T> Instance = new RefEqualityComparer<T>();

        private RefEqualityComparer()
        {
        }

        public bool Equals(T x, T y) => ReferenceEquals(x, y);

        public int GetHashCode(T obj) => RuntimeHelpers.GetHashCode(obj);
    }
}
