/*
 * Extension methods over arrays, lists, sets, dictionaries and sequences: searching, in-place
 * sorting, set and equality tests, read-only wrapping, range insertion and lookup helpers. Each
 * group follows one pattern: the convenience overloads turn a default comparer or an IComparer
 * into a Comparison delegate and hand off to one core method, which does the work. The sorts and
 * InsertRange change the caller's list in place through its indexer and Add. Most sequence helpers
 * do one forward pass, and several first try ICollection, IList or IReadOnlyList to avoid
 * enumerating. Iterator methods are lazy and run only when their result is enumerated.
 */
namespace LORLEVEX.Utilities
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Linq;

	public static class CollectionExtensions
	{
		public static int MemoryCompare(this byte[] b1, byte[] b2, int count)
		{
			// Calls the C runtime memcmp over the first count bytes of both arrays, so the result
			// follows memcmp's sign: negative, zero or positive as b1 sorts before, equal to or
			// after b2.
			return NativeMethods.memcmp(b1, b2, new UIntPtr((uint)count));
		}

		public static T[] SubArray<T>(this T[] data, int startIndex, int length)
		{
			// The result always has exactly length elements, and Array.Copy throws if startIndex
			// plus length runs past the end of data.
			T[] result = new T[length];
			Array.Copy(data, startIndex, result, 0, length);
			return result;
		}

		public static int BinarySearch<T>(this IList<T> list, T item)
		{
			// A null item fails both type tests, so it throws here rather than reaching the
			// comparer.
			if (!(item is IComparable) && !(item is IComparable<T>))
			{
				throw new InvalidOperationException("item is not comparable");
			}

			return BinarySearch(list, 0, list.Count, item, Comparer<T>.Default.Compare);
		}

		[DebuggerStepThrough]
		public static int BinarySearch<T>(this IList<T> list, T item, IComparer<T> comparer)
		{
			return BinarySearch(list, 0, list.Count, item, comparer.Compare);
		}

		[DebuggerStepThrough]
		public static int BinarySearch<T>(this IList<T> list, T item, Comparison<T> comparison)
		{
			return BinarySearch(list, 0, list.Count, item, comparison);
		}

		public static int BinarySearch<T>(this IList<T> list, int index, int count, T item, Comparison<T> comparison)
		{
			if (comparison == null)
			{
				throw new ArgumentNullException("comparer", "comparer is null");
			}

			// The two-argument comparison is folded into a one-argument probe that compares the
			// fixed item against each element it is shown, so the core search never sees item
			// itself.
			return BinarySearch(list, index, count, t => comparison.Invoke(item, t));
		}

		/// <summary>
		/// The probe's sign tells the search which way to go: negative means the target sorts
		/// before the element and the search moves left, positive means it moves right, and zero
		/// means a match. The list must already be sorted under the same order.
		/// </summary>
		public static int BinarySearch<T>(this IList<T> list, int index, int count, Func<T, int> comparison)
		{
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", "index is less than 0");
			}

			if (count < 0)
			{
				throw new ArgumentOutOfRangeException("count", "count is less than 0");
			}

			if (comparison == null)
			{
				throw new ArgumentNullException("comparer", "comparer is null");
			}

			if (index > list.Count)
			{
				throw new ArgumentOutOfRangeException("index", "index is beyond the bounds of the list");
			}

			// A range that runs past the end is clipped to the list's end rather than rejected, so
			// a count that is too large is tolerated.
			if (index + count > list.Count)
			{
				count = list.Count - index;
			}

			int lo = index;
			int hi = index + count;

			int median;
			while (lo < hi)
			{
				// Halving the difference keeps lo plus hi from overflowing for large indices.
				median = lo + ((hi - lo) >> 1);

				int result = comparison.Invoke(list[median]);

				if (result == 0)
					return median;

				if (result < 0)
				{
					hi = median;
				}
				else
				{
					lo = median + 1;
				}
			}

			// On a miss this returns the bitwise complement of the insertion point, and ~result
			// gives it back. Example: searching [1,3,5] for 4 probes index 1 (4 > 3, lo=2), then
			// index 2 (4 < 5, hi=2), and returns ~2 = -3.
			return ~lo;
		}

		public static int BinarySearch<T>(this IList<T> list, Func<T, int> comparison)
		{
			return BinarySearch(list, 0, list.Count, comparison);
		}

		[DebuggerStepThrough]
		public static void QuickSort<T>(this IList<T> list)
		{
			QuickSort(list, Comparer<T>.Default);
		}

		[DebuggerStepThrough]
		public static void QuickSort<T>(this IList<T> list, IComparer<T> comparer)
		{
			QuickSort(list, comparer.Compare);
		}

		[DebuggerStepThrough]
		public static void QuickSort<T>(this IList<T> list, Comparison<T> comparison)
		{
			// Sorting writes through the indexer, so a read-only list is rejected before any
			// element is touched.
			if (list.IsReadOnly)
			{
				throw new ArgumentException("list cannot be read only", "list");
			}

			QuickSort(list, comparison, 0, list.Count - 1);
		}

		/// <summary>
		/// Sorts the inclusive range startIndex..endIndex in place. The last element is taken as
		/// the pivot, which leaves a hole at endIndex. Elements are then moved into the hole
		/// alternately from the left scan and the right scan until the two scans meet at lo.
		/// </summary>
		private static void QuickSort<T>(IList<T> list, Comparison<T> comparison, int startIndex, int endIndex)
		{
			if (endIndex <= startIndex)
			{
				return;
			}

			T pivot = list[endIndex];
			int lo = startIndex;
			int hi = endIndex;

			while (lo < hi)
			{
				// The left scan skips elements the pivot is not less than, then moves the first
				// larger element into the hole at hi, so its old slot at lo becomes the new hole.
				while (comparison(pivot, list[lo]) >= 0 && lo < hi)
					lo++;

				if (lo < hi)
				{
					list[hi] = list[lo];
					hi--;

					// The right scan skips elements the pivot is not greater than, then fills the
					// hole at lo with the first smaller one.
					while (comparison(pivot, list[hi]) <= 0 && lo < hi)
						hi--;

					if (lo < hi)
					{
						list[lo] = list[hi];
						lo++;
					}
				}
			}

			// The pivot goes into the final hole. When lo is still endIndex, the pivot never left
			// its slot and no write is needed.
			if (lo != endIndex)
			{
				list[lo] = pivot;
			}

			// The left part excludes the pivot's slot, while the right call starts at lo and so
			// includes it.
			QuickSort(list, comparison, startIndex, lo - 1);
			QuickSort(list, comparison, lo, endIndex);
		}

		[DebuggerStepThrough]
		public static void InsertionSort<T>(this IList<T> list)
		{
			InsertionSort(list, Comparer<T>.Default);
		}

		[DebuggerStepThrough]
		public static void InsertionSort<T>(this IList<T> list, IComparer<T> comparer)
		{
			InsertionSort(list, comparer.Compare);
		}

		public static void InsertionSort<T>(this IList<T> list, Comparison<T> comparison)
		{
			if (list.IsReadOnly)
			{
				throw new ArgumentException("list cannot be read only", "list");
			}

			// Each pass extends a sorted prefix by one element. An element that is not smaller
			// than its predecessor is already in place, so no inner loop runs for it.
			for (int i = 1; i < list.Count; ++i)
			{
				if (comparison(list[i - 1], list[i]) > 0)
				{
					int j = i - 1;
					T value = list[i];

					// Larger elements shift one slot right until value's place is found. The
					// strict less-than stops at equal elements, so equal items keep their relative
					// order. Example: [1,4,2] at i=2 moves 4 to index 2 and writes 2 at index 1.
					do
					{
						list[j + 1] = list[j];
						j--;
					} while (j >= 0 && comparison(value, list[j]) < 0);

					list[j + 1] = value;
				}
			}
		}

		[DebuggerStepThrough]
		public static void MergeSort<T>(this IList<T> list)
		{
			MergeSort(list, Comparer<T>.Default);
		}

		[DebuggerStepThrough]
		public static void MergeSort<T>(this IList<T> list, IComparer<T> comparer)
		{
			MergeSort(list, comparer.Compare);
		}

		[DebuggerStepThrough]
		public static void MergeSort<T>(this IList<T> list, Comparison<T> comparison)
		{
			if (list.IsReadOnly)
			{
				throw new ArgumentException("list cannot be read only", "list");
			}

			// Empty and single-element lists are returned as they are, which also keeps the
			// recursive helper from seeing a one-element range at the top.
			if (list.Count <= 1)
			{
				return;
			}

			// One scratch array of the list's size is allocated. The top call writes its final
			// merge straight back into the list, which is passed as the output.
			T[] buffer = new T[list.Count];
			MergeSort(list, comparison, 0, list.Count - 1, buffer, list);
		}

		/// <summary>
		/// Sorts list[startIndex..endIndex] into output. The recursion ping-pongs the two storage
		/// areas: children sort their halves into buffer (passing this call's buffer as their
		/// output), and this call then merges buffer into output. Only the leaves read from the
		/// original list, and they do so before any ancestor writes over that range.
		/// </summary>
		private static void MergeSort<T>(IList<T> list, Comparison<T> comparison, int startIndex, int endIndex, IList<T> buffer, IList<T> output)
		{
			// Example: a range 0..4 gives midpoint 2, so the halves are 0..2 and 3..4. Merge
			// recomputes the same midpoint to find the boundary, so the two formulas must stay
			// identical.
			int midpoint = (endIndex + startIndex) / 2;

			// A half that holds one element is its own sorted run, so it is copied into buffer
			// instead of recursing.
			if (midpoint == startIndex)
			{
				buffer[startIndex] = list[startIndex];
			}
			else
			{
				MergeSort(list, comparison, startIndex, midpoint, output, buffer);
			}

			midpoint++;

			if (midpoint == endIndex)
			{
				buffer[endIndex] = list[endIndex];
			}
			else
			{
				MergeSort(list, comparison, midpoint, endIndex, output, buffer);
			}

			Merge(buffer, comparison, startIndex, endIndex, output);
		}

		/// <summary>
		/// Merges the two adjacent sorted runs start..midpoint and midpoint+1..endIndex of list
		/// into output. Ties take the left run first (&lt;= 0), which keeps the sort stable.
		/// </summary>
		private static void Merge<T>(IList<T> list, Comparison<T> comparison, int startIndex, int endIndex, IList<T> output)
		{
			int i = startIndex;
			int midpoint = (endIndex + startIndex) / 2;

			int j = midpoint + 1;

			for (int k = startIndex; k <= endIndex; k++)
			{
				// Once the right run is used up, the remaining left elements are copied in order,
				// and the next branch does the same once the left run is used up.
				if (j > endIndex)
				{
					output[k] = list[i];
					i++;
				}
				else if (i > midpoint)
				{
					output[k] = list[j];
					j++;
				}
				else if (comparison(list[i], list[j]) <= 0)
				{
					output[k] = list[i];
					i++;
				}
				else
				{
					output[k] = list[j];
					j++;
				}
			}
		}

		public static void CopyTo<T>(this IList<T> sourceList, Int32 sourceIndex, IList<T> destinationList, Int32 destinationIndex, Int32 length)
		{
			// Copies element by element from the lowest index upward through the indexers. Neither
			// list grows, so both ranges must already exist.
			for (Int32 i = 0; i < length; i++)
			{
				destinationList[destinationIndex + i] = sourceList[sourceIndex + i];
			}
		}

		public static IEnumerable<TKey> Intersection<TKey, TVal1, TVal2>(this IDictionary<TKey, TVal1> first, IDictionary<TKey, TVal2> second)
		{
			// The arguments are swapped so that the smaller dictionary is the one enumerated and
			// the larger is only probed with ContainsKey.
			if (second.Count < first.Count)
			{
				return Intersection(second, first); // reverse
			}

			if (first.Count > 50)
			{
				// Above 50 keys the probing runs in parallel with PLINQ. As with PLINQ by default,
				// the keys may come back in a different order from the dictionary's own
				// enumeration.
				return first.Keys.AsParallel().Where(key => second.ContainsKey(key));
			}

			return Intersection_Linear(first, second);
		}

		/// <summary>
		/// A lazy iterator: nothing is checked until the result is enumerated, and changing either
		/// dictionary before then changes what it yields.
		/// </summary>
		private static IEnumerable<TKey> Intersection_Linear<TKey, TVal1, TVal2>(this IDictionary<TKey, TVal1> first, IDictionary<TKey, TVal2> second)
		{
			foreach (TKey key in first.Keys)
			{
				if (second.ContainsKey(key))
				{
					yield return key;
				}
			}
		}

		public static bool SequenceEqual2<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
		{
			return first.SequenceEqual2(second, (Func<TSource, TSource, bool>)null);
		}

		public static bool SequenceEqual2<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second, IEqualityComparer<TSource> comparer)
		{
			return first.SequenceEqual2(second, comparer.Equals);
		}

		public static bool SequenceEqual2<T>(this IEnumerable<T> first, IEnumerable<T> second, Func<T, T, bool> equalityComparison)
		{
			if (equalityComparison.IsNull())
			{
				equalityComparison = EqualityComparer<T>.Default.Equals;
			}

			//check the counts if we can
			ICollection<T> a = first as ICollection<T>;
			ICollection<T> b = second as ICollection<T>;

			// When both sides expose ICollection<T>, a count mismatch decides the answer without
			// enumerating. The as-casts give null for null inputs, so this check passes those on
			// to the null handling below.
			if (a.IsNotNull() && b.IsNotNull() && a.Count != b.Count)
			{
				return false;
			}

			if (first.IsNull())
			{
				return second.IsNull();
			}
			else if (second.IsNull())
			{
				return false;
			}

			using (IEnumerator<T> entryA = first.GetEnumerator())
			using (IEnumerator<T> entryB = second.GetEnumerator())
			{
				// Both enumerators advance in lockstep. A shorter second sequence is caught inside
				// the loop, and a longer one by the extra MoveNext after the loop.
				while (entryA.MoveNext())
				{
					if (!entryB.MoveNext())
					{
						return false;
					}

					if (!equalityComparison(entryA.Current, entryB.Current))
					{ 
						return false;
					}
				}

				if (entryB.MoveNext())
				{
					return false;
				}
			}

			return true;
		}

		public static bool DictionaryEqual<TKey, TValue>(this IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second)
		{
			return first.DictionaryEqual(second, null);
		}

		public static bool DictionaryEqual<TKey, TValue>(this IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second, Func<TValue, TValue, bool> equalityComparison)
		{
			if (equalityComparison.IsNull())
			{
				equalityComparison = EqualityComparer<TValue>.Default.Equals;
			}

			//reference and null checks
			if (first.IsNull())
			{
				return second.IsNull();
			}
			else if (second.IsNull())
			{
				return false;
			}

			//if the counts differ, return false
			if (first.Count != second.Count)
			{
				return false;
			}

			//for each entry in one dictionary, get the value in the other
			//if not exist, return false
			//if values are different, return false
			foreach (KeyValuePair<TKey, TValue> entryInFirst in first)
			{
				TValue otherDictionaryValue;
				if (!second.TryGetValue(entryInFirst.Key, out otherDictionaryValue))
				{
					return false;
				}

				if (!equalityComparison(entryInFirst.Value, otherDictionaryValue))
				{
					return false;
				}
			}

			return true;
		}

		public static ReadOnlyDictionary<TKey, TValue> AsReadOnly<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
		{
			// An input that is already a ReadOnlyDictionary is returned as it is instead of being
			// wrapped a second time. Otherwise the new wrapper is a view over the same dictionary,
			// not a copy.
			if (dictionary is ReadOnlyDictionary<TKey, TValue>)
			{
				return (ReadOnlyDictionary<TKey, TValue>)dictionary;
			}

			return new ReadOnlyDictionary<TKey,TValue>(dictionary);
		}

		public static ReadOnlySortedList<TKey, TValue> AsReadOnly<TKey, TValue>(this SortedList<TKey, TValue> sortedList)
		{
			// Unlike the other AsReadOnly overloads, this one always builds a new wrapper.
			return new ReadOnlySortedList<TKey, TValue>(sortedList);
		}

		public static ReadOnlySet<T> AsReadOnly<T>(this ISet<T> set)
		{
			if (set is ReadOnlySet<T>)
			{
				return (ReadOnlySet<T>)set;
			}

			return new ReadOnlySet<T>(set);
		}

		public static ReadOnlyCollection<T> AsReadOnly<T>(this IList<T> list)
		{
			if (list is ReadOnlyCollection<T>)
			{
				return (ReadOnlyCollection<T>)list;
			}

			return new ReadOnlyCollection<T>(list);
		}

		public static bool AtLeastXElements<TSource>(this IEnumerable<TSource> source, int numberOfElements)
		{
			// At least n means not at most n-1. Example: AtLeastXElements(source, 3) is true
			// exactly when AtMostXElements(source, 2) is false.
			return !AtMostXElements(source, numberOfElements - 1);
		}

		public static bool AtMostXElements<TSource>(this IEnumerable<TSource> source, int numberOfElements)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

			// The generic and then the non-generic ICollection count is used when available, so
			// only plain sequences are enumerated.
			ICollection<TSource> sourceCollectionGeneric = source as ICollection<TSource>;

			if (sourceCollectionGeneric != null)
			{
				return sourceCollectionGeneric.Count <= numberOfElements;
			}

			var sourceCollection = source as ICollection;

			if (sourceCollection != null)
			{
				return sourceCollection.Count <= numberOfElements;
			}

			using (IEnumerator<TSource> sourceEnumerator = source.GetEnumerator())
			{
				int counter = 0;
				while (sourceEnumerator.MoveNext())
				{
					// checked makes a sequence longer than int.MaxValue throw OverflowException
					// instead of letting the counter wrap negative.
					checked
					{
						++counter;
					}

					// The count stops as soon as it passes the limit, so an endless sequence still
					// ends with false.
					if (counter > numberOfElements)
					{
						return false;
					}
				}

				return true;
			}
		}

		public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
		{
			if (enumerable.IsNull())
			{
				return true;
			}

			//best-case
			var asCollection = enumerable as ICollection<T>;

			if (asCollection.IsNotNull())
			{
				return asCollection.Count < 1;
			}

			var asROCol = enumerable as IReadOnlyCollection<T>;
			if (asROCol.IsNotNull())
			{
				return asROCol.Count < 1;
			}

			// When no count is exposed, Any starts enumerating, which on a single-pass source uses
			// up its first element.
			return !enumerable.Any();
		}

		public static bool HasContent<T>(this IEnumerable<T> value)
		{
			return !value.IsNullOrEmpty();
		}

		public static IEnumerable<T> OrEmptyIfNull<T>(this IEnumerable<T> value)
		{
			return value ?? Enumerable.Empty<T>();
		}

		public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> toAdd)
		{
			foreach (T item in toAdd)
			{
				collection.Add(item);
			}
		}

		/// <summary>
		/// Inserts range to list, beginning at index.
		/// </summary>
		public static void InsertRange<T>(this IList<T> list, int index, ICollection<T> collection)
		{
			Guard.ArgumentNotNull(list, "list");
			Guard.ArgumentNotNull(collection, "collection");

			// Inserting a list into itself is refused, because the shifting below would change the
			// elements while they are being copied.
			if (collection.RefEquals(list))
			{
				throw new InvalidOperationException("Inserting list to itself isn't supported");
			}

			if (index > list.Count)
			{
				throw new ArgumentException("Cannot insert after collection end");
			}

			if (index < 0)
			{
				throw new ArgumentException("index must be >= 0");
			}

			//no insert? done.
			int collectionCount = collection.Count;
			var listCountDiff = list.Count - collectionCount;
			if (collectionCount == 0)
			{
				return;
			}

			// build list size required
			int i = 0;

			//if listCountDiff is negative, fill in extra info
			while (i < -listCountDiff)
			{
				list.Add(default);
				i++;
			}

			// make room at end
			while (i < collectionCount)
			{
				list.Add(list[listCountDiff + i]);
				i++;
			}

			//shift the list elements up
			i = listCountDiff - 1;
			while (i >= index)
			{
				int leftStack = collectionCount + i;
				int rightStack = i;
				list[leftStack] = list[rightStack];
				i--;
			}

			//copy over the collection elements
			int copyCount = 0;
			// The new items are written into the opened gap; in the example, x,y give
			// [a,x,y,b,c,d]. The break stops at the count taken earlier, even if the collection
			// enumerates more items.
			foreach (T item in collection)
			{
				int indexToSet = index + copyCount;
				list[indexToSet] = item;
				copyCount++;

				if (copyCount >= collectionCount)
				{
					break;
				}
			}
		}

		public static void Populate<T>(this IList<T> collection, T value)
		{
			int collectionCount = collection.Count;
			for (int i = 0; i < collectionCount; i++)
			{
				collection[i] = value;
			}
		}

		public static IList<T> CloneList<T>(this IList<T> list) where T : ICloneable
		{
			// Each element's Clone result is cast back to T, so how deep the copy goes depends on
			// each type's Clone.
			return list.Select(item => (T)item.Clone()).ToList();
		}

		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			if (source.IsNull())
			{
				throw new ArgumentNullException("source");
			}

			if (action.IsNull())
			{
				throw new ArgumentNullException("action");
			}

			foreach (T current in source)
			{
				action(current);
			}
		}

		public static bool TryPopFirst<T>(this ISet<T> set, out T item)
		{
			if (set.Count == 0)
			{
				item = default;
				return false;
			}

			// Removes whichever element the set enumerates first, which for a hash set is not a
			// defined order.
			item = set.First();
			set.Remove(item);

			return true;
		}

		public static IReadOnlyDictionary<TKey, TValue> WrapToReadOnly<TKey, TValue, TWrappedValue>(this IDictionary<TKey, TWrappedValue> dictionary) where TWrappedValue : TValue
		{
			// The TWrappedValue : TValue constraint lets a dictionary of a derived value type be
			// exposed as a read-only dictionary of its base value type.
			return new ReadOnlyDictionaryWrap<TKey, TValue, TWrappedValue>(dictionary);
		}

		public static T[] ToArray<T>(this IList<T> list, int zeroIndex, int length)
		{
			// Unlike SubArray, this reads through the indexer one element at a time, so any
			// IList<T> works. An out-of-range index fails at whatever index the list rejects.
			T[] toReturn = new T[length];

			for (int i = 0; i < length; i++)
			{
				toReturn[i] = list[zeroIndex];
				zeroIndex++;
			}

			return toReturn;
		}

		public static T[] ToArrayReadOnly<T>(this IReadOnlyList<T> list, int zeroIndex, int length)
		{
			T[] toReturn = new T[length];

			for (int i = 0; i < length; i++)
			{
				toReturn[i] = list[zeroIndex];
				zeroIndex++;
			}

			return toReturn;
		}

		/// <summary>
		/// A read-only window over length consecutive elements of another list, starting at
		/// zeroIndex. Nothing is copied, so changes to the underlying list show through.
		/// </summary>
		private class SubList<T> : IReadOnlyList<T>
		{
			private int m_zeroIndex;
			private int m_length;
			private IReadOnlyList<T> m_list;

			public SubList(IReadOnlyList<T> list, int zeroIndex, int length)
			{
				Guard.ArgumentNotNull(list, "list");

				if (list.Count < zeroIndex)
				{
					throw new ArgumentOutOfRangeException("zeroIndex");
				}

				// The window must end within the list's current count. The count is checked only
				// here, so a later shrink of the underlying list surfaces as an error from its own
				// indexer.
				if (list.Count < (zeroIndex + length))
				{
					throw new ArgumentOutOfRangeException("length");
				}

				m_list = list;
				m_zeroIndex = zeroIndex;
				m_length = length;
			}

			public T this[int index]
			{
				get
				{
					if (index < 0)
					{
						throw new ArgumentOutOfRangeException("index");
					}

					if (index >= m_length)
					{
						throw new ArgumentOutOfRangeException("index");
					}

					// Window index 0 maps to m_zeroIndex in the underlying list.
					return m_list[index + m_zeroIndex];
				}
			}

			public int Count
			{
				get
				{
					return m_length;
				}
			}

			public IEnumerator<T> GetEnumerator()
			{
				int end = m_zeroIndex + m_length;

				for (int i = m_zeroIndex; i < end; i++)
				{
					yield return m_list[i];
				}
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}
		}

		public static IReadOnlyList<T> GetSubList<T>(this IReadOnlyList<T> list, int zeroIndex, int length)
		{
			return new SubList<T>(list, zeroIndex, length);
		}

		public static IEnumerable<T> ToEnumerable<T>(this T item)
		{
			// A lazy single-element sequence; item is yielded even when it is null.
			yield return item;
		}

		public static bool TryGetAt<T>(this IList<T> list, int index, out T item)
		{
			Guard.ArgumentNotNull(list, "list");

			// Out-of-range indices return false with default instead of throwing, so negative
			// indices are safe to pass.
			if (index < 0 || index >= list.Count)
			{
				item = default;
				return false;
			}

			item = list[index];
			return true;
		}

		public static bool TryGetAtReadOnly<T>(this IReadOnlyList<T> list, int index, out T item)
		{
			Guard.ArgumentNotNull(list, "list");

			if (index < 0 || index >= list.Count)
			{
				item = default;
				return false;
			}

			item = list[index];
			return true;
		}

		public static int IndexOf<T>(this IList<T> list, Func<T, bool> predicate)
		{
			for (int index = 0; index < list.Count; index++)
			{
				if (predicate(list[index]))
				{
					return index;
				}
			}

			return -1;
		}

		#region Min(es) & Max
		public static T Min<T>(this IEnumerable<T> source, Comparison<T> comparison)
		{
			Guard.ArgumentNotNull(source, nameof(source));
			Guard.ArgumentNotNull(comparison, nameof(comparison));

			// Ties keep the earlier element, since an element replaces the current minimum only
			// when it is strictly smaller. An empty source throws, unlike MinOrDefault.
			IEnumerator<T> e = source.GetEnumerator();
			if (!e.MoveNext())
			{
				throw new InvalidOperationException("source is empty");
			}

			T min = e.Current;
			while (e.MoveNext())
			{
				T other = e.Current;
				if (comparison(min, other) > 0)
				{
					min = other;
				}
			}

			return min;
		}

		public static T MinOrDefault<T>(this IEnumerable<T> source, Comparison<T> comparison)
		{
			Guard.ArgumentNotNull(source, nameof(source));
			Guard.ArgumentNotNull(comparison, nameof(comparison));

			IEnumerator<T> e = source.GetEnumerator();
			if (!e.MoveNext())
			{
				// An empty source returns default(T), which for a value type cannot be told apart
				// from a real minimum equal to it.
				return default;
			}

			T min = e.Current;
			while (e.MoveNext())
			{
				T other = e.Current;
				if (comparison(min, other) > 0)
				{
					min = other;
				}
			}

			return min;
		}

		public static T Min<T>(this IEnumerable<T> source, IComparer<T> comparer)
		{
			return Min(source, comparer.Compare);
		}

		public static T MinOrDefault<T>(this IEnumerable<T> source, IComparer<T> comparer)
		{
			return MinOrDefault(source, comparer.Compare);
		}

		public static T Max<T>(this IEnumerable<T> source, Comparison<T> comparison)
		{
			Guard.ArgumentNotNull(source, nameof(source));
			Guard.ArgumentNotNull(comparison, nameof(comparison));

			IEnumerator<T> e = source.GetEnumerator();
			if (!e.MoveNext())
			{
				throw new InvalidOperationException("source is empty");
			}

			T max = e.Current;
			while (e.MoveNext())
			{
				T other = e.Current;
				// Ties keep the earlier element, since an element replaces the current maximum
				// only when it is strictly larger.
				if (comparison(max, other) < 0)
				{
					max = other;
				}
			}

			return max;
		}

		public static T MaxOrDefault<T>(this IEnumerable<T> source, Comparison<T> comparison)
		{
			Guard.ArgumentNotNull(source, nameof(source));
			Guard.ArgumentNotNull(comparison, nameof(comparison));

			IEnumerator<T> e = source.GetEnumerator();
			if (!e.MoveNext())
			{
				return default;
			}

			T max = e.Current;
			while (e.MoveNext())
			{
				T other = e.Current;
				if (comparison(max, other) < 0)
				{
					max = other;
				}
			}

			return max;
		}

		public static T Max<T>(this IEnumerable<T> source, IComparer<T> comparer)
		{
			return Max(source, comparer.Compare);
		}

		public static T MaxOrDefault<T>(this IEnumerable<T> source, IComparer<T> comparer)
		{
			return MaxOrDefault(source, comparer.Compare);
		}

		#endregion

		public static T FirstOr<T>(this IEnumerable<T> source, T fallback)
		{
			Guard.ArgumentNotNull(source, nameof(source));

			//use faster access if we can
			if (source is IList<T> list && list.Count > 0)
			{
				return list[0];
			}

			using (var e = source.GetEnumerator())
			{
				if (e.MoveNext())
				{
					return e.Current;
				}
			}

			return fallback;
		}

		public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
		{
			Guard.ArgumentNotNull(source, nameof(source));
			Guard.ArgumentNotNull(keySelector, nameof(keySelector));

			// Keys seen so far are held in a HashSet with the default equality comparer.
			// HashSet.Add returns false for a repeat, so only the first item per key is yielded
			// and the source order is kept.
			var keys = new HashSet<TKey>();
			foreach (T item in source)
			{
				if (keys.Add(keySelector(item)))
				{
					yield return item;
				}
			}
		}

		public static TValue GetOrAddNew<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) where TValue : new()
		{
			TValue value;
			// On a miss the new value is stored before it is returned, so later calls with the
			// same key get the same instance.
			if (!dictionary.TryGetValue(key, out value))
			{
				value = new TValue();
				dictionary.Add(key, value);
			}

			return value;
		}

		public static TValue GetOrAddNew<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> valueFactory)
		{
			TValue value;
			if (!dictionary.TryGetValue(key, out value))
			{
				// The factory runs only on a miss and receives the key.
				value = valueFactory(key);
				dictionary.Add(key, value);
			}

			return value;
		}

		public static IEnumerable<T> TakeAllAndPad<T>(this IEnumerable<T> source, int count)
		{
			return TakeAllAndPad(source, count, default);
		}

		/// <summary>
		/// Yields the whole source and then pads up to count. A longer source is not cut. Example:
		/// [1,2] with count 4 yields 1, 2, pad, pad.
		/// </summary>
		public static IEnumerable<T> TakeAllAndPad<T>(this IEnumerable<T> source, int count, T padItem)
		{
			int i = 0;
			foreach (T item in source)
			{
				yield return item;
				i++;
			}

			while (i < count)
			{
				yield return padItem;
				i++;
			}
		}

		/// <summary>
		/// Returns the combined elements of the two enumerables at the same index in a tuple
		/// </summary>
		public static IEnumerable<Tuple<TFirst, TSecond>> Zip<TFirst, TSecond>(this IEnumerable<TFirst> first, IEnumerable<TSecond> second)
		{
			// Passes Tuple.Create as the result selector of Enumerable.Zip, which stops at the end
			// of the shorter sequence.
			return first.Zip(second, Tuple.Create);
		}

		/// <summary>
		/// Traverses a tree from 'root', visiting each node once (depth first traversal order)
		/// </summary>
		public static IEnumerable<T> EnumerateTree_DepthFirst<T>(T root, Func<T, IEnumerable<T>> children)
		{
			// Children are pushed in the order the delegate returns them, so the last child is
			// visited first. No record of visited nodes is kept.
			var nodes = new Stack<T>();
			nodes.Push(root);

			while (nodes.Count > 0)
			{
				T current = nodes.Pop();
				yield return current;

				foreach (var child in children(current))
				{
					nodes.Push(child);
				}
			}
		}

		public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			int i = 0;
			foreach (T element in source)
			{
				if (predicate(element))
				{
					return i;
				}

				++i;
			}

			return -1;
		}

		public static int LastIndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			//shortcuts first, if we can
			if (source is IList<T> asList)
			{
				for (int i = asList.Count - 1; i >= 0; --i)
				{
					if (predicate(asList[i]))
					{
						return i;
					}
				}

				return -1;
			}

			if (source is IReadOnlyList<T> asReadOnlyList)
			{
				for (int i = asReadOnlyList.Count - 1; i >= 0; --i)
				{
					if (predicate(asReadOnlyList[i]))
					{
						return i;
					}
				}

				return -1;
			}

			//brute force
			int lastMatchIndex = -1;
			int currIndex = 0;
			foreach (T element in source)
			{
				if (predicate(element))
				{
					lastMatchIndex = currIndex;
				}

				++currIndex;
			}

			return lastMatchIndex;
		}

		#region ToHashSet<T>
		/// <summary>
		/// Creates a new hashset containing distinct items in source
		/// </summary>
		public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
		{
			return new HashSet<T>(source);
		}

		/// <summary>
		/// Creates a new hashset containing distinct items in source
		/// </summary>
		public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer)
		{
			return new HashSet<T>(source, comparer);
		}
		#endregion

		#region TryGetValueOrDefault(s)
		public static TValue TryGetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			if (!dictionary.TryGetValue(key, out value))
			{
				return default;
			}

			return value;
		}

		/// <summary>
		/// A miss gives null rather than default(TValue), so a stored zero can be told apart from a
		/// missing key.
		/// </summary>
		public static TValue? TryGetValueOrDefaultNullable<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) where TValue : struct
		{
			TValue value;
			if (!dictionary.TryGetValue(key, out value))
			{
				return default;
			}

			return value;
		}

		public static TValue TryGetValueOrDefaultReadOnly<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			if (!dictionary.TryGetValue(key, out value))
			{
				return default;
			}

			return value;
		}

		public static TValue? TryGetValueOrDefaultReadOnlyNullable<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key) where TValue : struct
		{
			TValue value;
			if (!dictionary.TryGetValue(key, out value))
			{
				return default;
			}

			return value;
		}
		#endregion

		/// <summary>
		/// Pairs each item of the collection with its integer index
		/// </summary>
		public static IEnumerable<KeyValuePair<T, int>> EachWithIndex<T>(this IEnumerable<T> collection)
		{
			int index = 0;
			foreach (T item in collection)
			{
				// The item is the pair's Key and its zero-based position is the Value, which is
				// the reverse of the usual index-to-item layout.
				yield return new KeyValuePair<T, int>(item, index);
				index++;
			}
		}

	}
}
