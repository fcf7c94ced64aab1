using System;
using System.Collections.Generic;

namespace TORLELIX.Utility
{
    /// <summary>
    /// Extension helpers that compare and edit collections using predicates.
    /// </summary>
    public static class Collections
    {
        #region AppearsInCollection
        /// <summary>
        /// Tracks, for one distinct key, which collections hold it and whether it has already been
        /// written to a result list.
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
        #endregion

        /// <summary>
        /// Compare 2 collections to see what is in both, what is in one but not the other.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collA"></param>
        /// <param name="collB"></param>
        /// <param name="itemsInAonly"></param>
        /// <param name="itemsInBonly"></param>
        /// <param name="itemsInCommon"></param>
        /// <param name="comparer"></param>
        public static void Compare<T>(this IEnumerable<T> collA, IEnumerable<T> collB,
            out IList<T> itemsInAonly,
            out IList<T> itemsInBonly,
            out IList<T> itemsInCommon,
            IEqualityComparer<T> comparer
            )
        {
            //Populate the dictionary with elements in A
            Dictionary<T, AppearsInCollection> dict = new Dictionary<T, AppearsInCollection>(comparer);
            // The dictionary needs non-null keys, so a null item throws. A null comparer means the
            // default equality comparer.
            if (collA != null)
            {
                foreach (var item in collA)
                {
                    if (dict.ContainsKey(item) == false)
                    {
                        dict[item] = new AppearsInCollection(true, false);
                    }
                }
            }
            //Populate the dictionary with elements in B
            if (collB != null)
            {
                foreach (var item in collB)
                {
                    if (dict.ContainsKey(item) == false)
                    {
                        dict[item] = new AppearsInCollection(false, true);
                    }
                    else
                    {
                        // A key already added from A is marked as present in both.
                        dict[item].appearsInB = true;
                    }
                }
            }

            //Determine what is in both
            itemsInAonly = new List<T>();
            itemsInBonly = new List<T>();
            itemsInCommon = new List<T>();
            //Get the items in A but not in B
            if (collA != null)
            {
                foreach (var item in collA)
                {
                    // isReported keeps each distinct key in only one list, once, in the order it
                    // first appears in A and then B.
                    if (dict[item].isReported == false)
                    {
                        if (dict[item].appearsInB)
                        {
                            itemsInCommon.Add(item);
                        }
                        else
                        {
                            itemsInAonly.Add(item);
                        }
                        dict[item].isReported = true;
                    }
                }
            }
            //Get the items in B but not in A and already in common list.
            if (collB != null)
            {
                foreach (var item in collB)
                {
                    if (dict[item].isReported == false)
                    {
                        // Keys found in both were already listed as common in the pass over A, so
                        // this pass only adds keys found in B alone.
                        if (dict[item].appearsInA == false)
                        {
                            itemsInBonly.Add(item);
                        }
                        dict[item].isReported = true;
                    }
                }
            }
        }

        /// <summary>
        /// True if any element in source matches predicate
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static Boolean Contains<T>(this IEnumerable<T> source, Func<T, Boolean> predicate)
        {
            return (IndexOfFirst<T>(source, predicate) != -1);
        }

