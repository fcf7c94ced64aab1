using System;

namespace ixmeRex.DNP3
{
    /// <summary>
    /// Any is used only when reading. It stands for every variation of a group.
    /// </summary>
    public enum VariationType : byte
    {
        None = 0,
        Attribute = 1,
        Static = 2,
        Event = 3,
        Info = 4,
        Command = 5,
        Any = 6 // For reading - group/variation 0x0000 - meaning any variation
    }
}
