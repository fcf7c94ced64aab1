using System;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Used to decorate a string-enum with button info to the display messaging system.
    /// </summary>
    [Flags]
    public enum MessageInputButtons : ulong
    {
        // "generic" buttons
        OK = 1 << 0,

        // dialog buttons
        Yes = 1 << 2,
        /// <summary>
        /// Bit 1 is unused, so values skip from 1 to 4.
        /// </summary>
        No = 1 << 3,
        /// <summary>
        /// Each button is one bit, so a set of buttons combines with bitwise OR.
        /// </summary>
        Apply = 1 << 4,
        Ignore = 1 << 5,

        // file related
        Retry = 1 << 6,
        /// <summary>
        /// The file-related buttons take bits 6 to 10, and bits 11 to 54 are free.
        /// </summary>
        Save = 1 << 7,
        DontSave = 1 << 8,
        Delete = 1 << 9,
        Abort = 1 << 10,

        // app bar buttons

        Cancel = 1UL << 55,

        // up to 8 custom button as needed
        Custom1 = 1UL << 56,
        /// <summary>
        /// The custom buttons take the top eight bits, 56 to 63. 1UL is needed because 1 &lt;&lt;
        /// 56 on an int would wrap.
        /// </summary>
        Custom2 = 1UL << 57,
        Custom3 = 1UL << 58,
        Custom4 = 1UL << 59,
        Custom5 = 1UL << 60,
        Custom6 = 1UL << 61,
        Custom7 = 1UL << 62,
        /// <summary>
        /// Bit 63 is the highest bit a ulong has.
        /// </summary>
        Custom8 = 1UL << 63, // DO NOT GO HIGHER
    }
}
