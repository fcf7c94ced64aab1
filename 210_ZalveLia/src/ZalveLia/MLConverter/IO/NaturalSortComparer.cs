/*
 * Compares strings in natural order by removing spaces, splitting each string into alternating
 * text and digit runs, and caching those parts per string in the table. Runs are compared
 * pairwise, with digit runs compared as integers, and the result is negated for descending order.
 * Dispose empties and drops the table, so it must come after the last Compare.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ZalveLia.MLConverter.IO
{
    /// <summary>
    /// 排序。
    /// </summary>
    public sealed class NaturalSortComparer : IComparer<string>, IDisposable
    {
        /// <summary>
        /// The table of expressions.
        /// </summary>
        private Dictionary<string, string[]> table = new Dictionary<string, string[]>();
        /// <summary>
        /// Whether is ascending.
        /// </summary>
        private readonly bool isAscending;

        public NaturalSortComparer(bool inAscendingOrder = true)
        {
            isAscending = inAscendingOrder;
        }

        #region IComparer<string> Members

        int IComparer<string>.Compare(string x, string y)
        {
            if (x == y)
            {
                return 0;
            }

            string[] xParts;
            if (!table.TryGetValue(x, out xParts))
            {
                // The capture group keeps the digit runs in the result, so "a10b" splits into "a",
                // "10", "b".
                xParts = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                table.Add(x, xParts);
            }

            string[] yParts;
            if (!table.TryGetValue(y, out yParts))
            {
                yParts = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                table.Add(y, yParts);
            }

            int returnVal;

            for (var i = 0; i < xParts.Length && i < yParts.Length; i++)
            {
                if (xParts[i] != yParts[i])
                {
                    returnVal = PartCompare(xParts[i], yParts[i]);
                    return isAscending ? returnVal : -returnVal;
                }
            }

            // When every shared part matches, the string with more parts gets -1. For example, "a"
            // gives one part and "a1" gives "a", "1", "", so "a1" sorts before "a". Strings that
            // differ only by spaces give 0.
            if (yParts.Length > xParts.Length)
            {
                returnVal = 1;
            }
            else if (xParts.Length > yParts.Length)
            {
                returnVal = -1;
            }
            else
            {
                returnVal = 0;
            }
            return isAscending ? returnVal : -returnVal;
        }

        #endregion

        public void Dispose()
        {
            table.Clear();
            table = null;
        }


        private static int PartCompare(string left, string right)
        {
            int x, y;
            if (!int.TryParse(left, out x))
            {
                return string.Compare(left, right, StringComparison.Ordinal);
            }

            // "9" against "10" compares 9 with 10 and gives -1, where an ordinal compare would put
            // "10" first. Digit runs too long for int fall back to ordinal.
            return (!int.TryParse(right, out y)) ? string.Compare(left, right, StringComparison.Ordinal) : x.CompareTo(y);
        }
    }
}
