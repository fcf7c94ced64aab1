/*
 * Gives bit-mask helpers for 32-, 16- and 8-bit unsigned values, a byte-order reversal, and
 * elapsed-time formatters. Each Set and Check method builds its mask through the matching
 * Get…FromBit method. An address above the width's top bit gives a zero mask, so setting that bit
 * does nothing and checking it returns false.
 */
using System;

namespace telvoTor.Utility
{
    public static class NumberHelper
    {
        /// <summary>
        /// Returns the mask with only the given bit set, or 0 for addresses above 31.
        /// </summary>
        public static UInt32 GetUInt32FromBit(int bitAddress)
        {
            if (bitAddress > 31) return 0;

            UInt32 bitNumber;
            if (bitAddress != 31)
            {
                bitNumber = (UInt32)(1 << bitAddress);
            }
            else
            {
                // 1 << 31 would land on the sign bit of an int, so bit 30 is shifted and then
                // doubled as UInt32, giving 2147483648.
                bitNumber = (UInt32)(1 << (bitAddress - 1)) * 2;
            }

            return bitNumber;
        }

        public static UInt16 GetUInt16FromBit(int bitAddress)
        {
            if (bitAddress > 15) return 0;

            UInt16 bitNumber;
            if (bitAddress != 15)
            {
                bitNumber = (UInt16)(1 << bitAddress);
            }
            else
            {
                // Gives 32768; it fits in int, so this yields the same value a direct shift would.
                bitNumber = (UInt16)((1 << (bitAddress - 1)) * 2);
            }

            return bitNumber;
        }

        public static byte GetByteFromBit(int bitAddress)
        {
            if (bitAddress > 7) return 0;

            return (byte)(1 << bitAddress);
        }

        /// <summary>
        /// Returns a new reversed copy and leaves the input untouched, e.g. {1,2,3} becomes
        /// {3,2,1}; an empty array gives an empty array.
        /// </summary>
        public static byte[] BytesSwap(byte[] bytes)
        {
            byte[] swappedBytes = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                swappedBytes[i] = bytes[(bytes.Length - 1) - i];
            }
            return swappedBytes;
        }

        /// <summary>
        /// Can only turn a bit on: a false bitState returns at once without clearing the bit.
        /// </summary>
        public static void SetBitValue(ref UInt32 value, int bitAddress, bool bitState)
        {
            if (!bitState) return;

            // Set value
            value = value | NumberHelper.GetUInt32FromBit(bitAddress);
        }

        public static void SetBitValue(ref UInt16 value, int bitAddress, bool bitState)
        {
            if (!bitState) return;

            // Set value
            value = (UInt16)(value | NumberHelper.GetUInt16FromBit(bitAddress));
        }

        public static void SetBitValue(ref byte value, int bitAddress, bool bitState)
        {
            if (!bitState) return;

            // Set value
            value = (byte)(value | NumberHelper.GetByteFromBit(bitAddress));
        }

        public static Boolean CheckBitValue(UInt32 value, int bitAddress)
        {
            return (value & NumberHelper.GetUInt32FromBit(bitAddress)) != 0;
        }

        public static Boolean CheckBitValue(UInt16 value, int bitAddress)
        {
            return (value & NumberHelper.GetUInt16FromBit(bitAddress)) > 0;
        }

        public static Boolean CheckBitValue(byte value, int bitAddress)
        {
            return (value & NumberHelper.GetByteFromBit(bitAddress)) > 0;
        }

        /// <summary>
        /// Splits a count of seconds into days, hours, minutes and seconds. For example, 90061
        /// gives "1d - 01:01:01"; days are not padded.
        /// </summary>
        public static String FormatElapsedTime(int time)
        {
            int remainingTime;

            int days = time / (60 * 60 * 24);
            remainingTime = time % (60 * 60 * 24);

            int hours = remainingTime / (60 * 60);
            remainingTime = remainingTime % (60 * 60);

            int minutes = remainingTime / 60;

            int seconds = remainingTime % 60;

            return days.ToString() + "d - " + hours.ToString().PadLeft(2, '0') + ":" + minutes.ToString().PadLeft(2, '0') + ":" + seconds.ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// Takes milliseconds and splits off the last three digits first, then formats as
        /// FormatElapsedTime does: 90061123 gives "1d - 01:01:01.123".
        /// </summary>
        public static String FormatElapsedTimeInMilliseconds(int time)
        {
            int remainingTime;
            int milliseconds = time % 1000;

            remainingTime = time / 1000;

            int days = remainingTime / (60 * 60 * 24);
            remainingTime = remainingTime % (60 * 60 * 24);

            int hours = remainingTime / (60 * 60);
            remainingTime = remainingTime % (60 * 60);

            int minutes = remainingTime / 60;

            int seconds = remainingTime % 60;

            return days.ToString() + "d - " + hours.ToString().PadLeft(2, '0') + ":" + minutes.ToString().PadLeft(2, '0') + ":" + seconds.ToString().PadLeft(2, '0') + "." + milliseconds.ToString().PadLeft(3, '0');
        }
    }
}
