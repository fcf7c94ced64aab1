/*
 * Expands a ushort into 16 booleans, most significant bit first, by left-padding its binary digits
 * with false, e.g. 5 sets indexes 13 and 15.
 */
using System;
using System.Linq;


namespace ZalveLia.MLConverter.CAMCCW
{
    public static class IntExtensions
    {
        public static bool[] ToBooleanArray(this ushort i)
        {
            var binary = Convert.ToString(i, 2);
            var lst = binary.Select(s => s.Equals('1')).ToList();
            var remaining = lst.Count;
            for (int n = 0; n < (16 - remaining); n++)
            {
                lst.Insert(0, false);
            }
            return lst.ToArray();
        }
    }
}
