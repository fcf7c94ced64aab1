using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZalveLia.Workbench.DotNetUtilities
{
    /// <summary>
    /// Compares texts so that runs of digits compare by their numeric value: "Ch2" comes before "Ch10".
    /// Other runs compare ordinally.
    /// </summary>
    public class AlphanumComparator : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (x == null || y == null)
            {
                return string.CompareOrdinal(x, y);
            }

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                string runX = NextRun(x, ref i);
                string runY = NextRun(y, ref j);
                int result;
                decimal numberX, numberY;
                if (char.IsDigit(runX[0]) && char.IsDigit(runY[0])
                    && decimal.TryParse(runX, NumberStyles.None, CultureInfo.InvariantCulture, out numberX)
                    && decimal.TryParse(runY, NumberStyles.None, CultureInfo.InvariantCulture, out numberY))
                {
                    result = numberX.CompareTo(numberY);
                }
                else
                {
                    result = string.CompareOrdinal(runX, runY);
                }

                if (result != 0)
                {
                    return result;
                }
            }

            return (x.Length - i).CompareTo(y.Length - j);
        }

        private static string NextRun(string text, ref int index)
        {
            int start = index;
            bool digits = char.IsDigit(text[index]);
            while (index < text.Length && char.IsDigit(text[index]) == digits)
            {
                index++;
            }

            return text.Substring(start, index - start);
        }
    }
}
