/*
 * Compares categories for a non-generic sort, either by their position in a supplied list of names
 * or, without such a list, by ordinal name comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SELDALOR.InstructionLibrary.Context
{
    public class CategoryOrderComparer : IComparer
    {
        private readonly List<string> compareList;

        public CategoryOrderComparer(List<String> list = null)
        {
            compareList = list;
        }

        public int Compare(object x, object y)
        {
            var x1 = x as ICategory;
            var y1 = y as ICategory;
            // Items that are null or not categories sort before real categories, and two such
            // items compare as equal.
            if (x1 == null)
            {
                if (y1 != null)
                {
                    return -1;
                }

                return 0;
            }

            if (y1 == null)
            {
                return 1;
            }

            if (compareList != null)
            {
                // Uses the difference of list positions: with the list [B, A, C], comparing C with
                // B gives 2 - 0 = 2, so C sorts after B. A name missing from the list gets -1 and
                // sorts before every listed name.
                return compareList.IndexOf(x1.Name) - compareList.IndexOf(y1.Name);
            }

            return String.CompareOrdinal(x1.Name, y1.Name);
        }
    }
}
