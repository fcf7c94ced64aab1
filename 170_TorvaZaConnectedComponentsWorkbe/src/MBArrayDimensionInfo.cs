/*
 * Holds the upper and lower bounds of one array dimension as 64-bit values, fixed once the
 * constructor sets them.
 */
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public class MBArrayDimensionInfo
    {
        public MBArrayDimensionInfo(long upperValue, long lowerValue)
        {
            this.Upper = upperValue;
            this.Lower = lowerValue;
        }
        public Int64 Upper { get; private set; }
        public Int64 Lower { get; private set; }
    }
}
