using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// A static class defining some useful extension methods on collections and enumerables.
    /// </summary>
    public static class Collections
    {
        /// <summary>
        /// Per-item bookkeeping for Compare: which input each distinct item was seen in, and
        /// whether it has already been put in an output list.
        /// </summary>
        internal class AppearsInCollection
        {
            public bool appearsInA;
            public bool appearsInB;
            public bool isReported;

            public AppearsInCollection(bool appearsInA, bool appearsInB)
            {
                this.appearsInA = appearsInA;
                this.appearsInB = appearsInB;
                this.isReported = false;
            }
        }

        /// <summary>
        /// Compares two lists and produces three lists: items unique to the first list, items unique to
        /// the second list, and items common to both.  Effectively, this introduces a third dimension
        /// of comparison compared to the existing .Except(), .Intersect(), and .Union() linq extension
        /// methods.
        /// </summary>
        public static void Compare<T>(this IEnumerable<T> collA, IEnumerable<T> collB,
            out IList<T> itemsInAonly, out IList<T> itemsInBonly, out IList<T> itemsInCommon,
            IEqualityComparer<T> comparer)
        {
            // The comparer decides what counts as a duplicate; a null comparer means the default
            // equality for T.
            Dictionary<T, AppearsInCollection> allItems = 
                new Dictionary<T, AppearsInCollection>(comparer);

            // Fill the dictionary with the values of both collections (entries already present are
            // not added again, so there are no duplicates). Keep track of which collections the
            // entries occur in.
            if (collA != null)
            {
                foreach (T item in collA)
                {
                    // Only the first occurrence in A is kept, so duplicates within A collapse to
                    // one entry.
                    if (!allItems.ContainsKey(item))
                    {
                        allItems[item] = new AppearsInCollection(true, false);
                    }
                }
            }
            if (collB != null)
            {
                foreach (T item in collB)
                {
                    if (!allItems.ContainsKey(item))
                    {
                        // Items first seen in B start as B-only; a later match in A is impossible
                        // because A was read completely first.
                        allItems[item] = new AppearsInCollection(false, true);
                    }
                    else
                    {
                        // Note that if this entry is in both collections and has a duplicate, we won't register
                        // the dup as being in the B collection.  That's fine for our purposes.
                        allItems[item].appearsInB = true;
                    }
                }
            }

            // Now iterate the A and B collections, determining which items appear only in A or B
            // and which appear in both.  Note that we do not preserve duplicates.
            itemsInAonly = new List<T>();
            // Output order follows first appearance, A before B; for example A = {1,2,2} and B =
            // {2,3} give AOnly {1}, BOnly {3} and Common {2}.
            itemsInBonly = new List<T>();
            itemsInCommon = new List<T>();

            if (collA != null)
            {
                foreach (T item in collA)
                {
                    // isReported makes each distinct item land in exactly one output list once,
                    // even when it repeats.
                    if (!allItems[item].isReported)
                    {
                        if (allItems[item].appearsInB)
                        {
                            itemsInCommon.Add(item);
                        }
                        else
                        {
                            itemsInAonly.Add(item);
                        }

                        allItems[item].isReported = true;
                    }
                }
            }
            if (collB != null)
            {
                foreach (T item in collB)
                {
                    if (!allItems[item].isReported)
                    {
                        // Items present in both inputs were already reported during the A pass, so
                        // only B-only items remain to add here.
                        if (!allItems[item].appearsInA)
                        {
                            itemsInBonly.Add(item);
                        }

                        allItems[item].isReported = true;
                    }
                }
            }

            return;
        }

        /// <summary>
        /// DOES contain check with predicate.
        /// </summary>
        public static bool Contains<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            // An empty source yields -1, so the result is false; null arguments throw in
            // IndexOfFirst.
            return source.IndexOfFirst(predicate) != -1;
        }

        /// <summary>
        /// Finds the first index in a sequence of items matching a predicate.  If no match,
        /// returns -1.
        /// </summary>
        public static int IndexOfFirst<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            Utility.VerifyParamNotNull(source, "source");
            Utility.VerifyParamNotNull(predicate, "predicate");

            bool wasFound = false;
            int index = 0;

            foreach (T item in source)
            {
                // The predicate is called in order and stops at the first match, so any side
                // effects in it run only up to that item.
                if (predicate(item))
                {
                    wasFound = true;
                    break;
                }
                index++;
            }

            if (!wasFound)
            {
                return -1;
            }

            return index;
        }


        /// <summary>
        /// Replaces the first item found matching a predicate with a new item.  If no such item is found,
        /// returns false.  If called on a list, the new item is preserved in that location, otherwise
        /// it is appended to the end of the collection.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="coll">Collection to do the replacement on</param>
        /// <param name="predicate">Predicate to use to identify the item, or null to just match the first one</param>
        /// <param name="newItem">The new item to replace the first old item with</param>
        /// <returns>True if the item was found and replaced, false if not</returns>
        public static bool Replace<T>(this ICollection<T> coll, Func<T, bool> predicate, T newItem)
        {
            Utility.VerifyParamNotNull(coll, "coll");
            Utility.VerifyParamNotNull(predicate, "predicate");

            bool retVal = false;

            // Only a concrete List<T> gets in-place replacement; other IList<T> types take the
            // remove-then-append path and the new item moves to the end.
            IList<T> list = coll as List<T>;
            if (list != null)
            {
                int index = list.IndexOfFirst(predicate);

                if (index >= 0)
                {
                    // Remove then insert at the same index keeps the position, so the list length
                    // stays the same.
                    list.RemoveAt(index);
                    list.Insert(index, newItem);
                    retVal = true;
                }
            }
            else
            {
                // Just remote the existing item (if there is any) and add the new item
                if (coll.RemoveFirst(predicate))
                {
                    coll.Add(newItem);
                    retVal = true;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Replaces the first item found matching a predicate with a new item.  If no such item is found,
        /// appends that item to the collection.  Identical to Replace except that appending new items is
        /// allowed and does not return false.  If you're going to be doing a lot of these ReplaceOrAdd()
        /// operations, create the collection as a List to get better performance, as unders List we don't
        /// need to remove the item and then re-add it.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="coll">Collection to do the replacement/addition on</param>
        /// <param name="predicate">Predicate to use to identify the item, or null to just match the first one</param>
        /// <param name="newItem">The new item to replace the first old item with</param>
        /// <returns>True if an old item was replaced, false if the new item was added with no old item to replace</returns>
        public static bool ReplaceOrAdd<T>(this ICollection<T> coll, Func<T, bool> predicate, T newItem)
        {
            Utility.VerifyParamNotNull(coll, "coll");
            Utility.VerifyParamNotNull(predicate, "predicate");

            bool retVal = false;

            // Unlike Replace, any IList<T> keeps the position here, arrays included; a fixed-size
            // IList throws on RemoveAt.
            IList<T> list = coll as IList<T>;
            if (list != null)
            {
                int index = list.IndexOfFirst(predicate);

                if (index >= 0)
                {
                    list.RemoveAt(index);
                    list.Insert(index, newItem);
                    retVal = true;
                }
                else
                {
                    // Just add to the end of the list
                    list.Add(newItem);
                }
            }
            else
            {
                // Remote existing (if any) and add at the end of Collection<>
                if (coll.RemoveFirst(predicate))
                {
                    retVal = true;
                }
                // The item is added whether or not a match was removed, so the collection always
                // ends up containing newItem.
                coll.Add(newItem);
            }

            return retVal;
        }

        /// <summary>
        /// Removes the first element matching a predicate (or just the first element if no
        /// predicate is specified) from a collection.  Returns true if the item was removed,
        /// false if it was not (because it's not in the collection).
        /// </summary>
        public static bool RemoveFirst<T>(this ICollection<T> source, Func<T, bool> predicate)
        {
            // A null source or predicate throws here, because this method has no argument checks
            // of its own.
            bool retVal = false;
            bool foundValue = false;
            T valueToRemove = default(T);

            foreach (T item in source)
            {
                if (predicate(item))
                {
                    valueToRemove = item;
                    foundValue = true;
                    break;
                }
            }

            if (foundValue)
            {
                // Remove the item explicitly rather than removing based on the predicate
                // so that we remove exactly one item rather than all items matching the predicate.
                retVal = source.Remove(valueToRemove);
            }

            return retVal;
        }
    }
}
