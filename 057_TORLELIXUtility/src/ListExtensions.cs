/*
 * Splits a list into runs of neighbouring elements that a caller-supplied predicate links
 * together, and returns each run as a key of its first value mapped to its last value.
 */
using System.Collections.Generic;

namespace TORLELIX.Utility
{
    /// <summary>
    /// Utility class for List and ObservableCollection type.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// The predicate is called with each neighbouring pair in list order. Returning true keeps
        /// current in the same run as previous.
        /// </summary>
        public delegate bool JudgeAdjacentValuePredicate<in T>(T previous, T current);

        /// <summary>
        /// Judge whether adjacent numeric values in the same list meet a certain requirement.
        /// In the final result set, the key is the lower limit of the range and the value is the upper limit of the range.
        /// </summary>
        /// <typeparam name="T">The type of the list</typeparam>
        /// <param name="list">The list which need to judge</param>
        /// <param name="judgePredicate">The predicate that determines whether the numbers meet certain requirements.</param>
        /// <returns>A list of numeric values</returns>
        public static Dictionary<T, T> GetAdjacentValueRanges<T>(this List<T> list, JudgeAdjacentValuePredicate<T> judgePredicate) where T : struct
        {
            // Example with a "current equals previous + 1" predicate: [1,2,3,5,6,8] closes 1–3
            // when 3→5 fails and 5–6 when 6→8 fails, then 8 is closed at the end, giving {1:3,
            // 5:6, 8:8}.
            Dictionary<T, T> resultValues = new Dictionary<T, T>();
            T? lowerLimit = null;
            T? upperLimit = null;

            for (int i = 0; i < list.Count; i++)
            {
                if (!lowerLimit.HasValue)
                {
                    lowerLimit = list[i];
                }

                //Compare two numbers
                if (i > 0)
                {
                    // A linked pair extends the current run. Only a break sets upperLimit, to the
                    // element just before the break.
                    if (judgePredicate(list[i - 1], list[i]))
                    {
                        continue;
                    }
                    upperLimit = list[i - 1];
                }

                if (lowerLimit.HasValue && upperLimit.HasValue)
                {
                    // Dictionary.Add throws ArgumentException when a new run starts with a value
                    // that is already a key. For example, [1,2,1,2] with the step-of-one predicate
                    // adds 1:2 twice.
                    resultValues.Add(lowerLimit.Value, upperLimit.Value);
                    lowerLimit = list[i];
                    upperLimit = null;
                }
            }

            // Closes the last run with the final element. An empty list never sets lowerLimit, so
            // it returns an empty dictionary.
            if (lowerLimit.HasValue)
            {
                resultValues.Add(lowerLimit.Value, list[list.Count - 1]);
            }

            return resultValues;
        }
    }
}
