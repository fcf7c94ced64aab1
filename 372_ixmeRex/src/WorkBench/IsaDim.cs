/*
 * An integer range whose Low and High are parsed from strings and printed as "Low..High". For
 * example, ("0", "7") prints "0..7". Int32.Parse throws on text that is not an integer.
 */
using System;
namespace ixmeRex.WorkBench
{
    public class IsaDim
    {
        public int Low { get; private set; }
        public int High { get; private set; }

        public IsaDim()
        {
            Low = 0;
            High = 0;
        }

        public IsaDim(string low, string high)
        {
            Low = Int32.Parse(low);
            High = Int32.Parse(high);
        }

        public override string ToString()
        {
            return Low.ToString() + ".." + High.ToString();
        }
    }
}
