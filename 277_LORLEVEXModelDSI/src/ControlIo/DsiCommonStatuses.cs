namespace LORLEVEX.Model.DSI.ControlIo
{
    using System;

    using Utilities;

    /// <summary>
    /// Represents the set of flags that makes up the DSI common
    /// control statuses.
    /// </summary>
    [Flags]
    public enum DsiCommonStatuses : ushort
    {
        /// <summary>
        /// No bits set.
        /// </summary>
        None = 0,

        /// <summary>
        /// Bit 0.
        /// </summary>
        Ready = 0x0001,

        /// <summary>
        /// Bit 1
        /// </summary>
        Active = 0x0002,

        /// <summary>
        /// Bit 2
        /// </summary>
        CommandForward = 0x0004,

        /// <summary>
        /// Bit 3
        /// </summary>
        RotatingForward = 0x0008,

        /// <summary>
        /// Bit 4
        /// </summary>
        Accelerating = 0x0010,

        /// <summary>
        /// Bit 5
        /// </summary>
        Decelerating = 0x0020,

        /// <summary>
        /// Bit 6
        /// </summary>
        Alarm = 0x0040,

        /// <summary>
        /// Bit 7
        /// </summary>
        Faulted = 0x0080,

        /// <summary>
        /// Bit 8
        /// </summary>
        AtReference = 0x0100,

        /// <summary>
        /// Bit 9
        /// </summary>
        FreqControlledByComm = 0x0200,

        /// <summary>
        /// Bit A
        /// </summary>
        CmdControlledByComm = 0x0400,

        /// <summary>
        /// Bit B
        /// </summary>
        ParametersLocked = 0x0800,

        /// <summary>
        /// Bit C
        /// </summary>
        ProductSpecific01 = 0x1000,

        /// <summary>
        /// Bit D
        /// </summary>
        ProductSpecific02 = 0x2000,

        /// <summary>
        /// Bit E
        /// </summary>
        ProductSpecific03 = 0x4000,

        /// <summary>
        /// Bit F
        /// </summary>
        ProductSpecific04 = 0x8000
    }
}
