using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ZalveLia.Workbench.GridUtilities
{
    /// <summary>
    /// Orders grid cells (I/O wiring names, addresses such as %IX0.0.10) by their text, with runs
    /// of digits compared as numbers, so "_IO_EM_DI_02" sorts before "_IO_EM_DI_10". Nulls first.
    /// </summary>
    public class WiringDRVComparer<T> : IComparer<T>
    {
        private static readonly Regex Parts = new Regex(@"\d+|\D+");

        public int Compare(T x, T y)
        {
            string left = x == null ? null : x.ToString();
            string right = y == null ? null : y.ToString();
            if (left == null || right == null)
            {
                return left == null ? (right == null ? 0 : -1) : 1;
            }
            MatchCollection leftParts = Parts.Matches(left);
            MatchCollection rightParts = Parts.Matches(right);
            for (int i = 0; i < leftParts.Count && i < rightParts.Count; i++)
            {
                string a = leftParts[i].Value;
                string b = rightParts[i].Value;
                int result = char.IsDigit(a[0]) && char.IsDigit(b[0])
                    ? CompareNumbers(a, b)
                    : string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
                if (result != 0)
                {
                    return result;
                }
            }
            return leftParts.Count.CompareTo(rightParts.Count);
        }

        private static int CompareNumbers(string a, string b)
        {
            a = a.TrimStart('0');
            b = b.TrimStart('0');
            return a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
        }
    }
}
