namespace TORLELIX.Utility
{
    #region References
    using System;
    #endregion

    /// <summary>
    /// Define the extension functions for type- UInt16.
    /// </summary>
    public static class UInt16Extension
    {
        /// <summary>
        /// Convert UInt16 to byte array.
        /// </summary>
        /// <param name="value">Target value to be converted.</param>
        /// <returns>Byte array converted from UInt16 value.</returns>
        public static byte[] Bytes(this ushort value)
        {
            // Byte order follows the machine, which is little-endian on the usual platforms, so
            // the low byte comes first.
            return BitConverter.GetBytes(value);
        }

        /// <summary>
        /// Gets the high 8-bit of the 16-bit value.
        /// </summary>
        /// <param name="value">The 16-bit value to be divided.</param>
        /// <returns>The high 8-bit byte value.</returns>
        public static byte HighByte(this ushort value)
        {
            // For 0x1234 this gives 0x12.
            return (byte)((value & 0xFF00) >> 8);
        }

        /// <summary>
        /// Gets the low 8-bit of the 16-bit value.
        /// </summary>
        /// <param name="value">The 16-bit value to be divided.</param>
        /// <returns>The low 8-bit byte value.</returns>
        public static byte LowByte(this ushort value)
        {
            // The cast keeps the low 8 bits, so 0x1234 gives 0x34.
            return (byte)value;
        }
    }
}
