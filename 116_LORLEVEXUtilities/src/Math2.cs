#pragma warning disable 1591

#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

#endregion

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// This static class defines extension methods related to math.
    /// </summary>
    public static class Math2
    {
        /// <summary>
        /// Gets the minimum value from the two parameters, where type
        /// extends <see cref="IComparable{T}"/>.
        /// </summary>
        /// <typeparam name="T">The type of the two paramters, and return
        /// value, must implement <see cref="IComparable{T}"/>.</typeparam>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        /// <returns>the minimum value from the two parameters</returns>
        [DebuggerStepThrough]
        public static T Min<T>(T first, T second) where T : IComparable<T> {
            // On a tie the first argument is returned, so equal values keep the left-hand
            // instance.
            return first.CompareTo(second) <= 0 ? first : second;
        }

        /// <summary>
        /// Gets the biggest value from the two parameters, where type
        /// extends <see cref="IComparable{T}"/>.
        /// </summary>
        /// <typeparam name="T">The type of the two paramters, and return
        /// value, must implement <see cref="IComparable{T}"/>.</typeparam>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        /// <returns>the biggest value from the two parameters</returns>
        [DebuggerStepThrough]
        public static T Max<T>(T first, T second) where T : IComparable<T> {
            // On a tie the first argument is returned, matching the two-argument Min.
            return first.CompareTo(second) >= 0 ? first : second;
        }

        /// <summary>
        /// Gets the minimum value from the list of parameters, where type
        /// extends <see cref="IComparable{T}"/>.
        /// </summary>
        /// <typeparam name="T">The type of the items, and return value, 
        /// must implement <see cref="IComparable{T}"/>.</typeparam>
        /// <param name="items">The array of items.</param>
        /// <returns>the minimum value from the two parameters</returns>
        [DebuggerStepThrough]
        public static T Min<T>(params T[] items) where T : IComparable<T> {
            // items must hold at least one element: an empty array throws on this index and null
            // throws before it. A single item is returned as it is.
            T min = items[0];
            for (int i = 1; i < items.Length; i++) {
                T item = items[i];
                // Strictly greater replaces the current value, so among equal minima the earliest
                // one is kept.
                min = min.CompareTo(item) > 0 ? item : min;
            }
            return min;
        }

        /// <summary>
        /// Gets the maximum value from the list of parameters, where type
        /// extends <see cref="IComparable{T}"/>.
        /// </summary>
        /// <typeparam name="T">The type of the items, and return value, 
        /// must implement <see cref="IComparable{T}"/>.</typeparam>
        /// <param name="items">The array of items.</param>
        /// <returns>the maximum value from the two parameters</returns>
        [DebuggerStepThrough]
        public static T Max<T>(params T[] items) where T : IComparable<T> {
            T min = items[0];
            for (int i = 1; i < items.Length; i++) {
                T item = items[i];
                // Strictly less replaces the current value, so the earliest of equal maxima is
                // kept.
                min = min.CompareTo(item) < 0 ? item : min;
            }
            return min;
        }

        /// <summary>
        /// Bound this value, to fall between the minimum and maximum
        /// values.
        /// </summary>
        /// <typeparam name="T">The type of the given value.</typeparam>
        /// <param name="value">The value to bound, to the given minimum
        /// and maximum values.</param>
        /// <param name="min">the minimum valid value.</param>
        /// <param name="max">the maximum valid value.</param>
        /// <returns></returns>
        public static T BoundTo<T>
           (this T value, T min, T max)
           where T : IComparable<T> {
            // Raises the value to min first, then lowers it to max. Because the upper bound is
            // applied last, it wins when min > max: 5.BoundTo(10, 3) gives Max(5, 10) = 10, then
            // Min(10, 3) = 3.
            value = Max(value, min);
            value = Min(value, max);
            return value;
        }

        /// <summary>
        /// The version of 0.0.
        /// </summary>
        public static readonly Version Version0 = new Version(0, 0);

        /// <summary>
        /// Try and parse a version number from a string.
        /// </summary>
        /// <param name="versionText">The input string.</param>
        /// <param name="version">On return, if successful, the
        /// parsed version value; otherwise null.</param>
        /// <returns>Whether parsing was successful.</returns>
        public static bool TryParseVersion(string versionText, out Version version) {
            // Add a zero on the end (incase the version is one number only).
            if (!versionText.Contains('.')) {
                // Version.TryParse needs at least major and minor, so "3" becomes "3.0". Text that
                // already has a dot is passed through unchanged. A null versionText throws in
                // Contains instead of returning false.
                versionText = versionText + ".0";
            }
            // Returns false, with version null, for text that still is not a valid version, such
            // as "a.b" or "1.2.3.4.5".
            return Version.TryParse(versionText, out version);
        }

        /// <summary>
        /// Convert the version into a string, using the given format string.
        /// </summary>
        /// <param name="version"></param>
        /// <param name="format">
        /// The format string; 0 = <see cref="Version.Major"/>; 1 = 
        /// <see cref="Version.Minor"/>; 2 = <see cref="Version.Build"/>; 
        /// 3 = <see cref="Version.Revision"/>.
        /// 
        /// For example: "version: {0}.{1}.{2}.{3}".
        /// </param>
        /// <returns></returns>
        public static string ToString(this Version version, string format) {
            // Components not given in the version are -1, so "{0}.{1}.{2}" for new Version(1, 2)
            // gives "1.2.-1". The invariant culture keeps the digits free of culture formatting.
            return string.Format(CultureInfo.InvariantCulture, format, version.Major,
                version.Minor, version.Build, version.Revision);
        }

        /// <summary>
        /// Gets a version 1 guid (sequential guid).
        /// </summary>
        /// <returns>The sequential guid.</returns>
        /// <remarks>See http://www.codeproject.com/dotnet/combguid.asp for 
        /// details.
        /// </remarks>
        public static Guid GetV1Guid() {
            return NativeMethods.GetSequentialGuid();
        }

    	/// <summary>
		/// Parses an enumeration from its underlying string representation.
		/// </summary>
		/// <typeparam name="TEnum">The type of the enumerated.</typeparam>
		/// <param name="stringValue">The string.</param>
		/// <returns>The exact enumeration.</returns>
		[TargetedPatchingOptOut("performance improvement to inline across NGen")]
		public static TEnum ParseEnum<TEnum>(this string stringValue) {
			// Enum.Parse is case-sensitive here and accepts a member name, a comma-separated list
			// of names, or a numeric string. Any other text throws ArgumentException.
			return (TEnum) Enum.Parse(typeof(TEnum), stringValue);
		}

        #region Evenness (Int/UInt/UShort/Short)

        /// <summary>
        /// Whether a number is even, preferred to the modulus operator.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>true if even, false if odd.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool IsEven(this int number) {
            // The low bit decides parity for negative values as well in two's complement: -3 & 1
            // is 1, so -3 is odd. By contrast, -3 % 2 is -1, which a test for == 1 would miss.
            return ((number & 1) == 0);
        }

        /// <summary>
        /// Whether a number is even, preferred to the modulus operator.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>true if even, false if odd.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool IsEven(this uint number) {
            return ((number & 1) == 0);
        }

        /// <summary>
        /// Whether a number is even, preferred to the modulus operator.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>true if even, false if odd.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool IsEven(this ushort number) {
            return ((number & 1) == 0);
        }

        /// <summary>
        /// Whether a number is even, preferred to the modulus operator.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>true if even, false if odd.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool IsEven(this short number) {
            return ((number & 1) == 0);
        }

        /// <summary>
        /// Whether a number is odd, preferred to the modulus operator.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>true if odd, false if even.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool IsOdd(this int number) {
            // Tests for a non-zero low bit rather than == 1, which reads the same for every signed
            // and unsigned width.
            return ((number & 1) != 0);
        }

        /// <summary>
        /// Whether a number is odd, preferred to the modulus operator.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>true if odd, false if even.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool IsOdd(this uint number) {
            return ((number & 1) != 0);
        }

        /// <summary>
        /// Whether a number is odd, preferred to the modulus operator.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>true if odd, false if even.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool IsOdd(this ushort number) {
            return ((number & 1) != 0);
        }

        /// <summary>
        /// Whether a number is odd, preferred to the modulus operator.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>true if odd, false if even.</returns>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool IsOdd(this short number) {
            return ((number & 1) != 0);
        }

        #endregion

        /// <summary>
        /// An amount of value bits [1 .. 64] filled with bits set to true.
        /// </summary>
        /// <param name="maximumBit">The largest bit index to set.</param>
        /// <returns>The bit flags.</returns>
        public static ulong BitFill(int maximumBit) {
            // Shifting all ones left by n leaves n zero bits at the bottom, and inverting turns
            // exactly those into ones. BitFill(4) gives ~0xFFFFFFFFFFFFFFF0 = 0xF.
            return maximumBit >= 64 ? ulong.MaxValue : ~(ulong.MaxValue << maximumBit);
        }

        #region Preserve Bits

        /// <summary>
        /// Performs a lossless value change preserving all bit information, 
        /// converting this single-precision value to an integer.
        /// </summary>
        /// <param name="value">The single precision value.</param>
        /// <returns>The bit preserved conversion.</returns>
        public static uint ToUInt32PreserveBits(this float value) {
            // Reads the float's 32 bits unchanged rather than converting its numeric value, so
            // 1.0f becomes 0x3F800000 instead of 1.
            Int32Float union = new Int32Float { Float = value };
            return union.UInt32;
        }

        /// <summary>
        /// Performs a lossless value change preserving all bit information, 
        /// converting this single-precision value to an integer.
        /// </summary>
        /// <param name="value">The single precision value.</param>
        /// <returns>The bit preserved conversion.</returns>
        public static int ToInt32PreserveBits(this float value) {
            Int32Float union = new Int32Float { Float = value };
            return union.Int32;
        }

        /// <summary>
        /// Performs a lossless value change preserving all bit information, 
        /// converting this unsigned integer to a single-precision
        /// value.
        /// </summary>
        /// <param name="value">The unsigned integer.</param>
        /// <returns>The bit preserved conversion.</returns>
        public static float ToSinglePreserveBits(this uint value) {
            // Reverse of ToUInt32PreserveBits: reinterprets the 32 bits as a float, so a value
            // read from ToUInt32PreserveBits gives back the same float bits.
            Int32Float union = new Int32Float { UInt32 = value };
            return union.Float;
        }

        /// <summary>
        /// Performs a lossless value change preserving all bit information, 
        /// converting this integer to a single-precision
        /// value.
        /// </summary>
        /// <param name="value">The integer.</param>
        /// <returns>The bit preserved conversion.</returns>
        public static float ToSinglePreserveBits(this int value) {
            Int32Float union = new Int32Float { Int32 = value };
            return union.Float;
        }

        /// <summary>
        /// Performs a lossless value change preserving all bit information, 
        /// converting this double-precision value to an integer.
        /// </summary>
        /// <param name="value">The double precision value.</param>
        /// <returns>The bit preserved conversion.</returns>
        public static ulong ToUInt64PreserveBits(this double value) {
            // Reads the double's 64 bits unchanged, so 1.0 becomes 0x3FF0000000000000.
            Int64Double union = new Int64Double { Double = value };
            return union.UInt64;
        }

        /// <summary>
        /// Performs a lossless value change preserving all bit information, 
        /// converting this double-precision value to an long integer.
        /// </summary>
        /// <param name="value">The double precision value.</param>
        /// <returns>The bit preserved conversion.</returns>
        public static long ToInt64PreserveBits(this double value) {
            Int64Double union = new Int64Double { Double = value };
            return union.Int64;
        }

        /// <summary>
        /// Performs a lossless value change preserving all bit information, 
        /// converting this unsigned long integer to a double-precision
        /// value.
        /// </summary>
        /// <param name="value">The unsigned long integer.</param>
        /// <returns>The bit preserved conversion.</returns>
        public static double ToDoublePreserveBits(this ulong value) {
            // Reverse of ToUInt64PreserveBits: reinterprets the 64 bits as a double without any
            // numeric conversion.
            Int64Double union = new Int64Double { UInt64 = value };
            return union.Double;
        }

        /// <summary>
        /// Performs a lossless value change preserving all bit information, 
        /// converting this long integer to a double-precision
        /// value.
        /// </summary>
        /// <param name="value">The long integer.</param>
        /// <returns>The bit preserved conversion.</returns>
        public static double ToDoublePreserveBits(this long value) {
            Int64Double union = new Int64Double { Int64 = value };
            return union.Double;
        }

        /// <summary>
        /// Gets how many bits are set on this unsigned integer, the number
        /// of bits set in an unsigned integer.
        /// </summary>
        /// <param name="value">The integer.</param>
        /// <returns>number of bits set.</returns>
        public static uint NumberOfBitsSet(this uint value) {
            // Counts the set bits without a loop, working on ever wider groups at once. This first
            // step leaves in each 2-bit pair the number of bits that pair had set, 0 to 2. For 11
            // (binary 1011), 11 - (5 & 0x55555555) = 6, which is binary 01 10: the upper pair had
            // 1 bit and the lower pair had 2.
            value = value - ((value >> 1) & 0x55555555);
            // Adds neighbouring pair counts so that each 4-bit nibble holds a count from 0 to 4.
            // The 0x33333333 mask keeps the shifted pairs from bleeding into each other.
            // Continuing the example: (6 & 3) + ((6 >> 2) & 3) = 2 + 1 = 3.
            value = (value & 0x33333333) + ((value >> 2) & 0x33333333);
            // Adds neighbouring nibbles so that each byte holds a count from 0 to 8, then masks
            // with 0x0F0F0F0F. Multiplying by 0x01010101 adds all four byte counts into the top
            // byte. The total is at most 32, so it cannot carry out of that byte, and the shift by
            // 24 reads it. Example: 3 * 0x01010101 = 0x03030303, and >> 24 gives 3.
            return (((value + (value >> 4)) & 0xF0F0F0F) * 0x1010101) >> 24;
        }

        /// <summary>
        /// Gets the bit that is furthest to the right that is set.
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>the bit that is furthest to the right that is set, if 
        /// none exist, returns 32.</returns>
        public static int LeastSignificantBitSet(this uint value) {
            // value & -value keeps only the lowest set bit. The negation is done on a long so the
            // whole uint range negates without wrapping: 12 & -12 = 4. A power of two converts to
            // a float exactly, so the float's exponent field gives its bit index directly.
            Int32Float union = 
                new Int32Float { Float = value & -((long)value) };
            // Bits 23 to 30 of a single-precision value hold the exponent with a bias of 127, and
            // the sign bit is zero here. For 4.0f the field is 129, and 129 - 127 = 2, which is
            // the index of the lowest set bit of 12.
            int index = (union.Int32 >> 23) - 127;
            // An input of zero isolates nothing and converts to 0.0f, whose exponent field is 0.
            // That gives -127, which is mapped to 32, one past the highest valid index.
            if (index == -127) {
                return 32;
            }
            return index;
        }

        /// <summary>
        /// Gets the bit that is furthest to the right that is set.
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>the bit that is furthest to the right that is set, if 
        /// none exist, returns 64.</returns>
        public static int LeastSignificantBitSet(this ulong value) {
            // Same lowest-set-bit trick as the 32-bit overload, done on the 64-bit pattern through
            // long. For 0x100 the isolated bit is 256, which converts to a float with exponent
            // field 135, so the index is 8.
            Int32Float union = 
                new Int32Float { Float = (ulong)((long)value & -(long)value) };
            int index = (union.Int32 >> 23) - 127;
            // Zero input gives a 0.0f exponent field and so -127, which is mapped to 64, one past
            // the highest valid index.
            if (index == -127) {
                return 64;
            }
            return index;
        }

        /// <summary>
        /// Gets the bit that is furthest to the left that is set.
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>the bit that is furthest to the left that is set, if none exist,
        /// returns -1.</returns>
        public static int MostSignificantBitSet(this ulong value) {
            // Takes the upper 32 bits first, because the highest set bit there outranks anything
            // in the lower half. For 2^40 the upper word is 256; its top bit is 8, and 8 + 32 =
            // 40.
            uint upperValue = (uint)((value & unchecked(0xffffffff00000000)) >> 32);
            if (upperValue != 0) {
                // The 32-bit overload reports indexes 0 to 31 within the upper word, so 32 is
                // added to give a position in the 64-bit value.
                return MostSignificantBitSet(upperValue) + 32;
            }
            // Only reached when the upper word is zero. An all-zero value therefore ends in the
            // 32-bit overload's -1 result.
            return MostSignificantBitSet((uint)value);
        }

        /// <summary>
        /// Gets the bit that is furthest to the left that is set.
        /// </summary>
        /// <param name="value">A 32 bit value.</param>
        /// <returns>the bit that is furthest to the left that is set, if none exist,
        /// returns -1.</returns>
        public static int MostSignificantBitSet(this uint value) {
            // Zero has no set bit. The exponent trick below would also give a meaningless exponent
            // for it, so zero must be handled before it.
            if (value == 0) {
                return -1;
            }
            // Builds a double whose high 32-bit word is 0x43300000 and whose low word is the
            // value, which is the double 2^52 + value. The value sits entirely in the mantissa,
            // and subtracting 2^52 leaves exactly the value as a normalised double.
            Int64Double doubleUnion = new Int64Double();
            // Which half of the union receives the exponent word depends on the machine's byte
            // order. Both branches must agree with the reads further down.
            if (BitConverter.IsLittleEndian) {
                doubleUnion.UpperInt32 = 0x43300000;
                doubleUnion.LowerInt32 = (int) value;
            }
            else {
                doubleUnion.LowerInt32 = 0x43300000;
                doubleUnion.UpperInt32 = (int) value;
            }
            // 0x0010000000000000 is 2^52. After the subtraction the double holds the value itself,
            // and because a uint needs at most 32 of the 52 mantissa bits, the result is exact.
            doubleUnion.Double -= (double) (0x0010000000000000);
            if (BitConverter.IsLittleEndian) {
                // In the high word, bits 20 to 30 are the exponent biased by 1023, and the sign
                // bit is zero. For a value of 10 the exponent field is 1026, and 1026 - 1023 = 3,
                // the index of its highest set bit.
                return (int) (((doubleUnion.UpperInt32) >> 20) - 1023);
            }
            // Mirror of the little-endian read: the high word was stored in the other half on
            // big-endian machines.
            return (int) (((doubleUnion.LowerInt32) >> 20) - 1023);
        }

        #endregion

        #region 16-Bit Methods

        /// <summary>
        /// Clear a bit
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit cleared.</returns>
        /// <remarks>bitIndex must be between 0 .. 15</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static short ClearBit(this short value, int bitIndex) {
            // The shift is done in int and its count is masked to 5 bits. The result of the AND is
            // cut back to 16 bits by the short cast, so indexes 16 to 31 leave the value
            // unchanged.
            return (short) (value & ~(1 << bitIndex));
        }

        /// <summary>
        /// Get a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>Whether the bit is set.</returns>
        /// <remarks>bitIndex must be between 0 .. 15</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool GetBit(this short value, int bitIndex) {
            return ((value & (1 << bitIndex)) != 0);
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <param name="setBit">Whether to set the bit.</param>
        /// <returns>A value that has the bitIndex'th bit set to the value of <i>setBit</i>.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 15</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static short SetBit(this short value, int bitIndex, bool setBit) {
            if (setBit) {
                // Casting to ushort first means the upper bits of the int come only from the
                // shift. The short cast then keeps the low 16 bits, so setting bit 15 on 0 gives
                // -32768.
                return (short) (((ushort) value) | (1 << bitIndex));
            }
            return (short) (value & ~(1 << bitIndex));
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit to true.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 15</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static short SetBit(this short value, int bitIndex) {
            return (short) (((ushort) value) | (1 << bitIndex));
        }

        /// <summary>
        /// Toggle a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit toggled.</returns>
        /// <remarks>bitIndex must be between 0 .. 15</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static short ToggleBit(this short value, int bitIndex) {
            // Toggling bit 15 flips the sign: ((short)1).ToggleBit(15) gives -32767.
            return (short) (((ushort) value) ^ (1 << bitIndex));
        }

        /// <summary>
        /// Clear a bit
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit cleared.</returns>
        /// <remarks>bitIndex must be between 0 .. 15</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static ushort ClearBit(this ushort value, int bitIndex) {
            // ~(1 << bitIndex) is an int with every other bit set. ANDing it with the
            // zero-extended ushort and truncating back to 16 bits clears only the chosen bit.
            return (ushort) (value & ~(1 << bitIndex));
        }

        /// <summary>
        /// Get a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>Whether the bit is set.</returns>
        /// <remarks>bitIndex must be between 0 .. 15</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool GetBit(this ushort value, int bitIndex) {
            return ((value & (1 << bitIndex)) != 0);
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <param name="setBit">Whether to set the bit.</param>
        /// <returns>A value that has the bitIndex'th bit set to the value of <i>setBit</i>.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 15</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static ushort SetBit(this ushort value, int bitIndex, bool setBit) {
            if (setBit) {
                return (ushort) (value | (1 << bitIndex));
            }
            return (ushort) (value & ~(1 << bitIndex));
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit to true.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 15</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static ushort SetBit(this ushort value, int bitIndex) {
            return (ushort) (value | (1 << bitIndex));
        }

        /// <summary>
        /// Toggle a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit toggled.</returns>
        /// <remarks>bitIndex must be between 0 .. 15</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static ushort ToggleBit(this ushort value, int bitIndex) {
            return (ushort) (value ^ (1 << bitIndex));
        }
        #endregion

        #region 32-Bit Methods

        /// <summary>
        /// Clear a bit
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit cleared.</returns>
        /// <remarks>bitIndex must be between 0 .. 31</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static int ClearBit(this int value, int bitIndex) {
            // In C# the shift count of an int is masked to its low 5 bits, so bitIndex 32 acts as
            // 0.
            return value & ~(1 << bitIndex);
        }

        /// <summary>
        /// Get a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>Whether the bit is set.</returns>
        /// <remarks>bitIndex must be between 0 .. 31</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool GetBit(this int value, int bitIndex) {
            return ((value & (1 << bitIndex)) != 0);
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <param name="setBit">Whether to set the bit.</param>
        /// <returns>A value that has the bitIndex'th bit set to the value of <i>setBit</i>.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 31</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static int SetBit(this int value, int bitIndex, bool setBit) {
            if (setBit) {
                // Setting bit 31 turns the int negative: 0.SetBit(31) gives int.MinValue.
                return value | (1 << bitIndex);
            }
            return value & ~(1 << bitIndex);
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit to true.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 31</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static int SetBit(this int value, int bitIndex) {
            return value | (1 << bitIndex);
        }

        /// <summary>
        /// Toggle a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit toggled.</returns>
        /// <remarks>bitIndex must be between 0 .. 31</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static int ToggleBit(this int value, int bitIndex) {
            return value ^ (1 << bitIndex);
        }

        /// <summary>
        /// Clear a bit
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit cleared.</returns>
        /// <remarks>bitIndex must be between 0 .. 31</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static uint ClearBit(this uint value, int bitIndex) {
            // The literal is made a uint so the shift and the inversion stay unsigned and 32 bits
            // wide. Bit 31 is then an ordinary bit rather than a sign bit.
            return value & ~((uint) 1 << bitIndex);
        }

        /// <summary>
        /// Get a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>Whether the bit is set.</returns>
        /// <remarks>bitIndex must be between 0 .. 31</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool GetBit(this uint value, int bitIndex) {
            return ((value & ((uint) 1 << bitIndex)) != 0);
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <param name="setBit">Whether to set the bit.</param>
        /// <returns>A value that has the bitIndex'th bit set to the value of <i>setBit</i>.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 31</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static uint SetBit(this uint value, int bitIndex, bool setBit) {
            if (setBit) {
                return value | ((uint) 1 << bitIndex);
            }
            return value & ~((uint) 1 << bitIndex);
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit to true.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 31</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static uint SetBit(this uint value, int bitIndex) {
            return value | ((uint) 1 << bitIndex);
        }

        /// <summary>
        /// Toggle a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit toggled.</returns>
        /// <remarks>bitIndex must be between 0 .. 31</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static uint ToggleBit(this uint value, int bitIndex) {
            return value ^ ((uint) 1 << bitIndex);
        }
        #endregion

        #region 64-Bit Methods

        /// <summary>
        /// Clear a bit
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit cleared.</returns>
        /// <remarks>bitIndex must be between 0 .. 63</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static long ClearBit(this long value, int bitIndex) {
            // 1L makes the shift 64 bits wide. With a plain int 1, an index of 40 would be masked
            // to 8 and change the wrong bit.
            return value & ~(1L << bitIndex);
        }

        /// <summary>
        /// Get a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>Whether the bit is set.</returns>
        /// <remarks>bitIndex must be between 0 .. 63</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool GetBit(this long value, int bitIndex) {
            return ((value & (1L << bitIndex)) != 0);
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <param name="setBit">Whether to set the bit.</param>
        /// <returns>A value that has the bitIndex'th bit set to the value of <i>setBit</i>.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 63</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static long SetBit(this long value, int bitIndex, bool setBit) {
            if (setBit) {
                return value | (1L << bitIndex);
            }
            return value & ~(1L << bitIndex);
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit to true.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 63</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static long SetBit(this long value, int bitIndex) {
            return value | (1L << bitIndex);
        }

        /// <summary>
        /// Toggle a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit toggled.</returns>
        /// <remarks>bitIndex must be between 0 .. 63</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static long ToggleBit(this long value, int bitIndex) {
            return value ^ (1L << bitIndex);
        }

        /// <summary>
        /// Clear a bit
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit cleared.</returns>
        /// <remarks>bitIndex must be between 0 .. 63</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static ulong ClearBit(this ulong value, int bitIndex) {
            // The ulong literal keeps the shift 64 bits wide and unsigned, so bit 63 can be
            // cleared like any other.
            return value & ~((ulong) 1 << bitIndex);
        }

        /// <summary>
        /// Get a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>Whether the bit is set.</returns>
        /// <remarks>bitIndex must be between 0 .. 63</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static bool GetBit(this ulong value, int bitIndex) {
            // The ulong is reinterpreted as long only for the test. The bit pattern is unchanged,
            // so index 63 reads the top bit correctly.
            return ((((long) value) & (1L << bitIndex)) != 0);
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <param name="setBit">Whether to set the bit.</param>
        /// <returns>A value that has the bitIndex'th bit set to the value of <i>setBit</i>.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 63</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static ulong SetBit(this ulong value, int bitIndex, bool setBit) {
            if (setBit) {
                return value | ((ulong) 1 << bitIndex);
            }
            return value & ~((ulong) 1 << bitIndex);
        }

        /// <summary>
        /// Set a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit to true.
        /// all other bits are unchanged.</returns>
        /// <remarks>bitIndex must be between 0 .. 63</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static ulong SetBit(this ulong value, int bitIndex) {
            return value | ((ulong) 1 << bitIndex);
        }

        /// <summary>
        /// Toggle a bit.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="bitIndex">The index of the bit.</param>
        /// <returns>A value that has the bitIndex'th bit toggled.</returns>
        /// <remarks>bitIndex must be between 0 .. 63</remarks>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [TargetedPatchingOptOut("performance improvement to inline across NGen")]
        public static ulong ToggleBit(this ulong value, int bitIndex) {
            return value ^ ((ulong) 1 << bitIndex);
        }
        #endregion

        #region Round (Significant Digits)

        /// <summary>
        /// Rounds a floating-point value to the specified number of significant digits in a specified maximum
        /// number of places after the decimal point.
        /// When in doubt, specify 0 for maxPastDecimalPoint and significantDigits in order to retain the orignial
        /// value and avoid any unexpected behavior from rounding.
        /// Examples:
        /// Round(1.2345, 3) == 1.23
        /// Round(6.75384, 2) == 6.8
        /// Round(1234.2578, 2) = 1200.0 // significant digits are to the left of decimal.
        /// Round(double.Epsilon, 1, 3) == 4.940656E-324
        /// Round(1.23454E+266, 0, 4) == 1.23454E+266
        /// Round(float.Epsilon, 3, 1) == 1.401298E-45     
		/// Round(1.0e-15, 0, 15) == 1.0E-15  // common value to round to when you expect ~zero
		/// Round(0, 0, 15) == 0.0 // zero should round to zero
		/// Round(double.NaN, 0, 15) == double.NaN
		/// Round(double.PositiveInfinity, 0, 15) == double.PositiveInfinity
		/// Round(double.NegativeInfinity, 0, 15) == double.NegativeInfinity
        /// </summary>
        /// <param name="value"></param>
        /// <param name="significantDigits">The significant digits to which to round. Specify 0 to leave
        /// as many quantity of significant digits as required (i.e. skip rounding, retaining the original value).</param>
        /// <param name="maxPastDecimalPoint">The maximum number of digits allowed past the decimal point in the result.
		///	Specify 0 for no limit.</param>
        /// <returns></returns>
        public static double Round(this double value, ushort significantDigits, ushort maxPastDecimalPoint) {
            // 0 means "do not round". It becomes 100 digits, which pushes scale far above 15, so
            // the value comes back unchanged unless maxPastDecimalPoint caps scale lower.
            if (significantDigits == 0) {
                significantDigits = (ushort)100;
            }
            if (significantDigits < 0) {
                throw new ArgumentOutOfRangeException("sigDigits", "significant digits must be at least 1");
            }

            // The logarithm of the magnitude locates the leading digit. Zero gives negative
            // infinity and NaN gives NaN, and the next check returns both unchanged. Infinities
            // also give infinity, so they are returned as they are too.
            double scale = Math.Log10(Math.Abs(value));
			if (double.IsNaN(scale) || double.IsInfinity(scale)) {
				return value; //no straight forward way to round these, so just return the value.
			}

            // scale is how many digits past the decimal point keep the requested number of
            // significant digits. For 1.2345 with 3 digits, Floor(Log10) is 0, so scale = 3 - 1 -
            // 0 = 2. For 1234.2578 with 2 digits, Floor(Log10) is 3, so scale = 2 - 1 - 3 = -2.
            scale = significantDigits - 1 - Math.Floor(scale);

            // if our value is larger than sigDigits.  (round to even or past decimal)
            if (scale > 0) {
                if (maxPastDecimalPoint > 0) {
                    // A non-zero maxPastDecimalPoint caps the digits kept after the point. With
                    // 1.2345, 3 significant digits and a maximum of 1, scale drops from 2 to 1 and
                    // the result is 1.2.
                    scale = Math2.Min(scale, maxPastDecimalPoint);
                }
                // The MathMidpointRounding flag is needed to accomplish round away from mid-point.
                // Example: Math.Round(0.5) == 0.0 but Math.Round(0.5, 0, MidpointRounding.AwayFromZero) == 1.0
                if (scale > 15) {
                    return value; // no rounding possible
                }
                // AwayFromZero makes halves round up in magnitude instead of to the even
                // neighbour, so 6.75 to one place gives 6.8.
                return Math.Round(value, (int)scale, MidpointRounding.AwayFromZero);
            } else {
                // we have digits to the left of zero.  (significant digits to the left)
                if (significantDigits > 15) {
                    return value; // no rounding possible
                }
                double shift = Math.Pow(10, Math.Ceiling(Math.Log10(Math.Abs(value))));
                // Rounds the shifted value to significantDigits places and scales it back:
                // 0.12342578 rounds to 0.12, and 0.12 * 10000 = 1200. The result carries the usual
                // binary error of the multiplication.
                return Math.Round(value / shift, significantDigits, MidpointRounding.AwayFromZero) * shift;
            }

        }

        /// <summary>
        /// Rounds a floating-point value to the specified number of significant digits in a specified maximum
        /// number of places after the decimal point.
        /// When in doubt, specify 0 for maxPastDecimalPoint and sigDigits in order to retain the orignial
        /// value and avoid any unexpected behavior from rounding.  (i.e. Round(value, 0, 0)).
        /// Examples:
        /// Round(1.2345f, 3) == 1.23
        /// Round(6.75384f, 2) == 6.8
        /// Round(1234.2578f, 2) = 1200.0 // significant digits are to the left of decimal.
        /// Round(float.Epsilon, 3, 1) == 1.401298E-45
		/// Round(0 ,0, 7) == 0.0f
		/// Round(1.0e-15f, 0, 7) == 9.999999E-16
		/// Round(NaN, 0, 7) == NaN
		/// Round(PositiveInfinity, 0, 7) == PositiveInfinity
		/// Round(NegativeInfinity, 0, 7) == NegativeInfinity
        /// </summary>
        /// <param name="value"></param>
        /// <param name="significantDigits">The significant digits to which to round. Specify 0 to leave
        /// as many quantity of significant digits as required (i.e. skip rounding, retaining the original value).</param>
        /// <param name="maxPastDecimalPoint">The maximum number of digits allowed past the decimal point in the result.
		/// Specify 0 for no limit.</param>
        /// <returns></returns>
        public static float Round(this float value, ushort significantDigits, ushort maxPastDecimalPoint) {
            if (significantDigits == 0) {
                significantDigits = (ushort)100;
            }
            if (significantDigits < 0) {
                throw new ArgumentOutOfRangeException("sigDigits", "significant digits must be at least 1");
            }

            // Zero, NaN and infinities give a non-finite logarithm and are returned unchanged by
            // the next check.
            double scale = Math.Log10(Math.Abs(value));
			if (double.IsNaN(scale) || double.IsInfinity(scale)) {
				return value; //no straight forward way to round these, so just return the value.
			}

            // Same scale rule as the double overload. The logarithm is taken on the float widened
            // to double.
            scale = significantDigits - 1 - Math.Floor(scale);

            // if our value is larger than sigDigits.  (round to even or past decimal)
            if (scale > 0) {
                if (maxPastDecimalPoint > 0) {
                    scale = Math2.Min(scale, maxPastDecimalPoint);
                }
                // The MathMidpointRounding flag is needed to accomplish round away from mid-point.
                // Example: Math.Round(0.5) == 0.0 but Math.Round(0.5, 0, MidpointRounding.AwayFromZero) == 1.0
                if (scale > 7) {
                    return value; // no rounding possible
                }
                // The rounding is done in double and then narrowed back to float, so the result is
                // the float nearest the rounded decimal. For example, 1.23 comes back as 1.23f
                // with its usual binary error.
                return (float)Math.Round(value, (int)scale, MidpointRounding.AwayFromZero);
            } else {
                // we have digits to the left of zero.  (significant digits to the left)
                double shift = Math.Pow(10, Math.Ceiling(Math.Log10(Math.Abs(value))));
                // Same shift-round-unshift as the double overload. The product is narrowed to
                // float only at the end.
                return (float)(Math.Round(value / shift, (int)significantDigits, MidpointRounding.AwayFromZero) * shift);
            }
        }

        /// <summary>
        /// Converts the given value into a string after rounding the value using the specified significant digits.
        /// Please review the <see cref="Round(double, ushort, ushort)"/> method for information about the arguments.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <param name="significantDigits">The significant digits to which to round. Specify 0 to leave
        /// as many quantity of significant digits as required (i.e. skip rounding, retaining the original value).</param>
        /// <param name="maxPastDecimalPoint">The maximum number of digits allowed past the decimal point in the result.
		///	Specify 0 for no limit.</param>
        /// <returns></returns>
        public static string ToString(this double value, IFormatProvider formatProvider, ushort significantDigits, ushort maxPastDecimalPoint) {
			// NaN and infinities have no finite scale and cannot go through the fixed-point format
			// below, so they are formatted directly with the provider.
			if (double.IsNaN(value) || double.IsInfinity(value)) {
				return value.ToString(formatProvider);
			}

			double rounded = value.Round(significantDigits, maxPastDecimalPoint);
			if (significantDigits == 0 && maxPastDecimalPoint == 0) {
				return rounded.ToString("R", formatProvider);
			}

            // find out where to set fixed point decimal
            double scaleNum = significantDigits - 1 - Math.Floor(Math.Log10(Math.Abs(value)));
            if (maxPastDecimalPoint > 0) {
                scaleNum = Math.Min(scaleNum, maxPastDecimalPoint);
            }
            int scale = (int)scaleNum;

            // A negative scale means the digits end left of the point. For 1234.2578 with 2 digits
            // the scale is -2, so "F0" is used and the text is "1200". The upper bound keeps the
            // precision within the two digits an "F" specifier takes.
            if (scale >= 0 && scale < 100) {
                // The precision digits are written with the invariant culture so that the format
                // string is always "F" plus ASCII digits. The provider only affects the number
                // itself.
                return rounded.ToString("F" + scale.ToString(CultureInfo.InvariantCulture), formatProvider);
            } else {
				return rounded.ToString("F0", formatProvider);
            }
        }

        /// <summary>
        /// Converts the given <paramref name="value"/> into a double precision <see cref="double"/> value using
		/// a rule of thumb on the precision loss from a float to a double.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>the resulting double</returns>
        /// <remarks>
		/// Loss of precision on conversion from float to double.
		/// As a rule of thumb, only convert a float with significant digits under 7.
        /// </remarks>
        public static double ToDouble(this float value) {
            // Widening a float exposes its binary error: 0.1f becomes 0.100000001490116 as a
            // double. Rounding to 7 significant digits, and at most 7 past the point, gives back
            // 0.1.
            return Round((double)value, (ushort)7, (ushort)7);
        }
        #endregion

        #region NearlyEqual

        /// <summary>
        /// Determines whether <paramref name="value"/> is strictly close to 
        /// <paramref name="other"/> based on floating precision issues.
        /// </summary>
        /// <param name="value">The first float.</param>
        /// <param name="other">The second float.</param>
        /// <param name="epsilon">The degree to which to check for precision.  
        /// For example, you might use 0.0001.</param>
        /// <returns>whether <paramref name="value"/> is strictly close to 
        /// <paramref name="other"/> based on floating precision issues.</returns>
        public static bool NearlyEqual(
            this float value, float other,
            float epsilon) {
            // Exact equality is tested first so that equal values, including equal infinities,
            // return true before any subtraction.
            if (value == other) return true;
            float diff = Math.Abs(value - other);
            // When either value is zero a relative bound would be zero as well, so an absolute
            // bound of epsilon squared is used instead. With epsilon 0.0001 the bound is 1e-8.
            if (value * other == 0) {
                return diff < (epsilon * epsilon);
            }
            // Relative comparison that scales the tolerance with the size of the inputs. For 1.0
            // and 1.00005 with epsilon 0.0001: the difference is 5e-5, the bound is 0.0001 *
            // 2.00005, so the result is true.
            return (diff < epsilon * (Math.Abs(value) + Math.Abs(other)));
        }

        #endregion

        #region Int32 (List/Int32/UInt32/UShort/Short)

        private static readonly char[] _CommaArray = { ',' };

        /// <summary>
        /// Creates a list out of an array of the given
        /// <paramref name="s"/> number string.
        /// </summary>
        /// <param name="s">String representation of the numbers.  
        /// Must be separated by a comma, for multiple numbers.</param>
        /// <param name="values">Used to contain values on return if 
        /// successful.</param>
        /// <returns>whether or not the parse was successful.</returns>
        public static bool TryParseIntList(
           string s, out List<byte> values) {
            values = new List<byte>();
            // Empty entries are dropped, so "1,,2" parses as 1 and 2, and an empty string gives an
            // empty list with true. A null s throws.
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            byte value;
            foreach (string number in array) {
                // On the first failure, false is returned with values still holding the items
                // parsed before it. Each item may be decimal or "0x" hexadecimal.
                if (!TryParseInteger(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

        /// <summary>
        /// Creates a list out of an array of the given
        /// <paramref name="s"/> number string.
        /// </summary>
        /// <param name="s">String representation of the numbers.  Must be
        /// separated by a comma, for multiple numbers.</param>
        /// <param name="values">Used to contain values on return if 
        /// successful.</param>
        /// <returns>whether or not the parse was successful.</returns>
        public static bool TryParseIntList(
           string s, out List<sbyte> values) {
            values = new List<sbyte>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            sbyte value;
            foreach (string number in array) {
                if (!TryParseInteger(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

        /// <summary>
        /// Creates a list out of an array of the given
        /// <paramref name="s"/> number string.
        /// </summary>
        /// <param name="s">String representation of the numbers.  Must be
        /// separated by a comma, for multiple numbers.</param>
        /// <param name="values">Used to contain values on return if 
        /// successful.</param>
        /// <returns>whether or not the parse was successful.</returns>
        public static bool TryParseIntList(
           string s, out List<ushort> values) {
            values = new List<ushort>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            ushort value;
            foreach (string number in array) {
                if (!TryParseInteger(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

        /// <summary>
        /// Creates a list out of an array of the given
        /// <paramref name="s"/> number string.
        /// </summary>
        /// <param name="s">String representation of the numbers.  Must be
        /// separated by a comma, for multiple numbers.</param>
        /// <param name="values">Used to contain values on return if 
        /// successful.</param>
        /// <returns>whether or not the parse was successful.</returns>
        public static bool TryParseIntList(
           string s, out List<short> values) {
            values = new List<short>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            short value;
            foreach (string number in array) {
                if (!TryParseInteger(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

        /// <summary>
        /// Creates a list out of an array of the given
        /// <paramref name="s"/> number string.
        /// </summary>
        /// <param name="s">String representation of the numbers.  Must be
        /// separated by a comma, for multiple numbers.</param>
        /// <param name="values">Used to contain values on return if 
        /// successful.</param>
        /// <returns>whether or not the parse was successful.</returns>
        public static bool TryParseIntList(
           string s, out List<uint> values) {
            values = new List<uint>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            uint value;
            foreach (string number in array) {
                if (!TryParseInteger(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

        /// <summary>
        /// Creates a list out of an array of the given
        /// <paramref name="s"/> number string.
        /// </summary>
        /// <param name="s">String representation of the numbers.  Must be
        /// separated by a comma, for multiple numbers.</param>
        /// <param name="values">Used to contain values on return if 
        /// successful.</param>
        /// <returns>whether or not the parse was successful.</returns>
        public static bool TryParseIntList(
           string s, out List<int> values) {
            values = new List<int>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            int value;
            foreach (string number in array) {
                if (!TryParseInteger(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

        /// <summary>
        /// Creates a list out of an array of the given
        /// <paramref name="s"/> number string.
        /// </summary>
        /// <param name="s">String representation of the numbers.  Must be
        /// separated by a comma, for multiple numbers.</param>
        /// <param name="values">Used to contain values on return if 
        /// successful.</param>
        /// <returns>whether or not the parse was successful.</returns>
        public static bool TryParseIntList(
           string s, out List<ulong> values) {
            values = new List<ulong>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            ulong value;
            foreach (string number in array) {
                if (!TryParseInteger(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

        /// <summary>
        /// Creates a list out of an array of the given
        /// <paramref name="s"/> number string.
        /// </summary>
        /// <param name="s">String representation of the numbers.  Must be
        /// separated by a comma, for multiple numbers.</param>
        /// <param name="values">Used to contain values on return if 
        /// successful.</param>
        /// <returns>whether or not the parse was successful.</returns>
        public static bool TryParseIntList(
           string s, out List<long> values) {
            values = new List<long>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            long value;
            foreach (string number in array) {
                if (!TryParseInteger(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

        /// <summary>
        /// Attempt to parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        /// <param name="value">On success, the parsed value.</param>
        public static bool TryParseInteger(string valueText, out byte value) {
            value = 0;
            // The "0x" or "0X" prefix selects hexadecimal and is removed before parsing, because
            // HexNumber does not accept a prefix. A space before "0x" is not recognised as a
            // prefix, so " 0x1F" goes to the decimal branch and fails.
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                return byte.TryParse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }
            else {
                // The decimal branch allows surrounding whitespace and a leading sign; a minus
                // sign still fails for unsigned types. The invariant culture keeps the sign
                // symbols fixed whatever the current culture is.
                return byte.TryParse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
        }

        /// <summary>
        /// Attempt to parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        /// <param name="value">On success, the parsed value.</param>
        public static bool TryParseInteger(string valueText, out sbyte value) {
            value = 0;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                // Hex digits are read as the raw two's-complement pattern for signed types: "0xFF"
                // gives -1 as an sbyte, and "0x80" gives -128.
                return sbyte.TryParse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }
            else {
                return sbyte.TryParse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
        }

        /// <summary>
        /// Attempt to parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        /// <param name="value">On success, the parsed value.</param>
        public static bool TryParseInteger(string valueText, out ushort value) {
            value = 0;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                return ushort.TryParse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }
            else {
                return ushort.TryParse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
        }

        /// <summary>
        /// Attempt to parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        /// <param name="value">On success, the parsed value.</param>
        public static bool TryParseInteger(string valueText, out short value) {
            value = 0;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                return short.TryParse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }
            else {
                return short.TryParse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
        }

        /// <summary>
        /// Attempt to parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        /// <param name="value">On success, the parsed value.</param>
        public static bool TryParseInteger(string valueText, out uint value) {
            value = 0;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                return uint.TryParse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }
            else {
                return uint.TryParse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
        }

        /// <summary>
        /// Attempt to parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        /// <param name="value">On success, the parsed value.</param>
        public static bool TryParseInteger(string valueText, out int value) {
            value = 0;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                return int.TryParse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }
            else {
                return int.TryParse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
        }

        /// <summary>
        /// Attempt to parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        /// <param name="value">On success, the parsed value.</param>
        public static bool TryParseInteger(string valueText, out long value) {
            value = 0;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                return long.TryParse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }
            else {
                return long.TryParse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
        }

        /// <summary>
        /// Attempt to parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        /// <param name="value">On success, the parsed value.</param>
        public static bool TryParseInteger(string valueText, out ulong value) {
            value = 0;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                return ulong.TryParse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value);
            }
            else {
                return ulong.TryParse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            }
        }

        /// <summary>
        /// Parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        public static byte ParseIntegerByte(this string valueText) {
            byte value;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                // Same prefix rule as TryParseInteger, but invalid or out-of-range text throws
                // FormatException or OverflowException instead of returning false.
                value = byte.Parse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            else {
                value = byte.Parse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        public static sbyte ParseIntegerSByte(this string valueText) {
            sbyte value;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                value = sbyte.Parse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            else {
                value = sbyte.Parse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        public static ushort ParseIntegerUShort(this string valueText) {
            ushort value;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                value = ushort.Parse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            else {
                value = ushort.Parse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        public static short ParseIntegerShort(this string valueText) {
            short value;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                value = short.Parse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            else {
                value = short.Parse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        public static uint ParseIntegerUInt(this string valueText) {
            uint value;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                value = uint.Parse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            else {
                value = uint.Parse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        public static int ParseIntegerInt(this string valueText) {
            int value;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                value = int.Parse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            else {
                value = int.Parse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        public static long ParseIntegerLong(this string valueText) {
            long value;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                value = long.Parse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            else {
                value = long.Parse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Parse an integer, either hexadecimal or integer.
        /// </summary>
        /// <param name="valueText">The value text.</param>
        public static ulong ParseIntegerULong(this string valueText) {
            ulong value;
            if (valueText.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                value = ulong.Parse(valueText.Substring(2),
                    NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            else {
                value = ulong.Parse(valueText,
                    NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
            return value;
        }

        #endregion

        #region Binary (Byte/UShort/UInt/ULong)

        /// <summary>
        /// Each pattern allows 1 to as many 0/1 digits as the target type has bits. Longer strings
        /// are rejected here before Convert, which would throw for them.
        /// </summary>
        private static readonly Regex s_ByteBitRegex = new Regex("^[01]{1,8}$", RegexOptions.Compiled);
        private static readonly Regex s_UShortBitRegex = new Regex("^[01]{1,16}$", RegexOptions.Compiled);
        private static readonly Regex s_UIntBitRegex = new Regex("^[01]{1,32}$", RegexOptions.Compiled);
        private static readonly Regex s_ULongBitRegex = new Regex("^[01]{1,64}$", RegexOptions.Compiled);

		/// <summary>
		/// Converts the given 8-bit <see cref="byte"/> into a binary bit string, pre-padded with zeros.
        /// </summary>
		/// <param name="value">The unsigned byte to convert.</param>
		/// <returns>
		/// The bit string representation.  E.g. 196.ToBitString() => 11000100
		/// </returns>
		/// <remarks>
		/// Also see <see cref="Convert.ToString(byte, int)"/>.
		/// </remarks>
		public static string ToBitString(this byte value) {
            // Convert.ToString drops leading zeros, so PadLeft restores the fixed width: 196 gives
            // "11000100" and 5 gives "00000101".
            return Convert.ToString(value, 2).PadLeft(8, '0');
        }

		/// <summary>
		/// Converts the given 16-bit <see cref="UInt16"/> into a binary bit string, pre-padded with zeros.
		/// </summary>
		/// <param name="value">The unsigned unt16 value to convert.</param>
		/// <returns>
		/// The bit string representation.  E.g. UInt16.MaxValue.ToBitString() => 1111111111111111
		/// </returns>
		/// <remarks>
		/// Also see <see cref="Convert.ToString(Int16, int)"/>.
		/// </remarks>
		public static string ToBitString(this ushort value) {
			// Convert.ToString has no base-2 overload for ushort. Casting to short keeps the same
			// 16 bits and prints them as two's complement, so UInt16.MaxValue prints as sixteen
			// ones.
			return Convert.ToString((short)value, 2).PadLeft(16, '0');
        }

		/// <summary>
		/// Converts the given 32-bit <see cref="UInt32"/> into a binary bit string, pre-padded with zeros.
		/// </summary>
		/// <param name="value">The unsigned unt32 value to convert.</param>
		/// <returns>
		/// The bit string representation.  E.g. UInt32.MaxValue.ToBitString() => 11111111111111111111111111111111
		/// </returns>
		/// <remarks>
		/// Also see <see cref="Convert.ToString(Int32, int)"/>.
		/// </remarks>
		public static string ToBitString(this uint value) {
			// The uint is printed through int for the same reason. The 32 bits are kept, so values
			// above int.MaxValue print with the top bit set.
			return Convert.ToString((int)value, 2).PadLeft(32, '0');
        }

		/// <summary>
		/// Converts the given 64-bit <see cref="UInt64"/> into a binary bit string.
		/// </summary>
		/// <param name="value">The unsigned unt64 value to convert.</param>
		/// <returns>
		/// The bit string representation.  E.g. 1UL.ToBitString() = "1".PadLeft(64, '0')
		/// </returns>
		/// <remarks>
		/// Also see <see cref="Convert.ToString(Int64, int)"/>.
		/// This method uses <see cref="string.PadLeft(int,char)"/> to prepad with zeros.
		/// </remarks>
	    public static string ToBitString(this ulong value) {
			// The ulong is printed through long, which carries the same 64 bits. Padding to 64
			// gives 1UL as 63 zeros followed by a one.
			return Convert.ToString((long)value, 2).PadLeft(64, '0');
		}

		/// <summary>
		/// Converts the given bit string, as an 8-bit <see cref="byte"/>, into a binary bit string, pre-padded 
		/// with zeros; wrapper around <see cref="Convert.ToByte(string,int)"/>.
		/// </summary>
		/// <param name="s">The string containing the binary bit string to convert.</param>
		/// <param name="result">The unsigned byte to convert.</param>
		/// <returns>
		/// True if given string contains one to 8 ones and zeros and is in a valid format to convert; otherwise, false.
		/// </returns>
		/// <remarks>
		/// Also see <see cref="Convert.ToString(Int32, int)"/>.
		/// </remarks>
		public static bool TryParseBitString(this string s, out byte result) {
            if (!s_ByteBitRegex.IsMatch(s)) {
                result = 0;
                return false;
            }
            // The pattern has already limited the input to at most 8 binary digits, so the value
            // fits in a byte and Convert does not throw here.
            result = Convert.ToByte(s, 2);
            return true;
        }

		/// <summary>
		/// Converts the given bit string, as a 16-bit <see cref="UInt16"/>, into a binary bit string, pre-padded 
		/// with zeros; wrapper around <see cref="Convert.ToUInt16(string,int)"/>.
		/// </summary>
		/// <param name="s">The string containing the binary bit string to convert.</param>
		/// <param name="result">The unsigned byte to convert.</param>
		/// <returns>
		/// True if given string contains one to 16 ones and zeros and is in a valid format to convert; otherwise, false.
		/// </returns>
		/// <remarks>
		/// Also see <see cref="Convert.ToString(Int32, int)"/>.
		/// </remarks>
		public static bool TryParseBitString(this string s, out ushort result) {
            if (!s_UShortBitRegex.IsMatch(s)) {
                result = 0;
                return false;
            }
            result = Convert.ToUInt16(s, 2);
            return true;
        }

		/// <summary>
		/// Converts the given bit string, as a 32-bit <see cref="UInt32"/>, into a binary bit string, pre-padded 
		/// with zeros; wrapper around <see cref="Convert.ToUInt32(string,int)"/>.
		/// </summary>
		/// <param name="s">The string containing the binary bit string to convert.</param>
		/// <param name="result">The unsigned byte to convert.</param>
		/// <returns>
		/// True if given string contains one to 32 ones and zeros and is in a valid format to convert; otherwise, false.
		/// </returns>
		/// <remarks>
		/// Also see <see cref="Convert.ToString(Int32, int)"/>.
		/// </remarks>
	    public static bool TryParseBitString(this string s, out uint result) {
			if (!s_UIntBitRegex.IsMatch(s)) {
				result = 0;
				return false;
			}
			result = Convert.ToUInt32(s, 2);
			return true;
	    }

		/// <summary>
		/// Converts the given bit string, as a 64-bit <see cref="UInt64"/>, into a binary bit string, pre-padded 
		/// with zeros; wrapper around <see cref="Convert.ToUInt64(string,int)"/>.
		/// </summary>
		/// <param name="s">The string containing the binary bit string to convert.</param>
		/// <param name="result">The unsigned byte to convert.</param>
		/// <returns>
		/// True if given string contains one to 64 ones and zeros and is in a valid format to convert; otherwise, false.
		/// </returns>
		/// <remarks>
		/// Also see <see cref="Convert.ToString(Int32, int)"/>.
		/// </remarks>
	    public static bool TryParseBitString(this string s, out ulong result) {
			if (!s_ULongBitRegex.IsMatch(s)) {
				result = 0;
				return false;
			}
			result = Convert.ToUInt64(s, 2);
		    return true;
	    }

		#endregion

		#region Hex (Byte/UShort/UInt/ULong)

		#region Standard

		/// <summary>
		/// Converts the given unsigned byte into a binary hexidecimal string.
		/// </summary>
		/// <param name="value">The unsigned byte to convert.</param>
		/// <returns>
		/// The hexidecimal string representation.  E.g. ((byte)218).ToHexString() => DA
		/// </returns>
		/// <remarks>
		/// Also see <see cref="byte.ToString(string)"/>
		/// </remarks>
			[DebuggerStepThrough]
		public static string ToHexString(this byte value) {
            // "X" gives uppercase digits without padding or prefix: 218 gives "DA" and 10 gives
            // "A".
            return value.ToString("X", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToHexString(this sbyte value) {
            // For signed types "X" prints the two's-complement pattern, so -1 as an sbyte gives
            // "FF".
            return value.ToString("X", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToHexString(this ushort value) {
            return value.ToString("X", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToHexString(this short value) {
            return value.ToString("X", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToHexString(this uint value) {
            return value.ToString("X", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToHexString(this int value) {
            return value.ToString("X", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToHexString(this ulong value) {
            return value.ToString("X", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToHexString(this long value) {
            return value.ToString("X", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToHexString(this float value) {
            // The text holds the float's bit pattern, not its value: 1.0f gives "3F800000".
            // TryParseHex and ParseHexFloat read that form back to the same bits.
            return value.ToUInt32PreserveBits().ToString("X",
                CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToHexString(this double value) {
            // The text holds the double's bit pattern: 1.0 gives "3FF0000000000000".
            return value.ToUInt64PreserveBits().ToString("X",
                CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static bool TryParseHex(this string s, out byte result) {
            // HexNumber accepts hex digits and surrounding whitespace but no "0x" prefix and no
            // sign, so "0xFF" returns false.
            return byte.TryParse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                out result);
        }

			[DebuggerStepThrough]
		public static bool TryParseHex(this string s, out sbyte result) {
            return sbyte.TryParse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                out result);
        }

			[DebuggerStepThrough]
		public static bool TryParseHex(this string s, out ushort result) {
            return ushort.TryParse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                out result);
        }

			[DebuggerStepThrough]
		public static bool TryParseHex(this string s, out short result) {
            return short.TryParse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                out result);
        }

			[DebuggerStepThrough]
		public static bool TryParseHex(this string s, out uint result) {
            return uint.TryParse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                out result);
        }

			[DebuggerStepThrough]
		public static bool TryParseHex(this string s, out int result) {
            return int.TryParse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                out result);
        }

			[DebuggerStepThrough]
		public static bool TryParseHex(this string s, out ulong result) {
            return ulong.TryParse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                out result);
        }

			[DebuggerStepThrough]
		public static bool TryParseHex(this string s, out long result) {
            return long.TryParse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                out result);
        }

			[DebuggerStepThrough]
		public static bool TryParseHex(this string s, out float result) {
            uint storedValue;
            // Up to 8 hex digits are read as the float's raw bits. Text of the wrong width or that
            // is not hex returns false with result 0.
            if (!uint.TryParse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                out storedValue)) {
                result = 0;
                return false;
            }
            // The parsed bits are reinterpreted rather than converted, so the float that
            // ToHexString wrote comes back with identical bits.
            result = storedValue.ToSinglePreserveBits();
            return true;

        }

			[DebuggerStepThrough]
		public static bool TryParseHex(this string s, out double result) {
            ulong storedValue;
            if (!ulong.TryParse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture,
                out storedValue)) {
                result = 0;
                return false;
            }
            // The 64 parsed bits are reinterpreted as a double without any numeric conversion.
            result = storedValue.ToDoublePreserveBits();
            return true;
        }

			[DebuggerStepThrough]
		public static byte ParseHexByte(this string s) {
            // Throws FormatException for non-hex text and OverflowException for more digits than a
            // byte holds.
            return byte.Parse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static sbyte ParseHexSByte(string s) {
            return sbyte.Parse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static ushort ParseHexUShort(this string s) {
            return ushort.Parse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static short ParseHexShort(string s) {
            return short.Parse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static uint ParseHexUInt(this string s) {
            return uint.Parse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static int ParseHexInt(this string s) {
            return int.Parse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static ulong ParseHexULong(this string s) {
            return ulong.Parse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static long ParseHexLong(string s) {
            return long.Parse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static float ParseHexFloat(string s) {
            // Reads the raw float bits, throwing for bad text, so the result matches
            // ToHexString(float) output bit for bit.
            uint storedValue = uint.Parse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return storedValue.ToSinglePreserveBits();
        }

			[DebuggerStepThrough]
		public static double ParseHexDouble(string s) {
            ulong storedValue = ulong.Parse(s,
                NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return storedValue.ToDoublePreserveBits();
        }

		#endregion

		#region List Methods

		public static string ToHexList(this IEnumerable<byte> values) {
				StringBuilder builder = new StringBuilder();
            foreach (byte value in values) {
                builder.Append(value.
                    ToString("X", CultureInfo.InvariantCulture));
                // Every item is followed by a comma, and the last comma is trimmed afterwards.
                // Values are not padded: 10 and 255 give "A,FF".
                builder.Append(',');
            }
            // An empty sequence leaves the builder empty, so the guard keeps Length from going
            // negative and the result is "".
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToHexList(this IEnumerable<sbyte> values) {
			StringBuilder builder = new StringBuilder();
            foreach (sbyte value in values) {
                builder.Append(value.
                    ToString("X", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToHexList(this IEnumerable<ushort> values) {
			StringBuilder builder = new StringBuilder();
            foreach (ushort value in values) {
                builder.Append(value.
                    ToString("X", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToHexList(this IEnumerable<short> values) {
			StringBuilder builder = new StringBuilder();
            foreach (short value in values) {
                builder.Append(value.
                    ToString("X", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToHexList(this IEnumerable<uint> values) {
			StringBuilder builder = new StringBuilder();
            foreach (uint value in values) {
                builder.Append(value.
                    ToString("X", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToHexList(this IEnumerable<int> values) {
			StringBuilder builder = new StringBuilder();
            foreach (int value in values) {
                builder.Append(value.
                    ToString("X", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToHexList(this IEnumerable<ulong> values) {
			StringBuilder builder = new StringBuilder();
            foreach (ulong value in values) {
                builder.Append(value.
                    ToString("X", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToHexList(this IEnumerable<long> values) {
			StringBuilder builder = new StringBuilder();
            foreach (long value in values) {
                builder.Append(value.
                    ToString("X", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToHexList(this IEnumerable<float> values) {
			StringBuilder builder = new StringBuilder();
            foreach (float value in values) {
                // Items are written as float bit patterns so that TryParseHexList(float) can
                // rebuild the exact values.
                builder.Append(value.ToUInt32PreserveBits().
                    ToString("X", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
        }
            return builder.ToString();
        }

		public static string ToHexList(this IEnumerable<double> values) {
			StringBuilder builder = new StringBuilder();
			foreach (double value in values) {
				builder.Append(value.ToUInt64PreserveBits().
									ToString("X", CultureInfo.InvariantCulture));
				builder.Append(',');
			}
			if (builder.Length > 0) {
				builder.Length--;
			}
			return builder.ToString();
		}

		public static bool TryParseHexList(string s, out List<byte> values) {
			values = new List<byte>();
            // Empty entries are dropped, so ",A," parses as one item and an empty string gives an
            // empty list with true.
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            byte value;
            foreach (string number in array) {
                // Items must be plain hex without a "0x" prefix. On the first failure, false is
                // returned with the items parsed before it left in values.
                if (!TryParseHex(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseHexList(string s, out List<sbyte> values) {
			values = new List<sbyte>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            sbyte value;
            foreach (string number in array) {
                if (!TryParseHex(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseHexList(string s, out List<ushort> values) {
			values = new List<ushort>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            ushort value;
            foreach (string number in array) {
                if (!TryParseHex(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseHexList(string s, out List<short> values) {
			values = new List<short>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            short value;
            foreach (string number in array) {
                if (!TryParseHex(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseHexList(string s, out List<uint> values) {
			values = new List<uint>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            uint value;
            foreach (string number in array) {
                if (!TryParseHex(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseHexList(string s, out List<int> values) {
			values = new List<int>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            int value;
            foreach (string number in array) {
                if (!TryParseHex(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseHexList(string s, out List<ulong> values) {
			values = new List<ulong>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            ulong value;
            foreach (string number in array) {
                if (!TryParseHex(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseHexList(string s, out List<long> values) {
			values = new List<long>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            long value;
            foreach (string number in array) {
                if (!TryParseHex(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseHexList(string s, out List<float> values) {
			values = new List<float>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            float value;
            foreach (string number in array) {
                // Each item is read as a raw float bit pattern, matching ToHexList(float).
                if (!TryParseHex(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseHexList(string s, out List<double> values) {
			values = new List<double>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            double value;
            foreach (string number in array) {
                if (!TryParseHex(number, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
				                return true;
            }

		public static List<byte> ParseHexListByte(this string s) {
			List<byte> result = new List<byte>();
			// Empty entries are skipped. The first item that is not valid hex throws and no list
			// is returned.
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ParseHexByte(number));
			}
			return result;
		}

		public static List<sbyte> ParseHexListSByte(string s) {
			List<sbyte> result = new List<sbyte>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ParseHexSByte(number));
			}
            return result;
        }

		public static List<ushort> ParseHexListUShort(this string s) {
			List<ushort> result = new List<ushort>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ParseHexUShort(number));
			}
            return result;
        }

		public static List<short> ParseHexListShort(string s) {
			List<short> result = new List<short>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ParseHexShort(number));
			}
            return result;
        }

		public static List<uint> ParseHexListUInt(this string s) {
			List<uint> result = new List<uint>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ParseHexUInt(number));
			}
            return result;
        }

		public static List<int> ParseHexListInt(this string s) {
			List<int> result = new List<int>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ParseHexInt(number));
			}
            return result;
        }

		public static List<ulong> ParseHexListULong(string s) {
			List<ulong> result = new List<ulong>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ParseHexULong(number));
			}
            return result;
        }

		public static List<long> ParseHexListLong(string s) {
			List<long> result = new List<long>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ParseHexLong(number));
			}
            return result;
        }

		public static List<float> ParseHexListFloat(string s) {
			List<float> result = new List<float>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ParseHexFloat(number));
			}
            return result;
        }

		public static List<double> ParseHexListDouble(string s) {
			List<double> result = new List<double>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ParseHexDouble(number));
			}
			return result;
		}

		#endregion

		#endregion

		#region Standard (Byte/SByte/UShort/Short/UInt/Int/ULong/Long)

		/// <summary>
		/// Converts the given unsigned byte into a decimal string.
		/// </summary>
		/// <param name="value">The unsigned byte to convert.</param>
		/// <returns>
		/// The decimal string representation.  E.g. ((byte)218).ToDecString() => 218
		/// </returns>
		/// <remarks>
		/// Also see <see cref="byte.ToString(string)"/>
		/// </remarks>
			[DebuggerStepThrough]
		public static string ToDecString(this byte value) {
            // "D" gives plain invariant digits with a leading '-' for negatives and no group
            // separators.
            return value.ToString("D", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToDecString(this sbyte value) {
            return value.ToString("D", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToDecString(this ushort value) {
            return value.ToString("D", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToDecString(this short value) {
            return value.ToString("D", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToDecString(this uint value) {
            return value.ToString("D", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToDecString(this int value) {
            return value.ToString("D", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToDecString(this ulong value) {
            return value.ToString("D", CultureInfo.InvariantCulture);
        }

			[DebuggerStepThrough]
		public static string ToDecString(this long value) {
            return value.ToString("D", CultureInfo.InvariantCulture);
        }

		#region List Methods

		public static string ToDecList(this IEnumerable<byte> values) {
				StringBuilder builder = new StringBuilder();
            foreach (byte value in values) {
                builder.Append(value.
                    ToString("D", CultureInfo.InvariantCulture));
                // Every item is followed by a comma, and the last one is trimmed below.
                builder.Append(',');
            }
            // An empty sequence gives "" without touching Length.
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToDecList(this IEnumerable<sbyte> values) {
			StringBuilder builder = new StringBuilder();
            foreach (sbyte value in values) {
                builder.Append(value.
                    ToString("D", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToDecList(this IEnumerable<ushort> values) {
			StringBuilder builder = new StringBuilder();
            foreach (ushort value in values) {
                builder.Append(value.
                    ToString("D", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToDecList(this IEnumerable<short> values) {
			StringBuilder builder = new StringBuilder();
            foreach (short value in values) {
                builder.Append(value.
                    ToString("D", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToDecList(this IEnumerable<uint> values) {
			StringBuilder builder = new StringBuilder();
            foreach (uint value in values) {
                builder.Append(value.
                    ToString("D", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToDecList(this IEnumerable<int> values) {
			StringBuilder builder = new StringBuilder();
            foreach (int value in values) {
                builder.Append(value.
                    ToString("D", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToDecList(this IEnumerable<ulong> values) {
			StringBuilder builder = new StringBuilder();
            foreach (ulong value in values) {
                builder.Append(value.
                    ToString("D", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static string ToDecList(this IEnumerable<long> values) {
			StringBuilder builder = new StringBuilder();
            foreach (long value in values) {
                builder.Append(value.
                    ToString("D", CultureInfo.InvariantCulture));
                builder.Append(',');
            }
            if (builder.Length > 0) {
                builder.Length--;
            }
            return builder.ToString();
        }

		public static bool TryParseDecList(string s, out List<byte> values) {
			values = new List<byte>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            byte value;
            foreach (string number in array) {
                // NumberStyles.Number allows a sign, a decimal point and group separators. A comma
                // can never reach an item, though, because commas split the list. For integer
                // types, digits after the point must be zero, so "1.0" parses while "1.5" fails.
                if (!byte.TryParse(number, NumberStyles.Number, 
                    CultureInfo.InvariantCulture, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseDecList(string s, out List<sbyte> values) {
			values = new List<sbyte>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            sbyte value;
            foreach (string number in array) {
                if (!sbyte.TryParse(number, NumberStyles.Number, 
                    CultureInfo.InvariantCulture, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseDecList(string s, out List<ushort> values) {
			values = new List<ushort>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            ushort value;
            foreach (string number in array) {
                if (!ushort.TryParse(number, NumberStyles.Number,
                    CultureInfo.InvariantCulture, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseDecList(string s, out List<short> values) {
			values = new List<short>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            short value;
            foreach (string number in array) {
                if (!short.TryParse(number, NumberStyles.Number,
                    CultureInfo.InvariantCulture, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseDecList(string s, out List<uint> values) {
			values = new List<uint>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            uint value;
            foreach (string number in array) {
                if (!uint.TryParse(number, NumberStyles.Number,
                    CultureInfo.InvariantCulture, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseDecList(string s, out List<int> values) {
			values = new List<int>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            int value;
            foreach (string number in array) {
                if (!int.TryParse(number, NumberStyles.Number,
                    CultureInfo.InvariantCulture, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseDecList(string s, out List<ulong> values) {
			values = new List<ulong>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            ulong value;
            foreach (string number in array) {
                if (!ulong.TryParse(number, NumberStyles.Number,
                    CultureInfo.InvariantCulture, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseDecList(string s, out List<long> values) {
			values = new List<long>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            long value;
            foreach (string number in array) {
                if (!long.TryParse(number, NumberStyles.Number,
                    CultureInfo.InvariantCulture, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseDecList(string s, out List<float> values) {
			values = new List<float>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            float value;
            foreach (string number in array) {
                // Number style has no exponent, so "1e5" fails. Use ParseDecListLongFloat for the
                // throwing version.
                if (!float.TryParse(number, NumberStyles.Number,
                    CultureInfo.InvariantCulture, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseDecList(string s, out List<double> values) {
			values = new List<double>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            double value;
            foreach (string number in array) {
                if (!double.TryParse(number, NumberStyles.Number,
                    CultureInfo.InvariantCulture, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static bool TryParseDecList(string s, out List<decimal> values) {
			values = new List<decimal>();
            string[] array = s.Split(_CommaArray,
                StringSplitOptions.RemoveEmptyEntries);
            decimal value;
            foreach (string number in array) {
                if (!decimal.TryParse(number, NumberStyles.Number,
                    CultureInfo.InvariantCulture, out value)) {
                    // Parse failed.
                    return false;
                }
                values.Add(value);
            }
            return true;
        }

		public static List<byte> ParseDecListByte(this string s) {
			List<byte> result = new List<byte>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				// Throws on the first item that fails. Empty entries between commas are skipped.
				result.Add(byte.Parse(number,
					NumberStyles.Number, CultureInfo.InvariantCulture));
			}
			return result;
		}

		public static List<sbyte> ParseDecListSByte(this string s) {
			List<sbyte> result = new List<sbyte>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(sbyte.Parse(number,
					NumberStyles.Number, CultureInfo.InvariantCulture));
			}
			return result;
        }

		public static List<ushort> ParseDecListUShort(this string s) {
			List<ushort> result = new List<ushort>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ushort.Parse(number,
					NumberStyles.Number, CultureInfo.InvariantCulture));
			}
			return result;
        }

		public static List<short> ParseDecListShort(this string s) {
			List<short> result = new List<short>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(short.Parse(number,
					NumberStyles.Number, CultureInfo.InvariantCulture));
			}
			return result;
        }

		public static List<uint> ParseDecListUInt(this string s) {
			List<uint> result = new List<uint>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(uint.Parse(number,
					NumberStyles.Number, CultureInfo.InvariantCulture));
			}
			return result;
        }

		public static List<int> ParseDecListInt(this string s) {
			List<int> result = new List<int>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(int.Parse(number,
					NumberStyles.Number, CultureInfo.InvariantCulture));
			}
			return result;
        }

		public static List<ulong> ParseDecListULong(this string s) {
			List<ulong> result = new List<ulong>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(ulong.Parse(number,
					NumberStyles.Number, CultureInfo.InvariantCulture));
			}
			return result;
        }

		public static List<long> ParseDecListLong(this string s) {
			List<long> result = new List<long>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(long.Parse(number,
					NumberStyles.Number, CultureInfo.InvariantCulture));
			}
			return result;
        }

		public static List<float> ParseDecListLongFloat(this string s) {
			List<float> result = new List<float>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				// Same Number style: no exponent, a point for decimals, and the invariant culture,
				// so ',' is never read as a decimal separator.
				result.Add(float.Parse(number,
					NumberStyles.Number, CultureInfo.InvariantCulture));
			}
			return result;
        }

		public static List<double> ParseDecListLongDouble(this string s) {
			List<double> result = new List<double>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(double.Parse(number,
					NumberStyles.Number, CultureInfo.InvariantCulture));
			}
			return result;
		}

		public static List<decimal> ParseDecListLongDecimal(this string s) {
			List<decimal> result = new List<decimal>();
			string[] array = s.Split(_CommaArray,
				StringSplitOptions.RemoveEmptyEntries);
			foreach (string number in array) {
				result.Add(decimal.Parse(number,
					NumberStyles.Number, CultureInfo.InvariantCulture));
			}
			return result;
		}
		#endregion

		#endregion

        #region Local string formatting

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the formatting conventions 
		/// of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// consisting of a sequence of digits ranging from 0 to 9 
		/// with no leading zeroes.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(byte,string)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this byte value) {
            // The current culture decides the negative sign. "D" adds no group separators, so only
            // the sign can differ from the invariant text.
            return value.ToString("D", CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the formatting conventions 
		/// of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// consisting of a sequence of digits ranging from 0 to 9 
		/// with no leading zeroes.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(sbyte,string)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this sbyte value) {
            return value.ToString("D", CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the formatting conventions 
		/// of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// consisting of a sequence of digits ranging from 0 to 9 
		/// with no leading zeroes.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(ushort,string)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this ushort value) {
            return value.ToString("D", CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the formatting conventions 
		/// of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// consisting of a sequence of digits ranging from 0 to 9 
		/// with no leading zeroes.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(short,string)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this short value) {
            return value.ToString("D", CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the formatting conventions 
		/// of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// consisting of a sequence of digits ranging from 0 to 9 
		/// with no leading zeroes.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(uint,string)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this uint value) {
            return value.ToString("D", CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the formatting conventions 
		/// of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// consisting of a sequence of digits ranging from 0 to 9 
		/// with no leading zeroes.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(int,string)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this int value) {
            return value.ToString("D", CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the formatting conventions 
		/// of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// consisting of a sequence of digits ranging from 0 to 9 
		/// with no leading zeroes.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(ulong,string)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this ulong value) {
            return value.ToString("D", CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the formatting conventions 
		/// of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// consisting of a sequence of digits ranging from 0 to 9 
		/// with no leading zeroes.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(long,string)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this long value) {
            return value.ToString("D", CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the specified format and
		/// the formatting conventions of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="format">A standard or custom numeric 
		/// format string.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// as specified by format.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(byte)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this byte value, string format) {
            // format goes to the type's own ToString, so a custom numeric format such as "N0" uses
            // the current culture's group separator.
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the specified format and
		/// the formatting conventions of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="format">A standard or custom numeric 
		/// format string.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// as specified by format.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(sbyte)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this sbyte value, string format) {
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the specified format and
		/// the formatting conventions of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="format">A standard or custom numeric 
		/// format string.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// as specified by format.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(ushort)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this ushort value, string format) {
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the specified format and
		/// the formatting conventions of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="format">A standard or custom numeric 
		/// format string.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// as specified by format.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(short)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this short value, string format) {
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the specified format and
		/// the formatting conventions of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="format">A standard or custom numeric 
		/// format string.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// as specified by format.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(uint)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this uint value, string format) {
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the specified format and
		/// the formatting conventions of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="format">A standard or custom numeric 
		/// format string.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// as specified by format.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(int)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this int value, string format) {
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the specified format and
		/// the formatting conventions of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="format">A standard or custom numeric 
		/// format string.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// as specified by format.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(ulong)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this ulong value, string format) {
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts the specified byte value to its equivalent 
		/// string representation using the specified format and
		/// the formatting conventions of the current culture.
		/// </summary>
		/// <param name="value">The value to convert.</param>
		/// <param name="format">A standard or custom numeric 
		/// format string.</param>
		/// <returns>
		/// The string representation of the value of this instance, 
		/// as specified by format.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ToLocalString(long)"/>.</remarks>  
			[DebuggerStepThrough]
		public static string ToLocalString(this long value, string format) {
            return value.ToString(format, CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <param name="result">If the return value was true, this 
		/// contains the result; otherwise, this is null.</param>
		/// <returns>
		/// If the local string was successfully converted to its byte equivalent,
		/// return true; otherwise, return false.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ParseLocalByte"/>.</remarks>  
			[DebuggerStepThrough]
		public static bool TryParseLocal(this string s, out byte result) {
            // Number style with the current culture accepts that culture's group separators and
            // decimal point. The same text can therefore parse differently between cultures:
            // "1,000" is 1000 in one culture and fails or means something else in another. The
            // result is 0 on failure.
            return byte.TryParse(s, NumberStyles.Number, 
                CultureInfo.CurrentCulture, out result);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <param name="result">If the return value was true, this 
		/// contains the result; otherwise, this is null.</param>
		/// <returns>
		/// If the local string was successfully converted to its byte equivalent,
		/// return true; otherwise, return false.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ParseLocalSByte"/>.</remarks>  
			[DebuggerStepThrough]
		public static bool TryParseLocal(this string s, out sbyte result) {
            return sbyte.TryParse(s, NumberStyles.Number, 
                CultureInfo.CurrentCulture, out result);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <param name="result">If the return value was true, this 
		/// contains the result; otherwise, this is null.</param>
		/// <returns>
		/// If the local string was successfully converted to its byte equivalent,
		/// return true; otherwise, return false.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ParseLocalUShort"/>.</remarks>  
			[DebuggerStepThrough]
		public static bool TryParseLocal(this string s, out ushort result) {
            return ushort.TryParse(s, NumberStyles.Number,
                CultureInfo.CurrentCulture, out result);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <param name="result">If the return value was true, this 
		/// contains the result; otherwise, this is null.</param>
		/// <returns>
		/// If the local string was successfully converted to its byte equivalent,
		/// return true; otherwise, return false.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ParseLocalShort"/>.</remarks>  
			[DebuggerStepThrough]
		public static bool TryParseLocal(this string s, out short result) {
            return short.TryParse(s, NumberStyles.Number,
                CultureInfo.CurrentCulture, out result);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <param name="result">If the return value was true, this 
		/// contains the result; otherwise, this is null.</param>
		/// <returns>
		/// If the local string was successfully converted to its byte equivalent,
		/// return true; otherwise, return false.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ParseLocalUInt"/>.</remarks>  
			[DebuggerStepThrough]
		public static bool TryParseLocal(this string s, out uint result) {
            return uint.TryParse(s, NumberStyles.Number, 
                CultureInfo.CurrentCulture, out result);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <param name="result">If the return value was true, this 
		/// contains the result; otherwise, this is null.</param>
		/// <returns>
		/// If the local string was successfully converted to its byte equivalent,
		/// return true; otherwise, return false.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ParseLocalInt"/>.</remarks>  
			[DebuggerStepThrough]
		public static bool TryParseLocal(this string s, out int result) {
            return int.TryParse(s, NumberStyles.Number, 
                CultureInfo.CurrentCulture, out result);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <param name="result">If the return value was true, this 
		/// contains the result; otherwise, this is null.</param>
		/// <returns>
		/// If the local string was successfully converted to its byte equivalent,
		/// return true; otherwise, return false.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ParseLocalULong"/>.</remarks>  
			[DebuggerStepThrough]
		public static bool TryParseLocal(this string s, out ulong result) {
            return ulong.TryParse(s, NumberStyles.Number,
                CultureInfo.CurrentCulture, out result);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <param name="result">If the return value was true, this 
		/// contains the result; otherwise, this is null.</param>
		/// <returns>
		/// If the local string was successfully converted to its byte equivalent,
		/// return true; otherwise, return false.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.ParseLocalLong"/>.</remarks>  
			[DebuggerStepThrough]
		public static bool TryParseLocal(this string s, out long result) {
            return long.TryParse(s, NumberStyles.Number, 
                CultureInfo.CurrentCulture, out result);
        }

		#endregion

		#region Local number parsing

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <returns>
		/// The byte value.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.TryParseLocal(string.byte)"/>.</remarks>  
			[DebuggerStepThrough]
		public static byte ParseLocalByte(string s) {
            // Throws FormatException or OverflowException where TryParseLocal would return false.
            // Culture rules are the same.
            return byte.Parse(s, NumberStyles.Number,
                CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <returns>
		/// The byte value.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.TryParseLocal(string.sbyte)"/>.</remarks>  
			[DebuggerStepThrough]
		public static sbyte ParseLocalSByte(string s) {
            return sbyte.Parse(s, NumberStyles.Number,
                CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <returns>
		/// The byte value.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.TryParseLocal(string.ushort)"/>.</remarks>  
			[DebuggerStepThrough]
		public static ushort ParseLocalUShort(string s) {
            return ushort.Parse(s, NumberStyles.Number,
                CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <returns>
		/// The byte value.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.TryParseLocal(string.short)"/>.</remarks>  
			[DebuggerStepThrough]
		public static short ParseLocalShort(string s) {
            return short.Parse(s, NumberStyles.Number,
                CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <returns>
		/// The byte value.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.TryParseLocal(string.uint)"/>.</remarks>  
			[DebuggerStepThrough]
		public static uint ParseLocalUInt(string s) {
            return uint.Parse(s, NumberStyles.Number,
                CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <returns>
		/// The byte value.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.TryParseLocal(string.int)"/>.</remarks>  
			[DebuggerStepThrough]
		public static int ParseLocalInt(string s) {
            return int.Parse(s, NumberStyles.Number,
                CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <returns>
		/// The byte value.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.TryParseLocal(string.ulong)"/>.</remarks>  
			[DebuggerStepThrough]
		public static ulong ParseLocalULong(string s) {
            return ulong.Parse(s, NumberStyles.Number,
                CultureInfo.CurrentCulture);
        }

		/// <summary>
		/// Converts a string to its byte equivalent using the local 
		/// culture and the number style.
		/// </summary>
		/// <param name="s">The string value to convert.</param>
		/// <returns>
		/// The byte value.
		/// </returns>
		/// <remarks>Also see <see cref="Math2.TryParseLocal(string.long)"/>.</remarks>  
			[DebuggerStepThrough]
        public static long ParseLocalLong(string s) {
            return long.Parse(s, NumberStyles.Number,
                CultureInfo.CurrentCulture);
        }

		#endregion
	    
		#region DateTime Extensions

		/// <summary>
		/// Adds two time spans but protects it against overflow.
		/// </summary>
		/// <param name="first">The first time span.</param>
		/// <param name="second">The second time span.</param>
		/// <returns>the added time span without overflow.</returns>
		public static TimeSpan AddUnchecked(this TimeSpan first, TimeSpan second) {
			// Only two values of the same sign can leave TimeSpan's range. A positive and a
			// negative value always sum inside it, so the mixed case goes straight to the
			// addition.
			bool firstIsNegative = first < TimeSpan.Zero;
			bool secondIsNegative = second < TimeSpan.Zero;
			// we check for overflow per add operation... if it happens we just return extreme date values.
		    if ((firstIsNegative && secondIsNegative)) {
		        // first is negative, so MinValue - first moves towards zero and cannot overflow. A
		        // second below it would push the sum under MinValue. Example: if first is MinValue
		        // + 1 tick, the limit is -1 tick, and adding -2 ticks returns MinValue.
		        if (TimeSpan.MinValue - first > second) {
		            return TimeSpan.MinValue;
		        }
		    } else if (!firstIsNegative && !secondIsNegative) {
		        // first is not negative, so MaxValue - first cannot overflow. A second above that
		        // remaining room would pass MaxValue, so the result is pinned.
		        if (TimeSpan.MaxValue - first < second) {
		            return TimeSpan.MaxValue;
		        }
		    }
			// Reached only when the sum is known to fit, so the operator's own overflow check
			// never fires here.
			return first + second;
		}

		/// <summary>
		/// Adds a time span to a date time without overflow.
		/// </summary>
		/// <param name="first">The first date time.</param>
		/// <param name="second">The second value (a time span).</param>
		/// <returns>the result without overflow.</returns>
		public static DateTime AddUnchecked(this DateTime first, TimeSpan second) {
			// The sign of the span decides which limit the sum can cross.
			if (second < TimeSpan.Zero) {
				// second contains a negative value
				if (second < DateTime.MinValue - DateTime.MaxValue) {
					return DateTime.MinValue;
				}
				// MinValue - second is the earliest start from which adding second still lands on
				// or after MinValue. If first is earlier than that, the sum would fall below the
				// range. Example: second = -10 days and first = MinValue + 5 days gives MinValue.
				if (DateTime.MinValue - second > first) {
					// overflow (delta must be adjusted to match calculation type for +- operation)
					return DateTime.MinValue;
				}
			} else {
				// second contains a positive value
				if (second > DateTime.MaxValue - DateTime.MinValue) {
					// straight away we can short circuit to the extreme bounds here: MaxValue
					return DateTime.MaxValue;
				}
				// MaxValue - first is the room left above first. It never overflows because first
				// is within range, and a larger second would pass MaxValue.
				if (DateTime.MaxValue - first < second) {
					// overflow (delta must be adjusted to match calculation type for +- operation)
					return DateTime.MaxValue;
				}
			}
			// All out-of-range cases have returned by now, so this addition cannot throw for range
			// reasons.
			return first + second;
		}

		/// <summary>
		/// Adds days to a date time (compensates for overflow by pinning overflow values
		/// to their extreme values: date times min and max values).
		/// </summary>
		/// <param name="date">The date.</param>
		/// <param name="value">The value.</param>
		/// <returns>the result date time</returns>
		public static DateTime AddDaysUnchecked(this DateTime date, int value) {
			DateTime testDate;
			// A negative value can only cross the lower limit, and zero or a positive value only
			// the upper one.
			if (value < 0) {
				// value contains a negative value
				testDate = DateTime.MinValue;
				// Adding -value (a positive amount) to MinValue gives the smallest date that can
				// go back by |value| days. A date earlier than that would fall below the range.
				// Example: date = MinValue + 10 days with value -20 gives MinValue + 20 days >
				// date, so MinValue is returned.
				if (value < -(DateTime.MaxValue - DateTime.MinValue).TotalDays || testDate.AddDays(-value) > date) {
					// if this computes true, that means we would pass the lower bounds so short circuit...
					return DateTime.MinValue;
				}
			} else {
				// MaxValue stepped back by value days is the latest date that can still take the
				// full addition.
				testDate = DateTime.MaxValue;
				// Subtracting value days from MaxValue gives the latest date that can still move
				// forward by value days. Any later date would pass the range, so the result is
				// pinned to MaxValue.
				if (value > (DateTime.MaxValue - DateTime.MinValue).TotalDays || testDate.AddDays(-value) < date) {
					// if this computes true, that means we would pass the upper bounds so short circuit...
					return DateTime.MaxValue;
				}
			}
			// value is not too small to cause underflow, nor is it too huge to cuase overflow
			return date.AddDays(value);
		}

		/// <summary>
		/// Adds hours to a date time (compensates for overflow by pinning overflow values
		/// to their extreme values: date times min and max values).
		/// </summary>
		/// <param name="date">The date.</param>
		/// <param name="value">The value.</param>
		/// <returns>the result date time</returns>
		public static DateTime AddHoursUnchecked(this DateTime date, int value) {
			DateTime testDate;
			if (value < 0) {
				// value contains a negative value
				testDate = DateTime.MinValue;
				// Same lower-bound test as AddDaysUnchecked, in hours: MinValue plus |value| hours
				// is the earliest date allowed to step back that far.
				if (testDate.AddHours(-value) > date) {
					// if this computes true, that means we would pass the lower bounds so short circuit...
					return DateTime.MinValue;
				}
			} else {
				testDate = DateTime.MaxValue;
				// Same upper-bound test in hours: MaxValue minus value hours is the latest date
				// allowed to step forward.
				if (testDate.AddHours(-value) < date) {
					// if this computes true, that means we would pass the upper bounds so short circuit...
					return DateTime.MaxValue;
				}
			}
			// value is not too small to cause underflow, nor is it too huge to cuase overflow
			return date.AddHours(value);
		}

		/// <summary>
		/// Adds months to a date time (compensates for overflow by pinning overflow values
		/// to their extreme values: date times min and max values).
		/// </summary>
		/// <param name="date">The date.</param>
		/// <param name="value">The value.</param>
		/// <returns>the result date time</returns>
		public static DateTime AddMonthsUnchecked(this DateTime date, int value) {
			DateTime testDate;
			if (value < 0) {
				// value contains a negative value
				testDate = DateTime.MinValue;
				// Same lower-bound test in months. AddMonths keeps the day of month and clamps it
				// to the month's length, so the bound follows calendar months rather than a fixed
				// number of days.
				if (testDate.AddMonths(-value) > date) {
					// if this computes true, that means we would pass the lower bounds so short circuit...
					return DateTime.MinValue;
				}
			} else {
				testDate = DateTime.MaxValue;
				// Same upper-bound test in months, using AddMonths with the same day clamping.
				if (testDate.AddMonths(-value) < date) {
					// if this computes true, that means we would pass the upper bounds so short circuit...
					return DateTime.MaxValue;
				}
			}
			// value is not too small to cause underflow, nor is it too huge to cuase overflow
			return date.AddMonths(value);
		}

		/// <summary>
		/// Adds years to a date time (compensates for overflow by pinning overflow values
		/// to their extreme values: date times min and max values).
		/// </summary>
		/// <param name="date">The date.</param>
		/// <param name="value">The value.</param>
		/// <returns>the result date time</returns>
		public static DateTime AddYearsUnchecked(this DateTime date, int value) {
			DateTime testDate;
			if (value < 0) {
				// value contains a negative value
				testDate = DateTime.MinValue;
				// Same lower-bound test in years: MinValue plus |value| years is the earliest date
				// allowed to step back by that many years.
				if (value < DateTime.MinValue.Year - DateTime.MaxValue.Year || testDate.AddYears(-value) > date) {
					// if this computes true, that means we would pass the lower bounds so short circuit...
					return DateTime.MinValue;
				}
			} else {
				testDate = DateTime.MaxValue;
				// Same upper-bound test in years, measured back from MaxValue.
				if (value > DateTime.MaxValue.Year - DateTime.MinValue.Year || testDate.AddYears(-value) < date) {
					// if this computes true, that means we would pass the upper bounds so short circuit...
					return DateTime.MaxValue;
				}
			}
			// value is not too small to cause underflow, nor is it too huge to cuase overflow
			return date.AddYears(value);
		}

		/// <summary>
		/// Adds minutes to a date time (compensates for overflow by pinning overflow values
		/// to their extreme values: date times min and max values).
		/// </summary>
		/// <param name="date">The date.</param>
		/// <param name="value">The value.</param>
		/// <returns>the result date time</returns>
		public static DateTime AddMinutesUnchecked(this DateTime date, int value) {
			DateTime testDate;
			if (value < 0) {
				// value contains a negative value
				testDate = DateTime.MinValue;
				// Same lower-bound test in minutes.
				if (testDate.AddMinutes(-value) > date) {
					// if this computes true, that means we would pass the lower bounds so short circuit...
					return DateTime.MinValue;
				}
			} else {
				testDate = DateTime.MaxValue;
				// Same upper-bound test in minutes.
				if (testDate.AddMinutes(-value) < date) {
					// if this computes true, that means we would pass the upper bounds so short circuit...
					return DateTime.MaxValue;
				}
			}
			// value is not too small to cause underflow, nor is it too huge to cuase overflow
			return date.AddMinutes(value);
		}

		/// <summary>
		/// Adds seconds to a date time (compensates for overflow by pinning overflow values
		/// to their extreme values: date times min and max values).
		/// </summary>
		/// <param name="date">The date.</param>
		/// <param name="value">The value.</param>
		/// <returns>the result date time</returns>
		public static DateTime AddSecondsUnchecked(this DateTime date, double value) {
			DateTime testDate;
			if (value < 0) {
				// value contains a negative value
				testDate = DateTime.MinValue;
				// Same lower-bound test in seconds. The value is a double, so fractional seconds
				// count towards the bound too.
				if (testDate.AddSeconds(-value) > date) {
					// if this computes true, that means we would pass the lower bounds so short circuit...
					return DateTime.MinValue;
				}
			} else {
				testDate = DateTime.MaxValue;
				// Same upper-bound test in seconds, with fractional seconds included.
				if (testDate.AddSeconds(-value) < date) {
					// if this computes true, that means we would pass the upper bounds so short circuit...
					return DateTime.MaxValue;
				}
			}
			// value is not too small to cause underflow, nor is it too huge to cuase overflow
			return date.AddSeconds(value);
		}
		#endregion
    }
}

#pragma warning restore 1591
