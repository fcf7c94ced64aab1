namespace LORLEVEX.Model.DSI.ControlIo
{
    using System;

    using Utilities;

    /// <summary>
    /// Represents the set of flags that makes up the DSI common
    /// control commands.
    /// </summary>
    [Flags]
    public enum DsiCommonCommands : int
    {
        /// <summary>
        /// Neither set.
        /// </summary>
        None = 0,

        /// <summary>
        /// Bit 0
        /// </summary>
        Stop = 0x0001,

        /// <summary>
        /// Bit 1
        /// </summary>
        Start = 0x0002,

        /// <summary>
        /// Bit 2
        /// </summary>
        Jog = 0x0004,

        /// <summary>
        /// Bit 3
        /// </summary>
        ClearFaults = 0x0008,

        /// <summary>
        /// Bit 4
        /// </summary>
        ForwardCommand = 0x0010,

        /// <summary>
        /// Bit 5
        /// </summary>
        ReverseCommand = 0x0020,

        /// <summary>
        /// Bit 6
        /// </summary>
        Bit6 = 0x0040,

        /// <summary>
        /// Bit 7
        /// </summary>
        Bit7 = 0x0080,

        /// <summary>
        /// Bit 8
        /// </summary>
        Bit8 = 0x0100,

        /// <summary>
        /// Bit 9
        /// </summary>
        Bit9 = 0x0200,

        /// <summary>
        /// Bit A
        /// </summary>
        BitA = 0x0400,

        /// <summary>
        /// Bit B
        /// </summary>
        BitB = 0x0800,

        /// <summary>
        /// Bit C
        /// </summary>
        BitC = 0x1000,

        /// <summary>
        /// Bit D
        /// </summary>
        BitD = 0x2000,

        /// <summary>
        /// Bit E
        /// </summary>
        BitE = 0x4000,

        /// <summary>
        /// Bit F
        /// </summary>
        BitF = 0x8000,
    }
}
