/*
 * Binary search over a list sorted ascending by a selected key, using the default comparer. It
 * returns the index of a match, or the complement of the insertion point when no key matches.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.Workbench
{
    public static class WbLinqUtility
    {
        public static int BinarySearch<T, U>(this IList<T> tf, U target, Func<T, U> selector)
        {
            int lower = 0;
            int upper = tf.Count - 1; 

            var c = Comparer<U>.Default; 
            while(lower <= upper)
            {
                // Subtraction binds tighter than the shift, so this is lower plus half the gap,
                // which avoids overflow in lower + upper.
                int middle = lower + (upper - lower >> 1);
                int comparisonResult = c.Compare(selector(tf[middle]), target);
                if(comparisonResult == 0)
                {
                    return middle;
                }
                else if(comparisonResult < 0)
                {
                    lower = middle + 1;
                }
                else
                {
                    upper = middle - 1;
                }
            }
             
            // Example: keys 1, 3, 5 and target 4 end with lower at 2, so the result is ~2, which
            // is -3. An empty list returns ~0, which is -1.
            return ~lower; 
        }
   }
}