        /// <summary>
        /// Get the index of the first item that matches given predicate.  If
        /// there is no item that matches the given predicate, -1 is returned to
        /// indicate no matches.  If the predicate is null, an
        /// ArgumentNullException is thrown.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">New IEnumerable to search.  No validity check.</param>
        /// <param name="predicate">The predicate to be applied to all items.
        ///                         When this predicate returns true, we will stop the searching process.</param>
        /// <returns>Index of the first item or -1 if there
        ///                   is no item that matches the predicate.</returns>
        public static int IndexOfFirst<T>(this IEnumerable<T> source, Func<T, Boolean> predicate)
        {
            bool found = false;
            int j = 0;
            // The source is enumerated once, up to the first match; a null source or predicate
            // throws when the loop runs.
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    found = true;
                    break;
                }
                j++;
            }
            if (!found)
            {
                return -1;
            }
            return j;
        }

        /// <summary>
        /// Find the first item in a collection that matches a given predicate,
        /// and replace that item with the new item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="coll"></param>
        /// <param name="predicate"></param>
        /// <param name="newItem"></param>
        /// <returns>true if found and replaced.</returns>
        public static Boolean Replace<T>(this ICollection<T> coll, Func<T, Boolean> predicate, T newItem)
        {
            bool result = false;
            // For a List, the item is replaced at the same index so the order is kept.
            if(coll as List<T> != null)
            {
                List<T> list = coll as List<T>;
                int index = list.IndexOfFirst<T>(predicate);
                if(index >= 0)
                {
                    list.RemoveAt(index);
                    list.Insert(index, newItem);
                    result = true;
                }
                return result;
            }

            // For other collections the match is removed and the new item added, which may put it
            // at the end or in a different place.
            if (coll.RemoveFirst(predicate))
            {
                coll.Add(newItem);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Find all items in a collection that matches a given predicate,
        /// and replace those items with the new item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="coll"></param>
        /// <param name="predicate"></param>
        /// <param name="newItem"></param>
        /// <returns>true if any items found and replaced.</returns>
        public static Boolean ReplaceAll<T>(this ICollection<T> coll, Func<T, Boolean> predicate, T newItem)
        {
            if (coll == null)
            {
                return false;
            }
            bool result = false;

            // Arrays have a fixed size and cannot be removed from, so their elements are
            // overwritten in place.
            T[] newList = coll as T[];
            if (newList != null)
            {
                for (int i = 0; i < newList.Length; i++)
                {
                    if (predicate(newList[i]))
                    {
                        newList[i] = newItem;
                        result = true;
                    }
                }

                return result;
            }

            // A List is overwritten in place by index, so a new item that matches the predicate
            // is not visited again.
            List<T> list = coll as List<T>;
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (predicate(list[i]))
                    {
                        list[i] = newItem;
                        result = true;
                    }
                }
                return result;
            }

            // Other collections: the matches are counted and removed first, then the new item is
            // added once per removed match.
            int count = 0;
            foreach (T item in coll)
            {
                if (predicate(item))
                {
                    count++;
                }
            }
            int removed = 0;
            bool y = count > 0;
            while (y)
            {
                y = coll.RemoveFirst(predicate);
                if (y)
                {
                    removed++;
                    result = true;
                }
                y = y && removed < count;
            }
            for (int i = 0; i < removed; i++)
            {
                coll.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// Find the first item in a collection that matches a given predicate,
        /// and replace that item with the new item, or add the new item to the
        /// collection if the predicate doesn't match any item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="coll"></param>
        /// <param name="predicate"></param>
        /// <param name="newItem"></param>
        /// <returns>True if predicate match and item replaced. False if no match and new item added to the collection.</returns>
        public static Boolean ReplaceOrAdd<T>(this ICollection<T> coll, Func<T, Boolean> predicate, T newItem)
        {
            bool result = false;
            // IList is checked here, not List as in Replace; this covers wider types, but a
            // read-only IList throws on RemoveAt.
            if (coll as IList<T> != null)
            {
                IList<T> list = coll as IList<T>;
                int index = list.IndexOfFirst<T>(predicate);
                if (index >= 0)
                {
                    list.RemoveAt(index);
                    list.Insert(index, newItem);
                    result = true;
                }
                else
                {
                    list.Add(newItem);
                }
                return result;
            }

            if (coll.RemoveFirst<T>(predicate))
            {
                result = true;
            }

            // The new item is always added for a non-list collection, whether or not a match was
            // removed.
            coll.Add(newItem);
            return result;
        }

        /// <summary>
        /// Find the first item in a collection that matches a given predicate,
        /// and remove that item.  If there is an item that matches the given predicate,
        /// it is unique.  This method will only remove the first item in the collection found.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="predicate"></param>
        /// <returns>True if predicate matched and item removed from the collection.</returns>
        public static Boolean RemoveFirst<T>(this ICollection<T> source, Func<T, Boolean> predicate)
        {
            bool result = false;
            bool found = false;
            T firstPassItem = default(T);
            // The match is stored first and removed after the loop, because removing while
            // enumerating would invalidate the enumerator.
            foreach (T item in source)
            {
                if (predicate(item))
                {
                    firstPassItem = item;
                    found = true;
                    break;
                }
            }
            if (found)
            {
                // Remove uses the collection's own equality, so it can remove an earlier equal
                // item and not the one the predicate found.
                result =  source.Remove(firstPassItem);
            }
            return result;
        }
    }
}
