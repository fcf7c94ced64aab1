/*
 * Turns any single value, null included, into a deferred one-item sequence.
 */
using System.Collections.Generic;

namespace ZalveLia.Workbench.XmlUtilities {
    public static class IEnumerableExt {
        public static IEnumerable<T> ToEnumerable<T>(this T item) {
            yield return item;
        }
    }
}
