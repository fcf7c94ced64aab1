using System;

namespace NORSAREX.Utilities
{
    /// <summary>
    /// This class is responcible for calculating of CRC-16 checksum for a <see cref="byte[]"/> array.
    /// </summary>
    public static class Crc16Calculator
    {
        /// <summary>
        /// This field contains a value of a polynomial used to implement a CRC-16 algorithm.
        /// </summary>
        private const ushort Polynomial = 0x8408;
        /// <summary>
        /// This field contains a starting value of a register used in a CRC-16 algorithm.
        /// </summary>
        private const ushort StartingValue = 0x0000;
        /// <summary>
        /// This field contains a size of a redundancy table required to implement a CRC=16 algorithm.
        /// </summary>
        private const ushort RedundancyTableSize = 256;
        /// <summary>
        /// This field contains a redundancy table, i.e. a cached values of a CRC-16 algoritm, which 
        /// are calculated for all possible values of an <see cref="byte"/> value type.
        /// </summary>
        private static readonly ushort[] RedundancyTable;

        /// <summary>
        /// The table is built once, before the first Calculate call.
        /// </summary>
        static Crc16Calculator()
        {
            RedundancyTable = new ushort[RedundancyTableSize];
            InitRedundancyTable();
        }

        /// <summary>
        /// Calculates a CRC-16 checksum for a <see cref="byte[]"/> array.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static ushort Calculate(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }
            // Starts at zero with no final XOR. An empty array therefore returns 0.
            ushort crc = StartingValue;
            foreach (var b in bytes)
            {
                // This is the reflected (LSB-first) table form: the low byte of crc XOR the input
                // byte selects the entry. For example, Calculate({ 0x01 }) gives index 1, so the
                // result is RedundancyTable[1] = 0x1189.
                byte index = (byte) (crc ^ b);
                crc = (ushort) ((crc >> 8) ^ RedundancyTable[index]);
            }
            return crc;
        }

        private static void InitRedundancyTable()
        {
            // Each entry is the CRC of one byte value run through 8 bit steps. For i = 1 the steps
            // give 0x8408, 0x4204, 0x2102, 0x1081, 0x8C48, 0x4624, 0x2312, and finally 0x1189.
            for (ushort i = 0; i < RedundancyTable.Length; i++)
            {
                ushort value = 0;
                ushort temp = i;
                for (byte j = 0; j < 8; j++)
                {
                    // The low bit of (value ^ temp) decides whether the polynomial is applied.
                    // Shifting right matches the reflected polynomial 0x8408.
                    if (((value ^ temp) & 0x0001) != 0)
                    {
                        value = (ushort) ((value >> 1) ^ Polynomial);
                    }
                    else
                    {
                        value = (ushort) (value >> 1);
                    }
                    temp = (ushort) (temp >> 1);
                }
                RedundancyTable[i] = value;
            }
        }
    }
}
