/*
 * Predicate-based helpers for enumerables and collections: IndexOfFirst finds the position of the
 * first match, RemoveFirst uses it to locate and remove that element, and ReplaceOrAdd builds on
 * RemoveFirst to swap an item in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORSAREX.Base
{
    public static class CollectionEx
    {
        /// <summary>
        /// Counts elements until the predicate holds; returns -1 when none match, including for an
        /// empty source.
        /// </summary>
        public static int IndexOfFirst<T>(this IEnumerable<T> source, Predicate<T> predicate)
        {
            bool matched = false;
            int i = 0;

            foreach (var v in source)
            {
                if (predicate(v))
                {
                    matched = true;
                    break;
                }

                i++;
            }

            if (!matched)
            {
                return -1;
            }

            return i;
        }

        /// <summary>
        /// The new item is added whether or not a match was removed; for a List [a,b,c], replacing
        /// b with d gives [a,c,d], so the position is not kept.
        /// </summary>
        public static bool ReplaceOrAdd<T>(this ICollection<T> coll, Predicate<T> predicate, T newItem)
        {
            bool removed = coll.RemoveFirst(predicate);
            coll.Add(newItem);
            return removed;
        }

        public static bool RemoveFirst<T>(this ICollection<T> source, Predicate<T> predicate)
        {
            bool removed = false;
            bool matched = false;
            T found = default(T);
            int index = source.IndexOfFirst(predicate);

            if (index >= 0)
            {
                found = source.ElementAt(index);
                matched = true;
            }

            if (matched)
            {
                removed = source.Remove(found);
            }

            return removed;
        }
    }
}
