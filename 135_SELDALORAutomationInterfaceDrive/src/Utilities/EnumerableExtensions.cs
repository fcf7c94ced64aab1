/*
 * Wraps a single value, even null, in a lazily produced one-item sequence.
 */
using System.Collections.Generic;

namespace SELDALOR.AutomationInterface.Drive.Utilities
{
    internal static class EnumerableExtensions
    {
        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }
    }
}
