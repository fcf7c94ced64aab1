using System;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// With Flags, values combine bitwise. For example, CanInvertInput | CanNestInput is 0x05. New
    /// members need their own bit.
    /// </summary>
    [Flags]

    /// <summary>
    /// Different functionalities which could be performed on Function blocks.
    /// </summary>
    public enum FBFunctionality : byte
    {
        /// <summary>
        /// None Functionality
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Can Invert input pin
        /// </summary>
        CanInvertInput = 0x01,
        /// <summary>
        /// Can invert output pin
        /// </summary>
        CanInvertOutput = 0x02,
        /// <summary>
        /// Can Nest inputs
        /// </summary>
        CanNestInput = 0x04,
    }
}
