/*
 * Lets LINQ SequenceEqual take delegates by wrapping them in FuncEqualityComparer; elements are
 * compared pairwise in order, and a null comparer or hash throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORSAREX.Base
{
    public static class SequenceEqualEx
    {
        public static bool SequenceEqual<T>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, T, bool> comparer)
        {
            return first.SequenceEqual(second, new FuncEqualityComparer<T>(comparer));
        }

        public static bool SequenceEqual<T>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, T, bool> comparer, Func<T, int> hash)
        {
            return first.SequenceEqual(second, new FuncEqualityComparer<T>(comparer, hash));
        }
    }
}
