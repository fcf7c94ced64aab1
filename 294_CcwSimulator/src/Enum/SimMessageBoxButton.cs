using System;

namespace Ccw.Simulator.Enum
{
    /// <summary>
    /// Flags values, so buttons combine with bitwise OR, for example Yes | No gives 0x03.
    /// </summary>
    [Flags]
    public enum SimMessageBoxButton
    {
        Yes = 0x01,
        No = 0x02,
        Ok = 0x04,
        Cancel = 0x08,
        Help = 0x10
    }
}
